/*
 * Converts AttachmentFileTypes between XML and objects, from a file path or from a string, with
 * one XmlSerializer shared by all three methods.
 */
using System.IO;
using System.Xml.Serialization;

namespace Zaltenor.Export
{
    /// <summary>
    /// Reads and writes AttachmentFileTypes as XML.
    /// </summary>
    public class AttachmentFileTypesSerializator
    {
        readonly XmlSerializer serializer = new XmlSerializer(typeof(AttachmentFileTypes));

        public void Load(string path, out AttachmentFileTypes types)
        {
            // File.OpenRead throws when the file is missing, so the method ends without giving
            // back any types.
            using (Stream stream = File.OpenRead(path))
            {
                types = (AttachmentFileTypes)serializer.Deserialize(stream);
            }
        }

        public void LoadString(string xml, out AttachmentFileTypes types)
        {
            using (TextReader reader = new StringReader(xml))
            {
                types = (AttachmentFileTypes)serializer.Deserialize(reader);
            }
        }

        public void Save(string path, AttachmentFileTypes types)
        {
            // File.Create replaces an existing file at the path, so saving always writes the whole
            // content anew.
            using (Stream stream = File.Create(path))
            {
                serializer.Serialize(stream, types);
            }
        }
    }
}
