/*
 * Mirrors IReader's operations, but every call takes the source mail file path, which lets one
 * manager address several files. It also exposes PooledReaders, a settable concurrent queue of
 * ReaderWithUsage entries that callers may replace.
 */
using EMailLibrary.PST.Messaging;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;

namespace EMailLibrary.Util
{
	public interface IMailReaderManager
	{
		ConcurrentQueue<ReaderWithUsage> PooledReaders { get; set; }
		Folder GetFolder(string sourceMailFilePath, string mailFolderPath);
		Message ReadMessage(string sourceMailFilePath, string entryID);
		IEnumerable<Message> ReadMessages(string sourceMailFilePath, Folder mailFolder, bool includeSubfolders = false);
		IEnumerable<Message> ReadMessages(string sourceMailFilePath, string folderEntryID);
		void SaveMessage(string sourceMailFilePath, Message msg, string path);
		void WriteAttachment(string sourceMailFilePath, Attachment att, Stream stream);
	}
}
