namespace Zaltenor.Export
{
    public static class ExportStatus
    {
        /// <summary>
        /// Set when an export is stopped, so exporters can stop too.
        /// </summary>
        public static volatile bool stopped;
    }
}
