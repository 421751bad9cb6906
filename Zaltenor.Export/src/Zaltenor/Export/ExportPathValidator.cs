using Zaltenor.Export.Exporters;

namespace Zaltenor.Export
{
    public static class ExportPathValidator
    {
        /// <summary>
        /// Throws an ExportItemException for a path too long to be written; true otherwise.
        /// </summary>
        public static bool assertPathLongNess(string path)
        {
            new SimpleExporterHelper().assertLongPath(path);
            return true;
        }
    }
}
