using System;

namespace Zaltenor.Export
{
    /// <summary>
    /// Reads and writes AttachmentFileTypes as XML.
    /// </summary>
    public class AttachmentFileTypesSerializator
    {
        public void Load(string path, out AttachmentFileTypes types)
        {
            throw new NotImplementedException();
        }

        public void LoadString(string xml, out AttachmentFileTypes types)
        {
            throw new NotImplementedException();
        }

        public void Save(string path, AttachmentFileTypes types)
        {
            throw new NotImplementedException();
        }
    }
}
