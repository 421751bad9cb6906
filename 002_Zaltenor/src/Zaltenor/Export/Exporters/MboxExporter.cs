using System;

namespace Zaltenor.Export.Exporters
{
    public class MboxExporter : SimpleExporter
    {
        public MboxExporter(ExportProfile profile, string dateFormat)
            : base(profile, dateFormat)
        {
            throw new NotImplementedException();
        }

    }
}
