using System;
using System.Diagnostics;
using System.Xml.Serialization;
namespace EMailLibrary.OLM {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class emailsEmail {
        
        private emailsEmailExchangeExtractedAddresses exchangeExtractedAddressesField;
        
        private emailsEmailExchangeExtractedTasks exchangeExtractedTasksField;
        
        private emailsEmailExchangeExtractedMeetings exchangeExtractedMeetingsField;
        
        private emailsEmailExchangeExtractedContacts exchangeExtractedContactsField;
        
        private emailsEmailExchangeExtractedEmails exchangeExtractedEmailsField;
        
        private emailsEmailExchangeExtractedPhones exchangeExtractedPhonesField;
        
        private emailsEmailExchangeExtractedUrls exchangeExtractedUrlsField;
        
        private emailsEmailOPFMessageCopyPrimaryCategory oPFMessageCopyPrimaryCategoryField;
        
        private emailsEmailOPFMessageCopyCategoryList oPFMessageCopyCategoryListField;
        
        private emailsEmailOPFMessageCopyMeetingData oPFMessageCopyMeetingDataField;
        
        private emailsEmailOPFMessageCopyReferences oPFMessageCopyReferencesField;
        
        private emailsEmailOPFMessageCopyInReplyTo oPFMessageCopyInReplyToField;
        
        private emailsEmailOPFMessageCopyBCCAddresses oPFMessageCopyBCCAddressesField;
        
        private emailsEmailOPFMessageCopyReplyToAddresses oPFMessageCopyReplyToAddressesField;
        
        private emailsEmailOPFMessageCopySenderAddress oPFMessageCopySenderAddressField;
        
        private emailsEmailOPFMessageCopyToAddresses oPFMessageCopyToAddressesField;
        
        private emailsEmailOPFMessageCopyThreadTopic oPFMessageCopyThreadTopicField;
        
        private emailsEmailOPFMessageCopyCompletedDateTime oPFMessageCopyCompletedDateTimeField;
        
        private emailsEmailOPFMessageCopyDueDateTime oPFMessageCopyDueDateTimeField;
        
        private emailsEmailOPFMessageCopyStartDateTime oPFMessageCopyStartDateTimeField;
        
        private emailsEmailOPFMessageCopyModDate oPFMessageCopyModDateField;
        
        private emailsEmailOPFMessageCopySentTime oPFMessageCopySentTimeField;
        
        private emailsEmailOPFMessageCopyThreadIndex oPFMessageCopyThreadIndexField;
        
        private emailsEmailOPFMessageCopyReminderDateTime oPFMessageCopyReminderDateTimeField;
        
        private emailsEmailOPFMessageCopyReceivedRepresentingName oPFMessageCopyReceivedRepresentingNameField;
        
        private emailsEmailOPFMessageCopyReceivedTime oPFMessageCopyReceivedTimeField;
        
        private emailsEmailOPFMessageGetCalendarAcceptStatus oPFMessageGetCalendarAcceptStatusField;
        
        private emailsEmailOPFMessageGetSendReadReceipt oPFMessageGetSendReadReceiptField;
        
        private emailsEmailOPFMessageGetMentionedMe oPFMessageGetMentionedMeField;
        
        private emailsEmailOPFMessageGetInferenceClassification oPFMessageGetInferenceClassificationField;
        
        private emailsEmailOPFMessageGetHasRichText oPFMessageGetHasRichTextField;
        
        private emailsEmailOPFMessageGetIsRead oPFMessageGetIsReadField;
        
        private emailsEmailOPFMessageGetOverrideEncoding oPFMessageGetOverrideEncodingField;
        
        private emailsEmailOPFMessageGetPriority oPFMessageGetPriorityField;
        
        private emailsEmailOPFMessageCopySubject oPFMessageCopySubjectField;
        
        private emailsEmailOPFMessageCopySource oPFMessageCopySourceField;
        
        private emailsEmailOPFMessageCopyGetFlagStatus oPFMessageCopyGetFlagStatusField;
        
        private emailsEmailOPFMessageGetWasSent oPFMessageGetWasSentField;
        
