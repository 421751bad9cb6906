using System;

namespace Zaltenor.SmartFormats.Converters
{
    /// <summary>
    /// Hands a file that is already in the target format back unchanged.
    /// </summary>
    public class CopyConverter : ConverterBase
    {
        public override IConvData Convert(IConvData input, DateTime maxTime)
        {
            return new ConvData(input.FileName, ConvDataStatus.COPIED);
        }
    }
}
