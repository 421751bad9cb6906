using EMailLibrary.PST.LTP;
using EMailLibrary.PST.LTP.Structs;
using EMailLibrary.PST.NDB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EMailLibrary.PST.Messaging
{
	/// <summary>
	/// A folder of the message store with its sub folders and item counts.
	/// </summary>
	public class Folder : MessagingObject
	{
		#region Fields

		/// <summary>
		/// Stays null until the first subfolder is added.
		/// </summary>
		private List<Folder> _subFolders;
		private String _folderPath;
		private Int32? _totalItemsCount;

		#endregion;

		#region Properties

		/// <remarks>
		/// [MS-OXCFOLD] - v20161210
		/// 2.2.2.2.1.3 PidTagDisplayName Property
		/// When the parent folder is not a search folder, the PidTagDisplayName 
		/// [MS-OXPROPS] property setter for the target folder MUST return the result 
		/// messaging.MAPIErrorInterfaceNotSupported.
		/// 
		/// 2.2.2.2.2.3 PidTagDisplayName Property
		/// This property also is known as the PR_DISPLAY_NAME property.
		/// </remarks>
		[PropertyID(PropertyID.PidTagDisplayName, PropertyLocation.PC)]
		public String Name { get; set; }

		/// <remarks>
		/// [MS-OXCFOLD] - v20161210
		/// 2.2.2.2.1.7 PidTagContentCount Property
		/// The messaging.MAPIErrorInterfaceNotSupported error MUST be returned for search folders.
		/// 
		/// 2.2.2.2.2.2 PidTagContentCount Property
		/// </remarks>
		[PropertyID(PropertyID.PidTagContentCount, PropertyLocation.PC)]
		public Int32 ItemsCount { get; set; }

		/// <remarks>
		/// [MS-OXCFOLD] - v20161210
		/// 
		/// 2.2.2.2.2.9 PidTagContentUnreadCount Property
		/// </remarks>
		[PropertyID(PropertyID.PidTagContentUnreadCount, PropertyLocation.PC)]
		public Int32 UnreadCount { get; set; }

		/// <remarks>
		/// [MS-OXCSTOR] - v20161210
		/// 2.2.2.2.2.4 PidTagSubfolders Property
		/// The client does not use this property to determine
		/// whether the store or any of its subfolders has non-default Receive 
		/// folders registered. It always queries the store for the associated 
		/// IExchangeModifyTable object.
		/// 
		/// 2.2.2.2.1.10 PidTagSubfolders Property
		/// </remarks>
		[PropertyID(PropertyID.PidTagSubfolders, PropertyLocation.PC)]
		public Boolean HasSubfolders { get; set; }

		/// <summary>
		/// Null, not empty, for a folder without subfolders.
		/// </summary>
		public IEnumerable<Folder> SubFolders
		{
			get
			{
				return this._subFolders;
			}
		}

		/// <summary>
		/// The list is created on the first call. No check for duplicates is made.
		/// </summary>
		internal void AddSubfolder(Folder subFolder)
		{
			if (this._subFolders == null)
			{
				this._subFolders = new List<Folder>();
			}
			this._subFolders.Add(subFolder);
		}

		#endregion

		#region Method's

		/// <summary>
		/// Null property values are skipped, so earlier values of these members are kept.
		/// </summary>
		public override void LoadProperties(IEnumerable<BaseProperty> props)
		{
			base.LoadProperties(props);

			foreach (BaseProperty prop in props)
			{
				if (prop.ValueObj != null)
				{
					if (prop.ID == PropertyID.PidTagDisplayName)
					{
						this.Name = prop.ValueObj as String;
	                    if (this.Name != null &&
	                        (this.Name.IndexOf('/') >= 0 ||
	                        this.Name.IndexOf('\\') >= 0))
	                    {
	                        // Slashes are replaced by the fraction slash U+2044 because Path joins
	                        // names with "/". This keeps a name like "A/B" from looking like two
	                        // levels.
	                        this.Name = this.Name.Replace('/', '\u2044').Replace('\\', '\u2044');
	                    }
					}
					else if (prop.ID == PropertyID.PidTagContentCount)
					{
						this.ItemsCount = (Int32)prop.ValueObj;
					}
					else if (prop.ID == PropertyID.PidTagContentUnreadCount)
					{
						this.UnreadCount = (Int32)prop.ValueObj;
					}
					else if (prop.ID == PropertyID.PidTagSubfolders)
					{
						HasSubfolders = (Boolean)prop.ValueObj;
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Caches the folder path to avoid climbing up through the parents up to the root everytime
		/// </summary>
		public String Path
		{
			get
			{
				// The path is built once and cached. A later rename or move of a parent is not
				// reflected unless the setter replaces the value.
				if (this._folderPath == null)
				{
					this._folderPath = this.getFolderPath(this);
				}
				return this._folderPath;
			}

			internal set
			{
				this._folderPath = value;
			}
		}

		#region Additional Methods

		private String getFolderPath(Folder folder)
		{
			Folder f = folder;
			List<String> folderNames = new List<String>();

			// Walks up until a parent is not a Folder, collecting names from this folder toward
			// the root.
			while (f != null)
			{
				folderNames.Add(f.Name);
				f = (f.Parent as Folder);
			}
			// Reversed so the root comes first, for example "Root/Inbox/Sub".
			folderNames.Reverse();
			return String.Join("/", folderNames);
		}


		public Int32 TotalItemsCount
		{
			get
			{
				if (!this._totalItemsCount.HasValue)
				{
					// This folder and all folders below it, counted once and cached. Subfolders
					// added later are not included in the cached total.
					this._totalItemsCount = Folder.RecursivelyThroughFolderHierarchy(this).Sum(x => x.ItemsCount);
				}
				return this._totalItemsCount.Value;
			}
		}

		/// <summary>
		/// Lazy pre-order walk that yields the folder itself first. Deep trees nest one iterator
		/// per level.
		/// </summary>
		internal static IEnumerable<Folder> RecursivelyThroughFolderHierarchy(Folder folder)
		{
			yield return folder;

			if (folder.SubFolders != null)
			{
				foreach (Folder subFolder in folder.SubFolders)
				{
					foreach (Folder result in RecursivelyThroughFolderHierarchy(subFolder))
					{
						yield return result;
					}
				}
			}
		}

		#endregion
	}
}
