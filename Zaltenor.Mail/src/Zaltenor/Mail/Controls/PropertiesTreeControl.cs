/*
 * Shows the MAPI properties of a mail item as a tree beside a read-only value pane. Deploy adds
 * properties with no parent as root nodes. The tree's PrepareNodeTree handler attaches child nodes
 * by matching each property's ParentId to a node's Id, but it only does so while Deploy holds the
 * item in mailItem. Selecting a node copies its value into the memo and its formatted name into
 * the label below.
 */
using System;
using System.Windows.Forms;

using App.Strings;

using DevExpress.XtraTreeList.Nodes;

using Zaltenor.Forms;

namespace Zaltenor.Mail.Controls
{
	/// <summary>
	/// Tree Control to display all MAPI properties of an E-Mail.
	/// </summary>
	public partial class PropertiesTreeControl : BaseControl
	{
		private IMailItem mailItem;
		private int folderIconIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertiesTreeControl"/> class.
        /// </summary>
		public PropertiesTreeControl()
		{
            InitializeComponent();

            // Configure propertyTreeControl
            this.propertyTreeControl.PostBrowsable = false;
            this.propertyTreeControl.PrepareNodeTree += new EventHandler<TreeNodeEventArgs>( propTreeControl_PrepareNodeTree );
            this.propertyTreeControl.SelectionChanged += new EventHandler( propertyTreeControl_SelectionChanged );

            // Load value-view icon
            folderIconIndex = propertyTreeControl.ImageList.Images.Count;
			propertyTreeControl.ImageList.AddImage( global::Hashing.HtmlTemplates.GetValueIcon() );
		}

		private void propertyTreeControl_SelectionChanged( object sender, EventArgs e )
		{
			// No selection, or a node without a property item, leaves the value pane unchanged.
			TreeListNode node = propertyTreeControl.TreeList.Selection?[0];
            if (node != null)
            {
                PropertyTreeItem dataItem = node.Tag as PropertyTreeItem;
                if (dataItem != null)
                {
                    memoPropertyValue.Text = dataItem.GetProperty().Value;
                    labelPropertyName.Text = dataItem.Name;
                }
            }
        }

		/// <summary>
		/// Deploys the specified mail item.
		/// </summary>
		/// <param name="item">The mail item.</param>
		public void Deploy( IMailItem item )
		{
            // The previous message's properties are dropped first. No item or a null property
            // list leaves the tree empty, and mailItem is not set.
            propertyTreeControl.ClearNodes();
            if ( item == null || item.Properties == null )
                return;

            mailItem = item;
			foreach ( MailProperty p in item.Properties )
			{
				// A property with id 0 is left out. As a node it would collect every root property
				// as its children.
				if ( p.ParentId == 0 && p.Id != 0 )
					DeployNodeProperty( null, p );
			}
            propertyTreeControl.BestFit();

            // Cleared after BestFit, so any later PrepareNodeTree event adds nothing.
            mailItem = null;
        }

		private void DeployNodeProperty( TreeListNode parentNode, MailProperty p )
		{
			TreeListNode node = propertyTreeControl.AppendTreeNode( parentNode, new PropertyTreeItem( p ) );
			
			// Every node, whether or not it has children, uses the value icon both normally and
			// when selected.
			node.ImageIndex = folderIconIndex;
			node.SelectImageIndex = folderIconIndex;
		}
		
		private void propTreeControl_PrepareNodeTree( object sender, TreeNodeEventArgs e )
		{
			if ( mailItem == null ) return;
			PropertyTreeItem data = e.Item as PropertyTreeItem;
			foreach ( MailProperty p in mailItem.Properties )
			{
				// Children are found by scanning the whole property list for each prepared node,
				// so the work grows with list length times node count.
				if ( data.GetProperty().Id == p.ParentId )
					DeployNodeProperty( e.Node, p );
			}
		}

        #region TreeDataItem for MailProperty
        private class PropertyTreeItem : ITreeDataItem
        {
            private MailProperty property;

            public PropertyTreeItem( MailProperty p )
            {
                property = p;
            }

            /// <summary>
            /// Reported as a browsable folder whether or not any property names it as a parent.
            /// </summary>
            public bool IsFolder
            {
                get { return true; }
            }

            public bool IsBrowsable
            {
                get { return true; }
            }

            public string Name
            {
                get
                {
                    // Combines the MAPI tag, one of two table strings chosen by whether the name
                    // is empty, and the name itself.
                    return string.Format(StringTable.Text308(),
                        property.MAPITag,
                        property.Name.Length == 0 ? StringTable.Text18() : StringTable.Text40(),
                        property.Name);
                }
            }

            public MailProperty GetProperty()
            {
                return property;
            }
        }
        #endregion
    }
}
