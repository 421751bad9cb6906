namespace App.Export.Wrappers
{
    /// <summary>
    /// An item's part of a single document, which the exporter writes itself.
    /// </summary>
    public class DocumentExportData : XmlExportData
    {
        public DocumentExportData(string extension)
            : base(extension)
        {
        }
    }
}
