using System;
using System.Drawing.Imaging;

namespace Zaltenor.Export.Exporters
{
    public class ImageExporter : SimpleExporter
    {
        public ImageExporter(ExportProfile profile, ImageFormat format, string dateFormat)
            : base(profile, dateFormat)
        {
            throw new NotImplementedException();
        }
    }
}
