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
    }
}
