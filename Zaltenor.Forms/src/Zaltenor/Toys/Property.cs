using System;

namespace Zaltenor.Toys
{
    /// <summary>
    /// One named setting of a profile: a text, a flag, a file or folder path, or one choice out
    /// of a fixed list of options. The value is always kept as text.
    /// </summary>
    public class Property : ICloneable
    {
        public enum ValueType
        {
            Text,
            Bool,
            Choice,
            File,
            Folder
        }

        public Property(string value)
            : this(value, ValueType.Text, string.Empty)
        {
        }

        public Property(string value, string description)
            : this(value, ValueType.Text, description)
        {
        }

        public Property(string value, ValueType type, string description)
        {
            Value = value;
            Type = type;
            Description = description;
        }

        public Property(int selected, string[] options, string description)
            : this(options[selected], ValueType.Choice, description)
        {
            Options = options;
        }

        public Property(bool value, string description)
            : this(value.ToString(), ValueType.Bool, description)
        {
        }

        public string Value { get; set; }

        public ValueType Type { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The allowed values of a choice; null for other types.
        /// </summary>
        public string[] Options { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
