using System;
using App.Export.Wrappers;

namespace Zaltenor.Export.Exporters
{
    /// <summary>
    /// An item saved as HTML: the main file and the files it uses, in one folder.
    /// </summary>
    public class HtmlExportResult : ExportData
    {
        public string FullDirectoryPath { get; set; }

        public string MainFileName { get; set; }

        public string MainFileAttachmentName { get; set; }

        public override string Extension
        {
            get { throw new NotImplementedException(); }
        }

        public override void Write(string fileName)
        {
            throw new NotImplementedException();
        }
    }
}
