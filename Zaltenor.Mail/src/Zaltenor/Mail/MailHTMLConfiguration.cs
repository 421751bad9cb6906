/*
 * Holds the display options and colour strings used when a mail header is rendered to HTML, plus
 * two preset instances. Colour and line-style strings go into the page template as they are, and
 * PrintableConf selects the printable template and header layout in MailHTMLHeader.
 */
namespace Zaltenor.Mail
{
	/// <summary>
	/// Summary description for MailHTMLConfiguration.
	/// </summary>
	public class MailHTMLConfiguration
		{
			#region Options		
			public bool AddressesLinks;
			public bool IncludeAttachments;
			public bool AttachmentIcons;
			public bool AttachmentLinks;
			/// <summary>
			/// When false, missing times and empty address lists produce an empty value instead of
			/// a labeled empty row.
			/// </summary>
			public bool IncludeEmptyFields;
			public bool BottomLine;
			#endregion
		
			#region Colors
			public string BackgroundColor;
			public string BodyColor;
			public string SubjectColor;
			public string FromColor;
			public string FieldNameColor;
			public string FieldValueColor;
			public string AttachmentTextColor;
			public string LinkColor;
			public string LineColor;
			#endregion

			#region Line Style
			public string LineStyle;
			#endregion
	

			/// <summary>
			/// Visible and Printable are shared static instances, so changing a field on one
			/// affects every later caller of that preset.
			/// </summary>
			public static MailHTMLConfiguration Visible = new MailHTMLConfiguration
			{
				AddressesLinks = true,
				IncludeAttachments = true,
				AttachmentIcons = true,
				AttachmentLinks = true,
				IncludeEmptyFields = false,
				BottomLine = true,
				BackgroundColor = "#FFFFFF",
				BodyColor = "#000000",
				SubjectColor = "#000000",
				FromColor = "#000000",
				FieldNameColor = "#999999",
				FieldValueColor = "#000000",
				AttachmentTextColor = "#000000",
				LineColor = "#CCCCCC",
				LineStyle = "solid",
				LinkColor = "#0000FF",
				PrintableConf = false
			};

			/// <summary>
			/// Printable turns off links and icons and uses black for every colour except the white
			/// background.
			/// </summary>
			public static MailHTMLConfiguration Printable = new MailHTMLConfiguration()
			{
				AddressesLinks = false,
				IncludeAttachments = true,
				AttachmentIcons = false,
				AttachmentLinks = false,
				IncludeEmptyFields = false,
				BottomLine = true,
				BackgroundColor = "#FFFFFF",
				BodyColor = "#000000",
				SubjectColor = "#000000",
				FromColor = "#000000",
				FieldNameColor = "#000000",
				FieldValueColor = "#000000",
				AttachmentTextColor = "#000000",
				LineColor = "#000000",
				LineStyle = "solid",
				LinkColor = "#000000",
				PrintableConf = true
			};

			
			public bool PrintableConf;
		}
}
