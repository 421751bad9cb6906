/*
 * Builds a relative path for each mail item from the profile's method properties: first folder
 * levels from the grouping template, then a file name, each cleaned by Clean. The caller must call
 * Next after each item, because the running index moves only there. No extension is added.
 * GetPlaceForAttachments derives a sibling folder from an item's final file path.
 */
using System;
using System.Collections.Generic;
using Path = System.IO.Path;
using System.Text;
using System.Threading;
using App.Strings;
using Zaltenor.Mail;
using Zaltenor.Toys;

namespace Zaltenor.Export
{
    /// <summary>
    /// Places items by the profile's method properties: the grouping template gives the folders
    /// ({Folder}, {Year}, {Month}, {Day}, {From}), the file naming gives the name (date and
    /// subject, subject, or running index), and the invalid-character and space rules with the
    /// fill string clean each part. Names always take their date in a fixed form, so whether the
    /// program's date format would fit a file name (forUseInFilename) does not matter here.
    /// </summary>
    public class FileGroupingManager : IGroupingManager
    {
        /// <summary>
        /// Longer cleaned parts are cut to this many characters.
        /// </summary>
        const int MaxNameLength = 100;
        /// <summary>
        /// Characters that are replaced by fill or removed, together with every control character
        /// below space.
        /// </summary>
        static readonly char[] invalidChars = "\\/:*?\"<>|".ToCharArray();

        readonly string naming;
        readonly string grouping;
        readonly bool removeInvalid;
        readonly bool replaceSpaces;
        readonly string fill;
        /// <summary>
        /// Zero-based count of items passed so far; only Next changes it.
        /// </summary>
        int index;

        public FileGroupingManager(ExportProfile profile, bool forUseInFilename)
        {
            PropertyStorage props = profile.MethodProperties;
            naming = Value(props, StringTable.GetString68());
            grouping = Value(props, StringTable.GetString72());
            // True only when the property equals one specific StringTable text; a missing property
            // reads as empty and gives false, and the same holds for replaceSpaces.
            removeInvalid = Value(props, StringTable.GetString74()) == StringTable.GetString76();
            replaceSpaces = Value(props, StringTable.GetString78()) == StringTable.GetString75();
            fill = Value(props, StringTable.GetString77());
            // With an empty fill, replacing a character would act like removing it, so an
            // underscore is used instead.
            if (string.IsNullOrEmpty(fill))
            {
                fill = "_";
            }
        }

        static string Value(PropertyStorage props, string key)
        {
            Property p = props[key];
            // A missing property, or one whose value is null, reads as the empty string.
            return p == null ? string.Empty : p.Value ?? string.Empty;
        }

        public string GetPlaceForItem(IMailItem item)
        {
            MailHeader header = item.Header;
            // Submit time comes first, then delivery time. With neither, DateTime.MinValue puts
            // year 0001, month 01 and day 01 into the folders and the name.
            DateTime time = header.HasSubmitTime ? header.SubmitTime : header.HasDeliveryTime ? header.DeliveryTime : DateTime.MinValue;

            var parts = new List<string>();
            // Both kinds of slash split the template into levels.
            foreach (string level in grouping.Split('\\', '/'))
            {
                // {Folder} must be a whole level; it expands to one level for each folder of the
                // item's internal path.
                if (level == "{Folder}")
                {
                    if (!string.IsNullOrEmpty(header.InternalPath))
                    {
                        foreach (string folder in header.InternalPath.Split('/', '\\'))
                        {
                            AddPart(parts, folder);
                        }
                    }
                }
                else
                {
                    // Tokens inside other levels are replaced in place; {From} uses the sender's
                    // name, or the whole address text when there is no name.
                    AddPart(parts, level.Replace("{Year}", time.ToString("yyyy"))
                        .Replace("{Month}", time.ToString("MM"))
                        .Replace("{Day}", time.ToString("dd"))
                        .Replace("{From}", header.From == null ? string.Empty : string.IsNullOrEmpty(header.From.Name) ? header.From.ToString() : header.From.Name));
                }
            }

            string subject = string.IsNullOrEmpty(header.Subject) ? "no subject" : header.Subject;
            string name;
            if (naming == StringTable.GetString71())
            {
                // Index mode: with index 41 the name is 000042.
                name = (index + 1).ToString("D6");
            }
            else if (naming == StringTable.GetString70())
            {
                name = subject;
            }
            else
            {
                // Default mode: the date, the time without separators, a space, then the subject.
                name = time.ToString("yyyy-MM-dd HHmmss") + " " + subject;
            }
            name = Clean(name);
            // A name that cleans to nothing becomes the fill string, so an item always gets a
            // name.
            if (name.Length == 0)
            {
                name = fill;
            }
            parts.Add(name);

            return Path.Combine(parts.ToArray());
        }

        void AddPart(List<string> parts, string part)
        {
            part = Clean(part);
            // Parts that clean to nothing, such as an empty {From}, are dropped rather than making
            // empty levels.
            if (part.Length > 0)
            {
                parts.Add(part);
            }
        }

        /// <summary>
        /// Replaces (or removes) characters not allowed in names, replaces spaces if asked, and
        /// cuts the name to MaxNameLength characters.
        /// </summary>
        string Clean(string part)
        {
            var sb = new StringBuilder();
            foreach (char c in part)
            {
                // With fill _ and both rules off, "Re: a/b" becomes "Re_ a_b". With removal on it
                // becomes "Re ab", and with spaces replaced as well it becomes "Re__a_b".
                if (c < ' ' || Array.IndexOf(invalidChars, c) >= 0)
                {
                    if (!removeInvalid)
                    {
                        sb.Append(fill);
                    }
                }
                else if (c == ' ' && replaceSpaces)
                {
                    sb.Append(fill);
                }
                else
                {
                    sb.Append(c);
                }
            }
            // Whitespace is trimmed at both ends, then dots at the end.
            string result = sb.ToString().Trim().TrimEnd('.');
            if (result.Length > MaxNameLength)
            {
                // The cut can leave a trailing space, which is trimmed again.
                result = result.Substring(0, MaxNameLength).Trim();
            }
            return result;
        }

        public void Next()
        {
            // Interlocked makes sure concurrent calls never lose an increment.
            Interlocked.Increment(ref index);
        }

        public string GetPlaceForAttachments(string itemPath)
        {
            // A folder beside the item's file and named after it: mail.eml gives mail_attachments.
            return Path.Combine(Path.GetDirectoryName(itemPath), Path.GetFileNameWithoutExtension(itemPath) + "_attachments");
        }
    }
}
