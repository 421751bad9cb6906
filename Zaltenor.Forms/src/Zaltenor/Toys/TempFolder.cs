using System;
using System.IO;

namespace Zaltenor.Toys
{
	/// <summary>
	/// Makes new, empty folders under the system temp folder.
	/// </summary>
	public static class TempFolder
	{
		public static string CreateFolder()
		{
			string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(path);
			return path;
		}
	}
}
