/*
 * Dialog with P1–P4 pressure and T1–T4 temperature boxes and their units.
 */
using System.Windows.Forms;

namespace D03
{
    public partial class FormSetPT : Form
    {
        public FormSetPT()
        {
            InitializeComponent();
        }
    }
}
