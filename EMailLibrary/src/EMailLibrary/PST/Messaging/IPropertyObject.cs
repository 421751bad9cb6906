using EMailLibrary.PST.LTP;
using System.Collections.Generic;

namespace EMailLibrary.PST.Messaging
{
    /// <summary>
    /// An object filled from the properties read for it.
    /// </summary>
    public interface IPropertyObject
    {
        void LoadProperties(IEnumerable<BaseProperty> props);
    }
}