        private emailsEmailOPFMessageIsCalendarMessage oPFMessageIsCalendarMessageField;
        
        private emailsEmailOPFMessageIsMeeting oPFMessageIsMeetingField;
        
        private emailsEmailOPFMessageIsOutgoing oPFMessageIsOutgoingField;
        
        private emailsEmailOPFMessageIsOutgoingMeetingResponse oPFMessageIsOutgoingMeetingResponseField;
        
        private emailsEmailOPFMessageCopyMessageID oPFMessageCopyMessageIDField;
        
        private emailsEmailOPFMessageGetHasHTML oPFMessageGetHasHTMLField;
        
        private emailsEmailExchangeServerLastModifiedTime exchangeServerLastModifiedTimeField;
        
        private emailsEmailOPFMessageCopyDisplayTo oPFMessageCopyDisplayToField;
        
        private emailsEmailOPFMessageCopyExchangeConversationId oPFMessageCopyExchangeConversationIdField;

        private emailsEmailOPFMessageCopyLocalThreadGUID oPFMessageCopyLocalThreadGUIDField;
        
        private emailsEmailOPFMessageCopyPreview oPFMessageCopyPreviewField;
        
        private emailsEmailOPFMessageCopyBody oPFMessageCopyBodyField;
        
        private emailsEmailOPFMessageCopyHTMLBody oPFMessageCopyHTMLBodyField;
        
        private emailsEmailOPFMessageCopyFromAddresses oPFMessageCopyFromAddressesField;
        
        private emailsEmailOPFMessageCopyCCAddresses oPFMessageCopyCCAddressesField;
        
        private emailsEmailOPFMessageCopyAttachmentList oPFMessageCopyAttachmentListField;
        
