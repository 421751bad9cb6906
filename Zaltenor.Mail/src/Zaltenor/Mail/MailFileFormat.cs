namespace Zaltenor.Mail
{
	/// <summary>
	/// Holds every EMailLibrary MailContainerType name, since headers parse the upper-cased file
	/// extension into it. Zero means no format.
	/// </summary>
	public enum MailFileFormat
	{
		Unknown,
		PST,
		OST,
		MBOX,
		MHT,
		MSG,
		EML,
		EMLX,
		OLM,
		MHTML,
		E3DB,
		PST1 = PST,
		PST2 = OST
	}
}
