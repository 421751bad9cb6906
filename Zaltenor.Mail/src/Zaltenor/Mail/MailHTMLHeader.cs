/*
 * Renders a mail item's header fields and attachment list into an HTML page. Generate fills a
 * NameValueCollection with one value per template key: colours and line settings from
 * PrepareValuesForElements, subject, sender, times and address rows from PrepareValuesForHeader,
 * and an attachments row from BuildAttachmentsSection; FieldReplacer.Process then fills the
 * printable or visible template with it. The Save overloads write that result to a UTF-8 file.
 * Text taken from the message passes through EscapeString before it is placed in the HTML, and
 * attachment icons are cached as PNG files in one temp folder shared by all calls.
 */
using HtmlAgilityPack;

namespace Zaltenor.Mail
{
	using System;
	using System.Collections.Specialized;
	using System.IO;
	using System.Security;
	using System.Text;
	using App.Strings;
	using Hashing;
	
	using Toys;
	using Path = System.IO.Path;

	/// <summary>
	/// 
	/// </summary>
	/// <remarks></remarks>
	public static class MailHTMLHeader
	{
		/// <summary>
		/// Name of the file the first Save overload creates inside a fresh temp folder.
		/// </summary>
		public static string DefaultHtmlFileName = @"message.html";

		// Placeholders of the message page templates (MV/Mail/Messaging/MSG). A header value of
		// key k fills TAG_PREFIX + k + TAG_POSTFIX.
		public const string TAG_PREFIX = "%%";
		public const string TAG_POSTFIX = "%%";
		public const string TAG_PREFIX_IMAGE = "##";
		public const string TAG_CSS_BODY = "%%CSS_BODY%%";
		public const string TAG_CSS_HEADER = "%%CSS_HEADER%%";
		public const string TAG_CONTENT = "%%CONTENT%%";
		public const string TAG_BODY = "%%BODY%%";
		public const string TAG_PAGE_TITLE = "%%PAGE_TITLE%%";
		public const string TAG_CSS_GENERIC = "%%FONT%%";
		public const string TAG_FROM_ATTACHMENTS = "ATTACHMENTS";

		/// <summary>
		/// Save message as HTML conformal file.
		/// </summary>
		/// <param name="item">Item to save there.</param>
		/// <param name="config">Display configuration.</param>
		/// <param name="dateFormat">Data sent format.</param>
		public static string Save(IMailItem item, MailHTMLConfiguration config, string dateFormat)
		{
			// Each call creates its own temp folder, and the path goes through
			// Folders.GetUniquePathWithIndex before the file is written.
			var htmlPath = Path.Combine(TempFolder.CreateFolder(), DefaultHtmlFileName);
			htmlPath = Folders.GetUniquePathWithIndex(htmlPath);
							
			Save(item, config, htmlPath, dateFormat);
			return htmlPath;
		}

		/// <summary>
		/// Save message as HTML conformal file.
		/// </summary>
		/// <param name="item">Item to save there.</param>
		/// <param name="config">Display configuration.</param>
		/// <param name="path">Output file path.</param>
		/// <param name="dateFormat">Data sent format.</param>
		public static void Save(IMailItem item, MailHTMLConfiguration config, string path, string dateFormat)
		{
			try
			{
				// Content is generated before File.Create, so a failure in Generate, a
				// TimeoutException included, creates no file.
				string content = Generate(item, config, dateFormat);

				// File.Create replaces an existing file at path; only IOException is wrapped in
				// ErrorException, other exceptions reach the caller unchanged.
				using (FileStream fileStream = File.Create(path))
				{
					// Encoding.UTF8 makes the writer emit a byte order mark ahead of the content.
					using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
					{
						streamWriter.Write(content);
						streamWriter.Flush();
					}
				}
			}
			catch (IOException ex)
			{
				throw new ErrorException(@"Error saving to: " + path, ex);
			}
		}

