using System;
using System.IO;

using App.Export.Wrappers;
using Zaltenor.Mail;

namespace Zaltenor.Export.Exporters
{
    /// <summary>
    /// Exports a message as an EML file.
    /// </summary>
    public class EmlExporter : SimpleExporter
    {
        public EmlExporter(ExportProfile profile, string dateFormat)
            :
            base(profile, dateFormat)
        {
        }

        public override IExportData ProcessItem(IMailItem item, DateTime maxExportTime)
        {
            return new FileExportData(SaveToTempFile(item), true);
        }

        /// <summary>
        /// Saves the message as EML into a new temp file and gives its path.
        /// </summary>
        internal static string SaveToTempFile(IMailItem item)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".eml");
            item.SaveToEML(path);
            return path;
        }
    }
}
