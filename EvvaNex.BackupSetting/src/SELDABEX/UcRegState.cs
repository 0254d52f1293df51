/*
 * Shows two rounded status lines in a filled panel, with the labels tinted from the panel's color
 * at load and stretched to the control's width on load and on each panel repaint. ReSet fills both
 * lines and shows or hides a details button that opens a help page. Mouse presses on the panel or
 * on either label are re-raised through this control's own MouseDown event.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace SELDABEX
{
    public partial class UcRegState : UserControl
    {
        /// <summary>
        /// Hides the inherited Control.MouseDown so subscribers get presses on the child controls,
        /// with the child as sender rather than this control.
        /// </summary>
        public new event MouseEventHandler MouseDown;

        public UcRegState()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Both labels get the same fixed prefix. A null userPrompt throws at Contains after
        /// lblMemo has already been updated.
        /// </summary>
        public void ReSet(string userName, string userPrompt)
        {
            lblMemo.Text = "用户名：" + userName;
            // The details button is shown only for a prompt containing the marker.
            button1.Visible = userPrompt.Contains("站点备案号");
            lblStatus.Text = "用户名：" + userPrompt;
        }

        private void UcRegState_Load(object sender, EventArgs e)
        {
            // The panel color becomes "#RRGGBB", then "#80" inserts alpha 0x80 to give
            // "#80RRGGBB", which is parsed and blended with white; e.g. a panel of (240,240,240)
            // gives 128/255*240 + 127/255*255 ≈ 247.47, so 247 per channel.
            Color panelColor = panel1.BackColor;
            string colorHex = colorRGBtoHx16(panelColor.R, panelColor.G, panelColor.B);
            colorHex = colorHex.Replace("#", "#80");
            Color labelColor = colorHx16toRGB(colorHex);
            labelColor = BlendWithWhite(labelColor);
            lblMemo.BackColor = labelColor;
            lblMemo.Width = this.Width;
            lblStatus.BackColor = labelColor;
            lblStatus.Width = this.Width;
            // These fonts take this control's font size and replace the designer's fonts.
            lblMemo.Font = new Font("微软雅黑", this.Font.Size, FontStyle.Bold);
            lblStatus.Font = new Font("微软雅黑", this.Font.Size, FontStyle.Regular);
        }

        /// <summary>
        /// Composites the color over opaque white per channel as a/255*c + (1 - a/255)*255, with
        /// Convert.ToInt32 rounding to the nearest value; alpha 255 keeps the channels and alpha 0
        /// gives white.
        /// </summary>
        public static Color BlendWithWhite(Color argb)
        {
            Color background = Color.White;
            byte alpha = argb.A;
            int red = Convert.ToInt32(Convert.ToDouble(alpha) / Convert.ToDouble(255) * Convert.ToDouble(argb.R) + (Convert.ToDouble(1) - Convert.ToDouble(alpha) / Convert.ToDouble(255)) * Convert.ToDouble(background.R));
            int green = Convert.ToInt32(Convert.ToDouble(alpha) / Convert.ToDouble(255) * Convert.ToDouble(argb.G) + (Convert.ToDouble(1) - Convert.ToDouble(alpha) / Convert.ToDouble(255)) * Convert.ToDouble(background.G));
            int blue = Convert.ToInt32(Convert.ToDouble(alpha) / Convert.ToDouble(255) * Convert.ToDouble(argb.B) + (Convert.ToDouble(1) - Convert.ToDouble(alpha) / Convert.ToDouble(255)) * Convert.ToDouble(background.B));
            return Color.FromArgb(red, green, blue);
        }

        public static string colorRGBtoHx16(int R, int G, int B)
        {
            return ColorTranslator.ToHtml(Color.FromArgb(R, G, B));
        }

        /// <summary>
        /// Reads characters 1 to 8 as alpha, red, green and blue hex pairs. Null, empty, too-short
        /// strings such as a plain "#RRGGBB", and non-hex strings all yield opaque black.
        /// </summary>
        public static Color colorHx16toRGB(string strHxColor)
        {
            try
            {
                if (strHxColor.Length == 0)
                {
                    return Color.FromArgb(0, 0, 0);
                }
                return Color.FromArgb(
                    int.Parse(strHxColor.Substring(1, 2), NumberStyles.AllowHexSpecifier),
                    int.Parse(strHxColor.Substring(3, 2), NumberStyles.AllowHexSpecifier),
                    int.Parse(strHxColor.Substring(5, 2), NumberStyles.AllowHexSpecifier),
                    int.Parse(strHxColor.Substring(7, 2), NumberStyles.AllowHexSpecifier));
            }
            catch
            {
                return Color.FromArgb(0, 0, 0);
            }
        }

        /// <summary>
        /// The labels are not anchored, so each repaint resets their width to follow resizes.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            lblMemo.Width = this.Width;
            lblStatus.Width = this.Width;
        }

        private void lblMemo_MouseDown(object sender, MouseEventArgs e)
        {
            // The delegate is copied before the null check so an unsubscribe between the check and
            // the call cannot invoke null.
            MouseEventHandler handler = MouseDown;
            if (handler != null)
                handler(sender, e);
        }

        private void lblStatus_MouseDown(object sender, MouseEventArgs e)
        {
            MouseEventHandler handler = MouseDown;
            if (handler != null)
                handler(sender, e);
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            MouseEventHandler handler = MouseDown;
            if (handler != null)
                handler(sender, e);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Process.Start("https://help.example/");
        }
    }
}
