/*
 * Models one message read from a PST store. LoadProperties copies property objects into typed
 * fields: it decodes a byte-array HTML body using a charset from a content-type named property or
 * the internet code page, and removes control characters from the subject. Other values are worked
 * out when read: the sender's SMTP address falls back to the From transport header for EX senders,
 * BodyFormat picks NativeBody or the first body present, and RtfBody decompresses RtfCompressed.
 * Charset and decompression failures are added to Errors instead of being thrown. The SMTP
 * address, parsed headers and RTF text are cached in private fields, so once set they don't follow
 * later changes to their inputs.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using System.Linq;
using EMailLibrary.PST.NDB.Structs;
using EMailLibrary.PST.Util;
using EMailLibrary.PST.LTP.Structs;
using EMailLibrary.PST.LTP;

namespace EMailLibrary.PST.Messaging
{
    public class Message : MessagingObject
    {
        private List<Attachment> _attachments;
        private string _fromSMTPAddress;
        /// <summary>
        /// Header dictionary built once by TryGetSMTPAddressFromTransportHeader and reused by later
        /// lookups. It stays null while TransportMessageHeaders is empty or parsing threw, so those
        /// cases are tried again on each call.
        /// </summary>
        private IDictionary<string, string> _parsedTransportMessageHeaders;
        /// <summary>
        /// Backing value for RtfBody; an empty string marks a failed decompression so it is not
        /// retried.
        /// </summary>
        private string _rtfBody;

        public List<Exception> Errors { get; set; }

        public bool HasErrors
        {
            get { return Errors != null && Errors.Count > 0; }
        }

        /// <summary>
        /// The list is created on the first error, so Errors stays null until then and HasErrors
        /// checks both null and empty.
        /// </summary>
        internal void AddError(Exception ex)
        {
            if (Errors == null) Errors = new List<Exception>();
            Errors.Add(ex);
        }

        internal Attachment SourceAttachment { get; set; } // Containing attachment in case this is embedded attachment

        internal bool IsAttachment
        {
            get { return SourceAttachment != null; }
        }

        public List<Attachment> Attachments
        {
            get { return _attachments; }
            // Each attachment's Parent is pointed back at this message; assigning null just clears
            // the list.
            internal set
            {
                _attachments = value;
                if (_attachments != null)
                {
                    foreach (var attachment in _attachments)
                    {
                        attachment.Parent = this;
                    }
                }
            }
        }

        public Attachment SMIMEAttachment { get; set; }
        public List<Recipient> Recipients { get; internal set; }

        /// <summary>
        /// CC, BCC and To each build a new filtered list on every read, and yield null when
        /// Recipients is null.
        /// </summary>
        public List<Recipient> CC => Recipients?.Where(x => x.RecipientType == RecipientType.Cc).ToList();

        public List<Recipient> BCC => Recipients?.Where(x => x.RecipientType == RecipientType.Bcc).ToList();

        public List<Recipient> To =>
            Recipients?.Where(x => x.RecipientType == RecipientType.PrimaryRecipient).ToList();

        [PropertyIDAttribute(PropertyID.PidTagNativeBody, PropertyLocation.ANY)]
        internal int NativeBody { get; set; } = -1;

        public Message()
        {
        }

        public bool HasAttachments
        {
            get { return ((MessageFlags & (int)PidTagMessageFlagsFlags.mfHasAttach) == (int)PidTagMessageFlagsFlags.mfHasAttach); }
        }

        /// <summary>
        /// Tests the lowest bit of MessageFlags.
        /// </summary>
        public bool Read { get { return (((MessageFlags & 1) == 1)); } }

        public Encoding Encoding { get; set; }

        /// <summary>
        /// The base class loads its properties first, then each property is matched by ID, so when
        /// an ID repeats the last one wins. Casts such as (int) and (DateTime) throw
        /// InvalidCastException if a stored value has another type.
        /// </summary>
        public override void LoadProperties(IEnumerable<BaseProperty> props)
        {
            base.LoadProperties(props);

            foreach (var prop in props)
            {
                if (prop.ID == PropertyID.PidTagMessageFlags)
                    MessageFlags = (int)prop.ValueObj;
                else if (prop.ID == PropertyID.PidTagNativeBody)
                    NativeBody = (int)prop.ValueObj;
                else if (prop.ID == PropertyID.PidTagNameidBucketBase)
                    Body = prop.ValueObj as string;
                else if (prop.ID == PropertyID.PidTagBodyHtml)
                {

                    // A string value is used as is; a byte array is decoded below and also kept
                    // unchanged in HTMLBodyRawData.
                    if (prop.ValueObj is string)
                        HTMLBody = prop.ValueObj as string;
                    else if (prop.ValueObj is byte[])
                    {
                        HTMLBodyRawData = prop.ValueObj as byte[];

                        // SingleOrDefault throws InvalidOperationException if more than one named
                        // property is called content-type.
                        var contentTypeProp = props
                            .SingleOrDefault(x => x is NamedProperty && (x as NamedProperty).Name == "content-type") as NamedProperty;
                        // With neither a content-type property nor an internet code page, Encoding
                        // stays null and HTMLBody is not set, leaving only the raw bytes.
                        Encoding = null;
                        if (contentTypeProp != null)
                        {
                            // The charset may be quoted or not; with none, the body falls back
                            // to UTF-8.
                            var re = new Regex(@"charset=""?(?<charset>[^"";\s]*)");
                            // For text/html; charset="iso-8859-1" the group captures iso-8859-1;
                            // for plain text/html the match fails and the group value is empty.
                            string characterSet = re.Match(contentTypeProp.ValueObj.ToString()).Groups["charset"].Value;
                            if (string.IsNullOrWhiteSpace(characterSet))
                            {
                                AddError(new ArgumentException("Encoding could not be determined. Falling to UTF-8."));
                                Encoding = Encoding.UTF8;
                            }
                            else
                            {
                                // Code-page names beyond the built-in ones need a provider
                                // registered from System.Text.Encoding.CodePages; an unknown name
                                // is recorded and falls back to UTF-8.
                                try
                                {
                                    Encoding = Encoding.GetEncoding(characterSet);
                                }
                                catch (ArgumentException ex)
                                {
                                    AddError(ex);
                                    Encoding = Encoding.UTF8;
                                }
                            }
                        }
                        else if (props.SingleOrDefault(x => x.ID == PropertyID.PidTagInternetCodepage) is BaseProperty codePage)
                        {
                            // Consulted only when no content-type property exists. The integer
                            // goes straight to GetEncoding with no UTF-8 fallback, so an unknown
                            // code page throws out of LoadProperties.
                            Encoding = Encoding.GetEncoding((int)codePage.ValueObj);
                        }
                        if (Encoding != null)
                        {
                            // Decodes the same bytes kept in HTMLBodyRawData with the chosen
                            // encoding.
                            HTMLBody = Encoding.GetString(prop.ValueObj as byte[]);
                        }
                    }
                }
                else if (prop.ID == PropertyID.PidTagRtfCompressed)
                    RtfCompressed = prop.ValueObj as byte[];
                else if (prop.ID == PropertyID.PidTagSubject)
                    Subject = prop.ValueObj == null
                        ? null
                        : subjectControlCharsReplaceRE.Replace(prop.ValueObj as string, string.Empty);
                else if (prop.ID == PropertyID.PidTagClientSubmitTime)
                    SubmittedTime = (DateTime)prop.ValueObj;
                else if (prop.ID == PropertyID.PidTagMessageDeliveryTime)
                    DeliveryTime = (DateTime)prop.ValueObj;
                else if (prop.ID == PropertyID.PidTagLastModificationTime)
                    ModifiedTime = (DateTime)prop.ValueObj;
                else if (prop.ID == PropertyID.PidTagInternetCodepage)
                    InternetCodePage = (int)prop.ValueObj;
                else if (prop.ID == PropertyID.PidTagSentRepresentingName)
                    FromName = (string)prop.ValueObj;
                else if (prop.ID == PropertyID.PidTagSentRepresentingSmtpAddress)
                    FromSMTPAddress = (string)prop.ValueObj;
                else if (prop.ID == PropertyID.PidTagSentRepresentingEmailAddress)
                    FromEmailAddress = (string)prop.ValueObj;
                else if (prop.ID == PropertyID.PidTagMessageSize)
                    Size = (int)prop.ValueObj;
                else if (prop.ID == PropertyID.PidTagSentRepresentingAddressType)
                    FromEmailAddressType = (string)prop.ValueObj;
                else if (prop.ID == PropertyID.PidTagTransportMessageHeaders)
                    TransportMessageHeaders = (string)prop.ValueObj;
                else if (prop.ID == PropertyID.PidTagMessageClass)
                    MessageClass = (string)prop.ValueObj;
            }
        }

        [PropertyIDAttribute(PropertyID.PidTagMessageClass, PropertyLocation.PC, PropertyLocation.PC)]
        public string MessageClass { get; set; }

        /// <summary>
        /// This property contains the display name of the person who sent the message.
        /// </summary>
        [PropertyIDAttribute(PropertyID.PidTagSentRepresentingName, PropertyLocation.ANY, PropertyLocation.PC)]
        public string FromName { get; set; }

        /// <summary>
        /// This property contains the SMTP address of the person who sent the message.
        /// </summary>
        [PropertyIDAttribute(PropertyID.PidTagSentRepresentingSmtpAddress, PropertyLocation.ANY, PropertyLocation.ANY)]
        public string FromSMTPAddress
        {
            // For address type EX it tries the From transport header; otherwise it copies
            // FromEmailAddress. A found address is cached in the field, while a null or empty
            // result is worked out again on the next read.
            get
            {
                if (String.IsNullOrEmpty(_fromSMTPAddress))
                {
                    if (FromEmailAddressType == "EX")
                    {
                        // On failure the out argument sets the field to null.
                        TryGetSMTPAddressFromTransportHeader(out _fromSMTPAddress);
                    }
                    else
                    {
                        _fromSMTPAddress = FromEmailAddress;
                    }
                }
                return _fromSMTPAddress;
            }
            set { _fromSMTPAddress = value; }
        }

        /// <summary>
        /// Returns true with the address from the From header, or false with null when headers are
        /// empty, fail to parse or have no From entry. Keys match case-sensitively, so a header
        /// written as FROM is not found.
        /// </summary>
        private bool TryGetSMTPAddressFromTransportHeader(out string smtpAddress)
        {
            bool parseTransportMessageHeaders = true;
            // Parsing happens once per message; a cached dictionary skips straight to the lookup.
            if (_parsedTransportMessageHeaders == null)
            {
                try
                {
                    if (String.IsNullOrEmpty(TransportMessageHeaders))
                        parseTransportMessageHeaders = false;
                    else
                        _parsedTransportMessageHeaders = this.parseTransportMessageHeaders();
                }
                catch (Exception)
                {
                    // Any parsing exception is reported as no address.
                    parseTransportMessageHeaders = false;
                }
            }
            if (parseTransportMessageHeaders &&
                _parsedTransportMessageHeaders.TryGetValue("From", out string from))
            {
                // Header values keep the space after the colon, so trimming is needed before the
                // bracket test.
                from = from.Trim();
                if (from.StartsWith("<") && from.EndsWith(">"))
                {
                    smtpAddress = from.Trim('<').Trim('>');
                    return true;
                }
                else
                {
                    Match emailMatch = Regex.Match(from,
                        "(?:\"?([^\"]*)\"?\\s)?(?:<?(.+@[^>]+)>?)",
                        RegexOptions.Singleline);
                    if (emailMatch.Success && emailMatch.Groups.Count >= 3)
                    {
                        smtpAddress = emailMatch.Groups[2].Value;
                        return true;
                    }
                }
            }
            smtpAddress = null;
            return false;
        }

        /// <summary>
        /// This property contains the email address of the sender of the message. For Exchange senders this may be an X.500 style address instead of an SMTP address.
        /// </summary>
        [PropertyIDAttribute(PropertyID.PidTagSentRepresentingEmailAddress, PropertyLocation.ANY, PropertyLocation.ANY)]
        public string FromEmailAddress { get; set; }

        /// <summary>
        /// This property contains the email address type of the person who sent the message. Must match SMTP to parse FromEmailAddress correctly.
        /// </summary>
        [PropertyIDAttribute(PropertyID.PidTagSentRepresentingAddressType, PropertyLocation.ANY, PropertyLocation.ANY)]
        public string FromEmailAddressType { get; set; }

        [PropertyIDAttribute(PropertyID.PidTagTransportMessageHeaders, PropertyLocation.PC, PropertyLocation.PC)]
        public string TransportMessageHeaders { get; set; }

        /// <summary>
        /// Formats "Name &lt;address&gt;" when an SMTP address is known, otherwise just FromName,
        /// which may itself be null. Reading it can trigger the header parsing behind
        /// FromSMTPAddress.
        /// </summary>
        public string From
        {
            get
            {
                if (!String.IsNullOrEmpty(FromSMTPAddress))
                    return this.FromName + " <" + FromSMTPAddress + ">";
                else
                    return this.FromName;
            }
        }

        /// <summary>
        /// Splits on CR and LF with empty entries dropped, so blank lines disappear. Lines starting
        /// with a space or tab are folded continuations, appended to the previous header with CRLF.
        /// For any other line, the text before the first colon is the key and the rest, leading
        /// space included, is the value: "Date: Mon, 10:00" gives key Date and value " Mon, 10:00".
        /// A repeated header never replaces the first value, and a line with no colon or an empty
        /// value is skipped.
        /// </summary>
        private IDictionary<string, string> parseTransportMessageHeaders()
        {
            string[] headers = TransportMessageHeaders.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            IDictionary<string, string> parsedHeaders = new Dictionary<string, string>();
            string lastHeader = null;

            foreach (var header in headers)
            {
                if (header.StartsWith(" ") || header.StartsWith("\t"))
                {
                    if (lastHeader != null && parsedHeaders.ContainsKey(lastHeader))
                        parsedHeaders[lastHeader] += "\r\n" + header;
                }
                else
                {
                    var headerParts = header.Split(new char[] { ':' }, 2, StringSplitOptions.RemoveEmptyEntries);
                    lastHeader = headerParts[0].Trim();
                    if (headerParts.Length >= 2 && !parsedHeaders.ContainsKey(lastHeader))
                    {
                        parsedHeaders.Add(lastHeader, headerParts[1]);
                    }
                }
            }
            return parsedHeaders;
        }

        [PropertyIDAttribute(PropertyID.PidTagMessageFlags, PropertyLocation.ANY)]
        public int MessageFlags { get; set; }

        [PropertyIDAttribute(PropertyID.PidTagMessageSize, PropertyLocation.ANY)]
        public int Size { get; internal set; }

        /// <summary>
        /// Uses 1000 bytes per KB and rounds to two places with banker's rounding: 1234 gives 1.23,
        /// and 1535 gives 1.54.
        /// </summary>
        public decimal SizeKB
        {
            get
            {
                if (Size != 0)
                    return Math.Round((decimal)Size / 1000, 2);
                else
                    return Decimal.Zero;
            }
        }

        /// <summary>
        /// A positive NativeBody is cast straight to the enum. Otherwise the first non-empty body
        /// wins, in the order HTML, plain text, compressed RTF.
        /// </summary>
        public BodyFormat BodyFormat
        {
            get
            {
                if (NativeBody > 0) return (BodyFormat)NativeBody;
                if (!String.IsNullOrEmpty(HTMLBody)) return BodyFormat.HTML;
                if (!String.IsNullOrEmpty(Body)) return BodyFormat.Plain;
                if ((RtfCompressed != null) && (RtfCompressed.Length > 0)) return BodyFormat.RTF;
                return BodyFormat.Undefined;
            }
        }

        [PropertyIDAttribute(PropertyID.PidTagNameidBucketBase, PropertyLocation.PC)]
        public string Body { get; set; }

        [PropertyIDAttribute(PropertyID.PidTagBodyHtml, PropertyLocation.PC)]
        public string HTMLBody { get; set; }

        public byte[] HTMLBodyRawData { get; set; }

        [PropertyIDAttribute(PropertyID.PidTagRtfCompressed, PropertyLocation.ANY)]
        public byte[] RtfCompressed { get; set; }

        public string HTMLBodyDocument
        {
            get
            {
                if (HTMLBody == null) return null;
                // Only a body starting exactly with <html or <!doctype, in any case and with no
                // leading whitespace, counts as a full document.
                var lowerBody = HTMLBody.ToLower();
                // The replace runs case-sensitively on the original text, so
                // charset="windows-1252" becomes charset="utf-8" but an upper-case CHARSET is left
                // alone.
                var re = new Regex("(charset=[\"']?)[^\"'\\s;>/]*");
                // Full documents have any charset declaration rewritten to utf-8 since HTMLBody is
                // already decoded text, keeping its quotes; fragments are wrapped in a minimal
                // document.
                if (lowerBody.StartsWith("<html") || lowerBody.StartsWith("<!doctype"))
                {
                    return re.Replace(HTMLBody, "${1}utf-8");
                }

                return "<html><head></head><body>" + HTMLBody + "</body></html>";
            }
        }

        public string RtfBody
        {
            get
            {
                // Decompresses only when BodyFormat resolves to RTF. A message whose native or
                // present body is HTML or plain text returns null here even with RtfCompressed
                // set, unless a value was assigned through the setter.
                if (BodyFormat == BodyFormat.RTF && _rtfBody == null)
                {
                    try
                    {
                        // ASCII decoding turns any byte above 127 into '?'.
                        _rtfBody = Encoding.ASCII.GetString(RTFDecompressor.DecompressRTF(RtfCompressed));
                    }
                    catch (Exception ex)
                    {
                        // Caches the failure so decompression is not retried; the exception goes
                        // into Errors.
                        _rtfBody = string.Empty;
                        AddError(ex);
                    }
                }
                return _rtfBody;
            }
            internal set { _rtfBody = value; }
        }

        [PropertyIDAttribute(PropertyID.PidTagSubject, PropertyLocation.ANY)]
        public string Subject { get; set; }

        [PropertyIDAttribute(PropertyID.PidTagClientSubmitTime, PropertyLocation.ANY)]
        public DateTime SubmittedTime { get; set; }

        [PropertyIDAttribute(PropertyID.PidTagMessageDeliveryTime, PropertyLocation.ANY)]
        public DateTime DeliveryTime { get; set; }

        [PropertyIDAttribute(PropertyID.PidTagLastModificationTime, PropertyLocation.ANY)]
        public DateTime ModifiedTime { get; set; }

        [PropertyIDAttribute(PropertyID.PidTagInternetCodepage, PropertyLocation.PC)]
        public int InternetCodePage { get; set; }

        internal long Position { get; set; }

        /// <summary>
        /// Null whenever Parent is not a Folder.
        /// </summary>
        public Folder Folder { get { return Parent as Folder; } }

        public Exception ParsingException { get; set; }

        /// <summary>
        /// Shared by all instances; \p{C} matches Unicode control, format, private-use, surrogate
        /// and unassigned characters.
        /// </summary>
        static Regex subjectControlCharsReplaceRE = new Regex("\\p{C}+");
    }
}
