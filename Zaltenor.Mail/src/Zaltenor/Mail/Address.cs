/*
 * Holds a mail address as name, address and type, and turns it into display text or a packed comma
 * form. The collection adds joined display, name and address lists, plus a packed form with
 * entries joined by '|'. The pack and unpack methods work as a pair:
 * MailAddresses.UnpackFromString splits on '|' and hands each piece to
 * MailAddress.UnpackFromString, which returns null for any piece without a comma.
 */
using System;
using System.Collections.Generic;

namespace Zaltenor.Mail
{
    /// <summary>
    /// Holds mail address information.
    /// </summary>
    public class MailAddress
    {
        private string m_name;
        private string m_address;
        private MailAddressType m_type;

        public MailAddress()
        {
            m_name = null;
            m_address = null;
            m_type = MailAddressType.SMTP;
        }

        public MailAddress(string name, string address, MailAddressType type)
        {
            m_name = name;
            m_address = address;
            m_type = type;
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        public string Address
        {
            get
            {
                return m_address;
            }
            set
            {
                m_address = value;
            }
        }

        public MailAddressType Type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }


        #region Packing

        public override string ToString()
        {
            // The name-to-address comparison is case-sensitive, so a name "A@x" with address "a@x"
            // is not treated as equal.
            string text;
            // Without a name, or when the name equals the address, only the address is shown.
            if (string.IsNullOrEmpty(m_name) || String.Compare(m_name, m_address) == 0)
                text = m_address;
            else
            {
                // An SMTP address is appended in angle brackets: name "Sales" with address "s@x"
                // gives "Sales <s@x>". For other types only the name is shown.
                text = m_name;
                if (MailAddressType.SMTP == this.Type && !string.IsNullOrEmpty(m_address))
                    text += "\x0020\x003C" + m_address + "\x003E";
            }
            return text;
        }

        /// <summary>
        /// Packs as "name,address,type" for SMTP, or "name,type" for other types. The address
        /// and type hold no commas, so the name may.
        /// </summary>
        public static string PackToString(string name, string address, MailAddressType type)
        {
            // Examples: an SMTP entry "Sales", "s@x" packs as "Sales,s@x,SMTP", while an OTHER
            // entry packs as "Sales,OTHER" and loses its address.
            if (MailAddressType.SMTP == type)
                return name + "\x002C" + address + "\x002C" + type;
            else
                return name + "\x002C" + type;
        }

        public string PackToString()
        {
            return PackToString(this.Name, this.Address, this.Type);
        }

        public static MailAddress UnpackFromString(string address)
        {
            string[] parts = address.Split(new char[] { '\x002C' });
            // Text with no comma gives null, which the collection's unpack skips.
            if (parts.Length < 2)
                return null;

            MailAddressType type = MailAddressType.SMTP;
            try
            {
                // An unknown type text falls back to SMTP.
                type = (MailAddressType)Enum.Parse(typeof(MailAddressType), parts[parts.Length - 1]);
            }
            catch { }
            // The type is last, and an SMTP address comes before it; the rest is the name.
            int nameParts = parts.Length - (MailAddressType.SMTP == type && parts.Length > 2 ? 2 : 1);
            // Example: "Sales, EU,s@x,SMTP" splits into four parts, nameParts is 2, the name
            // becomes "Sales, EU" and the address "s@x". "x,SMTP" has only two parts, so the name
            // is "x" and the address is null. "a,b,XYZ" falls back to SMTP and gives name "a" and
            // address "b".
            return new MailAddress(string.Join("\x002C", parts, 0, nameParts), nameParts < parts.Length - 1 ? parts[nameParts] : null, type);
        }

        #endregion
    }

    /// <summary>
    /// Holds collection of e-mail addresses
    /// </summary>
    public class MailAddresses : List<MailAddress>
    {
        #region Text
        public override string ToString()
        {
            // Entries are joined with ';' and no space. An empty first entry adds no separator,
            // because the check looks only at the text built so far.
            string res = string.Empty;
            foreach (MailAddress address in this)
            {
                if (!string.IsNullOrEmpty(res))
                    res += "\x003B";
                res += address.ToString();
            }
            return res;
        }

        public string PackNamesToString(string delimiter = "+")
        {
            // Names are joined with the delimiter, '+' by default. Names "", "b", "", "c" give
            // "b++c": a leading empty name leaves no separator, but a later one leaves two in a
            // row.
            string res = string.Empty;
            foreach (MailAddress address in this)
            {
                if (!string.IsNullOrEmpty(res))
                    res += delimiter;
                res += address.Name;
            }
            return res;
        }

        public string PackAddressesToString(string delimiter = "+")
        {
            string res = string.Empty;
            foreach (MailAddress address in this)
            {
                // Only SMTP entries with a non-empty address are joined, so other entries leave no
                // empty slot.
                if (MailAddressType.SMTP == address.Type && !string.IsNullOrEmpty(address.Address))
                {
                    if (!string.IsNullOrEmpty(res))
                        res += delimiter;
                    res += address.Address.ToString();
                }
            }
            return res;
        }

        #endregion

        #region Packing

        /// <summary>
        /// Addresses are joined with '|', so a '|' inside a field splits an entry.
        /// </summary>
        public string PackToString()
        {
            // Two SMTP entries pack as "A,a@x,SMTP|B,b@x,SMTP"; an empty list packs as an empty
            // string.
            string res = string.Empty;
            foreach (MailAddress address in this)
            {
                if (!string.IsNullOrEmpty(res))
                    res += "\x007C";
                res += address.PackToString();
            }
            return res;
        }

        public MailAddresses()
        {
        }


        public static MailAddresses UnpackFromString(string addresses)
        {
            MailAddresses res = new MailAddresses();
            // An empty string splits into one empty piece, which unpacks to null and is skipped,
            // so the result is an empty list.
            string[] parts = addresses.Split(new char[] { '\x007C' });
            foreach (string st in parts)
            {
                MailAddress address = MailAddress.UnpackFromString(st);
                if (address != null)
                    res.Add(address);
            }
            return res;
        }

        #endregion
    }
}
