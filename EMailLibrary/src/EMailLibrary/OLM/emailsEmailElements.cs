/*
 * XmlSerializer target types for the per-message XML of an .olm archive: each class stands for one
 * child element of emailsEmail and is filled from element text, xml:space attributes and the OPF*
 * attributes of nested items. There are three shapes: plain text elements, lists of emailAddress
 * children, and the messageAttachment list. Every field is kept as a string, and ReaderOLM's
 * CopyProps reads the Value strings, address attributes and attachment attributes and converts
 * them itself.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EMailLibrary.OLM
{
  // The element types emailsEmail names. Only the members a message is mapped from have
  // structure: the address lists (emailAddress children) and the attachment list
  // (messageAttachment children). Every other element keeps xml:space and its text; unknown
  // children and attributes are skipped by XmlSerializer.

  /// <summary>Text element: xml:space and the text content.</summary>
  public abstract class emailsEmailTextElement
  {
    /// <summary>
    /// Qualified form in the XML namespace binds this to the xml:space attribute, not to an
    /// unprefixed attribute called space; ReaderOLM never reads it.
    /// </summary>
    [XmlAttribute(Form = XmlSchemaForm.Qualified, Namespace = "http://www.w3.org/XML/1998/namespace")]
    public string space { get; set; }

    /// <summary>
    /// XmlText collects the element's character content, so Value is the whole text of the element,
    /// such as the subject or the HTML body.
    /// </summary>
    [XmlText]
    public string Value { get; set; }
  }

  /// <summary>List of addresses (From, Sender, To, CC, BCC).</summary>
  public abstract class emailsEmailAddressList
  {
    /// <summary>
    /// Each emailAddress child adds one array item in document order; ReaderOLM reaches it only
    /// through ?. because the element or its children may be absent.
    /// </summary>
    [XmlElement("emailAddress", Form = XmlSchemaForm.Unqualified)]
    public emailsEmailAddressListEmailAddress[] emailAddress { get; set; }

    [XmlAttribute(Form = XmlSchemaForm.Qualified, Namespace = "http://www.w3.org/XML/1998/namespace")]
    public string space { get; set; }
  }

  /// <summary>
  /// AnonymousType makes this a schema-anonymous type, so XmlSerializer binds it through the
  /// property it fills rather than through a global type name.
  /// </summary>
  [XmlType(AnonymousType = true)]
  public class emailsEmailAddressListEmailAddress
  {
    /// <summary>
    /// The OPFContact attributes are unqualified and kept as raw text; ReaderOLM copies the address
    /// into both the email and SMTP fields and sets the address type to SMTP itself, without
    /// reading OPFContactEmailAddressType.
    /// </summary>
    [XmlAttribute]
    public string OPFContactEmailAddressAddress { get; set; }

    [XmlAttribute]
    public string OPFContactEmailAddressName { get; set; }

    [XmlAttribute]
    public string OPFContactEmailAddressType { get; set; }
  }

  /// <summary>
  /// When this list is absent, ReaderOLM substitutes an empty array, so the message gets no
  /// attachments and no attachment flag.
  /// </summary>
  [XmlType(AnonymousType = true)]
  public class emailsEmailOPFMessageCopyAttachmentList
  {
    [XmlElement("messageAttachment", Form = XmlSchemaForm.Unqualified)]
    public emailsEmailOPFMessageCopyAttachmentListMessageAttachment[] messageAttachment { get; set; }

    [XmlAttribute(Form = XmlSchemaForm.Qualified, Namespace = "http://www.w3.org/XML/1998/namespace")]
    public string space { get; set; }
  }

  /// <summary>
  /// Holds only metadata; the file bytes live in the zip entry named by OPFAttachmentURL.
  /// </summary>
  [XmlType(AnonymousType = true)]
  public class emailsEmailOPFMessageCopyAttachmentListMessageAttachment
  {
    [XmlAttribute]
    public string OPFAttachmentName { get; set; }

    [XmlAttribute]
    public string OPFAttachmentContentType { get; set; }

    [XmlAttribute]
    public string OPFAttachmentContentExtension { get; set; }

    /// <summary>
    /// The size stays text; ReaderOLM parses it with int.TryParse and stores -1 when it is missing
    /// or not an integer.
    /// </summary>
    [XmlAttribute]
    public string OPFAttachmentContentFileSize { get; set; }

    [XmlAttribute]
    public string OPFAttachmentContentID { get; set; }

    /// <summary>Name of the attachment's zip entry.</summary>
    [XmlAttribute]
    public string OPFAttachmentURL { get; set; }
  }
  /// <summary>
  /// Text-only element types; of those from here on, ReaderOLM reads only Subject, Body, HTMLBody,
  /// SentTime, ReceivedTime, ModDate and IsRead.
  /// </summary>
  [XmlType(AnonymousType = true)] public class emailsEmailExchangeExtractedAddresses : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailExchangeExtractedTasks : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailExchangeExtractedMeetings : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailExchangeExtractedContacts : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailExchangeExtractedEmails : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailExchangeExtractedPhones : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailExchangeExtractedUrls : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyPrimaryCategory : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyCategoryList : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyMeetingData : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyReferences : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyInReplyTo : emailsEmailTextElement { }
  /// <summary>
  /// BCC derives from the address-list base, so its emailAddress children become Bcc recipients.
  /// </summary>
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyBCCAddresses : emailsEmailAddressList { }
  /// <summary>
  /// ReplyTo derives from the text base, so its addresses arrive as one string and are not split
  /// into recipients.
  /// </summary>
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyReplyToAddresses : emailsEmailTextElement { }
  /// <summary>
  /// Sender's first address is used as the sender only when From has none.
  /// </summary>
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopySenderAddress : emailsEmailAddressList { }
  /// <summary>
  /// To addresses become PrimaryRecipient entries in document order.
  /// </summary>
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyToAddresses : emailsEmailAddressList { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyThreadTopic : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyCompletedDateTime : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyDueDateTime : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyStartDateTime : emailsEmailTextElement { }
  /// <summary>
  /// ModDate, SentTime and ReceivedTime text is parsed by ReaderOLM.ParseTime into UTC times.
  /// </summary>
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyModDate : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopySentTime : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyThreadIndex : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyReminderDateTime : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyReceivedRepresentingName : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyReceivedTime : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageGetCalendarAcceptStatus : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageGetSendReadReceipt : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageGetMentionedMe : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageGetInferenceClassification : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageGetHasRichText : emailsEmailTextElement { }
  /// <summary>
  /// The message counts as read when the trimmed text is 1 or, ignoring case, true; anything else
  /// leaves the read bit clear.
  /// </summary>
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageGetIsRead : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageGetOverrideEncoding : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageGetPriority : emailsEmailTextElement { }
  /// <summary>
  /// Subject, Body and HTMLBody Value strings are copied to the message unchanged.
  /// </summary>
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopySubject : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopySource : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyGetFlagStatus : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageGetWasSent : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageIsCalendarMessage : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageIsMeeting : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageIsOutgoing : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageIsOutgoingMeetingResponse : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyMessageID : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageGetHasHTML : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailExchangeServerLastModifiedTime : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyDisplayTo : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyExchangeConversationId : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyLocalThreadGUID : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyPreview : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyBody : emailsEmailTextElement { }
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyHTMLBody : emailsEmailTextElement { }
  /// <summary>
  /// The first From address supplies the sender's name and address.
  /// </summary>
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyFromAddresses : emailsEmailAddressList { }
  /// <summary>
  /// CC addresses become Cc recipients.
  /// </summary>
  [XmlType(AnonymousType = true)] public class emailsEmailOPFMessageCopyCCAddresses : emailsEmailAddressList { }
}
