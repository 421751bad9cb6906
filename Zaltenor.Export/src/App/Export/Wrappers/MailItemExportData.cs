using System.IO;
using App.Strings;
using Zaltenor.Mail;

namespace App.Export.Wrappers
{
    /// <summary>
    /// The item in its source format: a message of a PST, OST, MSG or OLM file becomes an MSG file, an
    /// E3DB or MBOX message an EML file; a message that is a file of its own is copied.
    /// </summary>
    public class MailItemExportData : ExportData
    {
        public MailItemExportData(IMailItem item)
        {
            Item = item;
        }

        public override string Extension
        {
            get
            {
                switch (Item.Header.SourceFormat)
                {
                    case MailFileFormat.PST1:
                    case MailFileFormat.PST2:
                    case MailFileFormat.MSG:
                    case MailFileFormat.OLM:
                        return StringTable.GetString32();
                    case MailFileFormat.E3DB:
                    case MailFileFormat.MBOX:
                        return StringTable.GetString33();
                    default:
                        return Path.GetExtension(Item.Header.SourcePath);
                }
            }
        }

        public override void Write(string fileName)
        {
            Item.Save(fileName);
        }
    }
}
