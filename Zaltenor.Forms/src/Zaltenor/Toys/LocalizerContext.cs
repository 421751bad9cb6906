using System;

namespace Zaltenor.Toys
{
	public static class LocalizerContext
	{
		/// <summary>
		/// Raised when the texts change, so controls can show them again.
		/// </summary>
		public static event EventHandler EventUpdate;
	}
}
