/*
 * Fills a store object's record key, display name and three entry IDs from property objects, after
 * the base class loads its own. Values are taken with 'as', so a value of another type leaves the
 * field null instead of throwing. When an ID repeats, the last property wins.
 */
using System.Collections.Generic;
using EMailLibrary.PST.LTP.Structs;
using EMailLibrary.PST.LTP;

namespace EMailLibrary.PST.Messaging
{
    class MessageStore : MessagingObject
    {
        [PropertyIDAttribute(PropertyID.PidTagRecordKey, PropertyLocation.PC)]
        internal byte[] RecordKey { get; set; }

        [PropertyIDAttribute(PropertyID.PidTagDisplayName, PropertyLocation.PC)]
        internal string DisplayName { get; set; }

        [PropertyIDAttribute(PropertyID.PidTagIpmSubTreeEntryId, PropertyLocation.PC)]
        internal byte[] IpmSubTreeEntryId { get; set; }

        [PropertyIDAttribute(PropertyID.PidTagIpmWastebasketEntryId, PropertyLocation.PC)]
        internal byte[] IpmWastebasketEntryId { get; set; }

        [PropertyIDAttribute(PropertyID.PidTagFinderEntryId, PropertyLocation.PC)]
        internal byte[] FinderEntryId { get; set; }

        /// <summary>
        /// Each property is compared against the five IDs; properties with any other ID are ignored
        /// here.
        /// </summary>
        public override void LoadProperties(IEnumerable<BaseProperty> props)
        {
            base.LoadProperties(props);

            foreach (var prop in props)
            {
                if (prop.ID == PropertyID.PidTagRecordKey)
                    RecordKey = prop.ValueObj as byte[];
                else if (prop.ID == PropertyID.PidTagDisplayName)
                    DisplayName = prop.ValueObj as string;
                else if (prop.ID == PropertyID.PidTagIpmSubTreeEntryId)
                    IpmSubTreeEntryId = prop.ValueObj as byte[];
                else if (prop.ID == PropertyID.PidTagIpmWastebasketEntryId)
                    IpmWastebasketEntryId = prop.ValueObj as byte[];
                else if (prop.ID == PropertyID.PidTagFinderEntryId)
                    FinderEntryId = prop.ValueObj as byte[];
            }
        }
    }
}
