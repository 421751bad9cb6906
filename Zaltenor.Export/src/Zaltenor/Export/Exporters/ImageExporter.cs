/*
 * Delegates each item to HtmlExporterHelper.ConvertMailBody with the profile, the date format and
 * the time limit, and adds only the name of the target format.
 */
using System;
using System.Drawing.Imaging;

using Zaltenor.Mail;

namespace Zaltenor.Export.Exporters
{
    /// <summary>
    /// Exports a message as a picture of its HTML page.
    /// </summary>
    public class ImageExporter : SimpleExporter
    {
        private readonly ImageFormat _format;

        public ImageExporter(ExportProfile profile, ImageFormat format, string dateFormat)
            :
            base(profile, dateFormat)
        {
            _format = format;
        }

        public override IExportData ProcessItem(IMailItem item, DateTime maxExportTime)
        {
            // The format's name in lower case, for example png for ImageFormat.Png, selects the
            // type of image.
            return HtmlExporterHelper.ConvertMailBody(Profile, DateFormat, item, maxExportTime, _format.ToString().ToLowerInvariant());
        }
    }
}
