using EMailLibrary.PST.Messaging;
using Zaltenor.Mail;

namespace App.Export.Wrappers
{
    /// <summary>
    /// The item in its source format without its body. A message read from a mail file is saved
    /// with its text and HTML bodies set aside for the moment of saving; an item of another kind
    /// is saved as it is.
    /// </summary>
    public class BodylessExportData : MailItemExportData
    {
        public BodylessExportData(IMailItem item)
            : base(item)
        {
        }

        public override void Write(string fileName)
        {
            Message message = Item.Header.Tag as Message;
            if (message == null)
            {
                base.Write(fileName);
                return;
            }

            lock (message)
            {
                string body = message.Body;
                string html = message.HTMLBody;
                message.Body = null;
                message.HTMLBody = null;
                try
                {
                    base.Write(fileName);
                }
                finally
                {
                    message.Body = body;
                    message.HTMLBody = html;
                }
            }
        }
    }
}
