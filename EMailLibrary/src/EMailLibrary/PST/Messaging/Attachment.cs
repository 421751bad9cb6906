using EMailLibrary.PST.LTP;
using EMailLibrary.PST.LTP.Higher;
using EMailLibrary.PST.LTP.Structs;
using EMailLibrary.PST.NDB;
using EMailLibrary.PST.NDB.Structs;
using System;
using System.Collections.Generic;
using System.IO;

namespace EMailLibrary.PST.Messaging
{
	/// <summary>
	///  The attachment object represents a file or an embedded Outlook item.
	/// </summary>
	/// <remarks>
	///  Both values can be null: DisplayName and AttachFileName
	///  
	///  [L2#MS-PST] - v20161210
	/// 2.4.5.1 Required: PidTagAttachMethod
	/// </remarks>
	public class Attachment : MessagingObject
	{
		/// <summary>
		/// Indicates if the attachment is by reference aka by link
		/// </summary>
		public bool ByRef
		{
			// True for the three reference methods, where the attachment points to an external
			// file instead of carrying its data.
			get
			{
				return AttachMethod == AttachMethod.ATTACH_BY_REFERENCE ||
					AttachMethod == AttachMethod.ATTACH_BY_REF_ONLY ||
					AttachMethod == AttachMethod.ATTACH_BY_REF_RESOLVE;
			}
		}

		/// <summary>
		/// Subnodes of the attachment's node, used to resolve data stored outside the property
		/// context.
		/// </summary>
		internal SubnodeBTree SubnodeBTree
		{
			get;
			set;
		}

		/// <summary>Contains a value if available</summary>
		internal bool ContainsData
		{
			get;
			set;
		}

		/// <summary>Raw file data</summary>
		internal byte[] Data
		{
			get;
			set;
		}

		#region Properties

		/// <summary> See https://msdn.microsoft.com/en-us/library/office/cc842307.aspx for details </summary>
		[PropertyID(PropertyIDEx.PidTagAttachmentSize, PropertyLocation.ANY)]
		public int AttachmentSize { get; set; }

		/// <summary> File name including extension. See http://stackoverflow.com/questions/8511901/system-io-path-getfilename-of-a-attachments-filename-losing-other-dot-chars  for more details. </summary>
		[PropertyID(PropertyIDEx.PidTagAttachFilenameW, PropertyLocation.ANY)]
		public String AttachFilenameW { get; set; }
        
        /// <summary>
        /// Raw numeric value as stored. AttachMethod exposes it as the enum.
        /// </summary>
        [PropertyID(PropertyID.PidTagAttachMethod, PropertyLocation.ANY)]
        internal int AttachMethodValue { get; set; }

        public AttachMethod AttachMethod
        {
            get
            {
                // Values outside the enum's members are kept as plain numbers and match none of
                // its named cases.
                return (AttachMethod)AttachMethodValue;
            }
        }

        #endregion

        /// <summary>
        /// [MS-OXCMSG] 2.2.2.9 PidTagRenderingPosition
        /// 
        /// In Microsoft Outlook, the value 0xFFFFFFFF specifies that an attachment 
        /// is not rendered within the message body. Any lower value specifies that 
        /// an attachment is to be rendered within the message body. The value 
        /// specifies the character index into the PR_BODY value before which the 
        /// attachment icon appears.
        /// </summary>
        [PropertyID(PropertyID.PidTagRenderingPosition, PropertyLocation.ANY)]
        public int RenderingPosition { get; set; }
        
        [PropertyID(PropertyIDEx.PidTagLtpRowId, PropertyLocation.ANY)]
        public int LtpRowId { get; set; }
        
        [PropertyID(PropertyIDEx.PidTagLtpRowVer, PropertyLocation.ANY)]
        public int LtpRowVer { get; set; } 

        /// <summary>May be the same as AttachLongFilename</summary>
        [PropertyID(PropertyID.PidTagDisplayName, PropertyLocation.ANY)]
		public String DisplayName { get; set; }

