using System;

namespace Zaltenor.SmartFormats
{
    /// <summary>
    /// A file going into or coming out of a converter.
    /// </summary>
    public interface IConvData : IDisposable
    {
        ConvDataStatus Status { get; }
        string FileName { get; }
    }
}
