using System;

namespace Zaltenor.Export.Repositories
{
    public class PdfRepository : FolderRepository
    {
        public PdfRepository(ExportProfile profile, ExportManager manager, AccumulatorFilesInfo accumulatorFilesInfo)
            : base(profile, manager)
        {
            throw new NotImplementedException();
        }
    }
}
