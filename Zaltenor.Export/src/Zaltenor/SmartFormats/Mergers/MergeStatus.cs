namespace Zaltenor.SmartFormats.Mergers
{
    public static class MergeStatus
    {
        /// <summary>
        /// Set when an export is stopped, so a running merge stops too.
        /// </summary>
        public static volatile bool stopped;
    }
}
