using System;
using System.Collections.Generic;

namespace Zaltenor.Export
{
    /// <summary>
    /// Where export data is stored: a folder, a zip file or a single document.
    /// </summary>
    public interface IRepository : ICloneable
    {
        string OutputDir { set; }

        bool ExportStopped { set; }

        /// <summary>
        /// False ends the export without a message.
        /// </summary>
        bool Init();

        /// <summary>
        /// Gives the full path, without extension, for a place from the grouping manager.
        /// </summary>
        string PreStore(string place);

        /// <summary>
        /// Stores the data at path and gives the name of the stored file. Called with nulls it
        /// gives the single output file of a single-file export.
        /// </summary>
        string Store(string path, IExportData data, bool processAttachment, IExporter iexp);

        void StoreAttachments(string path, IExportData data, bool processAttachment, List<FileData> attachmentFiles, ref DateTime maxExportTime);

        void Commit(bool processAttachment, List<FileData> attachmentFiles, ref DateTime maxExportTime, bool commitAll, int timeout);

        /// <summary>
        /// The attachments stored for the current item; may be null.
        /// </summary>
        List<FileData> GetStoredFilesList();

        /// <summary>
        /// Removes what was stored for the current item, before it is tried again.
        /// </summary>
        void Revert();

        void Finish();
    }
}
