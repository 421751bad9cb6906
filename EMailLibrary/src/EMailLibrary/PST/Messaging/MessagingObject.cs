/*
 * Turns lists of raw properties into typed messaging objects and keeps the shared base state for
 * them. The factories create an instance and call its virtual LoadProperties, so a subclass
 * override runs. They then set the node ID and provider UID that the lazily built EntryID depends
 * on, and may copy the raw values into Properties. Attribute-based property filters are built by
 * reflection once per type, location and OST 2013 flag, then cached under a lock.
 * LoadPropertiesReflection is a separate route that sets each attributed member directly, decoding
 * byte arrays into strings where needed.
 */
using EMailLibrary.PST.LTP;
using EMailLibrary.PST.LTP.Structs;
using EMailLibrary.PST.NDB;
using EMailLibrary.PST.NDB.Structs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Text;
using System.Linq.Expressions;

namespace EMailLibrary.PST.Messaging
{
    /// <summary>
    /// Builds an object and fills it from a property list.
    /// </summary>
    internal static class PropertyObjectFactory<T> where T : IPropertyObject, new()
    {
        /// <summary>
        /// Because LoadProperties is virtual, the subclass override runs here even though the call
        /// is made through IPropertyObject.
        /// </summary>
        internal static T Create(List<BaseProperty> props)
        {
            var result = New<T>.Instance();
            result.LoadProperties(props);
            return result;
        }
    }

    internal static class MessagingObjectFactory<T> where T : MessagingObject, new()
    {  
        /// <summary>
        /// Properties are loaded before the node and provider are assigned, so LoadProperties
        /// cannot rely on them.
        /// </summary>
        internal static T Create(List<BaseProperty> props, NodeID nodeID, byte[] messageStoreProviderUID)
        {
            // For a type whose override calls the base LoadProperties, as Message does, Properties
            // is already filled here, so the StoreProperties call below adds nothing because the
            // first value for each ID wins.
            var result = PropertyObjectFactory<T>.Create(props);
            result.NodeID = nodeID;
            result.ProviderUID = messageStoreProviderUID;
            if (MessagingObject.StoreProps)
            {
                result.StoreProperties(props);
            }
            return result;
        }
    }

    /// <summary>
    /// Common base for folders, messages and attachments: the raw property map, the node and
    /// provider identity used for EntryID, and a parent link.
    /// </summary>
    public abstract class MessagingObject : IPropertyObject
    {
        /// <summary>
        /// Process-wide switch; when off, StoreProperties is skipped at creation.
        /// </summary>
        internal static bool StoreProps { get; set; } = true;

        internal static bool ReadAllProperties { get; set; } = true;

        #region "Cached Prop Filters"
        /// <summary>
        /// Keyed by type, location and OST 2013 flag; every access goes through _lock since
        /// Dictionary is not thread-safe.
        /// </summary>
        static Dictionary<(Type, PropertyLocation, bool), HashSet<PropertyID>> _cachedPropertyFilters = new Dictionary<(Type, PropertyLocation, bool), HashSet<PropertyID>>();
        /// <summary>
        /// Guards both the lookup and the add on the filter cache, so two threads cannot build and
        /// add the same key.
        /// </summary>
        static object _lock = new object();
        #endregion

        /// <summary>
        /// Stays null until StoreProperties or LoadProperties runs; holds one value per property
        /// ID.
        /// </summary>
        public Dictionary<PropertyID, object> Properties { get; set; }

        /// <summary>
        /// Message.Attachments sets this to the owning message, and Message.Folder reads it as a
        /// Folder.
        /// </summary>
        internal MessagingObject Parent { get; set; }

        /// <summary>For folders the NID And for messages/attachments the BID of the data block (section 5.3) where the associated PC is stored.</summary>
        internal string ParentEntryId { get; set; }

        internal NodeID NodeID { get; set; }

        internal byte[] ProviderUID { get; set; }

        private string _entryID;
        public string EntryID
        {
            get
            {
                if (_entryID == null)
                {
                    // Built on first read from ProviderUID and NodeID, so both must be set before
                    // it is read.
                    _entryID = Messaging.EntryID.Create(this.ProviderUID, this.NodeID);
                }
                return _entryID;
            }
            internal set
            {
                // Setting null makes the next read rebuild the ID from ProviderUID and NodeID.
                _entryID = value;
            }
        }

