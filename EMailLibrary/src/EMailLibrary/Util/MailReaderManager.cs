/*
 * Keeps a pool of mail-file readers behind one shared instance and lends them to callers by file
 * path. Each public operation claims a reader through GetReader under a factory-wide lock, locks
 * that reader while it delegates the call, and gives the claim back through ReleaseReader in a
 * finally block. A reader can be reused when it is idle or already claimed by the calling thread,
 * and its file path matches ignoring case. Once the pool reaches its limit, FreeQueueSlot evicts
 * idle readers from the front of the queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using EMailLibrary.PST.Readers;
using EMailLibrary.PST.Messaging;
using System.IO;
using System.Threading;

namespace EMailLibrary.Util
{
    public class MailReaderManager : IMailReaderManager
    {

        #region Singleton

        /// <summary>
        /// Runs only when the instance is collected; it drains the queue and disposes every reader
        /// still pooled, whether in use or not.
        /// </summary>
        ~MailReaderManager()
        {
            if ((PooledReaders != null) && (PooledReaders.Count > 0))
            {
                ReaderWithUsage readerWU = null;
                while (PooledReaders.TryDequeue(out readerWU))
                {
                    readerWU.Dispose();
                }
            }
        }

        /// <summary>
        /// Lazy's default thread-safe mode builds the single instance on the first read of
        /// Instance, even when that read is concurrent.
        /// </summary>
        private static readonly Lazy<MailReaderManager> _instance = new Lazy<MailReaderManager>(() => new MailReaderManager());
        public static MailReaderManager Instance
        {
            get
            {
                return MailReaderManager._instance.Value;
            }
        }

        #endregion

        /// <summary>
        /// The pool size at which FreeQueueSlot starts evicting; readers in use count toward it.
        /// </summary>
        private static readonly int READER_CNT_LIMIT = 8;
        /// <summary>
        /// Serializes lookup, creation, eviction and claiming in GetReader; the work on a reader
        /// locks the reader itself instead, so calls on different readers can run at once.
        /// </summary>
        private object _readerFactoryLockObj = new object();

        protected MailReaderManager()
        {
            PooledReaders = new ConcurrentQueue<ReaderWithUsage>();
        }

        /// <summary>
        /// True when "thunderbird" appears anywhere in the path, in any case, and the path has no
        /// extension, e.g. "C:\Thunderbird\Inbox" gives true and "C:\Thunderbird\Inbox.mbox" gives
        /// false.
        /// </summary>
        protected bool IsExtensionlessThunderbirdMBOXFile(string filePath)
        {
            return (filePath.ToLower().Contains("thunderbird")) && (string.IsNullOrEmpty(Path.GetExtension(filePath)));
        }

        public ConcurrentQueue<ReaderWithUsage> PooledReaders { get; set; }

        /// <summary>
        /// Same shape as the methods below: claim, lock, delegate, then release in finally so a
        /// throwing reader still drops its claim.
        /// </summary>
        public virtual void WriteAttachment(string sourceMailFilePath, PST.Messaging.Attachment att, Stream stream)
        {
            ReaderWithUsage readerWithUsage = null;
            try
            {
                readerWithUsage = GetReader(sourceMailFilePath);
                // Monitor locks are reentrant, so a nested call from this thread that gets the
                // same reader back does not block here.
                lock (readerWithUsage)
                {
                    readerWithUsage.Reader.WriteAttachment(att, stream);
                }                
            }
            finally
            {
                ReleaseReader(readerWithUsage);
            }
        }

        public virtual void SaveMessage(string sourceMailFilePath, PST.Messaging.Message msg, string path)
        {
            ReaderWithUsage readerWithUsage = null;
            try
            {
                readerWithUsage = GetReader(sourceMailFilePath);
                lock (readerWithUsage)
                {
                    readerWithUsage.Reader.SaveMessage(msg, path);
                }
            }
            finally
            {
                ReleaseReader(readerWithUsage);
            }
        }

        /// <summary>
        /// As an iterator, like the overload below, it keeps the reader in use until enumeration
        /// ends.
        /// </summary>
        public virtual IEnumerable<PST.Messaging.Message> ReadMessages(string sourceMailFilePath, string folderEntryID)
        {
            ReaderWithUsage readerWithUsage = null;
            try
            {
                readerWithUsage = GetReader(sourceMailFilePath);
                lock (readerWithUsage)
                {
                    // The lock and the claim are held across each yield, for as long as the caller
                    // keeps enumerating.
                    foreach (var m in readerWithUsage.Reader.ReadMessages(folderEntryID)) yield return m;
                }
            }
            finally
            {
                ReleaseReader(readerWithUsage);
            }
        }

        public virtual IEnumerable<PST.Messaging.Message> ReadMessages(string sourceMailFilePath, PST.Messaging.Folder mailFolder, bool includeSubfolders = false)
        {
            ReaderWithUsage wuReader = null;
            try
            {
                wuReader = GetReader(sourceMailFilePath);
                lock (wuReader)
                {
                    var e = wuReader.Reader.ReadMessages(mailFolder, includeSubfolders);
                    foreach (var m in e) yield return m;
                }
            }
            finally
            {
                ReleaseReader(wuReader);
            }
        }

        public virtual PST.Messaging.Folder GetFolder(string sourceMailFilePath, string mailFolderPath)
        {
            ReaderWithUsage readerWithUsage = null;
            try
            {
                readerWithUsage = GetReader(sourceMailFilePath);
                lock (readerWithUsage)
                {
                    // Null, empty or "/" returns the root folder; any other path goes to the
                    // reader's own folder lookup.
                    return ((string.IsNullOrEmpty(mailFolderPath)) || (mailFolderPath == "/")) ? readerWithUsage.Reader.RootFolder : readerWithUsage.Reader.GetFolder(mailFolderPath);
                }
            }
            finally
            {
                ReleaseReader(readerWithUsage);
            }
        }

        public virtual PST.Messaging.Message ReadMessage(string sourceMailFilePath, string entryID)
        {
            ReaderWithUsage readerWithUsage = null;
            try
            {
                readerWithUsage = GetReader(sourceMailFilePath);
                lock (readerWithUsage)
                {
                    // The result is computed inside the lock; the lock is left first and the
                    // finally then releases the claim.
                    return readerWithUsage.Reader.ReadMessage(entryID);
                }
            }
            finally
            {
                ReleaseReader(readerWithUsage);
            }
        }

        protected virtual ReaderWithUsage GetReader(string path)
        {
            lock (_readerFactoryLockObj)
            {
                // At the limit with every reader in use, this keeps cycling the queue and does not
                // return until another thread releases one.
                FreeQueueSlot();
                ReaderWithUsage reader = null;
                // Only the pooled reader's path is trimmed before comparing; the argument is
                // lowercased but not trimmed.
                var rdr = PooledReaders.Where(x => ((x.InUseByThreadWithAnId == Thread.CurrentThread.ManagedThreadId) || (!x.InUse)) && (x.Reader.FilePath.ToLower().Trim() == path.ToLower()));
                // No idle or own match: a new reader is created even if an in-use reader of
                // another thread has the same file open.
                if ((rdr == null) || (rdr.Count() <= 0))
                {
                    // An extensionless Thunderbird path is opened as MBOX; any other path lets the
                    // factory choose the container type.
                    IReader r = IsExtensionlessThunderbirdMBOXFile(path) ? ReaderFactory.GetReader(path, MailContainerType.MBOX) : ReaderFactory.GetReader(path);
                    var root = r.RootFolder;
                    reader = new ReaderWithUsage(r);
                    // New readers go to the tail, so eviction from the front reaches older ones
                    // first.
                    PooledReaders.Enqueue(reader); // add new reader for the current thread               
                }
                else
                {
                    // With several matches the one nearest the front of the queue is taken.
                    reader = rdr.First();
                }

                // Claimed before the lock is left, so no other thread takes or evicts it before the
                // caller locks it; nested calls of this thread count up.
                reader.UseCount++;
                reader.InUseByThreadWithAnId = Thread.CurrentThread.ManagedThreadId;
                reader.InUse = true;
                return reader;
            }
        }

        /// <summary>
        /// Ends one use claimed by GetReader, null when GetReader threw; the last of this thread's
        /// nested uses to end resets the flags, even if the reader call threw.
        /// </summary>
        protected void ReleaseReader(ReaderWithUsage readerWithUsage)
        {
            // Pre-decrement: nested uses going 2 to 1 keep the claim, and 1 to 0 frees the reader.
            if ((readerWithUsage != null) && (--readerWithUsage.UseCount == 0))
            {
                readerWithUsage.InUseByThreadWithAnId = 0;
                readerWithUsage.InUse = false;
            }
        }

        /// <summary>
        /// For example, with 8 pooled readers and an idle one at the front, that reader is
        /// disposed, the count drops to 7 and the loop stops.
        /// </summary>
        protected void FreeQueueSlot()
        {            
            // Readers held by this thread are not released while it waits here, so when it holds
            // them all the pool goes over the limit instead.
            while ((PooledReaders.Count >= READER_CNT_LIMIT) && PooledReaders.Any(x => x.InUseByThreadWithAnId != Thread.CurrentThread.ManagedThreadId))
            {
                ReaderWithUsage readerWithUsage = null;
                // An empty queue leaves nothing to evict.
                if (!PooledReaders.TryPeek(out readerWithUsage)) 
                    break;
                // Only the front reader is tested; an idle reader further back waits until
                // rotation brings it forward.
                if (!readerWithUsage.InUse)
                {
                    if (PooledReaders.TryDequeue(out readerWithUsage))
                    {
                        readerWithUsage.Dispose();
                        readerWithUsage = null;
                    }
                }
                else
                {
                    // A busy reader moves to the tail so the next one is examined; the loop does
                    // not sleep between passes.
                    if (PooledReaders.TryDequeue(out readerWithUsage))
                        PooledReaders.Enqueue(readerWithUsage);
                }           
            }
        }

    }
}
