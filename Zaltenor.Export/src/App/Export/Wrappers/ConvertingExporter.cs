/*
 * Turns one mail item into a converted file. The html exporter first writes the mail body to disk,
 * and the file it names is then fed to a converter from the factory. When the converter only
 * copied its input, the output becomes a plain file export; otherwise it is wrapped as converted
 * data. A missing body or a missing converter result yields null. Every failure reaches the caller
 * as an ExportItemException whose chain of inner exceptions records each level it passed through.
 */
using System;
using System.IO;
using Path = System.IO.Path;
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
    class ConvertingExporter : SimpleExporter
    {
        /// <summary>
        /// Kept for the life of this exporter; each ProcessItem call asks it for a converter.
        /// </summary>
        private Factory _factory = new Factory();

        public ConvertingExporter(ExportProfile profile, string dateFormat)
            :
            base(profile, dateFormat)
        {
        }

        /// <summary>
        /// Saves the mail body through the html exporter and converts the main file.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="maxExportTime"></param>
        /// <returns></returns>
        public override IExportData ProcessItem(IMailItem item, DateTime maxExportTime)
        {
            try
            {
                HtmlExporter htmlExporter = new HtmlExporter(Profile, DateFormat);
                HtmlExportResult result = htmlExporter.SaveMailBody(item, maxExportTime, false);
                // With no saved body or no main file name there is nothing to convert, so the item
                // yields null rather than an error.
                if (result == null || result.MainFileName == null)
                {
                    return null;
                }

                // The converter is picked by two string-table keys and gets the profile's format
                // properties with no per-item additions.
                using (IConverter converter = _factory.GetConverter(StringTable.GetString701(), StringTable.GetString680()))
                {
                    converter.Properties = Profile.FormatProperties;
                    using (IConvData inFile = ConvData.CreateFromFile(Path.Combine(result.FullDirectoryPath, result.MainFileName), StringTable.GetString1()))
                    {
                        try
                        {
                            using (IConvData outFile = converter.Convert(inFile, maxExportTime))
                            {
                                // A null from Convert is treated like a missing body: the item
                                // yields null, not an exception.
                                if (outFile == null)
                                {
                                    return null;
                                }

                                IExportData exportData = null;
                                // Status is a set of flag bits, and the & test stays true whatever
                                // other bits are set alongside COPIED.
                                if ((outFile.Status & ConvDataStatus.COPIED) != 0)
                                {
                                    // File was copied not converted.
                                    try
                                    {
                                        exportData = new FileExportData(outFile.FileName, true);
                                    }
                                    catch (Exception copyEx)
                                    {
                                        throw new ExportItemException(StringTable.GetString769(), copyEx);
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        exportData = new ConvertedExportData(outFile, StringTable.GetString770());
                                    }
                                    catch (Exception wrapEx)
                                    {
                                        throw new ExportItemException(StringTable.GetString771(), wrapEx);
                                    }
                                }
                                return exportData;
                            }
                        }
                        catch (Exception convertEx)
                        {
                            // Failures from Convert and from building either export-data object
                            // land here. An ExportItemException thrown in the branches above is
                            // wrapped again here and then once more by the outer catch, so a copy
                            // failure arrives wrapped three times.
                            throw new ExportItemException(StringTable.GetString772(), convertEx);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Outermost wrapper: a failure in the html exporter or in getting the converter is
                // wrapped only once.
                throw new ExportItemException(StringTable.GetString773(), ex);
            }
        }

    }
}
