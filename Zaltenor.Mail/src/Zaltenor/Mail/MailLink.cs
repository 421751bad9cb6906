using System.Xml;

namespace Zaltenor.Mail
{
	/// <summary>
	/// Points at one message: the mail file it is in, that file's format and the message's entry id.
	/// </summary>
	public abstract class MailLink
	{
		public string EntryId { get; set; }
		public string SourcePath { get; set; }
		public MailFileFormat SourceFormat { get; set; }
		public MailFileFormat SourceSubFormat { get; set; }

		public string Filename => System.IO.Path.GetFileName(SourcePath);

		public abstract void LoadFromXML(XmlReader reader);
		public abstract void SaveToXML(XmlWriter writer);

		/// <summary>
		/// Fragment conformance, so several links can be written one after another.
		/// </summary>
		public static XmlWriterSettings Settings = new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment };
	}
}
