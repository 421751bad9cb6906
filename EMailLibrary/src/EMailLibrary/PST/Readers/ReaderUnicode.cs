using EMailLibrary.PST.LTP.Structs;
using EMailLibrary.PST.NDB.Structs;
using System.IO;
using static EMailLibrary.PST.NDB.Structs.HeaderConstants;
namespace EMailLibrary.PST.Readers;

/// <summary>
/// Unicode PST reader for the older format, with a block size of 8192 bytes.
/// </summary>
internal class ReaderUnicode : Reader<HeaderUnicode, BTPAGEUnicode, NBTENTRYUnicode, BBTENTRYUnicode, BTENTRYUnicode, BlockIDUnicode, SLENTRYUnicode, SIENTRYUnicode, BLOCKTRAILERUnicode, TCROWIDUnicode>
{
    // This is legacy (the 2010 and lower) PST version. The pages are 8KB, not 64KB
    internal ReaderUnicode(Stream fin) : base(fin, 8192u)
    {
    }
}

/// <summary>
/// Unicode PST reader for files with the 2013 version or higher, using 65536-byte blocks.
/// </summary>
internal class ReaderUnicode2013 : Reader<HeaderUnicode, BTPAGEUnicode2013, NBTENTRYUnicode, BBTENTRYUnicode2013, BTENTRYUnicode, BlockIDUnicode, SLENTRYUnicode, SIENTRYUnicode, BLOCKTRAILERUnicode2013, TCROWIDUnicode>
{
    // From Microsoft documentation:
    // Binary data is split into separate blocks to enable fast random
    // access to any part of a data object, and to improve efficiency when storing and finding information.
    // In PST files created by applications that are compatible with Outlook 2013,
        // LTP data is organized into 64 kilobyte (KB) blocks.
        // All other file content is organized into 512-byte blocks.
        // PST files created by applications that use 32-bit byte identifier values are not compatible with Outlook 2013.

    internal ReaderUnicode2013(Stream fin) : base(fin, 65536u)
    {
    }
}
