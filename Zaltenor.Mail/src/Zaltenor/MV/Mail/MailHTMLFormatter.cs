/*
 * Turns a mail item into an HTML file inside a newly created temp folder and returns that file's
 * path. If the body is HTML and plain text is not forced, the mail item exports its own HTML. That
 * file is read back, the bundled CSS is spliced in, placeholders are filled, and the result
 * overwrites the same file. Other bodies are either escaped and wrapped in a pre block or
 * converted from RTF with RtfPipe. They are then dropped into a template assembled from embedded
 * resources. FormatHTML is the shared step that fills header, attachment and font placeholders on
 * both paths.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;

using Zaltenor.Mail;
using Zaltenor.Toys;
using Path = System.IO.Path;

namespace Zaltenor.MV.Mail
{
    public class MailHTMLFormatter
    {

        /// <summary>
        /// Branch order matters. With usePlainTextBody false and an HTML body, the export path is
        /// taken. If usePlainTextBody is true, even an HTML or RTF body is rendered as escaped
        /// plain text. Only an RTF body with the flag false reaches the RtfPipe conversion.
        /// </summary>
        public static string FormatMessage(IMailItem mail, bool usePlainTextBody, string dateFormat, string fontFamilyName)
        {
        
       		string theSource;
			string theBody = null;

			string path = Path.Combine(TempFolder.CreateFolder(), $"message{EmailExtension.Html}");

			if (!usePlainTextBody && mail.BodyType == BodyType.HTML)
			{
				GetHTMLBody(mail, path, fontFamilyName, dateFormat);

				return path;
			}
			else if (usePlainTextBody || (mail.BodyType != BodyType.HTML && mail.BodyType != BodyType.RTF))
			{
				theBody = $"<pre style=\"WHITE-SPACE: pre-wrap\">{HttpUtility.HtmlEncode(mail.BodyAsPlainText)}</pre>";
			}
			else if(mail.BodyType == BodyType.RTF)
			{
				theBody = string.IsNullOrEmpty(mail.Body) ? string.Empty : RtfPipe.Rtf.ToHtml(mail.Body);
			}

			// This check runs only on the template path. It replaces whatever body was built above
			// with the notice, rather than adding to it.
			if ((mail.Header.Tag as EMailLibrary.PST.Messaging.Message).HasErrors)
			{
				theBody = $"<i>{MailResources.General_PstMessageHasErrors}</i><br/><br/> ";
			}

			// The template's CSS and content tags are replaced before the body tag. That way, a
			// body tag brought in by the content fragment is also filled.
			theSource = ReadFormatFromResource("Zaltenor.MV.Mail.Messaging.MSG.format.html");
			theSource = theSource.Replace(MailHTMLHeader.TAG_CSS_BODY, ReadFormatFromResource("Zaltenor.MV.Mail.Messaging.MSG.format_css.html"));
			theSource = theSource.Replace(MailHTMLHeader.TAG_CSS_HEADER, ReadFormatFromResource("Zaltenor.MV.Mail.Messaging.MSG.format_header_css.html"));
			theSource = theSource.Replace(MailHTMLHeader.TAG_CONTENT, ReadFormatFromResource("Zaltenor.MV.Mail.Messaging.MSG.format_content.html"));
			theSource = theSource.Replace(MailHTMLHeader.TAG_BODY, theBody);

			theSource = FormatHTML(mail, theSource, fontFamilyName, dateFormat);
			// The title is filled after FormatHTML and is HTML-encoded, unlike the header values,
			// which only have characters stripped.
			theSource = theSource.Replace(MailHTMLHeader.TAG_PAGE_TITLE, HttpUtility.HtmlEncode(mail.Header.Subject));

			SaveFormatToFile(path, theSource);

			return path;
        }

        /// <summary>
        /// Works in place on the path: export, read back, substitute a notice when empty, inject
        /// CSS, fill placeholders, then overwrite the same file.
        /// </summary>
        private static void GetHTMLBody(IMailItem mail, string path, string fontFamilyName, string dateFormat)
		{
			mail.ExportBodyHTML(path);

			string content;

			using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				StreamReader reader = new StreamReader(stream);

				content = reader.ReadToEnd();

				stream.Flush();
				reader.Close();
			}

			if(string.IsNullOrEmpty(content))
			{
				content = $"<i>{MailResources.TempFile_MessageDoesntHaveBody}</i>";
			}

			content = RemoveCSSReferences(content);

			content = FormatHTML(mail, content, fontFamilyName, dateFormat);

			SaveFormatToFile(path, content);
		}

        private static void SaveFormatToFile(string path, string content)
        {
			// FileMode.Create truncates an existing file. This is needed because the HTML path
			// rewrites the file the mail item just exported.
			using (Stream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				StreamWriter writer = new StreamWriter(stream);
				writer.Write(content);
				writer.Flush();
				writer.Close();
			}
		}

        /// <summary>
        /// Collects header and element values from the visible configuration, plus attachments if
        /// enabled. Each value then replaces its matching text and image placeholders. Before
        /// substitution, a value loses all angle brackets and line breaks, so "a&lt;b&gt;\r\nc"
        /// becomes "abc". A null value stays null.
        /// </summary>
        private static string FormatHTML(IMailItem mail, string html, string fontFamilyName, string dateFormat)
        {
			NameValueCollection values = new NameValueCollection();
			MailHTMLHeader.PrepareValuesForHeader(mail.Header, MailHTMLConfiguration.Visible, values, dateFormat);
			MailHTMLHeader.PrepareValuesForElements(MailHTMLConfiguration.Visible, values);

			if (MailHTMLConfiguration.Visible.IncludeAttachments)
			{
				values.Add(MailHTMLHeader.TAG_FROM_ATTACHMENTS, MailHTMLHeader.GenerateAttachments(mail, MailHTMLConfiguration.Visible));
			}

			foreach (string key in values)
			{
				html = html.Replace($"{MailHTMLHeader.TAG_PREFIX}{key}{MailHTMLHeader.TAG_POSTFIX}", values[key]?.Replace("<", string.Empty).Replace(">", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty));
				
				html = html.Replace($"{MailHTMLHeader.TAG_PREFIX_IMAGE}{key}{MailHTMLHeader.TAG_PREFIX_IMAGE}", values[key]?.Replace("<", string.Empty).Replace(">", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty));
			}

			// An empty or null font name falls back to the default font resource.
			html = html.Replace(MailHTMLHeader.TAG_CSS_GENERIC, string.IsNullOrEmpty(fontFamilyName) ? MailResources.Report_DefaultFontFamilyName : fontFamilyName);

			return html;
		}

        private static string ReadFormatFromResource(string resourceName)
        {
			string theFormat = null;

			using (Stream theStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
			{
				using (StreamReader theReader = new StreamReader(theStream))
				{
					theFormat = theReader.ReadToEnd();

					theStream.Flush();
					theReader.Close();
				}
			}

			return theFormat;
		}

        /// <summary>
        /// Despite the name, this method adds CSS rather than removing it. The body CSS goes after
        /// the first closing style tag, and the header CSS goes right after the opening body tag.
        /// The text "--&gt;" is put in front of the first "&lt;!-- reference " marker.
        /// </summary>
        private static string RemoveCSSReferences(string source)
        {
			Regex theBodyStyleStartElement;
			Regex theMasterStyleEndElement;
			Regex theCSSReferencesClosingElement;
			string theBodyCSS;
			string theMasterCSS;

			theBodyStyleStartElement = new Regex(@"<body\s*[^>]*>", RegexOptions.IgnoreCase);
			theMasterStyleEndElement = new Regex(@"</style>", RegexOptions.IgnoreCase);
			theCSSReferencesClosingElement = new Regex(@"<!-- reference ");

			theBodyCSS = ReadFormatFromResource("Zaltenor.MV.Mail.Messaging.MSG.format_css.html");
			theMasterCSS = ReadFormatFromResource("Zaltenor.MV.Mail.Messaging.MSG.format_header_css.html");

			Match theBodyStyleMatch;

			theBodyStyleMatch = theMasterStyleEndElement.Match(source);

			if (theBodyStyleMatch.Success)
			{
				int theIndex = theBodyStyleMatch.Index + theBodyStyleMatch.Length;
				source = source.Insert(theIndex, theBodyCSS);
			}

			Match theMasterStyleMatch;

			// This search runs on the already modified source, so the index accounts for the CSS
			// inserted above.
			theMasterStyleMatch = theBodyStyleStartElement.Match(source);

			if (theMasterStyleMatch.Success)
			{
				int theIndex = theMasterStyleMatch.Index + theMasterStyleMatch.Length;
				source = source.Insert(theIndex, theMasterCSS + Environment.NewLine);
			}

			Match theCSSReferencesClosingMatch;

			// Unlike the two tag patterns, this pattern is case-sensitive. Only its first
			// occurrence gets the inserted text.
			theCSSReferencesClosingMatch = theCSSReferencesClosingElement.Match(source);

			if (theCSSReferencesClosingMatch.Success)
			{
				int index = theCSSReferencesClosingMatch.Index;
				source = source.Insert(index, "-->");
			}

			return source;
		}
    }
}
