using System;
using System.Collections.Generic;
using System.IO;
using App.Export.Wrappers;
using App.Strings;
using Zaltenor.Mail;

namespace Zaltenor.Export.Exporters
{
    /// <summary>
    /// Writes each item as a CSV file of its own (the header line and the item's row), when the
    /// item is committed, so the row can list its stored attachments.
    /// </summary>
    public class CsvExporter : ExporterBase
    {
        public CsvExporter(ExportProfile profile, string dateFormat)
            : base(profile, dateFormat)
        {
        }

        public override bool Init(IRepository irep)
        {
            Init();
            return true;
        }

        public override IExportData ProcessItem(IMailItem item, DateTime maxExportTime)
        {
            return new DocumentExportData(StringTable.GetString704());
        }

        public override void Commit(string path, IMailItem item, List<FileData> storedFiles)
        {
            string row = GetHeaderTablePart(item);
            if (SaveAttachments)
            {
                row += GetHeaderTablePart(item, _encoding, storedFiles);
            }
            try
            {
                File.WriteAllText(path, GetHeader() + row + Environment.NewLine, _encoding);
            }
            catch (Exception ex)
            {
                throw new ExportItemException(Localizer.Folder_ErrorCantCommitFile + path, ex);
            }
        }
    }
}
