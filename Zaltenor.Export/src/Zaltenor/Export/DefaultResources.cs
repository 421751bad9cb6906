using Zaltenor.Export.Resources;

namespace Zaltenor.Export
{
    /// <summary>
    /// The settings bundled with the program, used where none are stored yet.
    /// </summary>
    public static class DefaultResources
    {
        public static string GetExportProfiles()
        {
            return BundledText.Get("ExportProfiles.xml");
        }

        public static string GetAttachmentFileTypes()
        {
            return BundledText.Get("AttachmentFileTypes.xml");
        }
    }
}
