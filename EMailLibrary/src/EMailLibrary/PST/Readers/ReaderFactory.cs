using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using EMailLibrary.OLM;
using EMailLibrary.PST.NDB.Structs;

namespace EMailLibrary.PST.Readers;

/// <summary>
/// Picks the reader class for a container type. For PST and OST it reads the header version to
/// choose between ANSI, Unicode and Unicode 2013 layouts.
/// </summary>
public static class ReaderFactory
{
    private static MailContainerType MailContainerTypeFromExtension(string ext)
    {
        // Strips the dot and upper-cases, so ".eml" maps to MailContainerType.EML. An unknown
        // extension makes Enum.Parse throw.
        string targetExt = ext.Trim('.').Trim().ToUpper();
        return (MailContainerType)Enum.Parse(typeof(MailContainerType), targetExt);
    }
    static ReaderFactory()
    {
        // Registers the code page encodings so later Encoding.GetEncoding calls can resolve
        // Windows and other legacy code pages, which .NET Standard does not provide by default.
        // Code page 0 (the system default) is answered before the package, which asks Windows
        // for it and so throws under Mono; MsgReader registers the package once more later.
        System.Text.Encoding.RegisterProvider(new SystemDefaultEncodingProvider());
        System.Text.Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }
    /// <summary>
    /// Answers code page 0 with the runtime's default encoding and leaves every other one to the
    /// providers after it.
    /// </summary>
    class SystemDefaultEncodingProvider : EncodingProvider
    {
        public override Encoding GetEncoding(int codepage) => codepage == 0 ? Encoding.Default : null;
        public override Encoding GetEncoding(string name) => null;
    }
    public static IReader GetReader(Stream stream, MailContainerType mailContainerType, string filePath = null)
    {
        if(mailContainerType is MailContainerType.OLM)
        {
            return new ReaderOLM(stream) { FilePath = filePath };
        }
        else if(mailContainerType is MailContainerType.MBOX)
        {
            return new ReaderMBOX(stream) { FilePath = filePath };
        }
        else if(mailContainerType is MailContainerType.MHT or MailContainerType.EML)
        {
            return new ReaderMHT(stream) { FilePath = filePath };
        }
        else if(mailContainerType is MailContainerType.EMLX)
        {
            return new ReaderEMLX(stream) { FilePath = filePath };
        }
        else if(mailContainerType is MailContainerType.MSG)
        {
            return new ReaderMSG(stream) { FilePath = filePath };
        }
        else if(mailContainerType is MailContainerType.PST or MailContainerType.OST)
        {
            //determine the vesion of PST

            ushort wVer = readPSTVersion(stream);

            if(wVer is HeaderConstants.WVER_ANSI_1 or HeaderConstants.WVER_ANSI_2)
            {
                return new ReaderANSI(stream) { FilePath = filePath };
            }
            else if(wVer >= HeaderConstants.WVER_UNICODE_2013)
            {
                return new ReaderUnicode2013(stream) { FilePath = filePath };
            }
            else if(wVer >= HeaderConstants.WVER_UNICEODE)
            {
                return new ReaderUnicode(stream) { FilePath = filePath };
            }
            else
            {
                throw new NotImplementedException(string.Format("wVer = {0} not implemented.", wVer));
            }
        }
        else
        {
            throw new ArgumentException("File format not recognized.");
        }
    }
    public static IReader GetReader(string filePath, MailContainerType mailContainerType)
    {
        // The FileStream is handed to the reader; it is disposed here only when no reader takes it.
        var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
        try
        {
            return GetReader(stream, mailContainerType, filePath);
        }
        catch
        {
            stream.Dispose();
            throw;
        }

    }
    public static IReader GetReader(string filePath)
    {
        var mailContainerType = MailContainerTypeFromExtension(Path.GetExtension(filePath));
        return GetReader(filePath, mailContainerType);
    }
    private static ushort readPSTVersion(Stream fin)
    {
        byte[] headerData = new byte[4096];
        // The read stops just after the two-byte wVer field, whose offset is taken from the
        // HeaderANSI layout. The stream is left at that point and is not rewound.
        int wVerOffset = Marshal.OffsetOf(typeof(HeaderANSI), "wVer").ToInt32();

        fin.Read(headerData, 0, wVerOffset + 2);

        return BitConverter.ToUInt16(headerData, wVerOffset);
    }
}
