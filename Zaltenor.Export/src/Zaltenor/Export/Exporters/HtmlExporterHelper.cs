using System;
using System.IO;

using MimeKit;

using App.Export.Wrappers;
using App.Strings;
using Zaltenor.Mail;
using Zaltenor.SmartFormats;
using Zaltenor.Toys;
using Path = System.IO.Path;

namespace Zaltenor.Export.Exporters
{
    /// <summary>
    /// HTML helpers shared by the exporters that start from the HTML page.
    /// </summary>
    public class HtmlExporterHelper
    {
        /// <summary>
        /// Text of an MHT file: its plain text part, else its HTML part turned into text.
        /// </summary>
        public string MHT2TXT(string path)
        {
            MimeMessage message = MimeMessage.Load(path);
            if (message.TextBody != null)
            {
                return message.TextBody;
            }
            if (message.HtmlBody != null)
            {
                return new Factory().ConvertString(message.HtmlBody, StringTable.GetString701(), StringTable.GetString753());
            }
            return string.Empty;
        }

        /// <summary>
        /// Saves the message's HTML page and converts it to the given format; null when no page
        /// was saved.
        /// </summary>
        internal static IExportData ConvertMailBody(ExportProfile profile, string dateFormat, IMailItem item, DateTime maxExportTime, string to)
        {
            HtmlExportResult result = new HtmlExporter(profile, dateFormat).SaveMailBody(item, maxExportTime, false);
            if (result == null)
            {
                return null;
            }
            using (result)
            using (IConverter converter = new Factory().GetConverter(StringTable.GetString701(), to))
            using (IConvData input = ConvData.CreateFromFile(Path.Combine(result.FullDirectoryPath, result.MainFileName), string.Empty))
            {
                converter.Properties = (PropertyStorage)profile.FormatProperties.Clone();
                IConvData output = converter.Convert(input, maxExportTime);
                if (output == null)
                {
                    throw new ExportItemException("Conversion to " + to + " failed: " + item.Header.Subject);
                }
                return new ConvertedExportData(output, Path.GetExtension(output.FileName));
            }
        }
    }
}
