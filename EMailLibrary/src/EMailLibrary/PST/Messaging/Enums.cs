namespace EMailLibrary.PST.Messaging
{
    /// <summary>
    /// PidTagRecipientType values ([MS-OXOMSG] 2.2.3.1). Aliases keep one value per meaning.
    /// </summary>
    public enum RecipientType
    {
        /// <summary>Any type other than To, Cc and Bcc.</summary>
        Others = 0,
        PrimaryRecipient = 1,
        To = PrimaryRecipient,
        Cc = 2,
        Bcc = 3
    }

    /// <summary>
    /// PidTagAttachMethod values ([MS-OXCMSG] 2.2.2.9). Aliases keep one value per meaning.
    /// </summary>
    public enum AttachMethod
    {
        ATTACH_NO_ATTACHMENT = 0,
        ATTACH_BY_VALUE = 1,
        ByValue = ATTACH_BY_VALUE,
        ATTACH_BY_REFERENCE = 2,
        ATTACH_BY_REF_RESOLVE = 3,
        ATTACH_BY_REF_ONLY = 4,
        ATTACH_EMBEDDED_MSG = 5,
        EmbeddedMessage = ATTACH_EMBEDDED_MSG,
        OLE = 6
    }

    /// <summary>
    /// Body format; the values are PidTagNativeBody's ([MS-OXCMSG] 2.2.1.49). Aliases keep one
    /// value per meaning.
    /// </summary>
    public enum BodyFormat
    {
        Undefined = 0,
        Unknown = Undefined,
        Plain = 1,
        Text = Plain,
        RTF = 2,
        HTML = 3
    }

    /// <summary>
    /// PidTagMessageFlags bits ([MS-OXCMSG] 2.2.1.6).
    /// </summary>
    internal enum PidTagMessageFlagsFlags
    {
        mfHasAttach = 0x10
    }

    /// <summary>
    /// PidTagAttachMethod values under their [MS-OXCMSG] names; same values as <see cref="AttachMethod"/>.
    /// </summary>
    internal enum PidTagAttachMethodValues
    {
        afByValue = (int)AttachMethod.ATTACH_BY_VALUE
    }
}
