using System;

namespace Zaltenor.SmartFormats
{
    [Flags]
    public enum ConvDataStatus
    {
        NONE = 0,
        /// <summary>
        /// The file was taken over unchanged rather than converted.
        /// </summary>
        COPIED = 1
    }
}
