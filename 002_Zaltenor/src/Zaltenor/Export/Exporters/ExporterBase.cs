using System;
using System.Collections.Generic;
using System.Text;
using Zaltenor.Mail;

namespace Zaltenor.Export.Exporters
{
    /// <summary>
    /// Base of the exporters that write items as rows of a table.
    /// </summary>
    public class ExporterBase : SimpleExporter
    {
        protected Encoding _encoding = Encoding.UTF8;

        public ExporterBase(ExportProfile profile, string dateFormat)
            : base(profile, dateFormat)
        {
        }

        public void Init()
        {
            throw new NotImplementedException();
        }

        public string GetHeader()
        {
            throw new NotImplementedException();
        }

        public string GetHeaderTablePart(IMailItem item)
        {
            throw new NotImplementedException();
        }

        public string GetHeaderTablePart(IMailItem item, Encoding encoding, List<FileData> storedFiles)
        {
            throw new NotImplementedException();
        }
    }
}
