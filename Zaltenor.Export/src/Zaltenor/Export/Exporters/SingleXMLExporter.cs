/*
 * Writes all exported mail items into one XML file. Init reads the encoding and body settings from
 * the profile, opens the XML writer at the repository's destination and opens the outer element.
 * Each Commit then adds one item element holding the serialized mail and its attachments, and
 * FinishDocument closes the outer element and the document. The base XMLExporter opens a file per
 * item, whereas here one writer stays open from Init to FinishDocument.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;

using App.Export.Wrappers;
using Zaltenor.Export.Resources;
using Zaltenor.Toys;
using Zaltenor.Mail;

namespace Zaltenor.Export.Exporters
{
    public class SingleXMLExporter : XMLExporter, IFinishableDocumentExporter
    {
        XmlExportData _singleDocumentWriter;
        XmlExporterWriterHelper _xmlExporterWriteHelper;
        private List<FileData> storedFilesList;

        public SingleXMLExporter(ExportProfile profile, string dateFormat)
            :
            base(profile, dateFormat)
        {
        }

        public override bool Init(IRepository irep)
        {
            bool result = true;
            string destinationPath = irep.Store(null, null, false, null);
            if (destinationPath == null)
            {
                result = false;
            }
            else
            {
                // A too-long path makes Init return false without opening a writer; Commit and
                // FinishDocument assume Init succeeded.
                result = ExportPathValidator.assertPathLongNess(destinationPath);
                if (result)
                {
                    // need to read the profile settings to determine how to handle the text
                    GetProfileSettings();
                    // open the xml file to get ready to write out the header portion
                    XmlWriter xmlWriter = OpenXMLWriter(destinationPath);

                    // The helper keeps this writer for the whole run, and every Commit writes
                    // through it.
                    _xmlExporterWriteHelper = new XmlExporterWriterHelper(xmlWriter);
                    _xmlExporterWriteHelper.StartMailItems();
                }
                // Created whenever a destination path exists, even when the length check failed.
                _singleDocumentWriter = new XmlExportData(string.Empty);
            }
            return result;               
        }
        public override void Finish(IRepository irep)
        {
        }
        #region IFinishableDocumentExporter Members

        public void FinishDocument()
        {
            // Closes the outer element; EndDocument then finishes, flushes and closes the file.
            _xmlExporterWriteHelper.EndMailItems();
            _xmlExporterWriteHelper.EndDocument();
        }
        #endregion
        public override void SaveAttachmentsInfo(List<FileData> storedFiles, IMailItem item)
        {
            storedFilesList = storedFiles;

        }

        /// <summary>
        /// Attachments come from the storedFiles argument. XMLInclude embeds their content and
        /// deletes each file; any other policy lists name, size and extension. A null list writes
        /// no attachment element.
        /// </summary>
        public override void Commit(string path, IMailItem item, List<FileData> storedFiles)
        {
            _xmlExporterWriteHelper.StartMailItem();

            _xmlExporterWriteHelper.CreateMailItemXMLDocument(item);

            {
                if (storedFiles != null)
                {
                    if (this.ExportProfile.AttachmentPolicy == ExportAttachmentAction.XMLInclude)
                    {
                        _xmlExporterWriteHelper.EmbedAttachments(item, storedFiles);
                    }
                    else
                    {
                        _xmlExporterWriteHelper.WriteAttachmentsXML(storedFiles);
                    }
                }

                // complete the mail item
                _xmlExporterWriteHelper.EndMailItem();
            }
        }
        #region private functions

        private XmlWriter OpenXMLWriter(string filename)
        {
            XmlWriterSettings oSettings = new XmlWriterSettings();
            oSettings.Encoding = _encoding;
            // CheckCharacters makes invalid XML characters throw; Document conformance requires
            // one root, here the outer element opened in Init.
            oSettings.CheckCharacters = true;
            oSettings.ConformanceLevel = ConformanceLevel.Document;

            return XmlWriter.Create(filename, oSettings);
        }

        #endregion
    }
}