		public static string Generate(IMailItem item, MailHTMLConfiguration config, string dateFormat, DateTime? maxExportTimeOptional = null)
		{
			// Without a deadline the limit is DateTime.MaxValue, so the time checks never fire.
			DateTime maxExportTime = maxExportTimeOptional.HasValue ? maxExportTimeOptional.Value : DateTime.MaxValue;
            StringBuilder contentBuilder = new StringBuilder();
			NameValueCollection collection = new NameValueCollection();

			// NameValueCollection.Add joins values of a repeated key with commas, so each template
			// key must be added at most once; both preparation methods keep that by adding each
			// key in a single if/else chain.
			PrepareValuesForElements(config, collection);
			PrepareValuesForHeader(item.Header, config, collection, dateFormat);

			if (config.IncludeAttachments)
			{
				// Without IncludeAttachments the attachments key receives no value here.
				collection.Add(StringTable.Text14(), BuildAttachmentsSection(item, config, maxExportTime));
			}

			// BuildAttachmentsSection returns an empty string when the deadline passes; this check
			// turns that into a TimeoutException instead of a page with a silently missing list.
			if (DateTime.Now > maxExportTime)
			{
				throw new TimeoutException(StringTable.Text72());
			}

			return
				FieldReplacer.Process(
					config.PrintableConf ? HtmlTemplates.MailHeaderHTMLPrintable : HtmlTemplates.MailHeaderHTMLVisible,
					collection);
		}

		public static void PrepareValuesForElements(MailHTMLConfiguration config, NameValueCollection target)
		{
			// Colour and style values go into the template without escaping.
			target.Add(StringTable.Text73(), config.BackgroundColor);
			target.Add(StringTable.Text74(), config.FieldNameColor);
			target.Add(StringTable.Text75(), config.FieldValueColor);
			target.Add(StringTable.Text76(), config.BodyColor);
			target.Add(StringTable.Text77(), config.LineColor);
			target.Add(StringTable.Text78(), config.LineStyle);
			target.Add(StringTable.Text79(), config.LinkColor);

			// BottomLine chooses between two fixed StringTable values for the same key.
			if (config.BottomLine)
				target.Add(StringTable.Text80(), StringTable.Text81());
			else
				target.Add(StringTable.Text80(), StringTable.Text82());
		}

		public static void PrepareValuesForHeader(MailHeader header, MailHTMLConfiguration config, NameValueCollection target, string dateFormat)
		{
			// Printable layout: subject and sender become labeled rows, and the subject key is
			// left out entirely when the subject is empty. A null From makes BuildAddressLink
			// return null, which appends nothing, so that row keeps only its caption.
			if (config.PrintableConf)
			{
				if (!string.IsNullOrEmpty(header.Subject))
					target.Add(StringTable.Text83(),
						BuildDefaultFieldRow(Localizer.MailHeader_Subject, header.Subject));

				target.Add(StringTable.Text84(),
					BuildFieldRow(Localizer.MailHeader_From,
						BuildAddressLink(header.From, config), false));
			}
			else
			{
				// Visible layout: subject and sender are plain escaped text, with a localized
				// placeholder for an empty subject and an empty string for a missing sender.
				if (string.IsNullOrEmpty(header.Subject))
					target.Add(StringTable.Text83(), EscapeString(Localizer.MailHeader_EmptySubject));
				else
					target.Add(StringTable.Text83(), EscapeString(header.Subject));

				if (header.From == null)
					target.Add(StringTable.Text84(), string.Empty);
				else
					target.Add(StringTable.Text84(), BuildAddressLink(header.From, config));
			}

			// Times use a three-way choice: a labeled row with the formatted local time, a labeled
			// empty row when IncludeEmptyFields is set, or an empty string so the placeholder
			// still disappears. HasSubmitTime is true only for years after MinValidTimeYear, so
			// the DateTime.MinValue default counts as missing.
			if (header.HasSubmitTime)
				target.Add(StringTable.Text85(),
					BuildDefaultFieldRow(Localizer.MailHeader_SentTime,
						FormatDate(header.SubmitTime, dateFormat)));
			else if (config.IncludeEmptyFields)
				target.Add(StringTable.Text85(),
					BuildDefaultFieldRow(Localizer.MailHeader_SentTime, string.Empty));
			else
				target.Add(StringTable.Text85(), string.Empty);

			if (header.HasDeliveryTime)
				target.Add(StringTable.Text86(),
					BuildDefaultFieldRow(Localizer.MailHeader_DeliveryTime,
						FormatDate(header.DeliveryTime, dateFormat)));
			else if (config.IncludeEmptyFields)
				target.Add(StringTable.Text86(),
					BuildDefaultFieldRow(Localizer.MailHeader_DeliveryTime, string.Empty));
			else
				target.Add(StringTable.Text86(), string.Empty);

			// Address lists are checked for null and for an empty ToString; encode is false
			// because BuildAddressList already escapes each address.
			if (header.To != null && !string.IsNullOrEmpty(header.To.ToString()))
				target.Add(StringTable.Text87(),
					BuildFieldRow(Localizer.MailHeader_To,
						BuildAddressList(header.To, config), false));
			else if (config.IncludeEmptyFields)
				target.Add(StringTable.Text87(), BuildDefaultFieldRow(Localizer.MailHeader_To, string.Empty));
			else
				target.Add(StringTable.Text87(), string.Empty);

			if (header.CC != null && !string.IsNullOrEmpty(header.CC.ToString()))
				target.Add(StringTable.Text88(),
					BuildFieldRow(Localizer.MailHeader_Cc,
						BuildAddressList(header.CC, config), false));
			else if (config.IncludeEmptyFields)
				target.Add(StringTable.Text88(), BuildDefaultFieldRow(Localizer.MailHeader_Cc, string.Empty));
			else
				target.Add(StringTable.Text88(), string.Empty);

			if (header.BCC != null && !string.IsNullOrEmpty(header.BCC.ToString()))
				target.Add(StringTable.Text89(),
					BuildFieldRow(Localizer.MailHeader_BCc,
						BuildAddressList(header.BCC, config), false));
			else if (config.IncludeEmptyFields)
				target.Add(StringTable.Text89(), BuildDefaultFieldRow(Localizer.MailHeader_BCc, string.Empty));
			else
				target.Add(StringTable.Text89(), string.Empty);
		}

