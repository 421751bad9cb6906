using System.IO;
using EMailLibrary.PST.BTree;
using EMailLibrary.PST.Util;

namespace EMailLibrary.PST.NDB.Structs
{
	internal static class BTPAGEHelper
	{
		/// <summary>
		/// Reads the B-tree page at ib and, depth first, the pages below it [MS-PST 2.2.2.7.7]:
		/// intermediate entries become child nodes keyed by btkey, leaf entries NBT or BBT leaves
		/// (by the page type), in the order of the page.
		/// </summary>
		internal static void ReadBTPage<BTPAGEType, NBTENTRYType, BBTENTRYType, BTENTRYType>(Stream inputStream, ulong ib, RootOrInternalNode parentNode)
			where BTPAGEType : IBTPAGE, new()
			where NBTENTRYType : INBTENTRY, new()
			where BBTENTRYType : IBBTENTRY, new()
			where BTENTRYType : IBTENTRY, new()
		{
			byte[] data;
			BTPAGEType page = DataHelper.ReadStructFromStream<BTPAGEType>(inputStream, (long)ib, SeekOrigin.Begin, out data);
			for (int i = 0; i < page.CEnt; i++)
			{
				int offset = i * page.CbEnt;
				if (page.CLevel > 0)
				{
					BTENTRYType entry = DataHelper.ByteArrayToStructFromOffset<BTENTRYType>(page.Rgentries, offset);
					RootOrInternalNode node = new RootOrInternalNode { Key = entry.Btkey };
					parentNode.ChildNodes.Add(node);
					ReadBTPage<BTPAGEType, NBTENTRYType, BBTENTRYType, BTENTRYType>(inputStream, entry.BREF.Ib, node);
				}
				else if (page.PageTrailer.Ptype == (byte)PageType.ptypeNBT)
				{
					parentNode.ChildNodes.Add(NBTLeafNode.FromNBTENTRY(DataHelper.ByteArrayToStructFromOffset<NBTENTRYType>(page.Rgentries, offset)));
				}
				else if (page.PageTrailer.Ptype == (byte)PageType.ptypeBBT)
				{
					parentNode.ChildNodes.Add(new BBTLeafNode(DataHelper.ByteArrayToStructFromOffset<BBTENTRYType>(page.Rgentries, offset)));
				}
			}
		}
	}
}
