using System;

namespace Zaltenor.Export.Exporters
{
    public class EmlExporter : SimpleExporter
    {
        public EmlExporter(ExportProfile profile, string dateFormat)
            : base(profile, dateFormat)
        {
            throw new NotImplementedException();
        }

    }
}
