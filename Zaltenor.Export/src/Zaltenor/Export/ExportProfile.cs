using System.Collections.Generic;
using Zaltenor.Toys;

namespace Zaltenor.Export
{
    /// <summary>
    /// The settings of one export: format, method (one file per item or a single file), store
    /// (folder or zip), attachment policy, and named property sets for each part.
    /// </summary>
    public class ExportProfile
    {
        public enum epMethod
        {
            Individual,
            SingleFile
        }

        public enum epStore
        {
            Folder,
            Zip
        }

        public ExportProfile()
        {
            Name = "Default";
            MethodProperties = new PropertyStorage();
            StoreProperties = new PropertyStorage();
            ZipProperties = new PropertyStorage();
            MiscProperties = new PropertyStorage();
            FormatProperties = new PropertyStorage();
        }

        public string Name { get; set; }

        /// <summary>
        /// The description of an ExportFormat value.
        /// </summary>
        public string Format { get; set; }

        public epMethod Method { get; set; }

        public epStore Store { get; set; }

        public ExportAttachmentAction AttachmentPolicy { get; set; }

        public bool AttachmentLabel { get; set; }

        public bool ZipTarget { get; set; }

        public PropertyStorage MethodProperties { get; set; }

        public PropertyStorage StoreProperties { get; set; }

        public PropertyStorage ZipProperties { get; set; }

        public PropertyStorage MiscProperties { get; set; }

        public PropertyStorage FormatProperties { get; set; }

        static IDictionary<string, ExportProfile> referenceProfiles;

        /// <summary>
        /// The profiles bundled with the program, which every stored profile set is brought up to.
        /// </summary>
        public static IDictionary<string, ExportProfile> ReferenceProfiles
        {
            get
            {
                if (referenceProfiles == null)
                {
                    Dictionary<string, ExportProfile> loaded;
                    ExportProfilesXMLManager.LoadString(DefaultResources.GetExportProfiles(), out loaded);
                    referenceProfiles = loaded;
                }
                return referenceProfiles;
            }
        }

        /// <summary>
        /// Adds the properties this profile lacks from the reference profile; true when any was
        /// added. Values already set are kept.
        /// </summary>
        public bool UpdateWithProfile(ExportProfile reference)
        {
            bool changed = false;
            changed |= AddMissing(MethodProperties, reference.MethodProperties);
            changed |= AddMissing(StoreProperties, reference.StoreProperties);
            changed |= AddMissing(ZipProperties, reference.ZipProperties);
            changed |= AddMissing(MiscProperties, reference.MiscProperties);
            changed |= AddMissing(FormatProperties, reference.FormatProperties);
            return changed;
        }

        static bool AddMissing(PropertyStorage target, PropertyStorage reference)
        {
            bool changed = false;
            foreach (var p in reference)
            {
                if (target[p.Key] == null)
                {
                    target.Add(p.Key, (Property)p.Value.Clone());
                    changed = true;
                }
            }
            return changed;
        }
    }
}
