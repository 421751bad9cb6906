/*
 * Small mail helpers: a pass-through for text, a container test by file extension, and an MHT
 * source test.
 */
using System;
using System.IO;

namespace Zaltenor.Mail
{
	public static class Helper
	{
		public static string WrapString(string text)
		{
			// Returns the text unchanged.
			return text;
		}

		/// <summary>
		/// True for files holding many messages, judged by extension.
		/// </summary>
		public static bool IsMailContainer(string path)
		{
			// Compared in upper case, so ".pst" and ".PST" both match; a path without an extension
			// gives an empty string and false.
			switch (Path.GetExtension(path).ToUpperInvariant())
			{
				case ".PST":
				case ".OST":
				case ".MBOX":
				case ".OLM":
					return true;
				default:
					return false;
			}
		}

		public static bool IsMHT(IMailItem item)
		{
			return item.Header.SourceSubFormat == MailFileFormat.MHT || item.Header.SourceSubFormat == MailFileFormat.MHTML;
		}
	}
}
