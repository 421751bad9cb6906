using System;
using System.Collections.Generic;
using Zaltenor.Mail;

namespace Zaltenor.Export
{
    /// <summary>
    /// Turns a mail item into export data of one format. ExportManager gives each parallel task
    /// its own clone.
    /// </summary>
    public interface IExporter : ICloneable
    {
        bool SaveAttachments { get; }

        IExportData ProcessItem(IMailItem item, DateTime maxExportTime, bool processAttachment, ref List<FileData> attachmentFiles);

        void SaveAttachmentsInfo(List<FileData> storedFiles, IMailItem item);

        /// <summary>
        /// False ends the export without a message.
        /// </summary>
        bool Init(IRepository irep);

        void Finish(IRepository irep);

        void Commit(string path, IMailItem item, List<FileData> storedFiles);
    }
}
