using System;
using Zaltenor.Toys;

namespace Zaltenor.SmartFormats
{
    /// <summary>
    /// Converts a file from one format to another.
    /// </summary>
    public interface IConverter : IDisposable
    {
        PropertyStorage Properties { get; set; }

        IConvData Convert(IConvData data, DateTime maxTime);
    }
}
