/*
 * Attachment kinds; Attachment and EmbededMessage are aliases of Data and Message.
 */
namespace Zaltenor.Mail
{
	public enum AttachmentType
	{
		Data,
		Embedded,
		Message,
		OLE,
		Attachment = Data,
		EmbededMessage = Message
	}
}
