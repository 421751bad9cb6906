using EMailLibrary.PST.LTP.Structs;
using EMailLibrary.PST.NDB.Structs;
using EMailLibrary.PST.Util;
using System;
using System.Collections.Generic;
using System.Text;

namespace EMailLibrary.PST.LTP.Higher
{
    /// <summary>
    /// Reads property values of property contexts ([MS-PST] 2.3.3.5) and table cells
    /// ([MS-PST] 2.3.4.4.1): small fixed-size values sit inline, the rest is referenced by an HNID
    /// pointing into the heap or to a subnode.
    /// </summary>
    internal static class ValueReader
    {
        private const ushort PtypInteger16 = 0x0002;
        private const ushort PtypInteger32 = 0x0003;
        private const ushort PtypFloating32 = 0x0004;
        private const ushort PtypFloating64 = 0x0005;
        private const ushort PtypCurrency = 0x0006;
        private const ushort PtypFloatingTime = 0x0007;
        private const ushort PtypErrorCode = 0x000A;
        private const ushort PtypBoolean = 0x000B;
        private const ushort PtypObjectType = 0x000D;
        private const ushort PtypInteger64 = 0x0014;
        private const ushort PtypString8 = 0x001E;
        private const ushort PtypString = 0x001F;
        private const ushort PtypTime = 0x0040;
        private const ushort PtypGuid = 0x0048;
        private const ushort PtypBinary = 0x0102;
        private const ushort MultipleValues = 0x1000;

        /// <summary>
        /// Value of a property context record. Values of up to 4 bytes sit in dwValueHnid.
        /// </summary>
        internal static BaseProperty GetPropertyValue(PCBTHRecord record, HeapOnNode heapOnNode, SubnodeBTree subnodeBTree, Func<SubnodeBTree, uint, byte[]> getNIDDataCallback, bool isOST2013)
        {
            int size = FixedSize(record.wPropType);
            if (size > 0 && size <= 4)
            {
                return CreateProperty(record.WPropId, record.wPropType, BitConverter.GetBytes(record.dwValueHnid));
            }
            return ReadReferenced(record.WPropId, record.wPropType, new HNID(record.dwValueHnid), heapOnNode,
                nid => getNIDDataCallback(subnodeBTree, nid));
        }

        /// <summary>
        /// Value of a table cell at rowOffset + ibData. Values of up to 8 bytes sit in the row.
        /// </summary>
        internal static BaseProperty ReadTableCell(byte[] rowData, TCOLDESC column, long rowOffset, HeapOnNode heapOnNode, SubnodeBTree subnodeBTree, Func<SubnodeBTree, uint, IEnumerable<byte[]>> getNIDDataBlocksCallback)
        {
            var cell = DataHelper.GetBufferPart(rowData, rowOffset + column.ibData, column.cbData);
            int size = FixedSize(column.wPropType);
            if (size > 0 && size <= 8)
            {
                return CreateProperty(column.WPropId, column.wPropType, cell);
            }
            return ReadReferenced(column.WPropId, column.wPropType, new HNID(BitConverter.ToUInt32(cell, 0)), heapOnNode,
                nid => DataHelper.MergeBuffers(getNIDDataBlocksCallback(subnodeBTree, nid)));
        }

        private static BaseProperty ReadReferenced(PropertyID id, ushort type, HNID hnid, HeapOnNode heapOnNode, Func<uint, byte[]> getNIDData)
        {
            byte[] data;
            if (hnid.IsHID)
            {
                data = heapOnNode.GetHIDData(hnid.HID.Value);
            }
            else if (id == PropertyID.PidTagAttachDataBinary && type == PtypBinary)
            {
                // Attachment data can be large: its subnode is kept and streamed when written.
                return new Property<NodeID> { ID = id, Value = hnid.NID.Value };
            }
            else
            {
                data = getNIDData(hnid.NID.Value.Value);
            }
            // HID 0 stands for an empty value.
            return CreateProperty(id, type, data ?? new byte[0]);
        }

        /// <summary>
        /// Size of a fixed-size type, 0 for variable-size and multi-valued types.
        /// </summary>
        private static int FixedSize(ushort type)
        {
            switch (type)
            {
                case PtypBoolean: return 1;
                case PtypInteger16: return 2;
                case PtypInteger32:
                case PtypFloating32:
                case PtypErrorCode: return 4;
                case PtypFloating64:
                case PtypCurrency:
                case PtypFloatingTime:
                case PtypInteger64:
                case PtypTime: return 8;
                case PtypGuid: return 16;
                default: return 0;
            }
        }

        private static BaseProperty CreateProperty(PropertyID id, ushort type, byte[] data)
        {
            switch (type)
            {
                case PtypInteger16: return new Property<short> { ID = id, Value = BitConverter.ToInt16(data, 0) };
                case PtypInteger32:
                case PtypErrorCode: return new Property<int> { ID = id, Value = BitConverter.ToInt32(data, 0) };
                case PtypFloating32: return new Property<float> { ID = id, Value = BitConverter.ToSingle(data, 0) };
                case PtypFloating64: return new Property<double> { ID = id, Value = BitConverter.ToDouble(data, 0) };
                case PtypCurrency:
                case PtypInteger64: return new Property<long> { ID = id, Value = BitConverter.ToInt64(data, 0) };
                case PtypFloatingTime: return new Property<DateTime> { ID = id, Value = DateTime.FromOADate(BitConverter.ToDouble(data, 0)) };
                case PtypTime: return new Property<DateTime> { ID = id, Value = DateTime.FromFileTimeUtc(BitConverter.ToInt64(data, 0)) };
                case PtypBoolean: return new Property<bool> { ID = id, Value = data[0] != 0 };
                case PtypGuid: return new Property<Guid> { ID = id, Value = new Guid(DataHelper.GetBufferPart(data, 0, 16)) };
                // Strings may be stored with their terminating null ([MS-OXCDATA] 2.11.1), which is not part of the value.
                case PtypString: return new Property<string> { ID = id, Value = Encoding.Unicode.GetString(data).TrimEnd('\0') };
                case PtypString8: return new Property<string> { ID = id, Value = Encoding.Default.GetString(data).TrimEnd('\0') };
                case PtypObjectType: return new Property<PtypObject> { ID = id, Value = DataHelper.ByteArrayToStructFromOffset<PtypObject>(data, 0) };
            }
            if ((type & MultipleValues) != 0)
            {
                return new Property<object[]> { ID = id, Value = ReadMultipleValues(id, (ushort)(type & ~MultipleValues), data) };
            }
            return new Property<byte[]> { ID = id, Value = data };
        }

        /// <summary>
        /// Fixed-size values lie back to back; variable-size ones follow a count and an offset per
        /// value ([MS-OXCDATA] 2.11.1.4 as stored by [MS-PST] 2.3.3.4).
        /// </summary>
        private static object[] ReadMultipleValues(PropertyID id, ushort type, byte[] data)
        {
            int size = FixedSize(type);
            int count = size > 0 ? data.Length / size : (data.Length < 4 ? 0 : BitConverter.ToInt32(data, 0));
            var values = new object[count];
            for (int i = 0; i < count; i++)
            {
                int start = size > 0 ? i * size : BitConverter.ToInt32(data, 4 + 4 * i);
                int end = size > 0 ? start + size : (i + 1 < count ? BitConverter.ToInt32(data, 8 + 4 * i) : data.Length);
                values[i] = CreateProperty(id, type, DataHelper.GetBufferPart(data, start, end - start)).ValueObj;
            }
            return values;
        }
    }
}
