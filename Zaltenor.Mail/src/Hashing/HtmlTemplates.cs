using System.Drawing;

using App.Strings;

namespace Hashing
{
	/// <summary>
	/// Templates of the header page (MailHTMLHeader.Generate): FieldReplacer fills each %%key%%
	/// field with the header value of that key.
	/// </summary>
	internal static class HtmlTemplates
	{
		public static string MailHeaderHTMLVisible => Page(@"<div style=""font-weight: bold"">" + Field(StringTable.Text83()) + "</div>");

		public static string MailHeaderHTMLPrintable => Page("<div>" + Field(StringTable.Text83()) + "</div>");

		/// <summary>
		/// The icon of a property value in the properties tree.
		/// </summary>
		public static Image GetValueIcon()
		{
			Bitmap icon = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(icon))
				g.FillRectangle(Brushes.SteelBlue, 4, 4, 8, 8);
			return icon;
		}

		private static string Field(string key)
		{
			return "%%" + key + "%%";
		}

		private static string Page(string subjectRow)
		{
			string rows = subjectRow + "\n";
			foreach (string key in new[] { StringTable.Text84(), StringTable.Text85(), StringTable.Text86(), StringTable.Text87(), StringTable.Text88(), StringTable.Text89(), StringTable.Text14() })
				rows += "<div>" + Field(key) + "</div>" + "\n";
			return "<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n</head>\n<body>\n" + rows + "</body>\n</html>\n";
		}
	}
}
