/*
 * Two kinds of mail address: SMTP, and one value for all others.
 */
namespace Zaltenor.Mail
{
	public enum MailAddressType
	{
		SMTP,
		OTHER
	}
}
