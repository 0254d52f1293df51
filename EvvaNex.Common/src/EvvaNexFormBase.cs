/*
 * Base form that, right after the designer setup, takes its background and text colours from the
 * current EvvaNexStyleManager style, so forms derived from it start out themed.
 */
using System.Windows.Forms;

namespace EvvaNex.Common
{
    public partial class EvvaNexFormBase : Form
    {


        public EvvaNexFormBase()
        {
            InitializeComponent();
            InitializeThemeStyle();
        }

        private void InitializeThemeStyle()
        {
            this.BackColor = EvvaNexStyleManager.CurrentStyle.BackColor;
            this.ForeColor = EvvaNexStyleManager.CurrentStyle.ForeColor;
        }



    }
}
