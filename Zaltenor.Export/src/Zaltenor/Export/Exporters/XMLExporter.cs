/*
 * Exports mail items as XML. XMLExporter writes each item into its own file during Commit. It
 * serializes the mail, has the XML repository process and report stored attachments, embeds or
 * lists them according to the profile, closes the document and has the repository zip its files.
 * XmlExporterWriterHelper wraps one XmlWriter and supplies the paired start and end calls, the
 * serialization and the attachment writers used by this class and by SingleXMLExporter; its start
 * and end calls must be made in nesting order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Path = System.IO.Path;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using App.Export.Wrappers;
using App.Strings;
using Zaltenor.Export.Repositories;

using Zaltenor.Export.Resources;

using Zaltenor.Toys;

using Zaltenor.Mail;

namespace Zaltenor.Export.Exporters
{
    public class XMLExporter : SimpleExporter
    {
        /// <summary>
        /// Holds the most recent ProcessItem result; each call replaces it.
        /// </summary>
        XmlExportData _singleDocumentWriter;
        /// <summary>
        /// Set by GetProfileSettings; stays false when the profile lacks the setting.
        /// </summary>
        protected bool _exportBody;
        private ExportProfile _exportProfile;
        protected ExportProfile ExportProfile
        {
            get { return _exportProfile; }
        }

        /// <summary>
        /// UTF-8 unless GetProfileSettings finds a usable encoding setting; it is read whenever a
        /// writer is opened.
        /// </summary>
        protected Encoding _encoding = Encoding.UTF8;

        private XmlRepository _xmlRepository;

        public XMLExporter(ExportProfile profile, string dateFormat)
            :
            base(profile, dateFormat)
        {
            _exportProfile = profile;
        }

        public override bool Init(IRepository irep)
        {
            // Keeps the repository only when it is an XmlRepository. Any other kind leaves the
            // field null, and Commit then fails at ProcessAtts with the error wrapped as an
            // ExportItemException.
            _xmlRepository = irep as XmlRepository;
            return true;
        }

        /// <summary>
        /// Reads two profile settings. For the encoding, a value equal to the string-table word in
        /// lower case selects Encoding.Default, and any other value is looked up by name. For
        /// example, utf-16 gives UTF-16, while an unknown name throws into the empty catch and
        /// leaves the previous encoding.
        /// </summary>
        protected void GetProfileSettings()
        {
            PropertyStorage props = Profile.FormatProperties;
            Property prop = props[StringTable.GetString108()];
            if (prop != null && !string.IsNullOrEmpty(prop.Value))
            {
                try
                {
                    if (prop.Value.ToLower() == StringTable.GetString707())
                    {
                        _encoding = Encoding.Default;
                    }
                    else
                    {
                        _encoding = Encoding.GetEncoding(prop.Value);
                    }
                }
                catch
                {
                }
            }

            prop = props[StringTable.GetString115()];
            if (prop != null && !string.IsNullOrEmpty(prop.Value))
            {
                // TryParse accepts true or false in any letter case; any other text, e.g. yes,
                // sets the flag to false.
                Boolean.TryParse(prop.Value, out _exportBody);
            }
        }

        #region IExporter Members

        public override IExportData ProcessItem(IMailItem item, DateTime maxExportTime)
        {
            _singleDocumentWriter = new XmlExportData(StringTable.GetString745());

            return _singleDocumentWriter;
        }


        private XmlWriter OpenXMLWriter(string filename)
        {
            // Creates or overwrites the file at filename, using _encoding as it stands at the
            // moment of the call.
            XmlWriterSettings oSettings = new XmlWriterSettings();
            oSettings.Encoding = _encoding;
            oSettings.CheckCharacters = true;
            oSettings.ConformanceLevel = ConformanceLevel.Document;

            return XmlWriter.Create(filename, oSettings);
        }

        public override void SaveAttachmentsInfo(List<FileData> storedFiles, IMailItem item)
        {
        }

        public override void Commit(string path, IMailItem item, List<FileData> storedFiles)
        {
            // Used only in the error message below.
            string currentfile = StringTable.GetString692();
            XmlExporterWriterHelper xmlExporterWriteHelper = null;
            try
            {

                // Each Commit creates its own writer. EndDocument below closes it, or the finally
                // block on an error, so nothing stays open between items.
                xmlExporterWriteHelper = new XmlExporterWriterHelper(OpenXMLWriter(path));
                xmlExporterWriteHelper.StartMailItem();

                xmlExporterWriteHelper.CreateMailItemXMLDocument(item);

                // The repository processes the item's attachments before its stored-file list is
                // read, and it zips its files only after the document is closed.
                _xmlRepository.ProcessAtts();

                List<FileData> storedFilesList = _xmlRepository.GetStoredFilesList();

                {
                    if (storedFilesList != null)
                    {
                        // XMLInclude embeds the file contents and deletes each file once written;
                        // other policies list name, size and extension.
                        if (_exportProfile.AttachmentPolicy == ExportAttachmentAction.XMLInclude)
                        {
                            xmlExporterWriteHelper.EmbedAttachments(item, storedFilesList);
                        }
                        else
                        {
                            xmlExporterWriteHelper.WriteAttachmentsXML(storedFilesList);
                        }
                    }

                    // complete the mail item
                    xmlExporterWriteHelper.EndMailItem();
                    // EndDocument closes the writer and clears it, which tells the finally block
                    // there is nothing left to close.
                    xmlExporterWriteHelper.EndDocument();
                }
                _xmlRepository.ZipFiles();
            }
            catch (ExportItemException eex)
            {
                throw eex;
            }
            catch (Exception ex)
            {
                // Any other error gets a message naming the target path and the file in progress.
                StringBuilder sb = new StringBuilder(Localizer.Folder_ErrorCantCommitFile + path);
                sb.AppendLine();
                sb.AppendFormat(StringTable.GetString690(), currentfile);
                sb.AppendLine();
                throw new ExportItemException(sb.ToString(), ex);
            }
            finally
            {
                // After an error the writer is still open; closing it frees the file, and a
                // failure to close does not hide the item's error.
                if (xmlExporterWriteHelper != null && xmlExporterWriteHelper.GetWriter() != null)
                {
                    try
                    {
                        xmlExporterWriteHelper.GetWriter().Close();
                    }
                    catch { }
                }
            }
        }
        #endregion
    }

    public class XmlExporterWriterHelper
    {
        /// <summary>
        /// The one writer every call goes through; null after EndDocument.
        /// </summary>
        private XmlWriter _xmlWriter;

        internal XmlWriter GetWriter()
        {
            return _xmlWriter;
        }

        internal void SetWriter(XmlWriter xmlWriter)
        {
            _xmlWriter = xmlWriter;
        }

        public XmlExporterWriterHelper(XmlWriter xmlWriter)
        {
            this.SetWriter(xmlWriter);
        }

        /// <summary>
        /// Opens the outer element that holds every mail item; EndMailItems closes it.
        /// </summary>
        public void StartMailItems()
        {

            this.GetWriter().WriteStartElement(StringTable.GetString393());
        }

        public void EndMailItems()
        {
            // WriteEndElement closes whatever element is innermost, so start and end calls must
            // pair in nesting order.
            this.GetWriter().WriteEndElement();
        }

        public void StartMailItem()
        {

            this.GetWriter().WriteStartElement(StringTable.GetString394());
        }

        public void EndMailItem()
        {
            this.GetWriter().WriteEndElement();
        }

        /// <summary>
        /// Serializes a data-transfer copy of the item into the open writer at its current
        /// position. The namespaces object passed in controls which namespace declarations are
        /// written.
        /// </summary>
        public void CreateMailItemXMLDocument(IMailItem item)
        {
            MailItemDTO dto = MailItemDTO.FromMailItem(item);
            XmlSerializer s = new XmlSerializer(typeof(MailItemDTO));
            XmlSerializerNamespaces n = new XmlSerializerNamespaces();
            n.Add(StringTable.GetString1(), StringTable.GetString1());
            s.Serialize(this.GetWriter(), dto, n);

        }

        /// <summary>
        /// Writes a container element with one child per stored file, holding its name, size and
        /// extension. Path.GetExtension keeps the dot, e.g. report.pdf gives .pdf, and a name
        /// without an extension gives an empty value. An empty list writes an empty container.
        /// </summary>
        public void WriteAttachmentsXML(List<FileData> storedFiles)
        {
            this.GetWriter().WriteStartElement(StringTable.GetString236());

            for (int i = 0; i < storedFiles.Count; i++)
            {
                this.GetWriter().WriteStartElement(StringTable.GetString395());

                this.GetWriter().WriteStartElement(StringTable.GetString396());
                this.GetWriter().WriteValue(storedFiles[i].name);
                this.GetWriter().WriteEndElement();

                this.GetWriter().WriteStartElement(StringTable.GetString397());
                this.GetWriter().WriteValue(storedFiles[i].size);
                this.GetWriter().WriteEndElement();

                this.GetWriter().WriteStartElement(StringTable.GetString398());
                this.GetWriter().WriteValue(Path.GetExtension(storedFiles[i].name));
                this.GetWriter().WriteEndElement();

                this.GetWriter().WriteEndElement();
            }
            this.GetWriter().WriteEndElement();
            // Flush pushes the attachment elements out to the file before returning.
            this.GetWriter().Flush();
        }

        /// <summary>
        /// Like WriteAttachmentsXML, but each entry carries size, extension and the file content in
        /// base64 instead of the name.
        /// </summary>
        public void EmbedAttachments(IMailItem item, List<FileData> storedFiles)
        {
            this.GetWriter().WriteStartElement(StringTable.GetString236());

            for (int i = 0; i < storedFiles.Count; i++)
            {
                    this.GetWriter().WriteStartElement(StringTable.GetString395());
                    this.GetWriter().WriteStartElement(StringTable.GetString397());
                    this.GetWriter().WriteValue(storedFiles[i].size);
                    this.GetWriter().WriteEndElement();

                    this.GetWriter().WriteStartElement(StringTable.GetString398());
                    this.GetWriter().WriteValue(Path.GetExtension(storedFiles[i].name));
                    this.GetWriter().WriteEndElement();

                    this.GetWriter().WriteStartElement(StringTable.GetString399());

                    using (FileStream stream = new FileStream(
                        storedFiles[i].name,
                        FileMode.Open,
                        FileAccess.Read,
                        FileShare.Read))
                    {
                        // The file is read in chunks of at most 100000 bytes, and successive
                        // WriteBase64 calls continue one base64 value. A 250000-byte file is
                        // therefore written as 100000, 100000 and 50000 bytes.
                        int maxReadLength = 100000;
                        Byte[] bytes = new Byte[maxReadLength];
                        int read;
                        while ((read = stream.Read(bytes, 0, maxReadLength)) > 0)
                        {
                            this.GetWriter().WriteBase64(bytes, 0, read);
                        }
                        stream.Flush();
                        stream.Close();
                    }
                    // After embedding, the stored file is deleted, so the XML holds the only copy;
                    // if reading fails, the exception comes before this point and the file stays.
                    FileInfo fileInfo = new FileInfo(storedFiles[i].name);
                    if (fileInfo.Exists)
                    { 
                        fileInfo.Delete();
                    }
                    
                    this.GetWriter().WriteEndElement();

                    this.GetWriter().WriteEndElement();
            }
            this.GetWriter().WriteEndElement();
            this.GetWriter().Flush();
        }

        public void EndDocument()
        {
            // WriteEndDocument closes any elements still open, and clearing the writer makes
            // repeat calls do nothing.
            if (this.GetWriter() != null)
            {
                this.GetWriter().WriteEndDocument();
                this.GetWriter().Flush();
                this.GetWriter().Close();
                this.SetWriter(null);
            }
        }
    }
}