        /// <summary>
        /// Specifies when the attachment object was created from the perspective of the creator of the attachment object.
        /// </summary>
        /// <remarks>
        /// [MS-PST] v20161210 2.4.2 - Found ambiguity in the documentation - See the footnote
        /// <2> Section 2.4.2:  This information is stored in the PidTagCreationTime 
        /// property [OXPROPS] of the corresponding attachment object, not in the property 
        /// context of the message object.
        /// </remarks>
		[PropertyID(PropertyID.PidTagCreationTime, PropertyLocation.ANY)]
        public DateTime CreationTime { get; set; }

        /// <summary>
        /// Specifies when the attachment object was last modified from the perspective of the creator of the attachment object.
        /// </summary>
        [PropertyID(PropertyID.PidTagLastModificationTime, PropertyLocation.ANY)]
        public DateTime LastModificationTime { get; set; }

        /// <summary>
        /// Not set if the AttachMethod is ATTACH_EMBEDDED_MSG
        /// </summary>
        [PropertyID(PropertyID.PidTagAttachDataBinary, PropertyLocation.ANY)]
        internal NodeID AttachDataBinaryNodeID { get; set; }

		/// <summary>
		/// Kept as raw bytes with no decoding.
		/// </summary>
		[PropertyID(PropertyID.PidTagAttachEncoding, PropertyLocation.ANY)]
        public byte[] AttachEncoding { get; set; }
        
        [PropertyID(PropertyID.PidTagAttachExtension, PropertyLocation.ANY)]
        public string AttachExtension { get; set; }

        /// <summary>
        /// Result differs from what one sees in Outlook. This one might
        /// contain a dos 8.3 file name version. Include in the guessing
        /// what should be present finally.
        /// </summary>
        [PropertyID(PropertyID.PidTagAttachFilename, PropertyLocation.ANY)]
        public string AttachFilename { get; set; }

        /// <summary>
        /// Result matches to what one sees in Outlook
        /// </summary>
        [PropertyID(PropertyID.PidTagAttachLongFilename, PropertyLocation.ANY)]
        public string AttachLongFilename { get; set; }

        /// <summary>
        /// Sometimes the full file name is denoted in this property.
        /// The existence is not constant across attachment. The value
        /// will extended to network path with protocol defines for
        /// attachment linked with reference (AttachMethod == afByReference)
        /// </summary>
        [PropertyID(PropertyID.PidTagAttachPathname, PropertyLocation.ANY)]
        public string AttachPathname { get; set; }
        
        /// <summary>
        /// Sometimes the full file name is denoted in this property.
        /// The existence is not constant across attachment. The value
        /// will extended to network path with protocol defines for
        /// attachment linked with reference (AttachMethod == afByReference)
        /// </summary>
        [PropertyID(PropertyID.PidTagAttachLongPathname, PropertyLocation.ANY)]
        public string AttachLongPathname { get; set; }

        /// <summary>This is not a well documented property.
        /// There are some hints at
        /// http://social.msdn.microsoft.com/Forums/en-US/35f99e9a-3c0b-4354-b471-0fbada09fa3d/about-pidtagattachflags?forum=os_exchangeprotocols
        /// </summary>
        [PropertyID(PropertyID.PidTagAttachFlags, PropertyLocation.ANY)]
        public int AttachFlags { get; set; } 
                                        
        [PropertyID(PropertyID.PidTagAttachmentLinkId, PropertyLocation.ANY)]
        public int AttachmentLinkId { get; set; }

        /// <summary>Found this together with the ExceptionEndTime
        /// and an event. Seems like this defines the start and
        /// end of an exceptions instance therefore.
        /// Values can be equal!</summary>
        [PropertyID(PropertyID.PidTagExceptionStartTime, PropertyLocation.ANY)]
        public DateTime ExceptionStartTime { get; set; }
        
        /// <summary>Found this together with the ExceptionStartTime
        /// and an event. Seems like this defines the start and
        /// end of an exceptions instance therefore.
        /// Values can be equal!</summary>
        [PropertyID(PropertyID.PidTagExceptionEndTime, PropertyLocation.ANY)]
        public DateTime ExceptionEndTime { get; set; }
        
