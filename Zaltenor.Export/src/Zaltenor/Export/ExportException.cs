using System;

namespace Zaltenor.Export
{
    /// <summary>
    /// The whole export failed.
    /// </summary>
    public class ExportException : Exception
    {
        public ExportException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
