using System.ComponentModel;

namespace Zaltenor.Export
{
    /// <summary>
    /// The export formats; a profile names its format by the description.
    /// </summary>
    public enum ExportFormat
    {
        [Description("Source format")]
        SourceFormat,
        /// <summary>
        /// The source format, with the body.
        /// </summary>
        WithBody = SourceFormat,
        [Description("Source format without body")]
        WithoutBody,
        [Description("HTML")]
        HTML,
        [Description("PDF")]
        PDF,
        [Description("TXT")]
        TXT,
        [Description("CSV")]
        CSV,
        [Description("MHT")]
        MHT,
        [Description("JPG")]
        JPG,
        [Description("PNG")]
        PNG,
        [Description("BMP")]
        BMP,
        [Description("GIF")]
        GIF,
        [Description("TIFF")]
        TIFF,
        [Description("EML")]
        EML,
        [Description("MBOX")]
        MBOX,
        [Description("DOCX")]
        DOCX,
        [Description("ODT")]
        ODT,
        [Description("XML")]
        XML
    }
}
