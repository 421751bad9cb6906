/*
 * Declares one mail message's header, body, properties and attachments, together with the ways to
 * save the message, its body or an attachment to a path. Items are cloneable and disposable.
 */
using System;

namespace Zaltenor.Mail
{
	/// <summary>
	/// One message of any mail file, as the views and exporters see it.
	/// </summary>
	public interface IMailItem : ICloneable, IDisposable
	{
		int AttachmentCount { get; set; }
		string Body { get; }
		string BodyAsPlainText { get; }
		BodyType BodyType { get; }
		MailHeader Header { get; set; }
		object ItemObject { get; }
		MailProperty[] Properties { get; }
		string TransportHeader { get; }
		bool IsUnread { get; }

		void CopyTo(string path);
		void ExportBodyHTML(string path);
		/// <summary>
		/// The attachment methods take an index from 0 up to AttachmentCount minus one, as the main
		/// window's attachment menu uses them.
		/// </summary>
		string GetAttachmentCID(int index);
		string GetAttachmentFileName(int index);
		string GetAttachmentName(int index);
		AttachmentType GetAttachmentType(int index);
		string GetFileName();
		void Save(string path);
		bool SaveAskIfExists(string path);
		void SaveAttachment(int index, string path);
		bool SaveAttachmentAskIfExists(int index, string path);
		void SaveBody(string path);
		bool SaveBodyAskIfExists(string path);
		void SaveToEML(string path);
	}
}
