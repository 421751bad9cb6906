/*
 * Lists the ways attachments can be exported; each Description attribute holds the readable text
 * for its choice.
 */
using System.ComponentModel;

namespace Zaltenor.Export
{
    public enum ExportAttachmentAction
    {
        [Description("Do not export")]
        DoNotExport,
        [Description("Save as files")]
        Save,
        [Description("Convert and include")]
        ConvertInclude,
        [Description("Embed")]
        Embed,
        [Description("Include in XML")]
        XMLInclude
    }
}
