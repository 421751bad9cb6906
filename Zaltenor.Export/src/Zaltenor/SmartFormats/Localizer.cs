/*
 * Supplies fixed English descriptions of the export profile's settings as read-only properties,
 * each returning the same literal on every call. They cover file naming, characters not allowed in
 * names, the target folder or zip file, existing files and failed items.
 */
namespace Zaltenor.SmartFormats
{
    /// <summary>
    /// Descriptions of the profile properties shown to the user.
    /// </summary>
    public static class Localizer
    {
        public static string Desc_FileNaming { get { return "How exported files are named"; } }
        public static string Desc_InvalidNameHandler { get { return "What to do with characters not allowed in file names"; } }
        public static string Desc_FillString { get { return "Text put in place of characters not allowed in file names"; } }
        public static string Desc_RootFolder { get { return "Folder to export to"; } }
        public static string Desc_ZipFile { get { return "Zip file to export to"; } }
        public static string Desc_ZipLevel { get { return "Compression level"; } }
        public static string Desc_ZipPasswd { get { return "Zip password"; } }
        public static string Desc_OnExistingFile { get { return "What to do when a file of that name exists"; } }
        public static string Desc_StopOnError { get { return "Ask what to do when an item fails"; } }
        public static string Desc_CopyFailedTo { get { return "Folder for copies of items that failed"; } }
    }
}
