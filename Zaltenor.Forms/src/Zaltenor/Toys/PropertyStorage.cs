using System;
using System.Collections;
using System.Collections.Generic;

namespace Zaltenor.Toys
{
    /// <summary>
    /// Named properties in the order they were added. Reading a missing name gives null.
    /// </summary>
    public class PropertyStorage : ICloneable, IEnumerable<KeyValuePair<string, Property>>
    {
        readonly List<KeyValuePair<string, Property>> items = new List<KeyValuePair<string, Property>>();

        public void Add(string name, Property property)
        {
            this[name] = property;
        }

        public Property this[string name]
        {
            get
            {
                int i = IndexOf(name);
                return i < 0 ? null : items[i].Value;
            }
            set
            {
                int i = IndexOf(name);
                if (i < 0)
                {
                    items.Add(new KeyValuePair<string, Property>(name, value));
                }
                else
                {
                    items[i] = new KeyValuePair<string, Property>(name, value);
                }
            }
        }

        int IndexOf(string name)
        {
            return items.FindIndex(p => p.Key == name);
        }

        /// <summary>
        /// The copy has its own list and its own property objects, so adding to or changing the
        /// copy leaves the original as it was.
        /// </summary>
        public object Clone()
        {
            PropertyStorage copy = new PropertyStorage();
            foreach (var p in items)
            {
                copy.items.Add(new KeyValuePair<string, Property>(p.Key, (Property)p.Value?.Clone()));
            }
            return copy;
        }

        public IEnumerator<KeyValuePair<string, Property>> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
