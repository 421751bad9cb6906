using System;

namespace Zaltenor.Export.Exporters
{
    public class WordProcessorExporter : SimpleExporter
    {
        public enum WordProcessorFormat
        {
            docx,
            odt
        }

        public WordProcessorExporter(ExportProfile profile, WordProcessorFormat format, string dateFormat)
            : base(profile, dateFormat)
        {
            throw new NotImplementedException();
        }
    }
}
