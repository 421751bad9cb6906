namespace EMailLibrary.PST.NDB.Structs
{
	internal static class HeaderHelper
	{
		/// <summary>
		/// dwMagic must be "!BDN" [MS-PST 2.2.2.6].
		/// </summary>
		internal static bool ValidateDVMagic(byte[] dwMagic)
		{
			return dwMagic != null && dwMagic.Length == 4
				&& dwMagic[0] == 0x21 && dwMagic[1] == 0x42 && dwMagic[2] == 0x44 && dwMagic[3] == 0x4E;
		}
	}
}
