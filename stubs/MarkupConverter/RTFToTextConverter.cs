// Stands in for MarkupConverter (RTF to text through WPF, which Mono lacks): RtfPipe turns the RTF into
// HTML and the mail view's own Hashing.HtmlTextConverter (in Zaltenor.Mail, which this project cannot
// reference, so it is found by name) turns that into text.
using System;

namespace MarkupConverter
{
	public static class RTFToTextConverter
	{
		public static string Convert(string rtf)
		{
			object html2txt = Activator.CreateInstance(Type.GetType("Hashing.HtmlTextConverter, Zaltenor.Mail", true));
			return (string)html2txt.GetType().GetMethod("ConvertHtml").Invoke(html2txt, new object[] { RtfPipe.Rtf.ToHtml(rtf) });
		}
	}
}
