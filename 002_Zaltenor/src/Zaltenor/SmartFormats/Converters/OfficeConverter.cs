using System;
using System.IO;

namespace Zaltenor.SmartFormats.Converters
{
    /// <summary>
    /// Converts an HTML file into a word processor document (DOCX or ODT) with LibreOffice.
    /// Each run gets its own user profile, so conversions can run side by side.
    /// </summary>
    public class OfficeConverter : ConverterBase
    {
        const string Program = "soffice";

        private readonly string _extension;
        private readonly string _filter;

        public OfficeConverter(string extension, string filter)
        {
            _extension = extension;
            _filter = filter;
        }

        public override IConvData Convert(IConvData input, DateTime maxTime)
        {
            string output = GetOutputPath(input.FileName, _extension);
            string profileDir = CreateTempFolder();
            try
            {
                string args = "--headless --norestore --nologo -env:UserInstallation=" + Quote(new Uri(profileDir).AbsoluteUri)
                    + " --infilter=" + Quote("HTML (StarWriter)")
                    + " --convert-to " + Quote(_extension.TrimStart('.') + ":" + _filter)
                    + " --outdir " + Quote(Path.GetDirectoryName(output)) + " " + Quote(input.FileName);
                if (!Run(Program, args, maxTime) || !File.Exists(output))
                {
                    return null;
                }
                return new ConvData(output, ConvDataStatus.CONVERTED);
            }
            finally
            {
                DeleteFolder(profileDir);
            }
        }
    }
}
