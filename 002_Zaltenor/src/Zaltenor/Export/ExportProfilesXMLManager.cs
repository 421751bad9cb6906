using System;
using System.Collections.Generic;

namespace Zaltenor.Export
{
    /// <summary>
    /// Reads and writes the export profiles as XML.
    /// </summary>
    public static class ExportProfilesXMLManager
    {
        public static void Load(string path, out Dictionary<string, ExportProfile> profiles)
        {
            throw new NotImplementedException();
        }

        public static void LoadString(string xml, out Dictionary<string, ExportProfile> profiles)
        {
            throw new NotImplementedException();
        }

        public static void Save(string path, Dictionary<string, ExportProfile> profiles)
        {
            throw new NotImplementedException();
        }
    }
}
