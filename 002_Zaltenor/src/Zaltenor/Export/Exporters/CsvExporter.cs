using System;

namespace Zaltenor.Export.Exporters
{
    public class CsvExporter : ExporterBase
    {
        public CsvExporter(ExportProfile profile, string dateFormat)
            : base(profile, dateFormat)
        {
            throw new NotImplementedException();
        }
    }
}
