using System.Windows.Forms;

namespace Zaltenor.Toys
{
    /// <summary>
    /// Path helpers of the folder tree.
    /// </summary>
    public static class Path
    {
        /// <summary>
        /// Shell paths of the network roots under which UNC paths are searched (upper-case, as
        /// they are compared with upper-cased node paths).
        /// </summary>
        public static readonly string BD = "::{208D2C60-3AEA-1069-A2D7-08002B30309D}";
        public static readonly string Server = "::{F02C1A0D-BE21-4350-88B0-7367FC96EF3C}";

        /// <summary>
        /// The folder holding the path, or null for a root.
        /// </summary>
        public static string GetParentPath(string path)
        {
            return System.IO.Path.GetDirectoryName(path);
        }

        public static string ExeFilename()
        {
            return Application.ExecutablePath;
        }
    }
}
