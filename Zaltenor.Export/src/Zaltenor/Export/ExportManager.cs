/*
 * Runs an export of mail items. DoExport picks an exporter, a grouping manager and a repository
 * from the profile and queues the items, with a cap for some single-file formats. Each item then
 * goes through ExportParallel and ExportRecursive, either inline or as a task on a
 * StaTaskScheduler that gets its own clones of the repository and exporter. ExportRecursive takes
 * one item through placement, pre-store, processing, storing, attachments and commits, checking a
 * per-item deadline and the shared cancel flag between stages. When an item fails, it copies the
 * source, appends to a failure log and may ask the user to abort, retry or ignore. Tasks share
 * progress, cancellation and the first escaping ExportException through instance fields guarded by
 * static locks, while static members cache profiles and attachment file types read from XML or
 * built-in defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Path = System.IO.Path;
using System.Linq;
using System.Drawing.Imaging;
using Enum = System.Enum;
using Zaltenor.Export.Repositories;
using Zaltenor.SmartFormats;
using Zaltenor.Mail;
using System.Windows.Forms;
using Zaltenor.Toys;
using Zaltenor.SmartFormats.Mergers;
using log4net;
using Zaltenor.Export.Exporters;
using System.Threading;
using System.Threading.Tasks;
using Zaltenor.Export.Properties;
using App.Export.Wrappers;
using App.Export.Writers;
using App.Strings;

namespace Zaltenor.Export
{
    /// <summary>
    /// Holds the state of one export run: the chosen exporter, grouping manager, repository and
    /// profile, the cancel flag, the progress counter and the stored failure. DoExport must run
    /// first, because ExportRecursive and GetPlaceForItem read igrp, irep and profile, which only
    /// DoExport assigns.
    /// </summary>
    public class ExportManager
    {
        /// <summary>
        /// Class-wide logger; DoExport's handlers use it through the class name because a local
        /// named log hides it there.
        /// </summary>
        static readonly ILog log = LogManager.GetLogger(typeof(ExportManager));

        #region Events
        /// <summary>
        /// Raised with Step 0 before any item runs and then once per finished item. A handler that
        /// sets Canceled stops the run: before the loop DoExport just returns, and after an item
        /// ExportParallel cancels the shared token.
        /// </summary>
        public event EventHandler<ProgressStatusEventArgs> ExportProgress;
        #endregion

        /// <summary>
        /// Copied into the repository's OutputDir by DoExport before the repository's Init is
        /// called, so it must be set before DoExport.
        /// </summary>
        string outputDir = string.Empty;

        #region Lockers
        /// <summary>
        /// These locks are static, so they are shared by every ExportManager instance, not only by
        /// the tasks of one run.
        /// </summary>
        static object exceptionsLocker = new object();
        /// <summary>
        /// Serializes the counter increment, the ETA maths and the ExportProgress call, so handlers
        /// never run concurrently.
        /// </summary>
        static object updatedProgressLocker = new object();
        /// <summary>
        /// Guards the shared grouping manager, whose GetPlaceForItem and Next must run as a pair
        /// for each item.
        /// </summary>
        static object exportLocker = new object();
        #endregion

        /// <summary>
        /// Used for submit and delivery times in the failure log and passed to each exporter and
        /// repository. DoExport also checks it for one substring to decide whether grouping names
        /// may use it.
        /// </summary>
        string dateFormat = DEFAULT_DATE_FORMAT;
        const string DEFAULT_DATE_FORMAT = "MM/dd/yyyy HH:mm:ss";
        /// <summary>
        /// Per-pass deadline in seconds; ExportRecursive adds it to the current time at the start
        /// of each pass and also passes it to the repository's Commit.
        /// </summary>
        int exportTimeout = DEFAULT_EXPORT_TIMEOUT;
        /// <summary>
        /// 20 * 60 = 1200 seconds, so by default each item pass has twenty minutes before the next
        /// checkpoint throws.
        /// </summary>
        const int DEFAULT_EXPORT_TIMEOUT = 20 * 60;
        /// <summary>
        /// Passed to the StaTaskScheduler and used as the ceiling in DoExport's task-throttling
        /// loop; the constructor lowers it in a 32-bit process.
        /// </summary>
        int exportThreadsCount = DEFAULT_EXPORT_THREADS_COUNT;
        const int DEFAULT_EXPORT_THREADS_COUNT = 15;
        /// <summary>
        /// When true, DoExport skips every item for which CUIFilter.ContainsCUI returns true;
        /// skipped items are not counted by the progress counter.
        /// </summary>
        bool excludeCUI = false;
        /// <summary>
        /// Set by StopExport, by a progress handler that cancels, or by Abort in the failure
        /// dialog. Each task reads it between stages and returns false. DoExport's finally deletes
        /// the failure log when it is set.
        /// </summary>
        bool cancelExport = false;
        /// <summary>
        /// Holds the last ExportException that escaped an item. DoExport stops queueing once it is
        /// set and rethrows it after both Finish calls, so its handler shows the error.
        /// </summary>
        ExportException exportException = null;
        /// <summary>
        /// Number of items finished so far, whatever their result. DoExport resets it to zero, and
        /// it only changes under updatedProgressLocker.
        /// </summary>
        int currIterationCount = 0;
        /// <summary>
        /// Queue of items for the run, filled by DoExport. GetRepository also gives the same object
        /// to the PDF and word-processor repositories.
        /// </summary>
        AccumulatorFilesInfo accumulationFilepathFiles = new AccumulatorFilesInfo();
        /// <summary>
        /// Assigned by DoExport. Each task works on its own clone, while XML and CSV exports use
        /// this instance directly on the calling thread.
        /// </summary>
        public IExporter iexp;

        /// <summary>
        /// Not cloned per task, so every task shares it; ExportRecursive reads and advances it only
        /// under exportLocker.
        /// </summary>
        public IGroupingManager igrp;
        /// <summary>
        /// Assigned by DoExport. Tasks receive clones, but ExportStopped, Finish and
        /// GetPlaceForItem use this instance.
        /// </summary>
        public IRepository irep;
        /// <summary>
        /// Profile of the current run. ExportRecursive reads the copy-folder entry and the
        /// error-dialog flag from its MiscProperties.
        /// </summary>
        public ExportProfile profile;

        /// <summary>
        /// Stores the requested settings first; the thread count may then be replaced for 32-bit
        /// processes.
        /// </summary>
        public ExportManager(string dateFormat = DEFAULT_DATE_FORMAT, int exportTimeout = DEFAULT_EXPORT_TIMEOUT, int exportThreadsCount = DEFAULT_EXPORT_THREADS_COUNT)
        {
            this.dateFormat = dateFormat;
            this.exportTimeout = exportTimeout;
            this.exportThreadsCount = exportThreadsCount;

            // IntPtr.Size is 4 only in a 32-bit process. There the count falls back to 1 unless
            // the requested value matches a case below.
            if (IntPtr.Size == 4)
            {
                this.exportThreadsCount = 1;

                // The switch tests the parameter, not the field just set to 1: the default 15
                // becomes 2, a request for 40 becomes 4, and any other value stays at 1.
                switch (exportThreadsCount)
                {
                    case DEFAULT_EXPORT_THREADS_COUNT:
                        this.exportThreadsCount = 2;
                        break;

                    case 40:
                        this.exportThreadsCount = 4;
                        break;
                }
            }
        }

        /// <summary>
        /// Destination handed to the repository; it is read once per DoExport, so changing it
        /// during a run has no effect on that run.
        /// </summary>
        public string OutputDir
        {
            get
            {
                return outputDir;
            }
            set
            {
                outputDir = value;
            }
        }

        /// <summary>
        /// Performs the actual export recursively if necessary
        /// </summary>
        public bool ExportRecursive(IRepository irep, IExporter iexp, IMailItem item, DateTime startTime, bool processAttachment, ref List<FileData> attachmentFiles, ref DateTime maxExportTime)
        {
            // Each pass runs the stages in a fixed order: place, PreStore, ProcessItem, Store,
            // attachments, repository Commit, attachment info, then exporter Commit. After each
            // stage it throws ExportItemException if the deadline has passed, or returns false if
            // the export was cancelled. The catch below handles that exception, and a Retry answer
            // sets repeatProcessing so the do-while runs the same item again.
            using (Log log2 = new Log(StringTable.GetString16()))
            {
                // Cleared at the start of each pass and set only by the Retry answer, so a pass
                // without Retry ends the loop.
                var repeatProcessing = false;

                do
                {
                    // The deadline starts with each pass, so each item, and each retry of it, gets
                    // the full exportTimeout seconds; callees can push it further because it is
                    // passed by ref.
                    maxExportTime = DateTime.Now + new TimeSpan(0, 0, exportTimeout);
                    log2.Info(StringTable.GetString17() + item.Header.Subject);

                    repeatProcessing = false;
                    // Stays empty for attachment processing, because grouping is skipped then;
                    // PreStore still receives it.
                    var path = string.Empty;
                    // Declared outside the try so the finally can dispose whatever ProcessItem
                    // returned, including on an early return or a retry.
                    IExportData data = null;
                    try
                    {
                        // Attachment passes reuse the parent's placement, so they neither ask for
                        // a place nor advance the grouping manager.
                        if (!processAttachment)
                        {
                            // For getting folder, we should have access to data and header
                            lock (exportLocker)
                            {
                                // Next moves the shared grouping manager on after this item's
                                // place is taken; without the lock two tasks could take the same
                                // place or skip one.
                                path = igrp.GetPlaceForItem(item);
                                igrp.Next();
                            }
                        }

                        // Same checkpoint after every stage: a passed deadline becomes an
                        // ExportItemException for the catch below, while cancellation returns
                        // false without logging a failure.
                        if (DateTime.Now > maxExportTime)
                        {
                            throw new ExportItemException(StringTable.GetString18());
                        }

                        if (cancelExport)
                        {
                            return false;
                        }

                        // The repository turns the grouping place into its own path; later stages
                        // and the failure handler use the returned value.
                        path = irep.PreStore(path);

                        if (DateTime.Now > maxExportTime)
                        {
                            throw new ExportItemException(StringTable.GetString18());
                        }

                        if (cancelExport)
                        {
                            return false;
                        }

                        log2.Info(StringTable.GetString19());
                        // The deadline is passed by value here, so the exporter can read it but
                        // not extend it; the attachment list is passed by ref and may be replaced.
                        data = iexp.ProcessItem(item, maxExportTime, processAttachment, ref attachmentFiles);
                        log2.Info(StringTable.GetString20());

                        if (DateTime.Now > maxExportTime)
                        {
                            throw new ExportItemException(StringTable.GetString18());
                        }

                        if (cancelExport)
                        {
                            return false;
                        }

                        // Makes sure the processed data points back to its source item when the
                        // exporter did not set it.
                        if (data != null && data.Item == null)
                        {
                            data.Item = item;
                        }

                        // Only top-level items are written by Store, and its returned path
                        // replaces the pre-store path for the attachment and commit steps.
                        if (!processAttachment)
                        {
                            log2.Info(StringTable.GetString21());
                            path = irep.Store(path, data, processAttachment, iexp);
                            log2.Info(StringTable.GetString22());
                        }

                        if (DateTime.Now > maxExportTime)
                        {
                            throw new ExportItemException(StringTable.GetString18());
                        }

                        if (cancelExport)
                        {
                            return false;
                        }

                        // The attachment folder comes from the stored item's path.
                        // StoreAttachments gets the deadline by ref, so a long attachment save can
                        // extend the time left for this pass.
                        if (iexp.SaveAttachments)
                        {
                            log2.Info(StringTable.GetString23());
                            var attPath = igrp.GetPlaceForAttachments(path);
                            log2.Info(StringTable.GetString24());

                            if (DateTime.Now > maxExportTime)
                            {
                                throw new ExportItemException(StringTable.GetString18());
                            }

                            if (cancelExport)
                            {
                                return false;
                            }

                            log2.Info(StringTable.GetString25());
                            irep.StoreAttachments(attPath, data, processAttachment, attachmentFiles, ref maxExportTime);
                            log2.Info(StringTable.GetString26());

                            if (DateTime.Now > maxExportTime)
                            {
                                throw new ExportItemException(StringTable.GetString18());
                            }

                            if (cancelExport)
                            {
                                return false;
                            }
                        }

                        log2.Info(StringTable.GetString27());
                        // Commits the repository with the same deadline by ref; the trailing true
                        // and exportTimeout are handed on as they are.
                        irep.Commit(processAttachment, attachmentFiles, ref maxExportTime, true, exportTimeout);
                        log2.Info(StringTable.GetString28());

                        if (DateTime.Now > maxExportTime)
                        {
                            throw new ExportItemException(StringTable.GetString18());
                        }

                        if (cancelExport)
                        {
                            return false;
                        }

                        // For top-level items only, the list of stored files goes back to the
                        // exporter as attachment info before the exporter commits. Without
                        // SaveAttachments, allFiles stays null in that Commit call.
                        if (!processAttachment)
                        {
                            List<FileData> allFiles = null;
                            if (iexp.SaveAttachments)
                            {
                                allFiles = irep.GetStoredFilesList();
                                if (allFiles != null)
                                {
                                    iexp.SaveAttachmentsInfo(allFiles, item);
                                }
                            }

                            if (DateTime.Now > maxExportTime)
                            {
                                throw new ExportItemException(StringTable.GetString18());
                            }

                            if (cancelExport)
                            {
                                return false;
                            }

                            log2.Info(StringTable.GetString29());
                            iexp.Commit(path, item, allFiles);
                            log2.Info(StringTable.GetString30());

                            if (DateTime.Now > maxExportTime)
                            {
                                throw new ExportItemException(StringTable.GetString18());
                            }

                            if (cancelExport)
                            {
                                return false;
                            }
                        }
                    }
                    catch (ExportItemException te)
                    {
                        // Failure handling is serialized across tasks: copying, log appends and
                        // the dialog run one at a time, so other failing tasks wait while the
                        // dialog is open.
                        lock (exceptionsLocker)
                        {
                            var copyDir = string.Empty;

                            var dir = string.Empty;
                            // The item's own output folder is kept as the last fallback for the
                            // copy folder.
                            if (!string.IsNullOrEmpty(path))
                            {
                                dir = Path.GetDirectoryName(path);
                            }

                            // Copy folder precedence: the profile's copy-folder property, then
                            // Settings.Default.LastUsedFolder, then the folder of the failed path.
                            // If all are empty, nothing is copied and no log is written.
                            if (!string.IsNullOrEmpty(profile.MiscProperties[StringTable.GetString31()].Value))
                            {
                                copyDir = profile.MiscProperties[StringTable.GetString31()].Value;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(Settings.Default.LastUsedFolder))
                                {
                                    copyDir = Settings.Default.LastUsedFolder;
                                }
                                else if (!string.IsNullOrEmpty(dir))
                                {
                                    copyDir = dir;
                                }
                            }

                            var targetCopyPath = copyDir;
                            var outputFilename = StringTable.GetString1();

                            if (!string.IsNullOrEmpty(targetCopyPath))
                            {
                                try
                                {
                                    // The copy is named after the source file; container and
                                    // message formats get a new extension because the item is
                                    // saved out of them rather than copied.
                                    outputFilename = Path.GetFileName(item.Header.SourcePath);

                                    if (item.Header.SourceFormat == MailFileFormat.PST1 || item.Header.SourceFormat == MailFileFormat.PST2 || item.Header.SourceFormat == MailFileFormat.MSG)
                                    {
                                        outputFilename = Path.ChangeExtension(outputFilename, StringTable.GetString32());
                                    }
                                    else if (item.Header.SourceFormat == MailFileFormat.E3DB)
                                    {
                                        outputFilename = Path.ChangeExtension(outputFilename, StringTable.GetString33());
                                    }

                                    // The copy is made only when the export target's extension
                                    // differs from the copy's. For example, a .pdf target from a
                                    // source whose copy name ends in .eml is copied, while equal
                                    // extensions skip the copy but still write the log.
                                    var outputExt = Path.GetExtension(path).ToLower().Trim();
                                    var inputExt = Path.GetExtension(outputFilename).ToLower().Trim();

                                    if (outputExt != inputExt)
                                    {
                                        var copyFile = true;
                                        // Only an earlier copy of the item's own source file is
                                        // replaced; messages saved out of one mail file share a
                                        // name, so their copies are kept under suffixes.
                                        if (File.Exists(Path.Combine(targetCopyPath, outputFilename)) && outputFilename == Path.GetFileName(item.Header.SourcePath))
                                        {
                                            // Due previous attempt may be succesfully processed this item
                                            try
                                            {
                                                File.Delete(Path.Combine(targetCopyPath, outputFilename));
                                            }
                                            catch
                                            {
                                                copyFile = false;
                                            }
                                        }

                                        // Creates the copy folder on first use, so a fresh
                                        // copy-folder setting works without preparation.
                                        if (!Directory.Exists(targetCopyPath))
                                        {
                                            Directory.CreateDirectory(targetCopyPath);
                                        }

                                        var exportHelper = new ExportHelper();
                                        // The helper receives the folder, the name and a fixed
                                        // string and returns the name to use. The result is then
                                        // joined to the folder to make a full path.
                                        outputFilename = exportHelper.AddSuffixToFilename(targetCopyPath, outputFilename, StringTable.GetString34());
                                        outputFilename = Path.Combine(targetCopyPath, outputFilename);

                                        if (copyFile)
                                        {
                                            // Plain source files are copied byte for byte. Items
                                            // from container or message formats are written with
                                            // item.Save instead, and a failure of that save is
                                            // ignored, so the log is still written.
                                            if (item.Header.SourceFormat != MailFileFormat.PST1 && item.Header.SourceFormat != MailFileFormat.PST2 && item.Header.SourceFormat != MailFileFormat.E3DB && item.Header.SourceFormat != MailFileFormat.MSG)
                                            {
                                                File.Copy(item.Header.SourcePath, outputFilename);
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    item.Save(outputFilename);
                                                }
                                                catch { }
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any failure while copying becomes an ExportException. It
                                    // leaves this handler and ExportRecursive, and ExportParallel
                                    // records it and cancels the shared token.
                                    throw new ExportException(Localizer.Exception_CopyFailedTo, ex);
                                }
                            }

                            // Builds one log entry per failed item, starting with the error text
                            // and then adding source, copy and header details.
                            if (!string.IsNullOrEmpty(copyDir))
                            {
                                var failInfoText = string.Empty;

                                // Up to three exception levels are reported, innermost first;
                                // deeper inner exceptions are not included.
                                if (te.InnerException == null)
                                {
                                    failInfoText += string.Format(StringTable.GetString35(), te.Message);
                                }
                                else
                                {
                                    if (te.InnerException.InnerException == null)
                                    {
                                        failInfoText += string.Format(StringTable.GetString36(), te.InnerException.Message, te.Message);
                                    }
                                    else
                                    {
                                        failInfoText += string.Format(StringTable.GetString37(), te.InnerException.InnerException.Message, te.InnerException.Message, te.Message);
                                    }
                                }

                                failInfoText += string.Format(StringTable.GetString38(), item.Header.SourcePath);

                                // The copy's name is logged only when it differs from the source
                                // file name, for example after an extension change or an added
                                // suffix.
                                if (Path.GetFileName(outputFilename) != Path.GetFileName(item.Header.SourcePath))
                                {
                                    failInfoText += string.Format(StringTable.GetString39(), outputFilename);
                                }

                                // Only items from the two PST formats record their path inside the
                                // container.
                                if (item.Header.SourceFormat == MailFileFormat.PST1 || item.Header.SourceFormat == MailFileFormat.PST2)
                                {
                                    failInfoText += string.Format(StringTable.GetString40(), item.Header.InternalPath);
                                }

                                failInfoText += string.Format(StringTable.GetString41(), item.Header.From);
                                failInfoText += string.Format(StringTable.GetString42(), item.Header.To);
                                failInfoText += string.Format(StringTable.GetString43(), item.Header.Subject);

                                // Times are added only when the header has them, formatted with
                                // the manager's dateFormat.
                                if (item.Header.HasSubmitTime)
                                {
                                    failInfoText += string.Format(StringTable.GetString44(), item.Header.SubmitTime.ToString(dateFormat));
                                }

                                if (item.Header.HasDeliveryTime)
                                {
                                    failInfoText += string.Format(StringTable.GetString45(), item.Header.DeliveryTime.ToString(dateFormat));
                                }

                                failInfoText += string.Format(StringTable.GetString46() + Environment.NewLine, item.Header.Size);

                                // Appends UTF-16 text to a fixed file name in the copy folder;
                                // DoExport's finally later looks for the same file name to report
                                // or delete it.
                                File.AppendAllText(Path.Combine(copyDir, StringTable.GetString47()), failInfoText, System.Text.Encoding.Unicode);
                            }

                            // A missing property or a value that does not parse as a bool falls
                            // into the catch and turns the dialog on.
                            bool showExceptionMessage = false;
                            try
                            {
                                showExceptionMessage = bool.Parse(profile.MiscProperties[StringTable.GetString48()].Value);
                            }
                            catch
                            {
                                showExceptionMessage = true;
                            }

                            // A cancel that arrived while this failure was handled skips the
                            // dialog, and the pass returns false.
                            if (cancelExport)
                            {
                                return false;
                            }

                            // The dialog appears only for exceptions that report themselves
                            // critical. Other failures, and Ignore, fall through, so the item
                            // still returns true after being logged.
                            if (showExceptionMessage && te.IsCritical())
                            {
                                var message = Localizer.EM_ErrorDuringExport + StringTable.GetString49() + item.Header.Subject + StringTable.GetString50() + te.Message;
                                if (te.InnerException != null)
                                {
                                    message += Environment.NewLine + te.InnerException.Message;
                                }
                                var button = NotifyBox.ShowQuestion(message, MessageBoxButtons.AbortRetryIgnore);

                                // Abort sets the shared cancel flag so every other task stops at
                                // its next checkpoint, then throws CancelException, which
                                // ExportParallel catches and answers by cancelling the token.
                                if (button == DialogResult.Abort)
                                {
                                    cancelExport = true;
                                    throw new CancelException(Localizer.EM_AbortedByUser);
                                }
                                else if (button == DialogResult.Retry)
                                {
                                    // Retry first reverts the repository's pending work, then
                                    // repeats the whole pass with a fresh deadline.
                                    irep.Revert();
                                    repeatProcessing = true;
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Runs on success, on failure, on early returns and before a retry, so
                        // each pass releases its own processed data.
                        if (data != null)
                        {
                            data.Dispose();
                            data = null;
                        }
                    }

                    Context.Yield();
                } while (repeatProcessing);
            }

            // Reached after success and also after a failure that was logged or ignored; only
            // cancellation returns false.
            return true;
        }

        /// <summary>
        /// Performs parallel export of mail items to specified format with some additional parameters. Could take a lot of time for huge amount of mail items.
        /// </summary>
        public bool ExportParallel(int index, CancellationToken ct, IRepository irep, IExporter iexp, IMailItem item, int totalEmailsCount, DateTime startTime)
        {
            // The finally disposes the item passed in: the clone for task-based exports, or the
            // queued item itself for XML and CSV.
            try
            {
                using (new Log(StringTable.GetString51()))
                {
                    // A task that starts after cancellation does nothing and is not counted toward
                    // progress.
                    if (cancelExport)
                    {
                        return false;
                    }

                    // Only an initial value; ExportRecursive resets the deadline at the start of
                    // every pass.
                    var maxExportTime = DateTime.Now + new TimeSpan(0, 0, exportTimeout);
                    List<FileData> attachments = new List<FileData>();
                    bool result = false;
                    // Any exception that escapes the per-item export, such as the CancelException
                    // after Abort, cancels the shared token so no further items are scheduled; the
                    // item still counts toward progress. An ExportException is kept for DoExport,
                    // which shows it once the export ends.
                    try
                    {
                        result = ExportRecursive(irep, iexp, item, startTime, false, ref attachments, ref maxExportTime);
                    }
                    catch (Exception ex)
                    {
                        // Only ExportException replaces the stored failure; other exception types
                        // leave the earlier value in place.
                        exportException = ex as ExportException ?? exportException;
                        cancellationTokenSource.Cancel();
                    }

                    // Counts the item even when it failed, so Step reaches Total only when every
                    // queued item has run.
                    lock (updatedProgressLocker)
                    {
                        currIterationCount++;

                        if (ExportProgress != null)
                        {
                            ProgressStatusEventArgs args = new ProgressStatusEventArgs();
                            args.Status.Total = totalEmailsCount;
                            args.Status.Step = currIterationCount;

                            // Remaining time is the average time per finished item times the items
                            // left. For example, 60 seconds after 10 of 40 items gives 6 seconds
                            // times 30, so 3 minutes.
                            var total = DateTime.Now - startTime;
                            total = TimeSpan.FromMilliseconds((float)total.TotalMilliseconds / currIterationCount * (totalEmailsCount - currIterationCount));

                            args.Status.Text = StringTable.GetString52() + currIterationCount.ToString() + StringTable.GetString53() + totalEmailsCount.ToString() + StringTable.GetString54() + Localizer.EM_ProgressDoneRemains + StringTable.GetString0() + string.Format(StringTable.GetString55(), total.Hours, total.Minutes, total.Seconds);

                            ExportProgress(this, args);

                            // A handler's cancel is turned into an OperationCanceledException from
                            // the shared token. A task then ends cancelled, and on the inline XML
                            // and CSV path DoExport's handler logs it and returns.
                            if (args.Canceled)
                            {
                                cancelExport = true;
                                cancellationTokenSource.Cancel();
                                ct.ThrowIfCancellationRequested();
                            }
                        }
                    }

                    // The index is the item's zero-based position in the queue snapshot and is
                    // used only in this log line.
                    log.Debug(string.Format(StringTable.GetString56(), index, item.Header.EntryId, item.Header.Subject));

                    return result;
                }
            }
            finally
            {
                if(item != null)
                {
                    item.Dispose();
                    item = null;
                }
            }
        }

        /// <summary>
        /// One token source per manager, shared by all tasks of the run. It is cancelled when an
        /// item throws, or when a progress handler cancels.
        /// </summary>
        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Performs export of mail items to specified format with some additional parameters. Could take a lot of time for huge amount of mail items.
        /// </summary>
        public void DoExport(ICollection<IMailItem> mailItems, ExportProfile profile)
        {
            // Runs the whole export on the calling thread. Items go inline for XML and CSV and as
            // tasks for every other format. The thread pumps window messages while waiting, and
            // any error is shown to the user rather than thrown.
            using (Log log = new Log(StringTable.GetString58()))
            {
                // Clears the stop flags that StopExport sets, so an earlier stop does not end this
                // run at once.
                ExportStatus.stopped = false;
                MergeStatus.stopped = false;

                // An empty or null list returns before the try, so the failure-log check in the
                // finally does not run.
                if (mailItems == null || mailItems.Count <= 0)
                {
                    return;
                }

                try
                {
                    // Total shown in progress; lowered to the cap if the item limit below cuts the
                    // queue.
                    var selectedMailItems = mailItems.Count;
                    this.profile = profile;
                    // Loaded here, before the export tasks read the convertible attachment types.
                    LoadAttachmentFileTypes();

                    iexp = GetExporter(profile, dateFormat);

                    // Grouping names may use the date format only when that format lacks one given
                    // substring.
                    var forUseInFilename = !dateFormat.Contains(StringTable.GetString59());

                    igrp = GetGroupingManager(profile, forUseInFilename);
                    irep = GetRepository(profile, this, accumulationFilepathFiles, dateFormat);

                    irep.OutputDir = OutputDir;
                    if (!irep.Init())
                    {
                        return;
                    }

                    if (!iexp.Init(irep))
                    {
                        return;
                    }

                    // The first progress event has Step 0 and an empty text, and lets a handler
                    // cancel before anything is queued.
                    ProgressStatusEventArgs args = new ProgressStatusEventArgs();
                    args.Status.Total = mailItems.Count;
                    args.Status.Step = 0;
                    args.Status.Text = StringTable.GetString1();

                    if (ExportProgress != null)
                    {
                        ExportProgress(this, args);
                    }

                    if (args.Canceled)
                    {
                        return;
                    }

                    IEnumerator<IMailItem> e = mailItems.GetEnumerator();
                    e.Reset();
                    log.Info(StringTable.GetString60());

                    // Unlimited unless the profile writes a single file; two single-file formats
                    // are capped at 500, or at 1000 or 2000 depending on whether attachments are
                    // converted or embedded.
                    var maxItemsCount = int.MaxValue;

                    var countOfAccumulateFiles = 0;

                    if (this.profile.Method == ExportProfile.epMethod.SingleFile)
                    {
                        if (this.profile.Format.ToLower() == StringTable.GetString61())
                        {
                            maxItemsCount = 500;
                        }
                        else {
                            if (this.profile.Format.ToLower() == StringTable.GetString62())
                            {
                                if (this.profile.AttachmentPolicy == ExportAttachmentAction.ConvertInclude || this.profile.AttachmentPolicy == ExportAttachmentAction.Embed)
                                {
                                    maxItemsCount = 1000;
                                }
                                else
                                {
                                    maxItemsCount = 2000;
                                }
                            }
                        }
                    }

                    // Null items are skipped and not counted. The cap check runs when one more
                    // item arrives, so for example 2500 items with a cap of 2000 queue 2000, warn
                    // once and set the progress total to 2000.
                    while (e.MoveNext())
                    {
                        if (e.Current != null)
                        {
                            if (countOfAccumulateFiles >= maxItemsCount)
                            {
                                NotifyBox.ShowWarning(string.Format(Localizer.EM_SelectedProfileLimitation, maxItemsCount));
                                selectedMailItems = countOfAccumulateFiles;
                                break;
                            }
                            else
                            {
                                AccumulatorTempFileInfo accumulatorTempFileInfo = new AccumulatorTempFileInfo();

                                accumulatorTempFileInfo.MailItem = e.Current;

                                accumulationFilepathFiles.filesList.AddLast(accumulatorTempFileInfo);

                                countOfAccumulateFiles++;
                            }
                        }
                    }

                    // Resets progress and the start time just before processing, so the time spent
                    // queueing does not count in the estimate.
                    currIterationCount = 0;
                    e.Reset();

                    DateTime startTime = DateTime.Now;
                    List<Task> tasks = new List<Task>();

                    // Concurrency of task-based exports is bounded by this scheduler's thread
                    // count, not by the loop below, which only waits.
                    StaTaskScheduler staTaskScheduler = new StaTaskScheduler(exportThreadsCount);

                    int index = 0;

                    // XML and CSV items run inline one after another, using the shared repository,
                    // exporter and item instead of clones.
                    var isExportRecursiveRequired = this.profile.Format == EnumHelper.GetDescription(ExportFormat.XML) || this.profile.Format == EnumHelper.GetDescription(ExportFormat.CSV);

                    var isLoopCanceled = false;
                    do
                    {
                        index = 0;

                        var accumulateFilepathFiles = accumulationFilepathFiles.filesList.ToList();

                        foreach (var item in (accumulationFilepathFiles.filesList.ToList()))
                        {
                            var mailItem = item.MailItem;

                            // Queueing stops at the first cancel or stored failure; items already
                            // queued as tasks still run and see the flag at their own checkpoints.
                            if (cancelExport || exportException != null)
                            {
                                isLoopCanceled = true;
                                break;
                            }

                            index++;
                            if (ExcludeCUI == false || !CUIFilter.ContainsCUI(mailItem))
                            {
                                if (isExportRecursiveRequired)
                                {
                                    ExportParallel(accumulateFilepathFiles.IndexOf(item), cancellationTokenSource.Token, irep, iexp, mailItem, selectedMailItems, startTime);
                                }
                                else
                                {
                                    try
                                    {
                                        // The lambda clones the repository and exporter inside the
                                        // task, so each task works on its own instances while the
                                        // grouping manager stays shared.
                                        var cloneMailItem = (IMailItem)mailItem.Clone();// Clone added to preload attachments, same to convert PST to EPST and then process it

                                        Task task = Task.Factory.StartNew(() => ExportParallel(accumulateFilepathFiles.IndexOf(item), cancellationTokenSource.Token, (IRepository)irep.Clone(), (IExporter)iexp.Clone(), cloneMailItem, selectedMailItems, startTime), cancellationTokenSource.Token, TaskCreationOptions.None, staTaskScheduler);
                                        tasks.Add(task);
                                    }
                                    catch (AggregateException e2)
                                    {
                                        foreach (var ex in e2.InnerExceptions)
                                        {
                                            throw e2.InnerException;
                                        }
                                    }
                                }
                            }
                        }

                        isLoopCanceled = true;

                        try
                        {
                            // Waits for the first task to finish. An empty array returns at once,
                            // as on the inline path, and a cancelled token throws, which the catch
                            // absorbs.
                            Task.WaitAny(tasks.ToArray(), cancellationTokenSource.Token);
                        }
                        catch (OperationCanceledException)
                        {
                            isLoopCanceled = true;
                        }

                        // Drops finished tasks every 10 ms and pumps this thread's window messages
                        // with Application.DoEvents, so the window keeps responding while tasks
                        // run.
                        do
                        {
                            tasks.RemoveAll(c => c.IsCompleted || c.IsFaulted || c.IsCanceled);
                            System.Threading.Thread.Sleep(10);
                            Application.DoEvents();
                        }
                        while (tasks.Count >= exportThreadsCount);

                    } while (!isLoopCanceled);

                    // Waits for every remaining task before finishing, still pumping messages.
                    do
                    {
                        tasks.RemoveAll(c => c.IsCompleted || c.IsFaulted || c.IsCanceled);
                        System.Threading.Thread.Sleep(10);
                        Application.DoEvents();
                    } while (tasks.Count > 0);

                    log.Info(StringTable.GetString63());

                    // The repository learns whether the run was stopped before Finish. The
                    // exporter finishes after the repository, receiving it.
                    irep.ExportStopped = cancelExport;
                    irep.Finish();

                    log.Info(StringTable.GetString64());

                    iexp.Finish(irep);

                    // A stored item failure is rethrown only after both Finish calls and reaches
                    // the ExportException handler below.
                    if (exportException != null)
                    {
                        throw exportException;
                    }
                }
                catch (OperationCanceledException e)
                {
                    ExportManager.log.Debug(e);
                    return;
                }
                catch (CancelException e)
                {
                    ExportManager.log.Debug(e);
                    return;
                }
                catch (ExportException ee)
                {
                    var message = Localizer.EM_ErrorDuringExport + StringTable.GetString49() + Environment.NewLine + ee.Message;
                    if (ee.InnerException != null)
                    {
                        message += Environment.NewLine + ee.InnerException.Message;
                    }
                    NotifyBox.ShowError(message);
                    return;
                }
                catch (Exception e)
                {
                    var message = Localizer.EM_ErrorDuringExport2 + Environment.NewLine + e.Message;
                    if (e.InnerException != null)
                    {
                        message += Environment.NewLine + e.InnerException.Message;
                    }
                    NotifyBox.ShowError(message);
                    return;
                }
                finally
                {
                    // In this path the copy folder falls back only to the last used folder, not to
                    // the output folder used per item; the program's Export sets it to the output
                    // folder, so the log is found there.
                    var copyDir = StringTable.GetString1();

                    // Uses the same copy-folder property as ExportRecursive, falling back to
                    // Settings.Default.LastUsedFolder.
                    if (!string.IsNullOrEmpty(profile.MiscProperties[StringTable.GetString31()].Value))
                    {
                        copyDir = profile.MiscProperties[StringTable.GetString31()].Value;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(Settings.Default.LastUsedFolder))
                        {
                            copyDir = Settings.Default.LastUsedFolder;
                        }
                    }

                    // Same log file name that ExportRecursive appends to.
                    copyDir = Path.Combine(copyDir, StringTable.GetString47());

                    if (File.Exists(copyDir))
                    {
                        // A cancelled run deletes its failure log; otherwise the user is told
                        // where the log is.
                        if (cancelExport)
                        {
                            FileInfo exceptionFile = new FileInfo(copyDir);
                            exceptionFile.Delete();
                        }
                        else
                        {
                            NotifyBox.ShowWarning(string.Format(Localizer.EM_LogFileLocation, copyDir));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Has an event-handler signature so it can be wired to a UI event. It sets the flags only;
        /// running tasks notice at their next checkpoint, and it does not cancel the token.
        /// </summary>
        public void StopExport(object sender, EventArgs e)
        {
            cancelExport = true;

            ExportStatus.stopped = true;
            MergeStatus.stopped = true;
        }

        /// <summary>
        /// The profile's format text is parsed by its enum description. CSV and XML pick a
        /// single-file or per-item exporter by the profile's method, and any format not listed
        /// throws NotImplementedException.
        /// </summary>
        static IExporter GetExporter(ExportProfile profile, string dateFormat)
        {
            IExporter iexp = null;

            switch ((ExportFormat)EnumHelper.ParseDescription(typeof(ExportFormat), profile.Format))
            {
                case ExportFormat.SourceFormat:
                case ExportFormat.WithoutBody:
                    iexp = new SimpleExporter(profile, dateFormat);
                    break;
                case ExportFormat.HTML:
                    iexp = new HtmlExporter(profile, dateFormat);
                    break;
                case ExportFormat.PDF:
                    iexp = new PipelineExporter(profile, dateFormat);
                    break;
                case ExportFormat.TXT:
                    iexp = new TextExporter(profile, dateFormat);
                    break;
                case ExportFormat.CSV:
                    if (profile.Method == ExportProfile.epMethod.SingleFile)
                    {
                        iexp = new FileDocumentExporter(profile, dateFormat);
                    }
                    else
                    {
                        iexp = new CsvExporter(profile, dateFormat);
                    }
                    break;
                case ExportFormat.MHT:
                    iexp = new ConvertingExporter(profile, dateFormat);
                    break;
                case ExportFormat.JPG:
                    iexp = new ImageExporter(profile, ImageFormat.Jpeg, dateFormat);
                    break;
                case ExportFormat.PNG:
                    iexp = new ImageExporter(profile, ImageFormat.Png, dateFormat);
                    break;
                case ExportFormat.BMP:
                    iexp = new ImageExporter(profile, ImageFormat.Bmp, dateFormat);
                    break;
                case ExportFormat.GIF:
                    iexp = new ImageExporter(profile, ImageFormat.Gif, dateFormat);
                    break;
                case ExportFormat.TIFF:
                    iexp = new ImageExporter(profile, ImageFormat.Tiff, dateFormat);
                    break;
                case ExportFormat.EML:
                    iexp = new EmlExporter(profile, dateFormat);
                    break;
                case ExportFormat.MBOX:
                    iexp = new MboxExporter(profile, dateFormat);
                    break;
                case ExportFormat.DOCX:
                    iexp = new WordProcessorExporter(profile, WordProcessorExporter.WordProcessorFormat.docx, dateFormat);
                    break;
                case ExportFormat.ODT:
                    iexp = new WordProcessorExporter(profile, WordProcessorExporter.WordProcessorFormat.odt, dateFormat);
                    break;
                case ExportFormat.XML: // XML exportation should be done in recursive way because of PST spliting
                    if (profile.Method == ExportProfile.epMethod.SingleFile)
                    {
                        iexp = new SingleXMLExporter(profile, dateFormat);
                    }
                    else
                    {
                        iexp = new XMLExporter(profile, dateFormat);
                    }
                    break;
                default:
                    throw new NotImplementedException(profile.Format + StringTable.GetString65());
            }
            return iexp;
        }
        /// <summary>
        /// One grouping manager type serves every format.
        /// </summary>
        static IGroupingManager GetGroupingManager(ExportProfile profile, bool forUseInFilename)
        {
            return new FileGroupingManager(profile, forUseInFilename);
        }


        /// <summary>
        /// Gives the repository-adjusted place for an item without advancing the grouping manager
        /// and without exportLocker; igrp and irep must already be set by DoExport.
        /// </summary>
        public string GetPlaceForItem(IMailItem item)
        {
            var place = igrp.GetPlaceForItem(item);
            return irep.PreStore(place);
        }
        /// <summary>
        /// Single-file profiles map PDF, CSV, DOCX, MBOX and XML to their repositories and give
        /// null for other formats. Other profiles use the XML repository for XML, otherwise a
        /// folder or zip repository by the profile's Store.
        /// </summary>
        static IRepository GetRepository(ExportProfile profile, ExportManager expMng, AccumulatorFilesInfo accumulateFilepathFiles, string dateFormat)
        {
            IRepository irep = null;

            Enum format = EnumHelper.ParseDescription(typeof(ExportFormat), profile.Format);

            if (profile.Method == ExportProfile.epMethod.SingleFile && format != null)
            {
                if ((ExportFormat)format == ExportFormat.PDF)
                {
                    irep = new PdfRepository(profile, expMng, accumulateFilepathFiles);
                }
                else if ((ExportFormat)format == ExportFormat.CSV)
                {
                    irep = new CsvRepository(profile, expMng);
                }
                else if ((ExportFormat)format == ExportFormat.DOCX)
                {
                    irep = new WordProcessorRepository(profile, expMng, accumulateFilepathFiles);
                }
                else if ((ExportFormat)format == ExportFormat.MBOX)
                {
                    irep = new FolderRepository(profile);
                }
                else if ((ExportFormat)format == ExportFormat.XML)
                {
                    irep = new SingleXmlRepository(profile, expMng);
                }
            }
            else
            {
                if ((ExportFormat)format == ExportFormat.XML)
                {
                    irep = new XmlRepository(profile, expMng);
                }
                else
                {
                    switch (profile.Store)
                    {
                        case ExportProfile.epStore.Folder:
                            irep = new FolderRepository(profile, expMng);
                            break;
                        case ExportProfile.epStore.Zip:
                            irep = new ZipRepository(profile, expMng);
                            break;
                        default:
                            throw new NotImplementedException(profile.Store.ToString() + StringTable.GetString66());
                    }
                }
            }
            return irep;
        }

        #region Profiles operations
        /// <summary>
        /// Cache of profiles by name; null means not loaded yet, and every static accessor loads it
        /// first.
        /// </summary>
        static Dictionary<string, ExportProfile> profiles = null;

        /// <summary>
        /// Built from the descriptions of ExportFormat, the same text GetExporter and GetRepository
        /// parse.
        /// </summary>
        public static string[] SupportedFormats
        {
            get
            {
                return EnumHelper.ToDescriptionList(typeof(ExportFormat)).ToArray();
            }
        }

        /// <summary>
        /// Drops the cache so the next load reads ConfigPath again.
        /// </summary>
        public static void ReloadProfiles()
        {
            profiles = null;
            loadProfiles();
        }

        /// <summary>
        /// Returns a copy of the names, so callers can't change the cache through the array.
        /// </summary>
        public static string[] Profiles
        {
            get
            {
                loadProfiles();
                string[] keys = new string[profiles.Count];
                profiles.Keys.CopyTo(keys, 0);
                return keys;
            }
        }

        /// <summary>
        /// An empty or null name gives a fresh default profile that is not added to the cache; an
        /// unknown name gives null.
        /// </summary>
        public static ExportProfile GetProfile(string name)
        {
            loadProfiles();
            ExportProfile profile = null;
            if (string.IsNullOrEmpty(name))
            {
                profile = CreateDefaultProfile();
            }
            else
            {
                try
                {
                    profile = profiles[name];
                }
                catch (KeyNotFoundException) { }
            }
            return profile;
        }



        #endregion

        #region Attachment File Types
        /// <summary>
        /// Loaded on demand; DoExport loads it before any task starts.
        /// </summary>
        static AttachmentFileTypes attachmentFileTypes = null;

        public static AttachmentFileTypes GetAttachmentFileTypes
        {
            get
            {
                LoadAttachmentFileTypes();
                return attachmentFileTypes;
            }
        }
        #endregion

        public bool ExcludeCUI
        {
            get
            {
                return excludeCUI;
            }
            set
            {
                excludeCUI = value;
            }
        }

        #region Static paths

        /// <summary>
        /// Read by loadProfiles and the save methods. Set it before the first profile access,
        /// because a loaded cache is not reread until ReloadProfiles.
        /// </summary>
        static string configPath = StringTable.GetString92();

        public static string ConfigPath
        {
            get
            {
                return configPath;
            }
            set
            {
                configPath = value;
            }
        }

        /// <summary>
        /// Read when attachment types are first loaded and on each save.
        /// </summary>
        static string attachmentFileTypesPath = StringTable.GetString93();

        public static string AttachmentFileTypesPath
        {
            get
            {
                return attachmentFileTypesPath;
            }
            set
            {
                attachmentFileTypesPath = value;
            }
        }
        #endregion

        #region Create default profile
        /// <summary>
        /// Builds an individual, folder-stored profile that exports no attachments. Its misc
        /// properties include the error-dialog flag, default true, and the copy-folder entry,
        /// default empty, that ExportRecursive and DoExport read. The compression and password
        /// entries are added under the same keys to both StoreProperties and ZipProperties.
        /// </summary>
        public static ExportProfile CreateDefaultProfile()
        {
            ExportProfile profile = new ExportProfile();

            profile.Format = StringTable.GetString67();

            profile.Method = ExportProfile.epMethod.Individual;
            profile.MethodProperties.Add(StringTable.GetString68(), new Toys.Property(0, new string[] { StringTable.GetString69(), StringTable.GetString70(), StringTable.GetString71() }, Zaltenor.SmartFormats.Localizer.Desc_FileNaming));

            profile.MethodProperties.Add(StringTable.GetString72(), new Toys.Property(StringTable.GetString73()));

            profile.MethodProperties.Add(StringTable.GetString74(), new Toys.Property(0, new string[] { StringTable.GetString75(), StringTable.GetString76() }, Zaltenor.SmartFormats.Localizer.Desc_InvalidNameHandler));

            profile.MethodProperties.Add(StringTable.GetString77(), new Toys.Property(StringTable.GetString1(), Zaltenor.SmartFormats.Localizer.Desc_FillString));

            profile.MethodProperties.Add(StringTable.GetString78(), new Toys.Property(0, new string[] { StringTable.GetString75(), StringTable.GetString79() }, string.Empty));

            profile.MethodProperties.Add(StringTable.GetString80(), new Toys.Property(StringTable.GetString1(), Toys.Property.ValueType.File, string.Empty));

            profile.AttachmentPolicy = ExportAttachmentAction.DoNotExport;

            profile.Store = ExportProfile.epStore.Folder;
            profile.StoreProperties.Add(StringTable.GetString81(), new Toys.Property(StringTable.GetString1(), Toys.Property.ValueType.Folder, Zaltenor.SmartFormats.Localizer.Desc_RootFolder));
            profile.StoreProperties.Add(StringTable.GetString82(), new Toys.Property(StringTable.GetString1(), Toys.Property.ValueType.File, Zaltenor.SmartFormats.Localizer.Desc_ZipFile));
            profile.StoreProperties.Add(StringTable.GetString83(), new Toys.Property(2, new string[] { StringTable.GetString84(), StringTable.GetString85(), StringTable.GetString86(), StringTable.GetString87() }, Zaltenor.SmartFormats.Localizer.Desc_ZipLevel));
            profile.StoreProperties.Add(StringTable.GetString88(), new Toys.Property(StringTable.GetString1(), Zaltenor.SmartFormats.Localizer.Desc_ZipPasswd));

            profile.AttachmentLabel = true;
            profile.ZipTarget = false;
            profile.ZipProperties.Add(StringTable.GetString83(), new Toys.Property(2, new string[] { StringTable.GetString84(), StringTable.GetString85(), StringTable.GetString86(), StringTable.GetString87() }, Zaltenor.SmartFormats.Localizer.Desc_ZipLevel));
            profile.ZipProperties.Add(StringTable.GetString88(), new Toys.Property(StringTable.GetString1(), Zaltenor.SmartFormats.Localizer.Desc_ZipPasswd));

            profile.MiscProperties.Add(StringTable.GetString89(), new Toys.Property(0, new string[] { StringTable.GetString90(), StringTable.GetString91(), StringTable.GetString75() }, Zaltenor.SmartFormats.Localizer.Desc_OnExistingFile));
            profile.MiscProperties.Add(StringTable.GetString48(), new Toys.Property(true, Zaltenor.SmartFormats.Localizer.Desc_StopOnError));
            profile.MiscProperties.Add(StringTable.GetString31(), new Toys.Property(StringTable.GetString1(), Toys.Property.ValueType.Folder, Zaltenor.SmartFormats.Localizer.Desc_CopyFailedTo));

            return profile;
        }
        #endregion

        #region Load and save static methods
        /// <summary>
        /// Creates the serializer on first use and reuses it after that.
        /// </summary>
        public static AttachmentFileTypesSerializator GetAttachmentFileTypesSerializator
        {
            get
            {
                if (attachmentFileTypesSerializator == null)
                {
                    attachmentFileTypesSerializator = new AttachmentFileTypesSerializator();
                }
                return attachmentFileTypesSerializator;
            }
        }

        static AttachmentFileTypesSerializator attachmentFileTypesSerializator = null;

        /// <summary>
        /// When the cache is null, reads the XML at AttachmentFileTypesPath if it exists, or the
        /// built-in default text otherwise. Errors are shown as a warning instead of thrown.
        /// </summary>
        public static void LoadAttachmentFileTypes()
        {
            if (attachmentFileTypes == null)
            {
                attachmentFileTypes = new AttachmentFileTypes();

                try
                {
                    string xmlPath = AttachmentFileTypesPath;

                    if (System.IO.File.Exists(xmlPath))
                    {
                        GetAttachmentFileTypesSerializator.Load(xmlPath, out attachmentFileTypes);
                    }
                    else
                    {
                        GetAttachmentFileTypesSerializator.LoadString(DefaultResources.GetAttachmentFileTypes(), out attachmentFileTypes);
                    }
                }
                catch(Exception ex)
                {
                    NotifyBox.ShowWarning(ex.Message);
                }
            }
        }

        /// <summary>
        /// Does nothing if the types were never loaded; write errors are shown as warnings.
        /// </summary>
        public static void SaveAttachmentFileTypes()
        {
            if (attachmentFileTypes == null)
            {
                return;
            }
            try
            {
                string xmlPath = AttachmentFileTypesPath;
                GetAttachmentFileTypesSerializator.Save(xmlPath, attachmentFileTypes);
            }
            catch(Exception ex)
            {
                NotifyBox.ShowWarning(ex.Message);
            }
        }

        /// <summary>
        /// Loads only when the cache is null: the XML at ConfigPath if present, otherwise built-in
        /// defaults, which mark the set as changed. An empty result gets one default profile in
        /// memory, and this path does not save it.
        /// </summary>
        static void loadProfiles()
        {
            bool updated = false;
            if (profiles == null)
            {
                profiles = new Dictionary<string, ExportProfile>();
                try
                {
                    string xmlPath = ConfigPath;
                    if (File.Exists(xmlPath))
                    {
                        ExportProfilesXMLManager.Load(xmlPath, out profiles);
                    }
                    else
                    {
                        ExportProfilesXMLManager.LoadString(DefaultResources.GetExportProfiles(), out profiles);
                        updated = true;
                    }
                }
                catch(Exception ex)
                {
                    NotifyBox.ShowWarning(ex.Message);
                }
                if (profiles.Count < 1)
                {
                    ExportProfile profile = CreateDefaultProfile();
                    profiles.Add(profile.Name, profile);
                }
                else
                {
                    // Update profiles from preference resource
                    foreach (var profile in ExportProfile.ReferenceProfiles.Values)
                    {
                        // Reference profiles missing by name are added, and existing ones are
                        // updated when UpdateWithProfile reports a change; any change writes the
                        // whole set to ConfigPath.
                        ExportProfile curr = null;
                        try
                        {
                            curr = profiles[profile.Name];
                        }
                        catch (KeyNotFoundException) { }
                        if (curr == null)
                        {
                            profiles.Add(profile.Name, profile);
                            updated = true;
                        }
                        else if (curr.UpdateWithProfile(profile))
                        {
                            updated = true;
                        }
                    }

                    if (updated)
                    {
                        try
                        {
                            ExportProfilesXMLManager.Save(ConfigPath, profiles);
                        }
                        catch(Exception ex)
                        {
                            NotifyBox.ShowWarning(ex.Message);
                        }
                    }
                }
            }
        }
        #endregion

        #region Export profiles operations
        /// <summary>
        /// The dictionary indexer adds or replaces the profile by name, and the whole set is then
        /// written to ConfigPath; write errors become a warning.
        /// </summary>
        public static void SaveProfile(ExportProfile profile)
        {
            loadProfiles();
            try
            {
                try
                {
                    profiles[profile.Name] = profile;
                }
                catch (KeyNotFoundException)
                {
                    profiles.Add(profile.Name, profile);
                }
                ExportProfilesXMLManager.Save(ConfigPath, profiles);
            }
            catch(Exception ex)
            {
                NotifyBox.ShowWarning(ex.Message);
            }
        }

        /// <summary>
        /// Removing an absent name changes nothing, but the set is still saved; an empty name does
        /// nothing.
        /// </summary>
        public static void DeleteProfile(string name)
        {
            loadProfiles();
            if (!string.IsNullOrEmpty(name))
            {
                try
                {
                    profiles.Remove(name);
                    ExportProfilesXMLManager.Save(ConfigPath, profiles);
                }
                catch(Exception ex)
                {
                    NotifyBox.ShowWarning(ex.Message);
                }
            }
        }
        #endregion
    }
}
