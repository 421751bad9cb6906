/*
 * Base exporter for the other exporters. It holds the profile and the date format, reports whether
 * attachments are saved, and by default maps the profile's format to a with-body or a bodyless
 * export-data object. Its Init, Commit, Finish and SaveAttachmentsInfo do nothing, so subclasses
 * override the steps they need.
 */
using System;
using System.Collections.Generic;
using log4net;

using App.Export.Wrappers;
using App.Export.Writers;
using App.Strings;
using Zaltenor.Export.Resources;
using Zaltenor.Export.Exporters;
using Zaltenor.Toys;

using Zaltenor.Mail;

namespace Zaltenor.Export.Exporters
{
	/// <summary>
	/// Simple exporter.
	/// </summary>
	public class SimpleExporter : IExporter, ICloneable
	{
		public virtual object Clone()
		{
		    // Shallow copy: the clone shares the profile and the export helper.
		    return this.MemberwiseClone();   
		}
		private readonly ExportProfile _profile;
		public ExportProfile Profile
		{
			get { return _profile; }
		}
		/// <summary>
		/// String-table default, replaced by whatever the constructor receives.
		/// </summary>
		private string _dateFormat = StringTable.GetString694();
		internal ExportHelper exportHelper = new ExportHelper();

		/// <summary>
		/// Constructor 
		/// </summary>
		public SimpleExporter(ExportProfile profile, string dateFormat)
		{
			DateFormat = dateFormat;
			_profile = profile;
		}

		public virtual bool SaveAttachments
		{
			get
			{
				// Only DoNotExport turns attachment saving off; every other policy keeps it on.
				if (_profile.AttachmentPolicy == ExportAttachmentAction.DoNotExport)
					return false;
				return true;
			}
		}

		public string DateFormat
		{
			get { return _dateFormat; }
			set { _dateFormat = value; }

		}

		public virtual IExportData ProcessItem(IMailItem item, DateTime maxExportTime, bool processAttachment, ref List<FileData> attachmentFiles)
		{
			// The attachment flag and list are ignored here; subclasses that handle attachments
			// override this overload.
			return ProcessItem(item, maxExportTime);
		}
        #region IExporter Members

        public virtual IExportData ProcessItem(IMailItem item, DateTime maxExportTime)
        {
            // The profile's Format string is matched against ExportFormat descriptions, and any
            // format other than the two below yields null.
            ExportFormat eFormat = (ExportFormat)(EnumHelper.ParseDescription(typeof(ExportFormat), _profile.Format));
            if (eFormat == ExportFormat.WithBody)
            {
                return new MailItemExportData(item);
            }
            else if (eFormat == ExportFormat.WithoutBody)
            {
                return new BodylessExportData(item);
            }

            return null;
        }

		public virtual void SaveAttachmentsInfo(List<FileData> storedFiles, IMailItem item)
		{
		}

		public virtual bool Init(IRepository irep)
		{
			return true;
		}

		public virtual void Finish(IRepository irep)
		{
		}

		public virtual void Commit(string path, IMailItem item, List<FileData> storedFiles)
		{
		}

		#endregion
        protected string GetAttachmentsAsText(IMailItem item)
        {
            string retVal = string.Empty;
            // Only real attachments and embedded messages count. The file name is used, else the
            // display name, and unnamed entries are skipped. Every name is followed by the
            // separator, e.g. two files give a.pdf, separator, b.txt, separator.
            for (int i = 0; i < item.AttachmentCount; i++)
            {
                AttachmentType attType = item.GetAttachmentType(i);
                if (attType == AttachmentType.Attachment || attType == AttachmentType.EmbededMessage)
                {
                    string attName = item.GetAttachmentFileName(i);
                    if (string.IsNullOrEmpty(attName))
                    {
                        attName = item.GetAttachmentName(i);
                    }

                    if (!string.IsNullOrEmpty(attName))
                    {
                        retVal += attName + StringTable.GetString695();
                    }
                }
            }
            return retVal;
        }
	}
}
