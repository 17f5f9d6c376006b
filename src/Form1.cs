using System.Windows.Forms;

namespace Ut3FilesTool
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The main window that Program.Main runs.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }
    }
}
