using System;
using MimeKit;
using MimeKit.Utils;

/// <summary>
/// The received date of a MimeKit message, kept in its topmost Received header: the date after
/// the header's last ';'. Null when there is no such header or date.
/// </summary>
public static class MimeMessageExtensions
{
    extension(MimeMessage message)
    {
        public DateTimeOffset? ReceivedDate
        {
            get
            {
                string received = message.Headers[HeaderId.Received];
                if(received == null)
                    return null;
                DateTimeOffset date;
                return DateUtils.TryParse(received.Substring(received.LastIndexOf(';') + 1), out date) ? date : (DateTimeOffset?)null;
            }
            set
            {
                if(value.HasValue)
                    message.Headers[HeaderId.Received] = "; " + DateUtils.FormatDate(value.Value);
                else
                    message.Headers.RemoveAll(HeaderId.Received);
            }
        }
    }
}
