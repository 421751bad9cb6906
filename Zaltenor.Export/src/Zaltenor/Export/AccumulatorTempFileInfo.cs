/*
 * Holds one mail item in a public field, with no other state.
 */
using Zaltenor.Mail;

namespace Zaltenor.Export
{
    public class AccumulatorTempFileInfo
    {
        public IMailItem MailItem;
    }
}
