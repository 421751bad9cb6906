/*
 * Holds only the IconSize enum, with Small and Large values.
 */
namespace Zaltenor.Toys
{
	public static class NativeIcon
	{
		public enum IconSize
		{
			Small,
			Large
		}
	}
}
