using System;

namespace Zaltenor.Toys
{
	/// <summary>
	/// A problem the user is told about as a warning; the work can go on.
	/// </summary>
	public class WarningException : Exception
	{
		public WarningException(string message) : base(message) { }
	}
}
