using System;
using Zaltenor.Mail;

namespace Zaltenor.Export.Exporters
{
    /// <summary>
    /// The fields of a mail item written into XML.
    /// </summary>
    public class MailItemDTO
    {
        public static MailItemDTO FromMailItem(IMailItem item)
        {
            throw new NotImplementedException();
        }
    }
}
