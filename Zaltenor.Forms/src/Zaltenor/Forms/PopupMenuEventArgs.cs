using System;
using System.Drawing;

namespace Zaltenor.Forms
{
    /// <summary>
    /// Asks for a popup menu at a screen location; a handler that shows its own menu sets Handled.
    /// </summary>
    public class PopupMenuEventArgs : EventArgs
    {
        // The location is where FolderTreeControl shows its own PopupMenu when no handler sets Handled.
        public PopupMenuEventArgs(Point screenLocation)
        {
        }

        public bool Handled { get; set; }
    }
}
