namespace EMailLibrary.Util
{
    /// <summary>
    /// Addresses a folder inside a mail file as "file" + FOLDER_MARKER + "folder path".
    /// </summary>
    public static class MailHelper
    {
        /// <summary>
        /// Two characters that no file path holds; the folder path follows them.
        /// </summary>
        public const string FOLDER_MARKER = "::";

        /// <summary>
        /// The folder meant when a path has no marker: the root folder.
        /// </summary>
        public const string FOLDER_NAME_BASE = "/";
    }
}
