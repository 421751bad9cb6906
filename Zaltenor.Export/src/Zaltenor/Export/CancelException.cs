using System;

namespace Zaltenor.Export
{
    /// <summary>
    /// The user stopped the export.
    /// </summary>
    public class CancelException : Exception
    {
        public CancelException(string message)
            : base(message)
        {
        }
    }
}
