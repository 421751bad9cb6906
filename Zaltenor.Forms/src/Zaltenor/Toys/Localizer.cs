namespace Zaltenor.Toys
{
	/// <summary>
	/// Texts shared by all windows.
	/// </summary>
	public static class Localizer
	{
		public static string Error => "Error";
		public static string Ok => "OK";
	}
}
