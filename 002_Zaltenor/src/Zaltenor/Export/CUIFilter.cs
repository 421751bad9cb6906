using System.Text.RegularExpressions;
using Zaltenor.Mail;

namespace Zaltenor.Export
{
    /// <summary>
    /// Finds items marked as Controlled Unclassified Information, which an export can leave out.
    /// </summary>
    public static class CUIFilter
    {
        static readonly Regex marking = new Regex(@"\bCUI\b|CONTROLLED UNCLASSIFIED INFORMATION", RegexOptions.Compiled);

        public static bool ContainsCUI(IMailItem item)
        {
            return marking.IsMatch(item.Header.Subject ?? string.Empty) || marking.IsMatch(item.BodyAsPlainText ?? string.Empty);
        }
    }
}
