/*
 * Rewrites an HTML mail body so images referenced by content ID point at files saved to disk.
 * GetBodyFormattedHTML first calls FixMissingHead, which inserts a head element before the body
 * when none exists. It then scans the re-serialized HTML for src="cid:..." attributes, saves each
 * matching attachment of the IMailItem under a unique name, and replaces the attribute with a path
 * to that file.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;

using HtmlAgilityPack;

namespace Zaltenor.Mail
{
	public class HTMLHelper
	{
		public static void FixMissingHead(HtmlDocument doc)
		{
			if (doc.DocumentNode.SelectSingleNode(@"//head") == null)
			{
				var htmlNode = doc.DocumentNode.SelectSingleNode(@"//html");
				var bodyNode = htmlNode.SelectSingleNode(@"//body");

				var headNode = HtmlNode.CreateNode(@"<head></head>");
				htmlNode.InsertBefore(headNode, bodyNode);
			}
		}


		public static string GetBodyFormattedHTML(IMailItem mailItem,string body,string documentPath,string attachmentsStorePath = null)
		{
			var doc = new HtmlDocument();
			// A null or empty body is returned unchanged.
			if (!string.IsNullOrEmpty(body))
			{
				doc.LoadHtml(body);
								
				FixMissingHead(doc);

				body = doc.DocumentNode.OuterHtml;

				// \042 matches a double quote; group 1 is the whole src attribute that gets
				// replaced, group 2 the CID compared with each attachment's CID.
				string patternRef = @"<[^<>]+(src=\042cid:([^\042]+?)\042)";
				string patternRef2 = @"<[^<>]+(src=\042cid:([^\042<>]+?)\042)";
				var anchors = new[] { Regex.Matches(body, patternRef, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.CultureInvariant), Regex.Matches(body, patternRef2, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.CultureInvariant) };
				// For documentPath C:\out\msg.html the folder is C:\out\, so by default files go
				// to C:\out\attachments and are linked as attachments/name.
				var documentFolder = new Uri(Path.GetDirectoryName(documentPath) + @"\");

				string attachmentStoreFolderName = null;
				if (attachmentsStorePath == null)
				{
					attachmentStoreFolderName = "attachments";
					attachmentsStorePath = Path.Combine(documentFolder.LocalPath, attachmentStoreFolderName);
				}
				else
				{
					var baseStoreFolder = new Uri(attachmentsStorePath);
					if (baseStoreFolder == documentFolder)
					{
						attachmentStoreFolderName = string.Empty;
					}
					else if (documentFolder.IsBaseOf(baseStoreFolder))
					{
						attachmentStoreFolderName = documentFolder.MakeRelativeUri(baseStoreFolder).ToString();
					}
					else
					{
						// A store outside the document folder is linked by an absolute file URI.
						attachmentStoreFolderName = @"file:///" + attachmentsStorePath;
					}
				}

				foreach (var anchorList in anchors)
				{

					foreach (Match reference in anchorList)
					{
						if (reference.Success)
						{
							if (reference.Groups.Count > 2)
							{
								for (int j = 0; j < mailItem.AttachmentCount; j++)
								{
									try
									{
										string attCID = mailItem.GetAttachmentCID(j);
										// The Contains check skips a match whose attribute text an
										// earlier match already replaced, so an attribute yields
										// at most one saved file.
										if (attCID != null && attCID.Equals(reference.Groups[2].Value) && body.Contains(reference.Groups[1].Value))
										{

											string fileName = mailItem.GetAttachmentFileName(j);
											// A 32-digit hex GUID is inserted, e.g. logo.png
											// becomes logo$$<guid>.png, so file names do not
											// collide between exports.
											fileName = Path.GetFileNameWithoutExtension(fileName) + @"$$" + Guid.NewGuid().ToString(@"N") + Path.GetExtension(fileName);

											string saveFileName = Path.Combine(attachmentsStorePath, fileName);

											var dirInfo = new DirectoryInfo(attachmentsStorePath);
											if (!dirInfo.Exists)
											{
												dirInfo.Create();
											}

											mailItem.SaveAttachment(j, saveFileName);

											string attachmentPath = Path.Combine(attachmentStoreFolderName, fileName);
																					

											body = body.Replace(reference.Groups[1].Value, "src=\"" + attachmentPath.Replace('\\', '/') + "\"");
										}
									}
									catch
									{
										throw;
									}
								}
							}
						}
					}
				}
			}

			return body;
		}
	}
}
