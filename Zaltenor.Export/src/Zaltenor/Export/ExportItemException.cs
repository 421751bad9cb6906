using System;

namespace Zaltenor.Export
{
    /// <summary>
    /// One item could not be exported; the export goes on with the others.
    /// </summary>
    public class ExportItemException : Exception
    {
        public ExportItemException(string message)
            : base(message)
        {
        }

        public ExportItemException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Whether the user is asked what to do (with stop-on-error set). Every item error is.
        /// </summary>
        public bool IsCritical()
        {
            return true;
        }
    }
}
