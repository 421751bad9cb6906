/*
 * Gathers mail headers from PST sources into a caller-supplied collection and returns how many
 * were added. Both public overloads load their inputs into a CollectList, guarded by a static flag
 * that rejects a call made while another is running. The flag is cleared in finally, even when
 * reading fails. Each collected path is split into a store path and a folder name. Listed entry
 * IDs are read one message at a time; otherwise the whole folder is read.
 */
using System;
using System.Collections.Generic;

using Zaltenor.Toys;
using Zaltenor.Mail;
using Zaltenor.Mail.Classes;
using Zaltenor.MV.Mail;
using EMailLibrary.PST.Messaging;
using EMailLibrary.Util;

namespace Zaltenor.MV.Mail
{
    public static class MailManagerReplacementHelper
    {
        /// <summary>
        /// Set only for the duration of a CollectHeaders call. Any second call during that time
        /// gets a WarningException.
        /// </summary>
        private static bool busy = false;

        #region CollectHeaders

        public static long CollectHeaders(IEnumerable<MailLink> links, ICollection<MailHeader> to)
        {
            if (busy)
                throw new Toys.WarningException(Zaltenor.Mail.Localizer.MailManager_WarningBusy);
            busy = true;
            try
            {
                CollectList cl = new CollectList();
                foreach (MailLink fl in links)
                    cl.Add(fl);

                return CollectMailHeaders(cl, to);
            }
            finally
            {
                busy = false;
            }
        }

        public static long CollectHeaders(IEnumerable<string> paths, ICollection<MailHeader> to)
        {
            if (busy)
                throw new Toys.WarningException(Zaltenor.Mail.Localizer.MailManager_WarningBusy);
            busy = true;
            try
            {
                CollectList cl = new CollectList();
                foreach (string p in paths)
                    cl.Add(p);

                return CollectMailHeaders(cl, to);
            }
            finally
            {
                busy = false;
            }
        }
        #endregion

        #region Collect Helper

        /// <summary>
        /// The code takes the folder marker to be two characters long. For example, with the marker
        /// at index 10 and "|" at index 20, the store path is characters 0 to 9 and the folder is
        /// the 8 characters starting at 12. If the marker is missing or at index 0, the whole
        /// string is the path and the base folder name is used.
        /// </summary>
        private static Tuple<string, string> splitToPathAndFolder(string path)
        {
            int i = path.IndexOf(EMailLibrary.Util.MailHelper.FOLDER_MARKER);
            int j = path.IndexOf("|");
            int folderLength = (j > 0 ? j : path.Length) - (i + 2);
            string p = path.Substring(0, (i > 0 ? i : path.Length));
            string f = (i > 0 ? path.Substring(i + 2, folderLength) : EMailLibrary.Util.MailHelper.FOLDER_NAME_BASE);
            return new Tuple<string, string>(p, f);
        }

        private static long CollectMailHeaders(CollectList list, ICollection<MailHeader> to)
        {
            long count = 0;
            foreach (CollectPath cp in list)
            {
                Tuple<string, string> pf = splitToPathAndFolder(cp.Path);

                // A null or empty entry list means the whole folder is collected instead of
                // selected messages.
                if (cp.Entries != null && cp.Entries.GetLength(0) > 0)
                {
                    foreach (string entryID in cp.Entries)
                    {
                        Message msg = MailReaderManager.Instance.ReadMessage(pf.Item1, entryID);
                        // Here the header is built with the full collected path, whereas the
                        // folder branch below passes only the store path.
                        to.Add(new MessageMailItem(msg, cp.Path).Header);
                        count++;
                    }
                }
                else
                {
                    Folder f = MailReaderManager.Instance.GetFolder(pf.Item1, pf.Item2);
                    foreach (Message msg in MailReaderManager.Instance.ReadMessages(pf.Item1, f, true))
                    {
                        to.Add(new MessageMailItem(msg, pf.Item1).Header);
                        count++;
                    }
                }
            }
            return count;
        }

        #endregion
    }
}
