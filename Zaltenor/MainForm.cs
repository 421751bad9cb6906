using System.Windows.Forms;

namespace Zaltenor
{
    public class MainForm : Form
    {
        public MainForm()
        {
            Text = "Zaltenor";
        }
    }
}