        /// <summary>
        /// Example with FromName, tagged (ANY, PC): when isOST2013 is false it is included for
        /// every location, and when it is true it is included only for PC.
        /// </summary>
        internal static HashSet<PropertyID> GetPropertyIDFilter<MOType>(PropertyLocation propertyLocation, bool isOST2013)
        {            
            lock(_lock)
            {
                // The cached set itself is returned, not a copy, so every caller with the same key
                // gets the same instance.
                if (_cachedPropertyFilters.TryGetValue((typeof(MOType),propertyLocation,isOST2013),out HashSet<PropertyID> filter))
                    return filter;
                filter = new HashSet<PropertyID>();

                // Non-public members count too, so internal ones such as NativeBody are included.
                var props = typeof(MOType).GetProperties(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                foreach (var prop in props)
                {
                    var attr = prop.GetCustomAttribute<PropertyIDAttribute>();
                    if (attr != null)
                    {
                        // An OST 2013 specific location replaces the default one when given.
                        var propLocation = (isOST2013 && attr.PropertyLocationOST2013.HasValue)
                            ? attr.PropertyLocationOST2013.Value : attr.PropertyLocation;
                        // ANY includes a property for every location.
                        if (propLocation == PropertyLocation.ANY || propLocation == propertyLocation)
                        {
                            filter.Add(attr.PropertyID);
                        }
                    }
                }                
                _cachedPropertyFilters.Add((typeof(MOType), propertyLocation, isOST2013), filter);
                return filter;
            }
        }

        /// <summary>
        /// Writes to the console the IDs that appear both in props and in MOType's attributes;
        /// propertyLocation only appears in the heading.
        /// </summary>
        internal static void PrintMatchingPropsForStage<MOType>(List<PropertyID> props, PropertyLocation propertyLocation)
        {
            var pidsPropType = new HashSet<PropertyID>();
            var propsMO = typeof(MOType).GetProperties(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            foreach (var prop in propsMO)
            {
                var pidAttr = prop.GetCustomAttribute<PropertyIDAttribute>();
                if (pidAttr != null)
                {
                    pidsPropType.Add(pidAttr.PropertyID);
                }
            }
            // Attribute locations are not checked here. For example, a Subject ID in props is
            // listed for any stage.
            var intersect = new HashSet<PropertyID>(pidsPropType.Intersect(props));
            Console.WriteLine($"Properties for type {typeof(MOType)} loaded from {propertyLocation}:");
            foreach (var propID in intersect)
            {
                Console.WriteLine($"\t{propID}");
            }
        }

        /// <summary>
        /// Used by the factory when StoreProps is on; it only adds IDs that are not already in the
        /// map.
        /// </summary>
        public virtual void StoreProperties(IEnumerable<BaseProperty> props)
        {
            if (this.Properties == null)
                this.Properties = new Dictionary<PropertyID, object>();

            object obj;
            foreach (var prop in props)
            {
                // The first value for an ID wins; later duplicates are ignored.
                if (!this.Properties.TryGetValue(prop.ID, out obj))
                    this.Properties.Add(prop.ID, prop.ValueObj);
            }
        }

        /// <summary>
        /// Overrides call this first and then fill their typed members from the same list.
        /// </summary>
        public virtual void LoadProperties(IEnumerable<BaseProperty> props)
        {
            foreach (var prop in props)
            {
                if (this.Properties == null)
                    this.Properties = new Dictionary<PropertyID, object>();

                // Same first-wins rule as StoreProperties, but with a linear scan per property.
                if (!this.Properties.Any(x => x.Key == prop.ID))
                    this.Properties.Add(prop.ID, prop.ValueObj);
            }
        }

        /// <summary>
        /// For each member carrying a PropertyIDAttribute, this finds the property with that ID. A
        /// byte array going into a string member is decoded using the charset from the
        /// "content-type" named property, or else from the internet code page. Any other value is
        /// assigned directly. Unlike Message.LoadProperties, a charset name that GetEncoding does
        /// not recognize lets its ArgumentException propagate.
        /// </summary>
        internal void LoadPropertiesReflection(List<BaseProperty> props)
        {            
            var selfProps = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            foreach (var selfProp in selfProps)
            {
                var attre = selfProp.GetCustomAttribute<PropertyIDAttribute>();
                if (attre != null)
                {
                    // SingleOrDefault throws if the list holds the same ID twice.
                    var mapped = props.SingleOrDefault(x => (x.ID == attre.PropertyID));
                    //string:
                    if (selfProp.PropertyType == typeof(string) && mapped != null && mapped.ValueObj != null && mapped.ValueObj.GetType() == typeof(byte[]))
                    {
                        var contentTypeProp = props
                                .SingleOrDefault(x => x is NamedProperty && (x as NamedProperty).Name == "content-type") as NamedProperty;
                        Encoding enc = null;
                        if (contentTypeProp != null)
                        {
                            var re = new Regex(@"charset=""?(?<charset>[^"";\s]*)");
                            string characterSet = re.Match(contentTypeProp.ValueObj.ToString()).Groups["charset"].Value;
                            // For "text/html; charset=\"iso-8859-1\"" the group captures
                            // iso-8859-1. For "text/html" it is empty and UTF-8 is used.
                            enc = string.IsNullOrWhiteSpace(characterSet) ? Encoding.UTF8 : Encoding.GetEncoding(characterSet);
                        }
                        else if (props.SingleOrDefault(x => x.ID == PropertyID.PidTagInternetCodepage) is BaseProperty codePage)
                        {
                            enc = Encoding.GetEncoding((int)codePage.ValueObj);
                        }
                        // With neither a content type nor a code page, the string member is left
                        // unchanged.
                        if (enc != null)
                        {
                            selfProp.SetValue(this, enc.GetString(mapped.ValueObj as byte[]));
                        }
                    }
                    else
                    {
                        // A missing property sets null, which throws for value-type members.
                        selfProp.SetValue(this, mapped?.ValueObj);
                    }
                }
            }
        }
    }
}
