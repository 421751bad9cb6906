using System;

namespace Zaltenor.SmartFormats
{
    /// <summary>
    /// A file on disk. Disposing it leaves the file in place: whoever takes the file over
    /// (export data, repository) moves or deletes it.
    /// </summary>
    public class ConvData : IConvData
    {
        private readonly string _fileName;
        private readonly ConvDataStatus _status;

        public ConvData(string fileName, ConvDataStatus status)
        {
            _fileName = fileName;
            _status = status;
        }

        /// <summary>
        /// Wraps an existing file as converter input.
        /// </summary>
        public static ConvData CreateFromFile(string fileName, string format)
        {
            return new ConvData(fileName, ConvDataStatus.NONE);
        }

        public ConvDataStatus Status
        {
            get { return _status; }
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public void Dispose()
        {
        }
    }
}
