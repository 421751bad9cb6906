/*
 * Body formats; Html is an alias with the value of HTML.
 */
namespace Zaltenor.Mail
{
	public enum BodyType
	{
		Text,
		HTML,
		RTF,
		Html = HTML
	}
}
