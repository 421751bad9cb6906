/*
 * Returns fixed English texts for the messages and errors of the export part; each property keeps
 * no state and always returns the same string.
 */
namespace Zaltenor.Export
{
    /// <summary>
    /// Texts of the export part shown to the user.
    /// </summary>
    public static class Localizer
    {
        public static string Exception_CopyFailedTo { get { return "The failed item could not be copied to the folder for failed items."; } }
        public static string Exception_PathTooLong { get { return "The path is too long:"; } }
        public static string EM_ErrorDuringExport { get { return "Error during export"; } }
        public static string EM_ErrorDuringExport2 { get { return "The export failed."; } }
        public static string EM_AbortedByUser { get { return "The export was stopped by the user."; } }
        public static string EM_ProgressDoneRemains { get { return "Time remaining"; } }
        /// <summary>
        /// {0} is a format placeholder for the item limit.
        /// </summary>
        public static string EM_SelectedProfileLimitation { get { return "This profile exports at most {0} items; the rest are left out."; } }
        public static string EM_LogFileLocation { get { return "Some items could not be exported. See {0}"; } }
        /// <summary>
        /// Ends with a space, ready for the text appended after it.
        /// </summary>
        public static string Folder_ErrorCantCommitFile { get { return "The file could not be written: "; } }
    }
}
