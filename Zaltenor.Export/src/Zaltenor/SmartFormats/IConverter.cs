using System;

using Zaltenor.Toys;

namespace Zaltenor.SmartFormats
{
    /// <summary>
    /// Converts one file into another format; null when nothing was produced.
    /// </summary>
    public interface IConverter : IDisposable
    {
        PropertyStorage Properties { get; set; }
        IConvData Convert(IConvData input, DateTime maxTime);
    }
}
