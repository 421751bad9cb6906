/*
 * Exports one mail item in stages. The html exporter saves the body; then, unless attachment
 * processing was asked for, a converter from the factory turns that file into the final output,
 * with sender and subject added as converter properties. Before each stage the clock is checked
 * against maxExportTime, and once the deadline has passed the run stops with an
 * ExportItemException. A stage counter records how far the item got, and the single catch puts
 * that number into the error it throws.
 */
using System;
using System.IO;
using Path = System.IO.Path;
using System.Collections.Generic;
using System.Text;
using log4net;
using HtmlAgilityPack;

using App.Strings;
using Zaltenor.Export;
using Zaltenor.Export.Exporters;
using Zaltenor.Mail;
using Zaltenor.SmartFormats;
using Zaltenor.Toys;

namespace App.Export.Wrappers
{
    class PipelineExporter : SimpleExporter
    {
        private Factory _factory = new Factory();

        public PipelineExporter(ExportProfile profile, string dateFormat)
            :
            base(profile, dateFormat)
        {
        }

        /// <summary>
        /// Saves the mail item through the html exporter and converts the resulting file.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="maxExportTime"></param>
        /// <returns></returns>
        public override IExportData ProcessItem(IMailItem item, DateTime maxExportTime)
        {
            List<FileData> attachmentFiles = null;  // to be passed in but not needed
            // With processAttachment false the list is never touched, so a null reference is
            // enough.
            return ProcessItem(item, maxExportTime, false, ref attachmentFiles);
        }


        public override IExportData ProcessItem(IMailItem item, DateTime maxExportTime, bool processAttachment, ref List<FileData> attachmentFiles)
        {
            // Stage counter read only by the catch. It is 0 before the html exporter runs, 1 while
            // the body is saved, 2 while the converter is set up, 3 and 4 while the sender is read
            // and added, 5 during Convert and 6 after it; e.g. if Convert throws, the message
            // carries 5.
            int i = 0;
            try
            {
                HtmlExporter htmlExporter = new HtmlExporter(Profile, DateFormat);
                // The same deadline test recurs before each later stage, so a late item stops at
                // the next stage boundary rather than in the middle of a step.
                if (DateTime.Now > maxExportTime)
                {
                    throw new ExportItemException(StringTable.GetString18());
                }
                i = 1;
                HtmlExportResult result = htmlExporter.SaveMailBody(item, maxExportTime, processAttachment);
                // Attachment mode stops after saving. The saved main file is added to the caller's
                // list under its attachment name, and the html result itself is returned
                // unconverted, so the list must be non-null whenever a result comes back.
                if (processAttachment)
                {
                    if (result != null)
                    {
                        string filename = Path.Combine(result.FullDirectoryPath, result.MainFileName);
                        attachmentFiles.Add(exportHelper.CreateFileInfoFromName(filename, result.MainFileAttachmentName));
                    }
                    return result;
                }
                i = 2;
                if (DateTime.Now > maxExportTime)
                {
                    throw new ExportItemException(StringTable.GetString18());
                }
                
                using (IConverter converter = _factory.GetConverter(StringTable.GetString701(), StringTable.GetString62()))
                {
                    // The converter works on a clone of the profile's FormatProperties, and the
                    // per-item entries below are added to that clone.
                    converter.Properties = (PropertyStorage)(Profile.FormatProperties.Clone());

                    // write from, subject
                    i = 3;
                    if (DateTime.Now > maxExportTime)
                    {
                        throw new ExportItemException(StringTable.GetString18());
                    }

                    // Sender text is the address's display name, else its ToString form, else
                    // empty when there is no From at all; e.g. a From with a blank name falls back
                    // to ToString.
                    string senderEmail = item.Header.From?.Name;
                    if (string.IsNullOrEmpty(senderEmail))
                    {
                        senderEmail = item.Header.From != null ? item.Header.From.ToString() : string.Empty;
                    }

                    i = 4;
                    if (DateTime.Now > maxExportTime)
                    {
                        throw new ExportItemException(StringTable.GetString18());
                    }
                    converter.Properties.Add(StringTable.GetString774(), new Property(senderEmail));

                    // The subject is stored under two separate keys.
                    converter.Properties.Add(StringTable.GetString70(), new Property(item.Header.Subject));
                    converter.Properties.Add(StringTable.GetString153(), new Property(item.Header.Subject));
                    converter.Properties.Add(StringTable.GetString775(), new Property(StringTable.GetString776()));

                    i = 5;
                    if (DateTime.Now > maxExportTime)
                    {
                        throw new ExportItemException(StringTable.GetString18());
                    }
                    // Determine the file to make into HTML
                    string fileName = Path.Combine(result.FullDirectoryPath, result.MainFileName);

                    // Unlike ConvertingExporter, which returns null here, a null converter result
                    // counts as an error.
                    IConvData outFile = converter.Convert(ConvData.CreateFromFile(fileName, StringTable.GetString1()), maxExportTime);
                    if (outFile == null)
                    {
                        throw new ExportItemException(StringTable.GetString777());
                    }
                    i = 6;
                    if (DateTime.Now > maxExportTime)
                    {
                        throw new ExportItemException(StringTable.GetString18());
                    }

                    // Bit test on Status: a copied file is handed on as a plain file, and anything
                    // else is wrapped as converted data.
                    if ((outFile.Status & ConvDataStatus.COPIED) != 0)
                    {
                        // File was copied not converted.
                        return new FileExportData(outFile.FileName, true);
                    }
                    return new ConvertedExportData(outFile, StringTable.GetString778());
                }
            }
            catch (Exception ex)
            {
                // Every exception in the try, deadline ExportItemExceptions included, is wrapped
                // again here with the stage number formatted into a string-table message.
                StringBuilder errorMessage = new StringBuilder(1024);
                errorMessage.AppendFormat(StringTable.GetString779(), i);
                throw new ExportItemException(errorMessage.ToString(), ex);
            }
        }

    }
}
