/*
 * Holds the extension, dot included, for HTML files.
 */
namespace Zaltenor.Mail
{
	public static class EmailExtension
	{
		public const string Html = ".html";
	}
}