		/// <summary>
		/// Created on first use and kept for the life of the process, so icons extracted by
		/// GetIconPath are reused across messages.
		/// </summary>
		internal static string tempFolder = null;
		internal static string GetTempFolder()
		{
			if (tempFolder == null)
			{
				tempFolder = TempFolder.CreateFolder();
			}
			return tempFolder;
		}

		public static string GenerateAttachments(IMailItem mail, MailHTMLConfiguration config, DateTime? maxExportTimeOptional = null)
		{
			return BuildAttachmentsSection(mail, config, maxExportTimeOptional);
		}
		
		public static void PrepareAttachmentRow(IMailItem item, MailHTMLConfiguration config, NameValueCollection target)
		{
		
		}

		/// <summary>
		/// Each entry is followed by &lt;br&gt;, so entries A and B give A&lt;br&gt;B&lt;br&gt;
		/// inside one labeled row. The deadline is checked before every entry, and once it passes
		/// the whole section is dropped, not just the rest. If every entry comes back empty, no row
		/// is produced.
		/// </summary>
		internal static string BuildAttachmentsSection(IMailItem item, MailHTMLConfiguration config, DateTime? maxExportTimeOptional = null)
		{
			DateTime maxExportTime = maxExportTimeOptional.HasValue ? maxExportTimeOptional.Value : DateTime.MaxValue;
			string value = string.Empty;
			StringBuilder sb = new StringBuilder();
			for (int i = 0, ic = item.AttachmentCount; i < ic; i++)
			{
				if (DateTime.Now > maxExportTime)
					return string.Empty;

				value = BuildAttachmentEntry(item, i, config);
				if (!string.IsNullOrEmpty(value))
				{
					sb.Append(value);
					sb.Append(@"<br>");
				}
			}

			value = sb.ToString();

			if (string.IsNullOrEmpty(value))
				value = string.Empty;
			else
				value = BuildFieldRow(Localizer.MailHeader_Attachments, value, false);

			return value;
		}

