using System.IO;
using MimeKit;
using Zaltenor.SmartFormats;

namespace Zaltenor.Export.Exporters
{
    public class HtmlExporterHelper
    {
        /// <summary>
        /// The text of an MHT file: its plain-text part, else its HTML part as text.
        /// </summary>
        public string MHT2TXT(string path)
        {
            MimeMessage message = MimeMessage.Load(path);
            if (message.TextBody != null)
            {
                return message.TextBody;
            }
            return Factory.HtmlToText(message.HtmlBody ?? string.Empty);
        }
    }
}
