using System;
namespace EMailLibrary.PST.LTP
{
    /// <summary>
    /// Pairs a property set's name with its GUID.
    /// </summary>
    internal class PropertySet
    {
        internal string Name { get; set; }
        internal Guid Guid { get; set; }

        /// <summary>
        /// The set's GUID under the name the named-property lookup uses.
        /// </summary>
        internal Guid SetGUID { get { return Guid; } set { Guid = value; } }

        /// <summary>
        /// Numeric ID (LID) of a named property in this set.
        /// </summary>
        internal uint ID { get; set; }
    }
}
