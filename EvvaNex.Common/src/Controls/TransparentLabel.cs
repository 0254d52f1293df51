/*
 * Label that skips background painting, so only its text is drawn.
 */
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;

namespace EvvaNex.Common.Controls
{
    class TransparentLabel : Label
    {
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
    }
}
