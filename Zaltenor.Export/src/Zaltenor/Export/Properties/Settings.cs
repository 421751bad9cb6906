using System.Configuration;

namespace Zaltenor.Export.Properties
{
    /// <summary>
    /// The user settings of the export part.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The folder last exported to; failed items are copied there when the profile names no
        /// folder for them.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastUsedFolder
        {
            get { return (string)this["LastUsedFolder"]; }
            set { this["LastUsedFolder"] = value; }
        }
    }
}
