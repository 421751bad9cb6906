namespace Zaltenor.Mail
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Xml;
	using App.Strings;

	/// <summary>
	/// Summary description for MailHeader.
	/// </summary>
	public class MailHeader : MailLink
	{		
	   private object tag;
	   private Dictionary<string, string> extraProperties;

	   public object Tag
	   {
		   get { return tag; }
		   set { tag = value; }
	   }
	  
		private int cacheId = -1;

		/// Cache id / Item number in the cache. This is preserved when moving from cache to cache and when restoring the cache.
		/// A -1 value indicates the header is not tied to any cache and will be assigned a predefined value when saving
		/// in a cache.
		public virtual int CacheId { get { return cacheId; } set { cacheId = value; } }

		private long size; // Message size in bytes

		/// Message size in bytes, zero base. <br>
		/// A value less than zero indicates an unknown message size.
		public virtual long Size { get { return size; } set { size = value; } }

		private decimal? sizeKB;

		public virtual decimal SizeKB
		{
			get
			{
				if (sizeKB == null)
				{
					// Computed once and cached; uses 1000 bytes per KB, so 2500 bytes gives 2.5.
					// Zero or unknown (negative) sizes give 0. A later change to Size does not
					// refresh this cached value.
					sizeKB = size > 0 ? (decimal)size / 1000 : decimal.Zero;
				}

				return sizeKB.Value;
			}
			set { sizeKB = value; }
		}


		public virtual string Subject { get { return subject; } set { subject = value; } }

		public virtual MailAddress From { get { return from; } set { from = value; } }

		public virtual MailAddresses To { get { return to; } set { to = value; } }

		public virtual MailAddresses CC { get { return cc; } set { cc = value; } }

		public virtual MailAddresses BCC { get { return bcc; } set { bcc = value; } }

		/// <summary>
		/// Times are kept in UTC; a year at or below MinValidTimeYear, such as the NullTime
		/// default, means the time is unset.
		/// </summary>
		public virtual bool HasDeliveryTime { get { return deliveryTime.Year > MinValidTimeYear; } }

		private DateTime deliveryTime = NullTime;

		/// <summary>
		/// Setter converts to UTC and getter back to local, so the field always holds UTC.
		/// </summary>
		public virtual DateTime DeliveryTime { get { return deliveryTime.ToLocalTime(); } set { deliveryTime = value.ToUniversalTime(); } }

		public virtual DateTime DeliveryTimeUTC { get { return deliveryTime; } set { deliveryTime = value; } }

		public virtual bool HasSubmitTime { get { return submitTime.Year > MinValidTimeYear; } }

		private DateTime submitTime = NullTime;

		public virtual DateTime SubmitTime { get { return submitTime.ToLocalTime(); } set { submitTime = value.ToUniversalTime(); } }

		public virtual DateTime SubmitTimeUTC { get { return submitTime; } set { submitTime = value; } }

		public virtual bool HasAttachments { get { return hasAttachments; } set { hasAttachments = value; } }

		private bool hasAttachments;
	   public virtual string InternalPath { get { return internalPath; } set { internalPath = value; } }
	   private string internalPath;

	   /// <summary>
	   /// Created on first access, so headers without extra properties allocate no dictionary.
	   /// </summary>
	   public IDictionary<string, string> ExtraProperties => extraProperties ?? (extraProperties = new Dictionary<string, string>());

	   public MailHeader() {}

		#region Xml read/write functions

		/// <summary>
		/// Loads a header from an XML file.
		/// </summary>
		/// <param name="reader">
		/// Reader set to the start of a <c>Header</c> tag.
		/// </param>
		public override void LoadFromXML(XmlReader reader)
		{
			// The attributes are read while the reader is on the start tag.
			reader.MoveToContent();

			string val = null;

			// Every attribute is optional; a missing one leaves the property at its default.
			// Present but malformed values throw from Parse.
			if ((val = reader.GetAttribute(StringTable.Text291())) != null)
				CacheId = Int32.Parse(val);


			if ((val = reader.GetAttribute(StringTable.Text155())) != null)
				Size = Int64.Parse(val);

			if ((val = reader.GetAttribute(StringTable.Text144())) != null)
				Subject = val;

			if ((val = reader.GetAttribute(StringTable.Text145())) != null)
				From = MailAddress.UnpackFromString(val);

			if ((val = reader.GetAttribute(StringTable.Text146())) != null)
				To = MailAddresses.UnpackFromString(val);

			if ((val = reader.GetAttribute(StringTable.Text157())) != null)
				CC = MailAddresses.UnpackFromString(val);

			if ((val = reader.GetAttribute(StringTable.Text158())) != null)
				BCC = MailAddresses.UnpackFromString(val);

			if ((val = reader.GetAttribute(StringTable.Text292())) != null)
				DeliveryTime = DateTime.FromFileTimeUtc(long.Parse(val));

			if ((val = reader.GetAttribute(StringTable.Text293())) != null)
				SubmitTime = DateTime.FromFileTimeUtc(long.Parse(val));

			if ((val = reader.GetAttribute(StringTable.Text114())) != null)
				EntryId = val;

			if ((val = reader.GetAttribute(StringTable.Text294())) != null)
				HasAttachments = bool.Parse(val);

			if ((val = reader.GetAttribute(StringTable.Text113())) != null)
				SourcePath = val;

			if ((val = reader.GetAttribute(StringTable.Text295())) != null)
				InternalPath = val;

			if ((val = reader.GetAttribute(StringTable.Text116())) != null)
				SourceFormat = (MailFileFormat)Enum.Parse(typeof(MailFileFormat), val);

			if ((val = reader.GetAttribute(StringTable.Text117())) != null)
				SourceSubFormat = (MailFileFormat)Enum.Parse(typeof(MailFileFormat), val);
			
			// The element is empty, so reading its start tag consumes it and a following header
			// can be read by the next call.
			reader.ReadStartElement(StringTable.Text290());
		}
		
		/// <summary>
		/// Saves a header to an XML file.
		/// </summary>
		/// <param name="writer">XML writer to save the header to.</param>
		public override void SaveToXML(XmlWriter writer)
		{
			writer.WriteStartElement(StringTable.Text290());

			// A negative CacheId means no cache and is not written, so it loads back as -1.
			if (CacheId >= 0)
				WriteAttribute(writer, StringTable.Text291(), CacheId.ToString());

			if (Size >= 0)
				WriteAttribute(writer, StringTable.Text155(), Size.ToString());

			if (!string.IsNullOrEmpty(Subject))
				WriteAttribute(writer, StringTable.Text144(), Subject);

			if (From != null)
				WriteAttribute(writer, StringTable.Text145(), From.PackToString());

			if (To != null)
				WriteAttribute(writer, StringTable.Text146(), To.PackToString());

			if (CC != null)
				WriteAttribute(writer, StringTable.Text157(), CC.PackToString());

			if (BCC != null)
				WriteAttribute(writer, StringTable.Text158(), BCC.PackToString());

			// Unset times are skipped, so they load back as NullTime.
			if (DeliveryTime.Year > MinValidTimeYear)
				WriteAttribute(writer, StringTable.Text292(), DeliveryTime.ToFileTimeUtc().ToString());

			if (SubmitTime.Year > MinValidTimeYear)
				WriteAttribute(writer, StringTable.Text293(), SubmitTime.ToFileTimeUtc().ToString());

			if (!string.IsNullOrEmpty(EntryId))
				WriteAttribute(writer, StringTable.Text114(), EntryId);

			// Always written, even when false, so the flag round-trips.
			WriteAttribute(writer, StringTable.Text294(), HasAttachments.ToString());

			if (!string.IsNullOrEmpty(SourcePath))
				WriteAttribute(writer, StringTable.Text113(), SourcePath);

			if (!string.IsNullOrEmpty(InternalPath))
				WriteAttribute(writer, StringTable.Text295(), InternalPath);

			WriteAttribute(writer, StringTable.Text116(), SourceFormat.ToString());
			WriteAttribute(writer, StringTable.Text117(), SourceSubFormat.ToString());

			writer.WriteEndElement();
		}
		#endregion

		#region Pack/unpack for piping
		public string PackHeaderToString()
		{
			StringBuilder sb = new StringBuilder();
			// The writer is flushed but not closed, so the output holds the element without a
			// document end.
			XmlWriter writer = XmlWriter.Create(sb, Settings);
			SaveToXML(writer);
			writer.Flush();
			return sb.ToString();
		}

		public static string PackHeadersToString(MailHeader[] headers)
		{
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb, Settings);
			foreach (MailHeader header in headers)
				header.SaveToXML(writer);
			writer.Flush();
			return sb.ToString();
		}

		public static MailHeader UnpackHeaderFromString(string s, string dateFormat)
		{
			StringReader stringReader = new StringReader(s);
			XmlReader reader = XmlReader.Create(stringReader);
			MailHeader header = new MailHeader();
			header.LoadFromXML(reader);
			return header;
		}

		/// <summary>
		/// Reads headers one after another until the end of the string; any text between elements
		/// makes LoadFromXML throw.
		/// </summary>
		public static MailHeader[] UnpackHeadersFromString(string s, string dateFormat)
		{
			StringReader stringReader = new StringReader(s);
			XmlReader reader = XmlReader.Create(stringReader, new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment });
			List<MailHeader> headers = new List<MailHeader>();

			while (!reader.EOF)
			{
				MailHeader header = new MailHeader();
				header.LoadFromXML(reader);
				headers.Add(header);
			}

			return headers.ToArray();
		}
		#endregion

		public static string DateStringFormat = @"yyyy-MM-dd";
		public static string TimeStringFormat = @"HH:mm:ss";
		public static int MinValidTimeYear = 1900;
		public static DateTime NullTime = DateTime.MinValue;
		private  string subject;
		private MailAddress from;
		private MailAddresses to;
		private MailAddresses cc;
		private MailAddresses bcc;
		/// <summary>
		/// Matches runs of characters that XML does not allow; runs are replaced by the evaluator.
		/// </summary>
		private static Lazy<Regex> invalidCharsRegex = new Lazy<Regex>(() =>  new Regex(@"[^\x09\x0A\x0D\x20-\uFFFD]+",RegexOptions.Compiled));


	   private static string Fix(Match m)
	   {
		   // A run that is exactly "*", "$" or "$$" is kept; any other run collapses to a single
		   // "$".
		   if (m.Value.Equals(@"*") || m.Value.Equals(@"$") || m.Value.Equals(@"$$"))
			   return m.Value;

		   return @"$";
	   }

	   public static string Fix(object data, MatchEvaluator replacer = null)
	   {
		   if (data == null)
		   {
			   return null;
		   }

		   string res;
		   if (replacer != null)
			   res = invalidCharsRegex.Value.Replace(data.ToString(), replacer);
		   else
			   res = invalidCharsRegex.Value.Replace(data.ToString(), Fix);
		   return res;
	   }

	   private void WriteAttribute(XmlWriter writer, string name, string value)
	   {
		  // Every attribute value passes through Fix before it is written, so characters XML
		  // does not allow load back as "$".
		  value = Fix(value,null);
		   writer.WriteAttributeString(name, value);
	   }
	  
	}

}
