/*
 * Writes all exported mail items into one shared output file. Init opens the file at the
 * repository's destination and writes the document header. For each item, ProcessItem clears the
 * pending attachment text, SaveAttachmentsInfo fills it, and Commit appends the item's header part
 * followed by that text. FinishDocument flushes and closes the file, so it has to come after the
 * last Commit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Diagnostics;

using App.Export.Wrappers;
using App.Strings;
using Zaltenor.Export;
using Zaltenor.Export.Exporters;
using Zaltenor.Export.Resources;
using Zaltenor.Toys;

using Zaltenor.Mail;

namespace App.Export.Writers
{
    internal class FileDocumentExporter : ExporterBase, IFinishableDocumentExporter
    {
        /// <summary>
        /// The stream and the writer built on it stay open from Init until FinishDocument.
        /// </summary>
        private FileStream _outputFileStream;
        private StreamWriter _outputStreamWriter;
        private DocumentExportData _documentData;
        private string _outputFileName = string.Empty;
        /// <summary>
        /// Static, so every instance and every clone serialises its writes through the same lock.
        /// </summary>
        private static object _lockObject = new object();
        /// <summary>
        /// Attachment part of the current item's header: reset in ProcessItem, set in
        /// SaveAttachmentsInfo, appended in Commit.
        /// </summary>
        private string _headerBackward = string.Empty;

        #region Constructors & destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="profile">Profile</param>
        public FileDocumentExporter(ExportProfile profile, string dateFormat)
            :
            base(profile, dateFormat)
        {
        }

        /// <summary>
        /// Memberwise copy, so clones write to the same open stream and writer; the static lock in
        /// Commit keeps their writes apart.
        /// </summary>
        public override object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion

        #region IExporter Members

        public override bool Init(IRepository irep)
        {
            bool result = true;
            // The path returned by Store becomes the output file; null makes Init fail without
            // opening anything.
            string destinationPath = irep.Store(null, null, false, null);
            if (destinationPath == null)
            {
                result = false;
            }
            else
            {
                // An over-long path also makes Init fail, and then no file is opened.
                result = ExportPathValidator.assertPathLongNess(destinationPath);
                if (result)
                {
                    base.Init();
                    // OpenWriter only builds a writer once OpenFile has produced a stream, and the
                    // header goes in before any item.
                    OpenFile(destinationPath);
                    OpenWriter(_encoding);
                    _outputFileName = destinationPath;
                    string header = GetHeader();
                    _outputStreamWriter.Write(header);
                }
            }
            return result;
        }

        public override IExportData ProcessItem(IMailItem item, DateTime maxExportTime)
        {
            _headerBackward = string.Empty;
            // Returns only a marker; the item's text is written later by Commit.
            _documentData = new DocumentExportData(StringTable.GetString704());
            return _documentData;
        }

        public override void SaveAttachmentsInfo(List<FileData> storedFiles, IMailItem item)
        {

            _headerBackward = GetHeaderTablePart(item, _encoding, storedFiles); ;

        }

        public override void Commit(string path, IMailItem item, List<FileData> storedFiles)
        {
            // information header about mail
            try
            {
                // The item's header comes first, then the attachment part saved earlier, then a
                // line break. If SaveAttachmentsInfo did not run for this item, the attachment
                // part is empty.
                string s = GetHeaderTablePart(item) + _headerBackward + Environment.NewLine;
                lock (_lockObject)
                {
                    _outputStreamWriter.Write(s);
                }
            }
            catch (Exception ex)
            {
                // A write failure fails only this item, which goes to the fail log.
                Debug.WriteLine(ex.Message);
                throw new ExportItemException(Zaltenor.Export.Localizer.Folder_ErrorCantCommitFile + path, ex);
            }
        }
        #endregion

        #region private functions

        private void OpenFile(string fileName)
        {
            // File.Create overwrites any existing file at the destination.
            _outputFileStream = File.Create(fileName);
        }

        private void OpenWriter(Encoding writerEncoding)
        {
            if (_outputFileStream != null)
            {
                _outputStreamWriter = new StreamWriter(_outputFileStream, writerEncoding);
            }
        }

        private void CloseFile()
        {
            // Flushing before Close pushes buffered text to the file, and nulling the fields makes
            // a second call do nothing.
            if (_outputStreamWriter != null)
            {
                _outputStreamWriter.Flush();
                _outputStreamWriter.Close();
                _outputStreamWriter.Dispose();
                _outputStreamWriter = null;
            }
            if (_outputFileStream != null)
            {
                _outputFileStream.Dispose();
                _outputFileStream = null;
            }
        }
        #endregion
        #region IFinishableDocumentExporter Members

        public void FinishDocument()
        {
            this.CloseFile();
        }

        #endregion
    }
}
