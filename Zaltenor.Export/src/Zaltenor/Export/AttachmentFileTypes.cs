using System.Collections.Generic;
using System.Xml.Serialization;

namespace Zaltenor.Export
{
    /// <summary>
    /// The kinds of attachment files known to the export: the extensions (with their dot) of
    /// attachments that can be converted along with the message.
    /// </summary>
    public class AttachmentFileTypes
    {
        [XmlArray("Convertible")]
        [XmlArrayItem("Extension")]
        public List<string> Convertible = new List<string>();
    }
}
