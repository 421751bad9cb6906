namespace EMailLibrary.PST.NDB.Structs
{
	/// <summary>
	/// Header versions (wVer) and the node ids the readers open.
	/// </summary>
	internal static class HeaderConstants
	{
		internal const ushort WVER_ANSI_1 = 14;
		internal const ushort WVER_ANSI_2 = 15;
		internal const ushort WVER_UNICEODE = 23;
		/// <summary>
		/// OST files with 4K pages (Outlook 2013 and later).
		/// </summary>
		internal const ushort WVER_UNICODE_2013 = 36;

		internal const uint NID_MESSAGE_STORE = (uint)SpecialNID.NID_MESSAGE_STORE;
		internal const uint NID_NAME_TO_ID_MAP = (uint)SpecialNID.NID_NAME_TO_ID_MAP;
		internal const uint NID_ROOT_FOLDER = (uint)SpecialNID.NID_ROOT_FOLDER;
	}
}
