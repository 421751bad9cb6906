using System;
using System.Collections.Generic;

namespace Zaltenor.Export.Repositories
{
    public class SingleXmlRepository : FolderRepository
    {
        public SingleXmlRepository(ExportProfile profile, ExportManager manager)
            : base(profile, manager)
        {
            throw new NotImplementedException();
        }

    }
}
