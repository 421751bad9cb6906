/*
 * Turns a dictionary of export profiles into an XML file and back. Save writes each profile with
 * its enum settings as names and its property sets in the order of sets, and Read walks the same
 * set names. A set added to one side must therefore be added to the other and to Storage. Load and
 * LoadString differ only in where the XML comes from; both hand the parsed document to Read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Path = System.IO.Path;
using System.Linq;
using System.Xml.Linq;
using Zaltenor.Toys;

namespace Zaltenor.Export
{
    /// <summary>
    /// Reads and writes the export profiles as XML: one Profile element per profile with its
    /// settings as attributes and one element per property set, holding a Property element per
    /// property (name, type, value, description, and the options of a choice).
    /// </summary>
    public static class ExportProfilesXMLManager
    {
        /// <summary>
        /// These names serve both as XML element names and as keys for Storage, and Save writes the
        /// sets in this order.
        /// </summary>
        static readonly string[] sets = { "MethodProperties", "StoreProperties", "ZipProperties", "MiscProperties", "FormatProperties" };

        public static void Load(string path, out Dictionary<string, ExportProfile> profiles)
        {
            profiles = Read(XDocument.Load(path));
        }

        public static void LoadString(string xml, out Dictionary<string, ExportProfile> profiles)
        {
            profiles = Read(XDocument.Parse(xml));
        }

        public static void Save(string path, Dictionary<string, ExportProfile> profiles)
        {
            var root = new XElement("ExportProfiles");
            // Only the values are written and the dictionary keys are not stored, so Read keys
            // each profile by its Name attribute instead.
            foreach (ExportProfile profile in profiles.Values)
            {
                // A null name or format is written as an empty string, because XAttribute does not
                // accept a null value. Enum values are written by name and read back by Parse.
                var element = new XElement("Profile",
                    new XAttribute("Name", profile.Name ?? string.Empty),
                    new XAttribute("Format", profile.Format ?? string.Empty),
                    new XAttribute("Method", profile.Method),
                    new XAttribute("Store", profile.Store),
                    new XAttribute("AttachmentPolicy", profile.AttachmentPolicy),
                    new XAttribute("AttachmentLabel", profile.AttachmentLabel),
                    new XAttribute("ZipTarget", profile.ZipTarget));
                foreach (string set in sets)
                {
                    // Every set element is written, even an empty one.
                    element.Add(new XElement(set, Storage(profile, set).Select(p => Write(p.Key, p.Value))));
                }
                root.Add(element);
            }
            // The target folder is created first, so saving into a folder that does not exist yet
            // still works; CreateDirectory does nothing if the folder is already there.
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(folder);
            new XDocument(root).Save(path);
        }

        static XElement Write(string name, Property property)
        {
            var element = new XElement("Property",
                new XAttribute("Name", name),
                new XAttribute("Type", property.Type),
                new XAttribute("Value", property.Value ?? string.Empty),
                new XAttribute("Description", property.Description ?? string.Empty));
            // Options are written only when present. An empty options array writes no Option
            // elements, so it reads back as null options.
            if (property.Options != null)
            {
                element.Add(property.Options.Select(o => new XElement("Option", o)));
            }
            return element;
        }

        static Dictionary<string, ExportProfile> Read(XDocument doc)
        {
            var profiles = new Dictionary<string, ExportProfile>();
            // Only direct Profile children of the root are read; any other elements are ignored.
            foreach (XElement element in doc.Root.Elements("Profile"))
            {
                // A missing or unknown enum attribute gives the enum's zero value (see Parse), and
                // a missing boolean attribute gives false. A missing Name or Format gives null.
                var profile = new ExportProfile
                {
                    Name = (string)element.Attribute("Name"),
                    Format = (string)element.Attribute("Format"),
                    Method = Parse<ExportProfile.epMethod>(element, "Method"),
                    Store = Parse<ExportProfile.epStore>(element, "Store"),
                    AttachmentPolicy = Parse<ExportAttachmentAction>(element, "AttachmentPolicy"),
                    AttachmentLabel = (bool?)element.Attribute("AttachmentLabel") ?? false,
                    ZipTarget = (bool?)element.Attribute("ZipTarget") ?? false
                };
                foreach (string set in sets)
                {
                    XElement properties = element.Element(set);
                    // A profile without a given set element keeps that set as the new profile left
                    // it.
                    if (properties == null)
                    {
                        continue;
                    }
                    foreach (XElement p in properties.Elements("Property"))
                    {
                        // A missing Value or Description attribute gives null.
                        var property = new Property((string)p.Attribute("Value"), Parse<Property.ValueType>(p, "Type"), (string)p.Attribute("Description"));
                        if (p.Elements("Option").Any())
                        {
                            property.Options = p.Elements("Option").Select(o => o.Value).ToArray();
                        }
                        Storage(profile, set).Add((string)p.Attribute("Name"), property);
                    }
                }
                // A later profile with the same name replaces an earlier one. A profile without a
                // Name attribute gives a null key, which Dictionary rejects with an exception.
                profiles[profile.Name] = profile;
            }
            return profiles;
        }

        static T Parse<T>(XElement element, string attribute) where T : struct
        {
            T value;
            // The result of TryParse is ignored: when parsing fails, value is left as default(T),
            // the enum's zero value. Numeric strings are accepted as well as names.
            Enum.TryParse((string)element.Attribute(attribute), out value);
            return value;
        }

        static PropertyStorage Storage(ExportProfile profile, string set)
        {
            // Any name other than the first four maps to FormatProperties, so a new set name needs
            // its own case here.
            switch (set)
            {
                case "MethodProperties": return profile.MethodProperties;
                case "StoreProperties": return profile.StoreProperties;
                case "ZipProperties": return profile.ZipProperties;
                case "MiscProperties": return profile.MiscProperties;
                default: return profile.FormatProperties;
            }
        }
    }
}
