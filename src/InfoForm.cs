/*
 * Shows an info dialog whose version label comes from CKInit.CK_SYNC2_VERSION.
 */
using System.Windows.Forms;

namespace CKSync2
{
    public partial class InfoForm : Form
    {
        public InfoForm()
        {
            InitializeComponent();
            lblVersion.Text = "Version " + CKInit.CK_SYNC2_VERSION;
        }
    }
}
