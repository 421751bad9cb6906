using System.Collections.Specialized;

namespace Zaltenor.Toys
{
	/// <summary>
	/// Fills a template: every "%%name%%" whose name is a key of the values becomes that value.
	/// Fields without a value stay as they are.
	/// </summary>
	public static class FieldReplacer
	{
		public static string Process(string template, NameValueCollection values)
		{
			foreach (string key in values)
				template = template.Replace("%%" + key + "%%", values[key]);
			return template;
		}
	}
}
