/*
 * Recovers the base-stream byte offset that matches what a StreamReader has actually consumed,
 * which Position alone cannot give because the reader buffers ahead. It reads private buffer
 * fields by reflection.
 */
using System.IO;
using System.Reflection;

namespace EMailLibrary.PST.Readers;

public static class StreamReaderExtensions
{
    private static readonly FieldInfo charPosField;
    private static readonly FieldInfo charLenField;
    private static readonly FieldInfo charBufferField;
    static StreamReaderExtensions()
    {
        charPosField = typeof(StreamReader).GetField("charPos", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        string prefix = string.Empty;
        // The field is tried as "charPos" first and then with a "_" prefix, which the other two
        // lookups then share. If neither name exists, the fields stay null and ActualPosition
        // throws.
        if(charPosField == null) {
            prefix = "_";
            charPosField = typeof(StreamReader).GetField(prefix + "charPos", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        }
        charLenField = typeof(StreamReader).GetField(prefix + "charLen", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        charBufferField = typeof(StreamReader).GetField(prefix + "charBuffer", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
    }
    public static long ActualPosition(this StreamReader reader)
    {
        var charBuffer = (char[])charBufferField.GetValue(reader);
        var charLen = (int)charLenField.GetValue(reader);
        var charPos = (int)charPosField.GetValue(reader);
        // The unread buffered characters are re-encoded to bytes and subtracted. For ASCII text, a
        // base position of 1024 with charLen 1024 and charPos 5 gives 5.
        return reader.BaseStream.Position - reader.CurrentEncoding.GetByteCount(charBuffer, charPos, charLen - charPos);
    }
}
