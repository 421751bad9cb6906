/*
 * Drag and drop on each registered control accepts only file lists, shown with the copy effect,
 * and passes the dropped paths as a new list to the containing form's handler.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Zaltenor.Forms
{
    /// <summary>
    /// Base of the program's user controls. Files dropped on a control handed to
    /// _HandleControlDragging go to the form's IOpenFileFromWindowsHandler.
    /// </summary>
    public class BaseControl : UserControl
    {
        protected void _HandleControlDragging(Control control)
        {
            // Calling this twice on one control subscribes the handlers twice, so a drop would be
            // handed over twice.
            control.AllowDrop = true;
            control.DragEnter += new DragEventHandler(Control_DragEnter);
            control.DragDrop += new DragEventHandler(Control_DragDrop);
        }

        private void Control_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void Control_DragDrop(object sender, DragEventArgs e)
        {
            IOpenFileFromWindowsHandler handler = FindForm() as IOpenFileFromWindowsHandler;
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            // The drop is ignored when the control sits on no form, when the form does not
            // implement the handler interface, or when the data is not a string array.
            if (handler != null && files != null)
                handler.HadleOpeningFilesFromWindows(new List<string>(files));
        }
    }
}
