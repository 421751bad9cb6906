using System;
using Zaltenor.Mail;
namespace Zaltenor.Export.Exporters
{
    public class HtmlExporter : SimpleExporter
    {
        public HtmlExporter(ExportProfile profile, string dateFormat)
            : base(profile, dateFormat)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Saves the body as HTML; null when nothing was saved.
        /// </summary>
        public HtmlExportResult SaveMailBody(IMailItem item, DateTime maxExportTime, bool processAttachment)
        {
            throw new NotImplementedException();
        }
    }
}
