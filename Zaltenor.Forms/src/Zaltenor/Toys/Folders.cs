using System.IO;

namespace Zaltenor.Toys
{
	public static class Folders
	{
		/// <summary>
		/// Returns the path unchanged when no file or folder has it, else the first free
		/// "name (n).ext" beside it.
		/// </summary>
		public static string GetUniquePathWithIndex(string path)
		{
			string dir = System.IO.Path.GetDirectoryName(path);
			string name = System.IO.Path.GetFileNameWithoutExtension(path);
			string ext = System.IO.Path.GetExtension(path);
			for (int i = 1; File.Exists(path) || Directory.Exists(path); i++)
				path = System.IO.Path.Combine(dir, name + " (" + i + ")" + ext);
			return path;
		}
	}
}
