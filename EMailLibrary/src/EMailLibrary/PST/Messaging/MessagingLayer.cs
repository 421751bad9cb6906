/*
 * Declares the public MessagingLayer type, which has no members.
 */
using EMailLibrary.PST.Util;
using EMailLibrary.PST.NDB;
using EMailLibrary.PST.NDB.Structs;
using EMailLibrary.PST.LTP;
using EMailLibrary.PST.LTP.Structs;

namespace EMailLibrary.PST.Messaging
{
    public class MessagingLayer
    {
    }
}
