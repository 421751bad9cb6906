using System;

using Zaltenor.Mail;

namespace Zaltenor.Export.Exporters
{
    /// <summary>
    /// Exports a message as a word processor document made from its HTML page. In single-file
    /// mode the page itself is handed on: the repository joins all pages and converts them once.
    /// </summary>
    public class WordProcessorExporter : SimpleExporter
    {
        public enum WordProcessorFormat
        {
            docx,
            odt
        }

        private readonly WordProcessorFormat _format;

        public WordProcessorExporter(ExportProfile profile, WordProcessorFormat format, string dateFormat)
            :
            base(profile, dateFormat)
        {
            _format = format;
        }

        public override IExportData ProcessItem(IMailItem item, DateTime maxExportTime)
        {
            if (Profile.Method == ExportProfile.epMethod.SingleFile)
            {
                return new HtmlExporter(Profile, DateFormat).SaveMailBody(item, maxExportTime, false);
            }
            return HtmlExporterHelper.ConvertMailBody(Profile, DateFormat, item, maxExportTime, _format.ToString());
        }
    }
}
