/*
 * Exception types for mail-reading failures; AttachmentReadException also carries the name of the
 * attachment that failed, next to the wrapped cause.
 */
using System;

namespace EMailLibrary.PST
{
    public class MailReadException : Exception
    {
        public MailReadException()
        { }
    }

    public class AttachmentReadException : Exception
    {
        public string AttachmentFileName { get; set; }
        public AttachmentReadException(string message, Exception innerException) : base(message, innerException)
        {

        }
    }
}
