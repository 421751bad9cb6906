using System;
using System.Runtime.InteropServices;

namespace EMailLibrary.PST.Messaging.Structs
{
    /// <summary>
    /// <see cref="https://msdn.microsoft.com/en-us/library/ee160324(v=exchg.80).aspx"/>
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct NAMEID
    {
        /// <summary>
        /// dwPropertyID (4 bytes): It MUST be a 32-bit value, which is ignored on save and reserved for future
        /// use.
        /// </summary>
        internal UInt32 dwPropertyID;

        /// <summary>
        /// Packs two fields into one 16-bit value. Bit 0 holds N and the upper 15 bits hold wGuid.
        /// </summary>
        private ushort valNAndWGuid;

        /// <summary>
        /// Read after valNAndWGuid because the struct is sequential with Pack = 1. Reordering these
        /// fields changes how the stream bytes are mapped.
        /// </summary>
        internal ushort wPropIdx;

        /// <summary>
        /// N (1 bit): This bit is set to zero, which indicates that the property identifier is a 16-bit value
        /// </summary>
        internal NamedPropertIdentifierType N => (NamedPropertIdentifierType)(valNAndWGuid & 0x1);

        /// <summary>
        /// wGuid
        /// This constant value is used in the wPropIdx member of structure type NAMEID to represent the GUID
        /// PS_INTERNET_HEADERS. Therefore, a GUID index can have a value of:
        ///     0x0000 == GUID_NONE
        ///     0x0001 == PS_MAPI -1
        ///     0x0002 == PS_PUBLIC_STRINGS -2
        ///     0x0003 - If wGuid equals 0x0003 then the GUID from the PropertyID field is
        ///     PS_INTERNET_HEADERS GUID, {00020386-0000-0000-C000-000000000046}
        /// </summary>
        internal ushort wGuid => (ushort)(valNAndWGuid >> 1);
    }
}