        /// <summary>I find this property not well documented.
        /// The definiton found at
        /// http://msdn.microsoft.com/en-us/library/office/jj129396(v=exchg.150).aspx
        /// is rather missing - see the status remarks.</summary>
        [PropertyID(PropertyID.PidTagAttachmentFlags, PropertyLocation.ANY)]
        public int AttachmentFlags { get; set; }
        
        /// <summary>Hides the attachment in Outlook.</summary>
        [PropertyID(PropertyID.PidTagAttachmentHidden, PropertyLocation.ANY)]
        public bool AttachmentHidden { get; set; }
        
        /// <summary> Marks the attachment as contact image.</summary>
        [PropertyID(PropertyID.PidTagAttachmentContactPhoto, PropertyLocation.ANY)]
        public bool AttachmentContactPhoto { get; set; }
        
        /// <summary> The ID of an embedded object. This property
        /// matches a 'img' element's 'src' attribute value if
        /// the attachment is used to display an image within
        /// an HTML email.</summary>
        [PropertyID(PropertyID.PidTagAttachContentId, PropertyLocation.ANY)]
        public string ContentID { get; set; }

        /// <summary>The property reference of the embedded message
        /// in case the attachment refers to a message (aka embedded message).
        /// Otherwise the binary object (file) is stored with PidTagAttachDataBinary</summary>
        [PropertyID(PropertyID.PidTagAttachDataBinary, PropertyLocation.ANY)]
        internal PtypObject AttachDataObject { get; set; }

        /// <summary>
        /// Not filled from any property here. The caller that lists the attachments sets it.
        /// </summary>
        public int AttachmentIndex { get; set; }

		#region Specific Properties [MS-OXPROPS]

        /// <summary>
        /// Builds a file name for saving the attachment. The first non-empty of AttachLongFilename,
        /// AttachFilenameW, AttachFilename and DisplayName is used, or "no_name_attachment" when
        /// all four are null or empty.
        /// </summary>
        public string SafeAttachmentFileName
        {
            get
            {
                String fn = null;
                if (String.IsNullOrEmpty(this.AttachFilename) && String.IsNullOrEmpty(this.AttachFilenameW) && String.IsNullOrEmpty(this.AttachLongFilename) && String.IsNullOrEmpty(this.DisplayName))
                {
                    fn = "no_name_attachment";
                }
                else
                {
                    if (!String.IsNullOrEmpty(this.AttachLongFilename))
                    {
                        fn = this.AttachLongFilename;
                    }
                    else if (!String.IsNullOrEmpty(this.AttachFilenameW))
                    {
                        fn = this.AttachFilenameW;
                    }
                    else if (!String.IsNullOrEmpty(this.AttachFilename))
                    {
                        fn = this.AttachFilename;
                    }
                    else if (!String.IsNullOrEmpty(this.DisplayName)) //note: there can be cases when email has 'dat' extension and hasattachment = true
                    {
                        fn = this.DisplayName;
                    }
                    // Each character that is invalid in a file name becomes "_". For example
                    // "a/b.txt" becomes "a_b.txt". The fixed fallback name skips this step because
                    // it has no such characters.
                    fn = String.Join("_", fn.Split(Path.GetInvalidFileNameChars()));
                }

                // An embedded message is saved as a .msg file, so the extension is added unless it
                // is already there in any letter case. For example "Report" becomes "Report.msg",
                // while "Mail.MSG" stays unchanged.
                if (this.AttachMethod == AttachMethod.ATTACH_EMBEDDED_MSG)
                {
                    if (Path.GetExtension(fn).ToLower() != ".msg")
                    {
                        fn += ".msg";
                        return fn;
                    }
                }
                // Reached when no extension was added. fn is already set on both branches above,
                // so DisplayName is only a last fallback.
                return fn ?? this.DisplayName;
            }
        }
                

