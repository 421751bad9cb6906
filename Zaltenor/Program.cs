using System;
using System.Windows.Forms;

namespace Zaltenor
{
    public static class Program
    {
        /// <summary>
        /// Starts the main window; an optional first argument is a mail file shown as the folder tree's root.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm(args.Length > 0 ? args[0] : null));
        }
    }
}
