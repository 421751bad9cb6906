/*
 * Fixed English labels for the message header view and the header text, the empty-subject
 * placeholder, and messages about unreadable or damaged mail files.
 */
namespace Zaltenor.Mail
{
	/// <summary>
	/// Texts of the mail view.
	/// </summary>
	public static class Localizer
	{
		/// <summary>
		/// The Control_HeaderInfo_ labels and the MailHeader_ labels are separate sets; of the
		/// labels both sets have, they differ only in the capitals of Cc and Bcc.
		/// </summary>
		public static string Control_HeaderInfo_Subject => "Subject:";
		public static string Control_HeaderInfo_From => "From:";
		public static string Control_HeaderInfo_To => "To:";
		public static string Control_HeaderInfo_CC => "CC:";
		public static string Control_HeaderInfo_BCC => "BCC:";
		public static string Control_HeaderInfo_InternalPath => "Folder:";
		public static string Control_HeaderInfo_DeliveryTime => "Received:";
		public static string Control_HeaderInfo_SubmitTime => "Sent:";

		public static string MailHeader_Subject => "Subject:";
		public static string MailHeader_From => "From:";
		public static string MailHeader_EmptySubject => "(no subject)";
		public static string MailHeader_SentTime => "Sent:";
		public static string MailHeader_DeliveryTime => "Received:";
		public static string MailHeader_To => "To:";
		public static string MailHeader_Cc => "Cc:";
		public static string MailHeader_BCc => "Bcc:";
		public static string MailHeader_Attachments => "Attachments:";

		/// <summary>
		/// Always an empty string.
		/// </summary>
		public static string IE_Additional_Style_Entries => string.Empty;

		/// <summary>
		/// Ends in a space, so the file name can follow it directly.
		/// </summary>
		public static string MailManager_UnableToReadFile => "Unable to read file ";
		public static string MailManager_FileIsDamaged => "The file may be damaged.";
		public static string MailManager_RepairPST => "To repair a PST file,";
		public static string MailManager_ClickHere => "click here";
		public static string MailManager_WarningBusy => "Messages are being collected already; please wait until that ends.";
	}
}
