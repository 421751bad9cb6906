using System;
using System.IO;
using System.Runtime.InteropServices;
using EMailLibrary.PST.BTree;
using EMailLibrary.PST.Util;

namespace EMailLibrary.PST.NDB.Structs
{
	internal static class SubnodeBTreeBlockFactory
	{
		/// <summary>
		/// Reads an SLBLOCK or SIBLOCK [MS-PST 2.2.2.8.3.3] into the subnode tree below root:
		/// btype 0x02, cLevel, cEnt, and in Unicode files 4 padding bytes (the header is half an
		/// SIENTRY long), then the entries. SIBLOCK entries are followed to their blocks.
		/// </summary>
		internal static void GetBlock<SLENTRYType, SIENTRYType, BLOCKTRAILERType>(Stream inputStream, BBTLeafNode bbtNode, RootOrInternalNode rootNode, Func<ulong, BBTLeafNode> findBBTNode, Func<BBTLeafNode, byte[]> readData)
			where SLENTRYType : ISLENTRY, new()
			where SIENTRYType : ISIENTRY, new()
			where BLOCKTRAILERType : new()
		{
			byte[] data = readData(bbtNode);
			byte cLevel = data[1];
			ushort cEnt = BitConverter.ToUInt16(data, 2);
			int headerSize = Marshal.SizeOf(typeof(SIENTRYType)) / 2;
			if (cLevel == 0)
			{
				foreach (var slEntry in DataHelper.ByteArrayToStructArrayFromOffset<SLENTRYType>(data, headerSize, cEnt))
				{
					rootNode.ChildNodes.Add(NBTLeafNode.FromSLENTRY(slEntry));
				}
			}
			else
			{
				foreach (var siEntry in DataHelper.ByteArrayToStructArrayFromOffset<SIENTRYType>(data, headerSize, cEnt))
				{
					RootOrInternalNode node = new RootOrInternalNode { Key = siEntry.NID.Value };
					rootNode.ChildNodes.Add(node);
					GetBlock<SLENTRYType, SIENTRYType, BLOCKTRAILERType>(inputStream, findBBTNode(siEntry.BID.Value), node, findBBTNode, readData);
				}
			}
		}
	}
}
