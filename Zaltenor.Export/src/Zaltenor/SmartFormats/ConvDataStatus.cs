using System;

namespace Zaltenor.SmartFormats
{
    /// <summary>
    /// State of a converter's output. COPIED marks a file handed back unchanged.
    /// </summary>
    [Flags]
    public enum ConvDataStatus
    {
        NONE = 0,
        CONVERTED = 1,
        COPIED = 2
    }
}
