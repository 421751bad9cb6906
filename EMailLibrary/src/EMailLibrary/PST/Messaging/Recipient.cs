using EMailLibrary.PST.LTP.Structs;
using EMailLibrary.PST.Messaging.Structs;
using System.Collections.Generic;

namespace EMailLibrary.PST.Messaging
{
    /// <summary>
    /// There are many sub-types of recipients. The three most important are to, cc, and bcc.
    /// </summary>
    /// <see cref="https://msdn.microsoft.com/en-us/library/cc842156.aspx"/>
    public class Recipient : MessagingObject
    {
        /// <summary>
        /// This property is used to store the type of recipient this object represents
        /// </summary>
        [PropertyID(PropertyID.PidTagRecipientType, PropertyLocation.TC)]
        public RecipientType RecipientType { get; set; }

        /// <summary>
        /// Specifies whether the messaging client is responsible for sending the message to this email
        /// recipient. This property value is TRUE if this email recipient is to be sent the message directly
        /// by the messaging client.
        /// </summary>
        [PropertyID(PropertyID.PidTagResponsibility, PropertyLocation.TC)]
        public bool Responsibility { get; set; }
        /// <summary>
        /// Contains a unique identifier of this recipient. The value of this property is optional, but when
        /// included, it MUST be
        /// 16 BYTES in length. This property is required for online mode.
        /// </summary>
        [PropertyID(PropertyID.PidTagRecordKey, PropertyLocation.ANY)]
        public byte[] RecordKey { get; set; }
        /// <summary>
        /// This property MUST be present in each explicit recipient in the recipient table of a Message
        /// object. The value of this property MUST be equal to MAPI_MAILUSER.
        /// </summary>
        [PropertyID(PropertyID.PidTagObjectType, PropertyLocation.TC)]
        public int ObjectType { get; set; }
        /// <summary>
        /// This property represents a unique identifier of this recipient.
        /// </summary>
        [PropertyID(PropertyIDEx.PidTagEntryID, PropertyLocation.TC)]
        public byte[] EntryID { get; set; }
        /// <summary>
        /// This property contains the display name of the recipient. This is the name to be displayed to a
        /// user when addressing a message.
        /// </summary>
        [PropertyID(PropertyID.PidTagDisplayName, PropertyLocation.TC)]
        public string DisplayName { get; set; }
        /// <summary>
        /// Contains the address behavior when accessing Recipient objects. This is an MAPIUID structure.
        /// Example values include "SMTP",.
        /// </summary>
        [PropertyID(PropertyID.PidTagAddressType, PropertyLocation.TC)]
        public string AddressType { get; set; }
        /// <summary>
        /// It MUST contain the SMTP email address for this recipient. This is equally encapsulated in the
        /// recipient tables PidTagSmtpAddress property.
        /// </summary>
        [PropertyID(PropertyID.PidTagEmailAddress, PropertyLocation.TC)]
        public string EmailAddress { get; set; }
        /// <summary>
        /// This property is used as search key to find all objects of a particular type. If not explicitly set by
        /// the client application, the MAPI spooler sets this property when it saves the recipient
        /// </summary>
        [PropertyID(PropertyID.PidTagSearchKey, PropertyLocation.TC)]
        public byte[] SearchKey { get; set; }
        /// <summary>
        /// Specifies the display type of recipient. This property MUST be present.
        /// </summary>
        [PropertyID(PropertyID.PidTagDisplayType, PropertyLocation.TC)]
        public int DisplayType { get; set; }
        /// <summary>
        /// Displays the display name of the recipient. This value is the name displayed to a user who is
        /// addressing a message. This property represents the 7-bit display name for the user and is
        /// semantically identical to PidTagDisplayName.
        /// </summary>
        [PropertyID(PropertyIDEx.PidTag7BitDisplayName, PropertyLocation.ANY)]
        public string PT7bitDisplayName { get; set; }
        /// <summary>
        /// Specifies whether a recipient can receive Rich Text Format (RTF). This property is TRUE if the
        /// email recipient can receive RTF formatting so the messaging client sends the message using RTF.
        /// </summary>
        [PropertyID(PropertyID.PidTagSendRichInfo, PropertyLocation.TC)]
        public bool SendRichInfo { get; set; }
        /// <summary>
        /// This property represents the PidTagLtpRowId in the SchemaFlagsStruct structure.
        /// </summary>
        [PropertyID(PropertyIDEx.PidTagLtpRowId, PropertyLocation.TC)]
        public int TagLtpRowId { get; set; }
        /// <summary>
        /// This property represents the PidTagLtpRowVer in the SchemaFlagsStruct structure.
        /// </summary>
        [PropertyID(PropertyIDEx.PidTagLtpRowVer, PropertyLocation.TC)]
        public int LtpRowVer { get; set; }
        /// <summary>
        /// This property contains the SMTP email address for this recipient.
        /// </summary>
        [PropertyID(PropertyID.PidTagSmtpAddress, PropertyLocation.ANY)]
        public string SmtpAddress { get; set; }
        /// <summary>
        /// The address to write or show: an SMTP recipient keeps it in EmailAddress; others use
        /// their SMTP address when present, else the stored address.
        /// </summary>
        public string Address => AddressType == "SMTP" ? EmailAddress : SmtpAddress ?? EmailAddress;

