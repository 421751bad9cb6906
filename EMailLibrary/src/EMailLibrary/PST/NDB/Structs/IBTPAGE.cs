/*
 * Page contract exposing raw entry bytes plus CEnt, CEntMax, CbEnt, CLevel and a trailer.
 */
using System;

namespace EMailLibrary.PST.NDB.Structs
{
	internal interface IBTPAGE
	{
		byte[] Rgentries { get; }
		UInt16 CEnt { get; }
		UInt16 CEntMax { get; }
		byte CbEnt { get; }
		byte CLevel { get; }
		IPAGETRAILER PageTrailer { get; }
	}
}
