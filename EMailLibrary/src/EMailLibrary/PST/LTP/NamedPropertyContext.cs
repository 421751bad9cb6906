/*
 * Collects the three name-to-id stream properties from a property list and decodes the entry
 * stream into NAMEID records on first use. LoadProperties must run before NameIDs is first read.
 * The set is built only once, so later changes to StreamEntry are not reflected.
 */
using EMailLibrary.PST.LTP.Structs;
using EMailLibrary.PST.Messaging;
using EMailLibrary.PST.Messaging.Structs;
using EMailLibrary.PST.Util;
using System.Collections.Generic;

namespace EMailLibrary.PST.LTP
{
    internal class NamedPropertyContext : IPropertyObject
    {
        private HashSet<NAMEID> _nAMEIDs;

        [PropertyID(PropertyID.PidTagNameidStreamEntry, PropertyLocation.PC)]
        internal byte[] StreamEntry { get; set; }

        [PropertyID(PropertyID.PidTagNameidStreamGuid, PropertyLocation.PC)]
        internal byte[] StreamGUID { get; set; }

        [PropertyID(PropertyID.PidTagNameidStreamString, PropertyLocation.PC)]
        internal byte[] StreamString { get; set; }

        /// <summary>
        /// Entries are parsed as packed NAMEID structs starting at offset 0; identical entries
        /// collapse into one set member.
        /// </summary>
        internal HashSet<NAMEID> NameIDs => _nAMEIDs != null ?
            _nAMEIDs : (_nAMEIDs = new HashSet<NAMEID>(StreamEntry.ByteArrayToStructArrayFromOffset<NAMEID>(0)));

        public void LoadProperties(IEnumerable<BaseProperty> props)
        {
            foreach (var prop in props)
            {
                if (prop.ID == PropertyID.PidTagNameidStreamEntry)
                    StreamEntry = prop.ValueObj as byte[];
                else if (prop.ID == PropertyID.PidTagNameidStreamGuid)
                    StreamGUID = prop.ValueObj as byte[];
                else if (prop.ID == PropertyID.PidTagNameidStreamString)
                    StreamString = prop.ValueObj as byte[];
            }
        }
    }
}
