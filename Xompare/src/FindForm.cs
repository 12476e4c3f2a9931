using System.Windows.Forms;

namespace Xompare
{
    /// <summary>
    /// Asks for the text to find in a tree; Enter is OK and Esc is Cancel.
    /// </summary>
    public partial class FindForm : Form
    {
        public FindForm()
        {
            InitializeComponent();
        }
    }
}
