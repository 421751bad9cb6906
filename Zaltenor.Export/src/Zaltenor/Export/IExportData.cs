using System;
using Zaltenor.Mail;

namespace Zaltenor.Export
{
    /// <summary>
    /// What an exporter made of one item, handed to the repository to be stored.
    /// </summary>
    public interface IExportData : IDisposable
    {
        IMailItem Item { get; set; }
    }
}
