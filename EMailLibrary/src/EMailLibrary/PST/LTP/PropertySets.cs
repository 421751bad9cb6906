/*
 * Lookup data for named properties: three property-set GUIDs kept as strings, and a list that
 * pairs numeric IDs in PSETID_Common with their canonical PidLid names. The list is built once,
 * through Entry, when the class is first used.
 */
using System;
using System.Collections.Generic;

namespace EMailLibrary.PST.LTP
{
    /// <summary>
    /// Property set GUIDs of named properties ([MS-OXPROPS] 1.3.2) and names of some well-known
    /// numeric named properties. A (SetGUID, ID) pair occurs once.
    /// </summary>
    internal static class PropertySets
    {
        /// <summary>
        /// Kept as string constants because a Guid cannot be const; Entry turns them into Guid
        /// values with Guid.Parse.
        /// </summary>
        internal const string PS_MAPI = "00020328-0000-0000-C000-000000000046";
        internal const string PS_PUBLIC_STRINGS = "00020329-0000-0000-C000-000000000046";
        internal const string PSETID_Common = "00062008-0000-0000-C000-000000000046";

        /// <summary>
        /// Every entry here has the same SetGUID, so lookups in this list are decided by ID; the
        /// list keeps declaration order and does not itself reject a duplicate pair.
        /// </summary>
        internal static readonly List<PropertySet> Common = new List<PropertySet>
        {
            Entry(PSETID_Common, 0x8501, "PidLidReminderDelta"),
            Entry(PSETID_Common, 0x8502, "PidLidReminderTime"),
            Entry(PSETID_Common, 0x8503, "PidLidReminderSet"),
            Entry(PSETID_Common, 0x8506, "PidLidPrivate"),
            Entry(PSETID_Common, 0x850E, "PidLidAgingDontAgeMe"),
            Entry(PSETID_Common, 0x8514, "PidLidSmartNoAttach"),
            Entry(PSETID_Common, 0x8516, "PidLidCommonStart"),
            Entry(PSETID_Common, 0x8517, "PidLidCommonEnd"),
            Entry(PSETID_Common, 0x8552, "PidLidCurrentVersion"),
            Entry(PSETID_Common, 0x8554, "PidLidCurrentVersionName"),
            Entry(PSETID_Common, 0x8560, "PidLidReminderSignalTime"),
            Entry(PSETID_Common, 0x8580, "PidLidInternetAccountName"),
            Entry(PSETID_Common, 0x8581, "PidLidInternetAccountStamp"),
            Entry(PSETID_Common, 0x8582, "PidLidUseTnef"),
        };

        /// <summary>
        /// Guid.Parse throws FormatException on a malformed string; because Common is filled by the
        /// static initializer, that error would surface as TypeInitializationException on first use
        /// of PropertySets.
        /// </summary>
        private static PropertySet Entry(string setGuid, uint id, string name)
        {
            return new PropertySet { SetGUID = Guid.Parse(setGuid), ID = id, Name = name };
        }
    }
}
