namespace EMailLibrary.PST.LTP.Structs
{
    /// <summary>
    /// 16-bit property identifiers of [MS-OXPROPS] (the high word of a property tag). Names
    /// marked [MS-PST] are the file format's own (2.3.4, 2.4.7). Underlying int: the values are
    /// also used as four-digit hex tags.
    /// </summary>
    public enum PropertyID : int
    {
        PidTagNameidStreamGuid = 0x0002, // [MS-PST]
        PidTagNameidStreamEntry = 0x0003, // [MS-PST]
        PidTagNameidStreamString = 0x0004, // [MS-PST]
        PidTagImportance = 0x0017,
        PidTagMessageClass = 0x001A,
        PidTagSubject = 0x0037,
        PidTagClientSubmitTime = 0x0039,
        PidTagSentRepresentingName = 0x0042,
        PidTagSentRepresentingAddressType = 0x0064,
        PidTagSentRepresentingEmailAddress = 0x0065,
        PidTagTransportMessageHeaders = 0x007D,
        PidTagRecipientType = 0x0C15,
        PidTagMessageDeliveryTime = 0x0E06,
        PidTagMessageFlags = 0x0E07,
        PidTagMessageSize = 0x0E08,
        PidTagResponsibility = 0x0E0F,
        PidTagAttachSize = 0x0E20,
        PidTagRecordKey = 0x0FF9,
        PidTagObjectType = 0x0FFE,
        PidTagEntryId = 0x0FFF,
        /// <summary>[MS-PST] name of the ID PidTagBody has.</summary>
        PidTagNameidBucketBase = 0x1000,
        PidTagRtfCompressed = 0x1009,
        PidTagBodyHtml = 0x1013,
        PidTagNativeBody = 0x1016,
        PidTagDisplayName = 0x3001,
        PidTagAddressType = 0x3002,
        PidTagEmailAddress = 0x3003,
        PidTagCreationTime = 0x3007,
        PidTagLastModificationTime = 0x3008,
        PidTagSearchKey = 0x300B,
        PidTagIpmSubTreeEntryId = 0x35E0,
        PidTagIpmWastebasketEntryId = 0x35E3,
        PidTagFinderEntryId = 0x35E7,
        PidTagContentCount = 0x3602,
        PidTagContentUnreadCount = 0x3603,
        PidTagSubfolders = 0x360A,
        PidTagAttachDataBinary = 0x3701,
        PidTagAttachEncoding = 0x3702,
        PidTagAttachExtension = 0x3703,
        PidTagAttachFilename = 0x3704,
        PidTagAttachMethod = 0x3705,
        PidTagAttachLongFilename = 0x3707,
        PidTagAttachPathname = 0x3708,
        PidTagRenderingPosition = 0x370B,
        PidTagAttachLongPathname = 0x370D,
        PidTagAttachContentId = 0x3712,
        PidTagAttachFlags = 0x3714,
        PidTagDisplayType = 0x3900,
        PidTagSmtpAddress = 0x39FE,
        PidTagAddressBookDisplayNamePrintable = 0x39FF,
        PidTagSendRichInfo = 0x3A40,
        PidTagInternetCodepage = 0x3FDE,
        PidTagSentRepresentingSmtpAddress = 0x5D02,
        PidTagLtpRowId = 0x67F2, // [MS-PST]
        PidTagLtpRowVer = 0x67F3, // [MS-PST]
        PidTagAttachmentLinkId = 0x7FFA,
        PidTagExceptionStartTime = 0x7FFB,
        PidTagExceptionEndTime = 0x7FFC,
        PidTagAttachmentFlags = 0x7FFD,
        PidTagAttachmentHidden = 0x7FFE,
        PidTagAttachmentContactPhoto = 0x7FFF
    }

    /// <summary>
    /// Other names for IDs of <see cref="PropertyID"/>; the values must stay equal, as they are cast
    /// to PropertyID.
    /// </summary>
    internal enum PropertyIDEx : int
    {
        PidTagAttachmentSize = (int)PropertyID.PidTagAttachSize,
        PidTagEntryID = (int)PropertyID.PidTagEntryId,
        PidTagAttachFilenameW = (int)PropertyID.PidTagAttachFilename,
        PidTag7BitDisplayName = (int)PropertyID.PidTagAddressBookDisplayNamePrintable,
        PidTagLtpRowId = (int)PropertyID.PidTagLtpRowId,
        PidTagLtpRowVer = (int)PropertyID.PidTagLtpRowVer
    }

    /// <summary>
    /// Where a messaging property is read: property context, table context, or both.
    /// </summary>
    internal enum PropertyLocation
    {
        PC,
        TC,
        ANY
    }

    /// <summary>
    /// bClientSig of the heap-on-node header ([MS-PST] 2.3.1.2).
    /// </summary>
    internal enum BClientSigTypes : byte
    {
        bTypeReserved1 = 0x6C,
        bTypeTC = 0x7C,
        bTypeReserved2 = 0x8C,
        bTypeReserved3 = 0x9C,
        bTypeReserved4 = 0xA5,
        bTypeReserved5 = 0xAC,
        bTypeBTH = 0xB5,
        bTypePC = 0xBC,
        bTypeReserved6 = 0xCC
    }
}
