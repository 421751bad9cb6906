using System;
using System.Collections.Generic;

namespace Zaltenor.Export.Repositories
{
    public class CsvRepository : FolderRepository
    {
        public CsvRepository(ExportProfile profile, ExportManager manager)
            : base(profile, manager)
        {
            throw new NotImplementedException();
        }

    }
}