        /// <summary>
        /// Copies each known property into its member. If the same ID appears more than once, the
        /// last value wins.
        /// </summary>
        public override void LoadProperties(IEnumerable<BaseProperty> props)
		{
			base.LoadProperties(props);

			foreach (BaseProperty prop in props)
			{
				if (prop.ID == PropertyID.PidTagAttachSize)
					this.AttachmentSize = (int)prop.ValueObj;
				else if (prop.ID == PropertyID.PidTagAttachFilename) //remark - PidTagAttachmentFilename has PropID 0x3704 (inconsistant!)
                    this.AttachFilename = this.AttachFilenameW = prop.ValueObj as String;
                else if (prop.ID == PropertyID.PidTagAttachMethod)
                    this.AttachMethodValue = (int)prop.ValueObj;
				else if (prop.ID == PropertyID.PidTagRenderingPosition)
					this.RenderingPosition = (int)prop.ValueObj;
				else if (prop.ID == PropertyID.PidTagLtpRowId)
					this.LtpRowId = (int)prop.ValueObj;
				else if (prop.ID == PropertyID.PidTagLtpRowVer)
					this.LtpRowVer = (int)prop.ValueObj;
				else if (prop.ID == PropertyID.PidTagDisplayName)
					this.DisplayName = prop.ValueObj as String;
				else if (prop.ID == PropertyID.PidTagCreationTime)
					this.CreationTime = (DateTime)prop.ValueObj;
				else if (prop.ID == PropertyID.PidTagLastModificationTime)
					this.LastModificationTime = (DateTime)prop.ValueObj;
				else if (prop.ID == PropertyID.PidTagAttachDataBinary)
				{
					// This branch depends on AttachMethod, so PidTagAttachMethod must come earlier
					// in props. Otherwise an embedded message is read as binary data.
					if (this.AttachMethod == AttachMethod.ATTACH_EMBEDDED_MSG)
					{
						this.AttachDataObject = (PtypObject)prop.ValueObj;
					}
					else
					{
						// The value is either a reference to a node that holds the data, or the
						// data itself.
						if (prop.ValueObj != null &&
						    prop.ValueObj.GetType() == typeof(NodeID))
						{
							this.AttachDataBinaryNodeID = (NodeID)prop.ValueObj;
						}
						else
						{
							// Set even when the value is null or is not a byte array. In that case
							// Data stays null, so callers must check Data as well as this flag.
							this.ContainsData = true;
							this.Data = prop.ValueObj == null 
								? null 
								: prop.ValueObj as byte[];
						}
					}
				}
				else if (prop.ID == PropertyID.PidTagAttachEncoding)
					this.AttachEncoding = prop.ValueObj as byte[];
				else if (prop.ID == PropertyID.PidTagAttachExtension)
					this.AttachExtension = prop.ValueObj as String;
				else if (prop.ID == PropertyID.PidTagAttachFilename)
					this.AttachFilename = prop.ValueObj as String;
				else if (prop.ID == PropertyID.PidTagAttachLongFilename)
					this.AttachLongFilename = prop.ValueObj as String;
				else if (prop.ID == PropertyID.PidTagAttachPathname)
					this.AttachPathname = prop.ValueObj as String;
				else if (prop.ID == PropertyID.PidTagAttachLongPathname)
					this.AttachLongPathname = prop.ValueObj as String;
				else if (prop.ID == PropertyID.PidTagAttachFlags)
					this.AttachFlags = (int)prop.ValueObj;
				else if (prop.ID == PropertyID.PidTagAttachmentLinkId)
					this.AttachmentLinkId = (int)prop.ValueObj;
				else if (prop.ID == PropertyID.PidTagExceptionStartTime)
					this.ExceptionStartTime = (DateTime)prop.ValueObj;
				else if (prop.ID == PropertyID.PidTagExceptionEndTime)
					this.ExceptionEndTime = (DateTime)prop.ValueObj;
				else if (prop.ID == PropertyID.PidTagAttachmentFlags)
					this.AttachmentFlags = (int)prop.ValueObj;
				else if (prop.ID == PropertyID.PidTagAttachmentHidden)
					this.AttachmentHidden = (bool)prop.ValueObj;
				else if (prop.ID == PropertyID.PidTagAttachmentContactPhoto)
					this.AttachmentContactPhoto = (bool)prop.ValueObj;
				else if (prop.ID == PropertyID.PidTagAttachContentId)
					this.ContentID = (String)prop.ValueObj;
			}
		}

		#endregion
	}
}