        /// <summary>
        /// Copies each recognised property from the table row onto this recipient after the base
        /// class has loaded its shared properties. Properties with other IDs are ignored, and a
        /// later duplicate ID overwrites an earlier one.
        /// </summary>
        public override void LoadProperties(IEnumerable<LTP.BaseProperty> props)
        {
            // The base loader runs first, so any value it sets for the same property is
            // overwritten by the loop below.
            base.LoadProperties(props);

            // The value-type casts throw if ValueObj is null or holds a different boxed type. The
            // reference-type fields use "as", so a mismatched value leaves them null instead.
            foreach (var prop in props)
            {
                // The stored integer is cast straight to the enum with no range check, so an
                // unknown recipient type keeps its raw number.
                if (prop.ID == PropertyID.PidTagRecipientType)
                    RecipientType = (RecipientType)((int)prop.ValueObj);

                else if (prop.ID == PropertyID.PidTagResponsibility)
                    Responsibility = (bool)prop.ValueObj;

                else if (prop.ID == PropertyID.PidTagRecordKey)
                    RecordKey = prop.ValueObj as byte[];

                else if (prop.ID == PropertyID.PidTagObjectType)
                    ObjectType = (int)prop.ValueObj;

                else if (prop.ID == PropertyID.PidTagEntryId)
                    EntryID = prop.ValueObj as byte[];

                else if (prop.ID == PropertyID.PidTagDisplayName)
                    DisplayName = prop.ValueObj as string;

                else if (prop.ID == PropertyID.PidTagAddressType)
                    AddressType = prop.ValueObj as string;

                else if (prop.ID == PropertyID.PidTagEmailAddress)
                    EmailAddress = prop.ValueObj as string;

                else if (prop.ID == PropertyID.PidTagSearchKey)
                    SearchKey = prop.ValueObj as byte[];

                else if (prop.ID == PropertyID.PidTagDisplayType)
                    DisplayType = (int)prop.ValueObj;

                else if (prop.ID == PropertyID.PidTagAddressBookDisplayNamePrintable)
                    PT7bitDisplayName = prop.ValueObj as string;

                else if (prop.ID == PropertyID.PidTagSendRichInfo)
                    SendRichInfo = (bool)prop.ValueObj;

                else if (prop.ID == PropertyID.PidTagLtpRowId)
                    TagLtpRowId = (int)prop.ValueObj;

                else if (prop.ID == PropertyID.PidTagLtpRowVer)
                    LtpRowVer = (int)prop.ValueObj;

                else if (prop.ID == PropertyID.PidTagSmtpAddress)
                    SmtpAddress = (string)prop.ValueObj;
            }
        }
    }
}
