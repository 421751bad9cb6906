/*
 * Static helpers that turn stream ranges and byte buffers into marshaled structs, split bytes into
 * nibbles and join block buffers. Struct reads allocate unmanaged memory sized by Marshal.SizeOf,
 * copy the bytes into it and marshal them back, so the struct types' layout attributes set how
 * bytes map to fields. Stream reads check the range first and then loop until the buffer is full
 * or the stream ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO.Compression;
using EMailLibrary.PST.Messaging;

namespace EMailLibrary.PST.Util
{
    /// <summary>
    /// Contains helper methods for internal use
    /// </summary>
    internal static class DataHelper
    {
        /// <summary>
        /// Writes the low nibble first, then the high nibble, so the output is twice as long; for
        /// example 0xAB becomes 0x0B, 0x0A.
        /// </summary>
        internal static byte[] HalfByteArray(byte[] input)
        {
            List<byte> result = new List<byte>();
            foreach (var val in input)
            {
                result.Add((byte)(val & 0x0F));
                result.Add((byte)(val >> 4));
            }
            return result.ToArray();
        }

        /// <summary>
        /// Reads data from stream sotring read data to data parameter, converts to T struct determined in parameter
        /// </summary>
        /// <typeparam name="T">the structure type</typeparam>
        /// <param name="inputStream">input stream</param>
        /// <param name="offset">the byte offset</param>
        /// <param name="seekOrigin">the seek origin</param>
        /// <param name="data">the data structured as T</param>
        /// <returns>returns data structured as T</returns>
        internal static T ReadStructFromStream<T>(Stream inputStream, long offset, SeekOrigin seekOrigin, out byte[] data) where T : new()
        {
            int structLen = Marshal.SizeOf<T>();
            // Seek returns the new absolute position, so the read starts at the right byte for any
            // SeekOrigin.
            byte[] dataArray = ReadDataFromStream(inputStream.Seek(offset, seekOrigin), structLen, inputStream);
            var retval = ByteArrayToStructFromStructIndex<T>(dataArray);
            // The raw bytes are handed back as well as the struct, so callers can use bytes the
            // struct does not map.
            data = dataArray;
            return retval;
        }

        /// <summary>
        /// Change byte array to structurs
        /// </summary>
        /// <typeparam name="T">the structure type</typeparam>
        /// <param name="buffer">the array of bytes</param>
        /// <param name="structIndex">the structure index</param>
        /// <param name="offset">The offset(ommiting size in buffer that will be devoted for preceeding structures.)</param>
        /// <returns>returns array of structures from bytes</returns>
        public static T ByteArrayToStructFromStructIndex<T>(this byte[] buffer, int structIndex = 0, int offset = 0) where T : new()
        {
            // The byte start is structIndex times the marshaled size plus offset; with a 16-byte
            // struct, index 2 and offset 4 this is 36.
            int len = Marshal.SizeOf<T>(New<T>.Instance());
            return ByteArrayToStructFromOffset<T>(buffer, structIndex * len + offset);
        }

        /// <summary>
        /// Convert buffer of bytes to structure d
        /// </summary>
        /// <param name="buffer">the byte buffer</param>
        /// <param name="offset">the offset from this structures should be taken</param>
        /// <returns>returns typed data</returns>
        public static T ByteArrayToStructFromOffset<T>(byte[] buffer, int offset) where T : new()
        {
            int len = Marshal.SizeOf<T>(New<T>.Instance());
            IntPtr i = Marshal.AllocHGlobal(len);
            try
            {
                // The range is checked before copying, so an offset or length past the buffer
                // throws ArgumentException instead of a partial copy; the finally block still
                // frees the memory.
                if (offset < 0 || len + offset > buffer.Length)
                {
                    throw new ArgumentException();
                }
                Marshal.Copy(buffer, offset, i, len);
                return (T)Marshal.PtrToStructure(i, typeof(T));
            }
            finally
            {
                Marshal.FreeHGlobal(i);
            }
        }

        public static IEnumerable<T> ByteArrayToStructArrayFromOffset<T>(this byte[] buffer, int offset) where T: new()
        {
            int itemSize = Marshal.SizeOf(typeof(T));
            // Integer division drops a trailing partial struct; a 100-byte buffer with offset 10
            // and 16-byte items gives 5 structs and ignores 10 bytes.
            int structCount = (buffer.Length - offset) / itemSize;
            return ByteArrayToStructArrayFromOffset<T>(buffer, offset, structCount);
        }

        public static IEnumerable<T> ByteArrayToStructArrayFromOffset<T>(byte[] buffer, int offset,  int structCount) where T : new()
        {
            // Lazy: each struct is marshaled only when the sequence is enumerated.
            for (int i = 0; i < structCount; i++)
            {
                var item = ByteArrayToStructFromStructIndex<T>(buffer, i, offset);
                yield return item;
            }
        }

        public static byte[] GetBufferPart(this byte[] source, long offset, int length)
        {
            byte[] result = new byte[length];
            // Copies exactly length bytes from offset; Array.Copy throws if that range passes the
            // end of source.
            Array.Copy(source, offset, result, 0, length);
            return result;
        }

        /// <summary>
        /// Reads read data from the stream.
        /// </summary>
        /// <param name="offset">The byte offset of the beg data.</param>
        /// <param name="length">The length.</param>
        /// <param name="inputStream">The stream.</param>
        /// <returns>returns read data from the stream</returns>
        internal static byte[] ReadDataFromStream(long offset, int length, Stream inputStream)
        {
            // Written as offset > Length - length so the test does not add offset and length,
            // which could overflow.
            if (offset < 0 || length < 0 || offset > inputStream.Length - length)
            {
                throw new InvalidDataException("Data range lies outside of the stream.");
            }
            byte[] data = new byte[length];
            inputStream.Seek(offset, SeekOrigin.Begin);
            int cnt = 0;
            while (cnt < length)
            {
                int read = inputStream.Read(data, cnt, (length - cnt));
                // A read of 0 means the stream ended; the loop stops and any unread tail of data
                // stays zero.
                if (read <= 0)
                {
                    break;
                }
                cnt += read;
            }
            return data;
        }

        /// <summary>
        /// No range check is possible here because the length of the inflated data is only known
        /// from the caller; a short stream leaves the rest of the buffer zero.
        /// </summary>
        internal static byte[] ReadDataFromDeflateStream(int length, Stream inputStream)
        {
            byte[] data = new byte[length];
            int cnt = 0;
            while (cnt < length)
            {
                int read = inputStream.Read(data, cnt, (length - cnt));
                if (read <= 0)
                {
                    break;
                }
                cnt += read;
            }
            return data;
        }

        /// <summary>
        /// 	Merge buffers.
        /// </summary>
        /// <param name="blocksData">The blocks data.</param>
        /// <returns>returns merged block buffers.</returns>
        internal static byte[] MergeBuffers(IEnumerable<byte[]> blocksData)
        {
            // The output size is the sum of all buffer lengths, and the buffers are then copied
            // one after another in sequence order.
            byte[] result = new byte[blocksData.Sum(x => x.Length)];
            int offset = 0;
            foreach (var bufer in blocksData)
            {
                System.Buffer.BlockCopy(bufer, 0, result, offset, bufer.Length);
                offset += bufer.Length;
            }
            return result;
        }
    }
}
