/*
 * Public read-only id contract: two Boolean members, a BidIndex and the full 64-bit Value.
 */
using System;

namespace EMailLibrary.PST.NDB.Structs
{
	public interface IBlockID
	{
		Boolean A { get; }
		Boolean B { get; }
		UInt64 BidIndex { get; }
		UInt64 Value { get; }
	}
}