        private string spaceField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailExchangeExtractedAddresses ExchangeExtractedAddresses {
            get {
                return this.exchangeExtractedAddressesField;
            }
            set {
                this.exchangeExtractedAddressesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailExchangeExtractedTasks ExchangeExtractedTasks {
            get {
                return this.exchangeExtractedTasksField;
            }
            set {
                this.exchangeExtractedTasksField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailExchangeExtractedMeetings ExchangeExtractedMeetings {
            get {
                return this.exchangeExtractedMeetingsField;
            }
            set {
                this.exchangeExtractedMeetingsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailExchangeExtractedContacts ExchangeExtractedContacts {
            get {
                return this.exchangeExtractedContactsField;
            }
            set {
                this.exchangeExtractedContactsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailExchangeExtractedEmails ExchangeExtractedEmails {
            get {
                return this.exchangeExtractedEmailsField;
            }
            set {
                this.exchangeExtractedEmailsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailExchangeExtractedPhones ExchangeExtractedPhones {
            get {
                return this.exchangeExtractedPhonesField;
            }
            set {
                this.exchangeExtractedPhonesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailExchangeExtractedUrls ExchangeExtractedUrls {
            get {
                return this.exchangeExtractedUrlsField;
            }
            set {
                this.exchangeExtractedUrlsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyPrimaryCategory OPFMessageCopyPrimaryCategory {
            get {
                return this.oPFMessageCopyPrimaryCategoryField;
            }
            set {
                this.oPFMessageCopyPrimaryCategoryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyCategoryList OPFMessageCopyCategoryList {
            get {
                return this.oPFMessageCopyCategoryListField;
            }
            set {
                this.oPFMessageCopyCategoryListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyMeetingData OPFMessageCopyMeetingData {
            get {
                return this.oPFMessageCopyMeetingDataField;
            }
            set {
                this.oPFMessageCopyMeetingDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyReferences OPFMessageCopyReferences {
            get {
                return this.oPFMessageCopyReferencesField;
            }
            set {
                this.oPFMessageCopyReferencesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyInReplyTo OPFMessageCopyInReplyTo {
            get {
                return this.oPFMessageCopyInReplyToField;
            }
            set {
                this.oPFMessageCopyInReplyToField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyBCCAddresses OPFMessageCopyBCCAddresses {
            get {
                return this.oPFMessageCopyBCCAddressesField;
            }
            set {
                this.oPFMessageCopyBCCAddressesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyReplyToAddresses OPFMessageCopyReplyToAddresses {
            get {
                return this.oPFMessageCopyReplyToAddressesField;
            }
            set {
                this.oPFMessageCopyReplyToAddressesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopySenderAddress OPFMessageCopySenderAddress {
            get {
                return this.oPFMessageCopySenderAddressField;
            }
            set {
                this.oPFMessageCopySenderAddressField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyToAddresses OPFMessageCopyToAddresses {
            get {
                return this.oPFMessageCopyToAddressesField;
            }
            set {
                this.oPFMessageCopyToAddressesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyThreadTopic OPFMessageCopyThreadTopic {
            get {
                return this.oPFMessageCopyThreadTopicField;
            }
            set {
                this.oPFMessageCopyThreadTopicField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyCompletedDateTime OPFMessageCopyCompletedDateTime {
            get {
                return this.oPFMessageCopyCompletedDateTimeField;
            }
            set {
                this.oPFMessageCopyCompletedDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyDueDateTime OPFMessageCopyDueDateTime {
            get {
                return this.oPFMessageCopyDueDateTimeField;
            }
            set {
                this.oPFMessageCopyDueDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyStartDateTime OPFMessageCopyStartDateTime {
            get {
                return this.oPFMessageCopyStartDateTimeField;
            }
            set {
                this.oPFMessageCopyStartDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyModDate OPFMessageCopyModDate {
            get {
                return this.oPFMessageCopyModDateField;
            }
            set {
                this.oPFMessageCopyModDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopySentTime OPFMessageCopySentTime {
            get {
                return this.oPFMessageCopySentTimeField;
            }
            set {
                this.oPFMessageCopySentTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyThreadIndex OPFMessageCopyThreadIndex {
            get {
                return this.oPFMessageCopyThreadIndexField;
            }
            set {
                this.oPFMessageCopyThreadIndexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyReminderDateTime OPFMessageCopyReminderDateTime {
            get {
                return this.oPFMessageCopyReminderDateTimeField;
            }
            set {
                this.oPFMessageCopyReminderDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyReceivedRepresentingName OPFMessageCopyReceivedRepresentingName {
            get {
                return this.oPFMessageCopyReceivedRepresentingNameField;
            }
            set {
                this.oPFMessageCopyReceivedRepresentingNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyReceivedTime OPFMessageCopyReceivedTime {
            get {
                return this.oPFMessageCopyReceivedTimeField;
            }
            set {
                this.oPFMessageCopyReceivedTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageGetCalendarAcceptStatus OPFMessageGetCalendarAcceptStatus {
            get {
                return this.oPFMessageGetCalendarAcceptStatusField;
            }
            set {
                this.oPFMessageGetCalendarAcceptStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageGetSendReadReceipt OPFMessageGetSendReadReceipt {
            get {
                return this.oPFMessageGetSendReadReceiptField;
            }
            set {
                this.oPFMessageGetSendReadReceiptField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageGetMentionedMe OPFMessageGetMentionedMe {
            get {
                return this.oPFMessageGetMentionedMeField;
            }
            set {
                this.oPFMessageGetMentionedMeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageGetInferenceClassification OPFMessageGetInferenceClassification {
            get {
                return this.oPFMessageGetInferenceClassificationField;
            }
            set {
                this.oPFMessageGetInferenceClassificationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageGetHasRichText OPFMessageGetHasRichText {
            get {
                return this.oPFMessageGetHasRichTextField;
            }
            set {
                this.oPFMessageGetHasRichTextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageGetIsRead OPFMessageGetIsRead {
            get {
                return this.oPFMessageGetIsReadField;
            }
            set {
                this.oPFMessageGetIsReadField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageGetOverrideEncoding OPFMessageGetOverrideEncoding {
            get {
                return this.oPFMessageGetOverrideEncodingField;
            }
            set {
                this.oPFMessageGetOverrideEncodingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageGetPriority OPFMessageGetPriority {
            get {
                return this.oPFMessageGetPriorityField;
            }
            set {
                this.oPFMessageGetPriorityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopySubject OPFMessageCopySubject {
            get {
                return this.oPFMessageCopySubjectField;
            }
            set {
                this.oPFMessageCopySubjectField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopySource OPFMessageCopySource {
            get {
                return this.oPFMessageCopySourceField;
            }
            set {
                this.oPFMessageCopySourceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyGetFlagStatus OPFMessageCopyGetFlagStatus {
            get {
                return this.oPFMessageCopyGetFlagStatusField;
            }
            set {
                this.oPFMessageCopyGetFlagStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageGetWasSent OPFMessageGetWasSent {
            get {
                return this.oPFMessageGetWasSentField;
            }
            set {
                this.oPFMessageGetWasSentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageIsCalendarMessage OPFMessageIsCalendarMessage {
            get {
                return this.oPFMessageIsCalendarMessageField;
            }
            set {
                this.oPFMessageIsCalendarMessageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageIsMeeting OPFMessageIsMeeting {
            get {
                return this.oPFMessageIsMeetingField;
            }
            set {
                this.oPFMessageIsMeetingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageIsOutgoing OPFMessageIsOutgoing {
            get {
                return this.oPFMessageIsOutgoingField;
            }
            set {
                this.oPFMessageIsOutgoingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageIsOutgoingMeetingResponse OPFMessageIsOutgoingMeetingResponse {
            get {
                return this.oPFMessageIsOutgoingMeetingResponseField;
            }
            set {
                this.oPFMessageIsOutgoingMeetingResponseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyMessageID OPFMessageCopyMessageID {
            get {
                return this.oPFMessageCopyMessageIDField;
            }
            set {
                this.oPFMessageCopyMessageIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageGetHasHTML OPFMessageGetHasHTML {
            get {
                return this.oPFMessageGetHasHTMLField;
            }
            set {
                this.oPFMessageGetHasHTMLField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailExchangeServerLastModifiedTime ExchangeServerLastModifiedTime {
            get {
                return this.exchangeServerLastModifiedTimeField;
            }
            set {
                this.exchangeServerLastModifiedTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyDisplayTo OPFMessageCopyDisplayTo {
            get {
                return this.oPFMessageCopyDisplayToField;
            }
            set {
                this.oPFMessageCopyDisplayToField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyExchangeConversationId OPFMessageCopyExchangeConversationId {
            get {
                return this.oPFMessageCopyExchangeConversationIdField;
            }
            set {
                this.oPFMessageCopyExchangeConversationIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyLocalThreadGUID OPFMessageCopyLocalThreadGUID {
            get {
                return this.oPFMessageCopyLocalThreadGUIDField;
            }
            set {
                this.oPFMessageCopyLocalThreadGUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyPreview OPFMessageCopyPreview {
            get {
                return this.oPFMessageCopyPreviewField;
            }
            set {
                this.oPFMessageCopyPreviewField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyBody OPFMessageCopyBody {
            get {
                return this.oPFMessageCopyBodyField;
            }
            set {
                this.oPFMessageCopyBodyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyHTMLBody OPFMessageCopyHTMLBody {
            get {
                return this.oPFMessageCopyHTMLBodyField;
            }
            set {
                this.oPFMessageCopyHTMLBodyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyFromAddresses OPFMessageCopyFromAddresses {
            get {
                return this.oPFMessageCopyFromAddressesField;
            }
            set {
                this.oPFMessageCopyFromAddressesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyCCAddresses OPFMessageCopyCCAddresses {
            get {
                return this.oPFMessageCopyCCAddressesField;
            }
            set {
                this.oPFMessageCopyCCAddressesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public emailsEmailOPFMessageCopyAttachmentList OPFMessageCopyAttachmentList {
            get {
                return this.oPFMessageCopyAttachmentListField;
            }
            set {
                this.oPFMessageCopyAttachmentListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.w3.org/XML/1998/namespace")]
        public string space {
            get {
                return this.spaceField;
            }
            set {
                this.spaceField = value;
            }
        }
    }
}
