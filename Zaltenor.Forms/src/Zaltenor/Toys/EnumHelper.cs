using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Zaltenor.Toys
{
    /// <summary>
    /// Maps enum values to and from the text of their [Description]. A member without a
    /// description (an alias of another member) is skipped, so each value has one description.
    /// </summary>
    public static class EnumHelper
    {
        static IEnumerable<KeyValuePair<Enum, string>> Descriptions(Type type)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                if (attribute != null)
                {
                    yield return new KeyValuePair<Enum, string>((Enum)field.GetValue(null), attribute.Description);
                }
            }
        }

        /// <summary>
        /// Returns null when no member has this description.
        /// </summary>
        public static Enum ParseDescription(Type type, string description)
        {
            foreach (var pair in Descriptions(type))
            {
                if (pair.Value == description)
                {
                    return pair.Key;
                }
            }
            return null;
        }

        public static string GetDescription(Enum value)
        {
            foreach (var pair in Descriptions(value.GetType()))
            {
                if (pair.Key.Equals(value))
                {
                    return pair.Value;
                }
            }
            return value.ToString();
        }

        public static IEnumerable<string> ToDescriptionList(Type type)
        {
            foreach (var pair in Descriptions(type))
            {
                yield return pair.Value;
            }
        }
    }
}
