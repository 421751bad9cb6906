using Zaltenor.Export;
using Zaltenor.Mail;

namespace App.Export.Wrappers
{
    /// <summary>
    /// Export data that a repository writes as one file: the repository picks the name (the
    /// place plus Extension) and calls Write.
    /// </summary>
    public abstract class ExportData : IExportData
    {
        public IMailItem Item { get; set; }

        /// <summary>
        /// The extension of the file, with its dot.
        /// </summary>
        public abstract string Extension { get; }

        public abstract void Write(string fileName);

        public virtual void Dispose()
        {
        }
    }
}
