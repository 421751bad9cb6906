using System;

namespace Zaltenor.Export.Repositories
{
    public class WordProcessorRepository : FolderRepository
    {
        public WordProcessorRepository(ExportProfile profile, ExportManager manager, AccumulatorFilesInfo accumulatorFilesInfo)
            : base(profile, manager)
        {
            throw new NotImplementedException();
        }
    }
}
