/*
 * Carries the path and exception of a failure reported during progress; both are fixed at
 * construction.
 */
using System;

namespace Zaltenor.Mail
{
	/// <summary>
	/// Summary description for ProgressExceptionEventArgs.
	/// </summary>
	public class ProgressExceptionEventArgs : EventArgs
	{
		string path;
		Exception exception;
		bool canceled;
		public ProgressExceptionEventArgs(string path, Exception e)
		{
			this.path = path;
			exception = e;
		}
    
		public string Path { get { return path;}}

		public Exception Exception { get { return exception;}}

		/// <summary>
		/// The only writable member, for handlers to set.
		/// </summary>
		public bool Canceled
		{
			get { return canceled;}
			set { canceled = value;}
		}
	}
}
