using System;
using System.IO;
using Path = System.IO.Path;
using log4net;

using App.Export.Wrappers;
using Zaltenor.Export.Resources;
using Zaltenor.Export.Exporters;
using Zaltenor.Toys;

using Zaltenor.Mail;

namespace Zaltenor.Export.Exporters
{
	/// <summary>
	/// Simple exporter helper class that allows to do copy, compression or encryption functions in a standard way
	/// </summary>
	public class SimpleExporterHelper
	{
		/// <summary>
		/// if the path is over 260 characters then we handle accordingly
		/// </summary>
		/// <param name="path"></param>
		public void assertLongPath(string path)
		{
			// PathTooLongException, if path handling throws it, is converted to the same
			// ExportItemException used for the explicit length checks.
			try
			{
				// throw if path is over 260 chars
				if (path.Length > 260)
				{
					throw new ExportItemException(Localizer.Exception_PathTooLong + Environment.NewLine + path);
				}
				// throw if the directory part is over 248 characters
				if (Path.GetDirectoryName(path).Length > 248)
				{
					throw new ExportItemException(Localizer.Exception_PathTooLong + Environment.NewLine + path);
				}
			}
			catch (PathTooLongException ptle)
			{
				throw new ExportItemException(Localizer.Exception_PathTooLong + Environment.NewLine + path, ptle);
			}
		}
	}
}
