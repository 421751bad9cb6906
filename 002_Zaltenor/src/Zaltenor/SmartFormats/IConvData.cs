using System;

namespace Zaltenor.SmartFormats
{
    public interface IConvData : IDisposable
    {
        ConvDataStatus Status { get; }

        string FileName { get; }
    }
}
