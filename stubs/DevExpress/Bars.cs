// Stand-in for DevExpress.XtraBars (PopupMenu, PopupMenuBase): a WinForms ContextMenuStrip shown by ShowPopup.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class PopupMenuBase : ContextMenuStrip
    {
        public void ShowPopup(Point screenPoint)
        {
            Show(screenPoint);
        }
    }

    public class PopupMenu : PopupMenuBase
    {
    }
}
