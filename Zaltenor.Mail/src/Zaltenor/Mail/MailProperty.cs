/*
 * Plain data record of one mail property: a MAPI tag, an id with its parent's id, and a name/value
 * pair.
 */
namespace Zaltenor.Mail
{
	/// <summary>
	/// Summary description for MailProperty.
	/// </summary>
	public class MailProperty
	{
		public int MAPITag;
		public int Id;
		public int ParentId;
		public string Name;
		public string Value;
		/// <summary>
		/// Id and ParentId default to -1, and the strings are empty rather than null.
		/// </summary>
		public MailProperty()
		{
			MAPITag = 0;
			Id = -1;
			ParentId = -1;
			Name = string.Empty;
			Value = string.Empty;
		}

		public MailProperty(int id, int parentId, int mapiTag, string name, string  value)
		{
			MAPITag = mapiTag;
			Id = id;
			ParentId = parentId;
			Name = name;
			Value = value;
		}
	}
}
