using System;
using System.Collections.Generic;

namespace Zaltenor.Export.Repositories
{
    public class XmlRepository : FolderRepository
    {
        public XmlRepository(ExportProfile profile, ExportManager manager)
            : base(profile, manager)
        {
            throw new NotImplementedException();
        }

        public void ProcessAtts()
        {
            throw new NotImplementedException();
        }

        public void ZipFiles()
        {
            throw new NotImplementedException();
        }
    }
}
