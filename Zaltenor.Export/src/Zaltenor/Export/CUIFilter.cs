using System.Text.RegularExpressions;

using Zaltenor.Mail;

namespace Zaltenor.Export
{
    /// <summary>
    /// Finds messages marked as Controlled Unclassified Information: an upper-case "CUI" banner
    /// word (also as "CUI//...") or the words spelled out in any case, in the subject or the body text.
    /// </summary>
    public static class CUIFilter
    {
        static readonly Regex Marking = new Regex(@"(?<![A-Za-z0-9])CUI(?![A-Za-z0-9])|(?i:CONTROLLED\s+UNCLASSIFIED\s+INFORMATION)", RegexOptions.Compiled);

        public static bool ContainsCUI(IMailItem item)
        {
            return Contains(item.Header.Subject) || Contains(item.BodyAsPlainText);
        }

        static bool Contains(string text)
        {
            return !string.IsNullOrEmpty(text) && Marking.IsMatch(text);
        }
    }
}
