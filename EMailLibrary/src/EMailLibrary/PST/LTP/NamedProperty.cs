using EMailLibrary.PST.LTP.Structs;
namespace EMailLibrary.PST.LTP
{
    /// <summary>
    /// Wraps another property and exposes its value unchanged, adding a resolved name.
    /// </summary>
    internal class NamedProperty : BaseProperty
    {
        private BaseProperty _sourceProperty;

        private static uint MinPropID = 0x8000u;
        private static uint MaxPropID = 0xFFFEu;

        public NamedProperty(BaseProperty sourceProperty)
        {
            _sourceProperty = sourceProperty;
        }

        internal override object ValueObj => _sourceProperty.ValueObj;

        /// <summary>
        /// An attempt to improve performance on unknown properties
        /// </summary>
        internal static bool IsNamedProperty(PropertyID propID)
        {
            // Both limits are inclusive. For example, 0x8000 and 0xFFFE count as named, while
            // 0x7FFF and 0xFFFF do not.
            return (int)propID >= (int)MinPropID && (int)propID <= (int)MaxPropID;
        }

        internal string Name { get; set; }
    }
}
