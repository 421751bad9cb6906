using System.Collections.Generic;
using EMailLibrary.PST.Util;

namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// XBLOCK or XXBLOCK [MS-PST 2.2.2.8.3.2]: btype 0x01, cLevel, cEnt, lcbTotal, then cEnt block ids.
	/// </summary>
	internal class X_BLOCK<BlockIDType, BLOCKTRAILERType>
		where BlockIDType : IBlockID, new()
		where BLOCKTRAILERType : new()
	{
		internal byte btype;
		internal byte cLevel;
		internal ushort cEnt;
		internal uint lcbTotal;
		internal IEnumerable<BlockIDType> rgbid;

		internal X_BLOCK(byte[] data)
		{
			btype = data[0];
			cLevel = data[1];
			cEnt = System.BitConverter.ToUInt16(data, 2);
			lcbTotal = System.BitConverter.ToUInt32(data, 4);
			rgbid = new List<BlockIDType>(DataHelper.ByteArrayToStructArrayFromOffset<BlockIDType>(data, 8, cEnt));
		}
	}
}
