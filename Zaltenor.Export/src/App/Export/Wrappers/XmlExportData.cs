namespace App.Export.Wrappers
{
    /// <summary>
    /// An XML file that the exporter writes itself when the item is committed; the repository
    /// only names it.
    /// </summary>
    public class XmlExportData : ExportData
    {
        readonly string extension;

        public XmlExportData(string extension)
        {
            this.extension = extension;
        }

        public override string Extension
        {
            get { return extension; }
        }

        public override void Write(string fileName)
        {
        }
    }
}
