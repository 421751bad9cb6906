/*
 * Wraps one IReader with the claim state the pool reads and writes: an in-use flag, the claiming
 * thread's managed id and a count of nested uses. Dispose disposes the wrapped reader once and
 * clears it.
 */
using System;
using System.IO;

namespace EMailLibrary.Util
{
    public class ReaderWithUsage: IDisposable
    {
        /// <summary>
        /// Volatile so that other threads scanning the pool see the latest claim and release
        /// writes.
        /// </summary>
        public volatile bool InUse;
        /// <summary>
        /// Set back to 0 when the last nested use is released.
        /// </summary>
        public volatile int InUseByThreadWithAnId;
        /// <summary>
        /// Calls of the claiming thread that hold the reader, nested ones included.
        /// </summary>
        public int UseCount;

        public bool IsInUse
        {
            get
            {
                return InUse;
            }
        }

        public int InUseByThreadWithAnIdEx
        {
            get
            {
                return InUseByThreadWithAnId;
            }
        }

        public string FileName
        {
            get
            {
                // Null once disposed, because Dispose clears Reader.
                return (Reader != null) ? Path.GetFileName(Reader.FilePath) : null;
            }
        }

        public PST.Readers.IReader Reader { get; set; }

        public ReaderWithUsage(PST.Readers.IReader reader)
        {
            Reader = reader;
            InUse = false;
        }

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// With disposing false only the flag is set; later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    Reader.Dispose();
                    Reader = null;
                }

                disposedValue = true;
            }
        }        

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}
