using System;

namespace Zaltenor.Toys
{
	/// <summary>
	/// An error shown to the user, wrapping the exception that caused it.
	/// </summary>
	public class ErrorException : Exception
	{
		public ErrorException(string message, Exception innerException) : base(message, innerException) { }
	}
}
