/*
 * Fixed English texts: notes for a partly unreadable or bodiless message, and a default font name.
 */
namespace Zaltenor.Mail
{
	public static class MailResources
	{
		public static string General_PstMessageHasErrors => "This message could not be read completely.";
		public static string TempFile_MessageDoesntHaveBody => "This message has no body.";
		public static string Report_DefaultFontFamilyName => "Arial";
	}
}
