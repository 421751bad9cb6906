using System.Windows.Forms;
using log4net;

namespace Zaltenor.Toys
{
    /// <summary>
    /// Message boxes for the user. Every message is also logged. With no window of the program
    /// open (a run without a user, such as a test) no box is shown and a question answers None.
    /// </summary>
    public static class NotifyBox
    {
        static readonly ILog log = LogManager.GetLogger(typeof(NotifyBox));

        static bool HasUser
        {
            get { return Application.OpenForms.Count > 0; }
        }

        public static DialogResult ShowQuestion(string text, MessageBoxButtons buttons)
        {
            log.Info(text);
            if (!HasUser)
            {
                return DialogResult.None;
            }
            return MessageBox.Show(text, Application.ProductName, buttons, MessageBoxIcon.Question);
        }

        public static void ShowWarning(string text)
        {
            log.Warn(text);
            if (HasUser)
            {
                MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public static void ShowError(string text)
        {
            log.Error(text);
            if (HasUser)
            {
                MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