		/// <summary>
		/// OLE attachments and every attachment of an MHT or MHTML source render as an empty
		/// string; an embedded attachment whose CID appears in a non-empty HTML body is skipped
		/// too. An exception during that check is swallowed and the attachment is listed.
		/// </summary>
		internal static string BuildAttachmentEntry(IMailItem mail, int index, MailHTMLConfiguration config)
		{
			var result = new StringBuilder();

			string caption = mail.GetAttachmentName(index);
			string name = mail.GetAttachmentFileName(index);

			string imagePath = null;

			AttachmentType attType = mail.GetAttachmentType(index);
			if (attType != AttachmentType.OLE)
			{
				bool generateAttachment = true;

				try
				{
					if (mail.Header.SourceSubFormat == MailFileFormat.MHT || mail.Header.SourceSubFormat == MailFileFormat.MHTML)
					{
						// in mhtml files all embedded media items are treated as attachments.
						generateAttachment = false;
					}
					else if (attType == AttachmentType.Embedded)
					{
						if (mail.BodyType == BodyType.HTML && !string.IsNullOrEmpty(mail.Body))
						{
							string cid = mail.GetAttachmentCID(index);

							if (!string.IsNullOrEmpty(cid) && mail.Body.Contains(cid))
							{
								generateAttachment = false;
							}
						}
					}
					else
					{
						Console.WriteLine(@"Do not know what to do here, but you have to check if the html body contains this part paths.");
					}
				}
				catch
				{
				}


				if (generateAttachment)
				{                    
					if (config.AttachmentLinks)
						result.Append(@"<a href=""" + index.ToString() + @"""> ");

					if (string.IsNullOrEmpty(name))
						name = string.Empty;

					if (config.AttachmentIcons)
					{
						// GetIconPath receives the file name and takes the extension itself; a
						// null result means no icon.
						imagePath = GetIconPath(name);
						if (imagePath != null)
						{
							result.Append(@"<img src=""" + imagePath + @""" width=""32"" height=""32""></img>");
							result.Append(@" ");
						}
					}

					// The display caption wins over the file name when present.
					if (!string.IsNullOrEmpty(caption))
						result.Append(EscapeString(caption));
					else
						result.Append(EscapeString(name));

					if (config.AttachmentLinks)
						result.Append(@"</a>");
				}
			}

			return result.ToString();
		}

		/// <summary>
		/// Uses DateTime.ToString with the current culture; a null or empty format falls back to
		/// the general pattern.
		/// </summary>
		internal static string FormatDate(DateTime value, string format)
		{
			return value.ToString(format);
		}

		internal static string BuildAddressList(MailAddresses addresses, MailHTMLConfiguration config)
		{
			var sb = new StringBuilder();
			foreach (MailAddress address in addresses)
			{
				if (sb.Length != 0)
					sb.Append(@", ");
				sb.Append(BuildAddressLink(address, config));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Returns null for a null address. With links off or no address part it returns the
		/// escaped display text; otherwise a mailto anchor whose target and text are both escaped.
		/// </summary>
		internal static string BuildAddressLink(MailAddress address, MailHTMLConfiguration config)
		{
			if (address == null)
				return null;

			if (!config.AddressesLinks || string.IsNullOrEmpty(address.Address))
				return EscapeString(address.ToString());

			StringBuilder sb = new StringBuilder();
			sb.Append(@"<a href=""mailto:");
			sb.Append(EscapeString(address.Address));
			sb.Append(@""">");
			sb.Append(EscapeString(address.ToString()));
			sb.Append(@"</a>");
			return sb.ToString();
		}

		/// <summary>
		/// Escapes the value; BuildFieldRow with encode false is only for values that already hold
		/// markup.
		/// </summary>
		internal static string BuildDefaultFieldRow(string caption, string value)
		{
			return BuildFieldRow(caption, value, true);
		}

		/// <summary>
		/// Builds &lt;span&gt;&lt;nobr&gt;caption&lt;/nobr&gt;value&lt;/span&gt;, putting the
		/// localized style text into the span tag when it is not empty. The caption is escaped and
		/// each colon becomes an em space, so "To:" renders as "To&amp;emsp;"; the value is escaped
		/// only when encode is true.
		/// </summary>
		internal static string BuildFieldRow(string caption, string value, bool encode)
		{
			var sb = new StringBuilder();
			if (!string.IsNullOrEmpty(Localizer.IE_Additional_Style_Entries))
			{
                sb.Append(@"<span " + Localizer.IE_Additional_Style_Entries + @">");
            }
			else
				sb.Append(@"<span>");

			sb.Append(@"<nobr>");

			sb.Append(EscapeString(caption).Replace(@":", @"&emsp;"));
			sb.Append(@"</nobr>");
			sb.Append(encode ? EscapeString(value) : value);
			sb.Append(@"</span>");
			return sb.ToString();
		}

		/// <summary>
		/// Maps a file name to a cached PNG: report.pdf gives pdf.png in the shared temp folder,
		/// extracted only if it does not exist yet; a name without an extension gives .png. Any
		/// exception yields null.
		/// </summary>
		internal static string GetIconPath(string extension)
		{
			string iconPath = null;

			try
			{
				string ext = Path.GetExtension(extension);

				iconPath = Path.Combine(GetTempFolder(), ext.TrimStart('.') + @".png");

				if (!File.Exists(iconPath))
				{
					ExtractIcons.Save(ext, iconPath, NativeIcon.IconSize.Large);
				}
			}
			catch
			{
				iconPath = null;
			}

			return iconPath;
		}

		/// <summary>
		/// Replaces only &lt;, &gt; and double quotes with entities; null stays null.
		/// </summary>
		public static string EscapeString(string src)
		{
			if (src == null)
				return null;

			src = src.Replace(@"<", @"&lt;");
			src = src.Replace(@">", @"&gt;");
			src = src.Replace(@"""", @"&quot;");
			return src;
		}

	}

}
