/*
 * A single-file repository whose base receives the ".csv" extension and does everything else.
 */
namespace Zaltenor.Export.Repositories
{
    public class CsvRepository : SingleFileRepository
    {
        public CsvRepository(ExportProfile profile, ExportManager manager)
            : base(profile, manager, ".csv")
        {
        }
    }
}
