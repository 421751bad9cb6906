namespace Zaltenor.SmartFormats
{
    /// <summary>
    /// A file given to or made by a converter.
    /// </summary>
    public class ConvData : IConvData
    {
        public ConvDataStatus Status { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// The format name; empty when the file's extension tells it.
        /// </summary>
        public string Format { get; set; }

        public static ConvData CreateFromFile(string fileName, string format)
        {
            return new ConvData { FileName = fileName, Format = format };
        }

        public void Dispose()
        {
        }
    }
}
