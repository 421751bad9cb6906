/*
 * Disposable contract for reading one mail file named by FilePath. It covers the root folder,
 * lookup of a folder by path, and message enumeration either by folder object (subfolders off by
 * default) or by folder entry ID. It also covers reading messages and writing attachments to
 * streams or messages to paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EMailLibrary.PST;
using EMailLibrary.PST.Messaging;

namespace EMailLibrary.PST.Readers
{
	public interface IReader : IDisposable
	{

		#region PROPERTIES
		String FilePath { get; set; }

		#endregion

		#region METODOS
		void Close();

		Folder RootFolder { get; }
		global::EMailLibrary.PST.Messaging.Folder GetFolder(String folderPath);
		IEnumerable<global::EMailLibrary.PST.Messaging.Message> ReadMessages(global::EMailLibrary.PST.Messaging.Folder folder, Boolean includeSubfolders = false);
		void ReadMessage(global::EMailLibrary.PST.Messaging.Message msg);
		void WriteAttachment(Attachment att, Stream outStream);
		IEnumerable<Message> ReadMessages(String folderEntryID);
		Message ReadMessage(String EntryID);
		void SaveMessage(Message msg, String path);
		#endregion

	}

	/// <summary>
	/// Mail container kinds, declared alongside the reader contract.
	/// </summary>
	public enum MailContainerType
	{
		PST, OST, MBOX, MHT, MSG, EML, EMLX, OLM
	}
}
