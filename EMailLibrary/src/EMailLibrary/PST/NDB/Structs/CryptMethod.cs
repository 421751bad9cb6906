namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// bCryptMethod of the header [MS-PST 2.2.2.6].
	/// </summary>
	internal enum CryptMethod : byte
	{
		NDB_CRYPT_NONE = 0x00,
		NDB_CRYPT_PERMUTE = 0x01,
		NDB_CRYPT_CYCLIC = 0x02
	}
}
