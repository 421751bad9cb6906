/*
 * BaseProperty pairs a property ID with an untyped value; Property<VT> stores a typed value and
 * exposes it boxed through ValueObj.
 */
using EMailLibrary.PST.LTP.Structs;
using EMailLibrary.PST.Messaging;
namespace EMailLibrary.PST.LTP
{
    public abstract class BaseProperty
    {
        internal abstract object ValueObj { get; }

        internal PropertyID ID { get; set; }
    }

    internal class Property<VT> : BaseProperty
    {
        internal VT Value { get; set; }

        internal override object ValueObj => Value;
    }
}
