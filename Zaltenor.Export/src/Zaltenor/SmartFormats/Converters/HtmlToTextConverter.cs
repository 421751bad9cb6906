using System;
using System.IO;

using Hashing;

namespace Zaltenor.SmartFormats.Converters
{
    /// <summary>
    /// Turns an HTML file into plain text with the mail view's HTML text converter.
    /// </summary>
    public class HtmlToTextConverter : ConverterBase
    {
        public override IConvData Convert(IConvData input, DateTime maxTime)
        {
            string text = new HtmlTextConverter().ConvertHtml(File.ReadAllText(input.FileName));
            string output = GetOutputPath(input.FileName, ".txt");
            File.WriteAllText(output, text);
            return new ConvData(output, ConvDataStatus.CONVERTED);
        }
    }
}
