namespace EMailLibrary.PST.Messaging
{
    /// <summary>
    /// Bits of PidTagMessageFlags ([MS-OXCMSG] 2.2.1.6).
    /// </summary>
    public enum PidTagMessageFlagsFlags
    {
        mfHasAttach = 0x00000010
    }

    /// <summary>
    /// Values of PidTagAttachMethod ([MS-OXCMSG] 2.2.2.9).
    /// </summary>
    public enum PidTagAttachMethodValues
    {
        afByValue = 0x00000001
    }
}
