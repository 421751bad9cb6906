/*
 * Shared base for the file readers. The constructor checks the license and then takes the input
 * stream, which stays in use for the reader's lifetime. Subclasses supply the root folder, message
 * reading, attachment writing and saving. The base adds path-based folder lookup that walks
 * RootFolder's subfolders one segment at a time. Close and Dispose both close the input stream,
 * but only Dispose records that it has done so and guards against repeating it.
 */
using EMailLibrary.License;
using EMailLibrary.PST.Messaging;
using System;
using System.Collections.Generic;
using System.IO;

namespace EMailLibrary.PST.Readers
{
    internal abstract class BaseReader : IReader, IDisposable
    {
        /// <summary>
        /// Encapsulated input stream. Valid while reader is alive.
        /// </summary>
        protected Stream InputStream { get; set; }

        /// <summary>
        /// Root folder of the underlying file.
        /// </summary>
        public abstract Messaging.Folder RootFolder { get; }

        /// <summary>
        /// Underlying file path.
        /// </summary>
        public String FilePath { get; set; }

        /// <summary>
        /// dispose has already been called on this reader
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// dispose has already been called on this reader
        /// </summary>
        protected bool IsDisposed
        {
            get { return isDisposed; }
            set { this.isDisposed = value; }
        }        

        /// <summary>
        /// The license check runs before the stream is stored. If it fails, the reader never takes
        /// ownership of the stream, and the caller must still close it.
        /// </summary>
        protected BaseReader(Stream inputStream)
        {
            if (!LicenseManager.VerifyLicense())
                throw new Exception("EMail library license verification failed.");
            InputStream = inputStream;
        }

        /// <summary>
        /// Unlike Dispose, Close has no null check and does not set isDisposed, so a later Dispose
        /// call closes the stream a second time.
        /// </summary>
        public void Close()
        {
            InputStream.Close();
            InputStream.Dispose();
        }

        public abstract IEnumerable<Messaging.Message> ReadMessages(Folder folder, Boolean includeSubfolders = false);


        /// <summary>
        /// folderPath must not be null, because Trim runs before the whitespace check. Empty,
        /// blank, "\\" or "/" return the root. Otherwise each segment is matched in turn:
        /// "Inbox/Work" finds Inbox under the root, then Work under Inbox. Once a segment is
        /// missing, the result is null for the rest of the path.
        /// </summary>
        public virtual Folder GetFolder(String folderPath)
        {
            if (folderPath.Trim() == "\\" || folderPath.Trim() == "/" || String.IsNullOrWhiteSpace(folderPath))
                return RootFolder;

            // Both slash styles are accepted, and empty entries are removed, so "//Inbox\\"
            // resolves the same as "Inbox".
            string[] folders = folderPath.Split(new char[]{'/', '\\'}, StringSplitOptions.RemoveEmptyEntries);
            Folder retVal = RootFolder;
            foreach (string folderName in folders)
                retVal = GetSubfolderByName(folderName, retVal);
            
            return retVal;            
        }

        /// <summary>
        /// Matches names case-insensitively after trimming and returns the first match among
        /// duplicates. A null folder or a null SubFolders list yields null, which lets a failed
        /// lookup carry through the remaining segments of GetFolder.
        /// </summary>
        private Folder GetSubfolderByName(string folderName, Folder folder)
        {
            if (folder?.SubFolders == null)
                return null;
            foreach (Folder s in folder.SubFolders)
            {
                if (s.Name.ToLower().Trim() == folderName.ToLower().Trim())
                    return s;
            }
            return null;
        }

        public abstract void ReadMessage(Messaging.Message msg);

        public abstract void WriteAttachment(Messaging.Attachment att, Stream outStream);

        public abstract IEnumerable<Messaging.Message> ReadMessages(string folderEntryID);

        public abstract Messaging.Message ReadMessage(string EntryID);

        public abstract void SaveMessage(Messaging.Message msg, string path);
        public abstract void SaveMessage(Messaging.Message msg, Stream stream);

        #region IDisposable
        public void Dispose()
        {
            this.Dispose(true);
            // The stream has been released, so the finalizer no longer needs to run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false (the finalizer path) the stream is not touched, since it may
        /// already have been finalized. Either way the reader is marked disposed, so repeated calls
        /// do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.isDisposed)
                return;

            if (disposing && this.InputStream != null)
            {
                InputStream.Close();
                InputStream.Dispose();
            }
            this.isDisposed = true;
        }

        ~BaseReader()
        {
            this.Dispose(false);
        }
        #endregion // IDisposable
    }
}
