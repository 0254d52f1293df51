/*
 * A header strip whose panel and two rounded title labels are sized and coloured at load time and
 * re-widened on every repaint. ReSet fills in the user and prompt lines. Mouse presses on the
 * panel or either label are re-raised through the control's own MouseDown event. The hidden button
 * opens a web page in the default handler.
 */
using System;
using System.Linq;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SELDABEX
{
    public partial class UcRegState : UserControl
    {
        #region 用户自定义事件

        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        public new event MouseEventHandler MouseDown;

        #endregion

        #region --UcRegState--

        /// <summary>
        /// 构造
        /// </summary>
        public UcRegState()
        {
            InitializeComponent();
        }


        #endregion

        #region '外部操作方法

        /// <summary>
        /// Both texts get the same greeting prefix. A null userPrompt throws at the Contains call
        /// before lbBarTit is updated. The button is hidden, never shown, when the prompt lacks the
        /// marker text.
        /// </summary>
        public void ReSet(string userName, string userPrompt)
        {
            lbTit.Text = "尊敬的用户：" + userName;

            if (!userPrompt.Contains("演示版"))
            {
                lbCloses.Visible = false;
            }

            lbBarTit.Text = "尊敬的用户：" + userPrompt;

        }

        #endregion

        #region '界面效果处理


        /// <summary>
        /// The panel colour goes out to HTML hex and back with an FF alpha inserted, then through
        /// dddc, before being copied to both labels. With alpha fixed at FF the blend leaves the
        /// RGB unchanged.
        /// </summary>
        private void UcRegState_Load(object sender, EventArgs e)
        {
            #region '===========子容器色随父容器色改变而改变================

            //随父容器色更改而更改
            string HxStr = colorRGBtoHx16(((System.Drawing.Color)this.panel1.BackColor).R, ((System.Drawing.Color)this.panel1.BackColor).G, ((System.Drawing.Color)this.panel1.BackColor).B);
            // The "#RRGGBB" text gets an opaque alpha in front, the "#AARRGGBB" form that
            // colorHx16toRGB reads.
            HxStr = HxStr.Replace("#", "#FF");

            System.Drawing.Color myColor = colorHx16toRGB(HxStr);
            Color C;
            C = dddc(myColor);

            this.lbTit.BackColor = C;
            this.lbTit.Width = this.Width;
            this.lbBarTit.BackColor = C;
            this.lbBarTit.Width = this.Width;
            // The fonts follow the control's own Font size, so the labels scale with whatever size
            // the host sets.
            lbTit.Font = new System.Drawing.Font("微软雅黑", this.Font.Size, System.Drawing.FontStyle.Bold);
            lbBarTit.Font = new System.Drawing.Font("微软雅黑", this.Font.Size, System.Drawing.FontStyle.Regular);
            #endregion
        }

        #region ==RGB颜色转化16进制==

        /// <summary>
        /// This blends the colour over white by its alpha. For example, A=128 and R=0 gives
        /// 128/255*0 + (1-128/255)*255 = 127.0, so the result is 127. With A=255 the colour comes
        /// back unchanged.
        /// </summary>
        public static Color dddc(Color argb)
        {
            Color newColor = Color.White;
            byte alpha = argb.A;//透明系数，;0 - 255
            int r;
            int g;
            int b;
            r = Convert.ToInt32(Convert.ToDouble(alpha) / Convert.ToDouble(255) * Convert.ToDouble(argb.R) + (1 - Convert.ToDouble(alpha) / 255) * Convert.ToDouble(newColor.R));
            g = Convert.ToInt32(Convert.ToDouble(alpha) / Convert.ToDouble(255) * Convert.ToDouble(argb.G) + (1 - Convert.ToDouble(alpha) / 255) * Convert.ToDouble(newColor.G));
            b = Convert.ToInt32(Convert.ToDouble(alpha) / Convert.ToDouble(255) * Convert.ToDouble(argb.B) + (1 - Convert.ToDouble(alpha) / 255) * Convert.ToDouble(newColor.B));
            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// 颜色转十六进制
        /// </summary>
        public static string colorRGBtoHx16(int R, int G, int B)
        {
            System.Drawing.Color CC;
            CC = System.Drawing.Color.FromArgb(R, G, B);

            // A colour built from FromArgb is not a named colour, so ToHtml gives the "#RRGGBB"
            // form rather than a colour name.
            return System.Drawing.ColorTranslator.ToHtml(CC);
        }
        /// <summary>
        /// 十六进制转颜色
        /// </summary>
        /// <param name="strHxColor">传入的十六进制参数,形如：#11223344</param>
        /// <returns>返回Color对象</returns>
        public static System.Drawing.Color colorHx16toRGB(string strHxColor)
        {
            System.Drawing.Color MyColor = new System.Drawing.Color();
            try
            {
                if (strHxColor.Length == 0)
                {
                    MyColor = System.Drawing.Color.FromArgb(0, 0, 0);
                }
                else
                {
                    // Characters 1-2 are read as alpha, then red, green and blue, so "#FF112233"
                    // gives A=FF, R=11, G=22, B=33. A string shorter than nine characters or
                    // holding non-hex digits falls into the catch and yields black.
                    MyColor = System.Drawing.Color.FromArgb(int.Parse(strHxColor.Substring(1, 2), System.Globalization.NumberStyles.AllowHexSpecifier), int.Parse(strHxColor.Substring(3, 2), System.Globalization.NumberStyles.AllowHexSpecifier), int.Parse(strHxColor.Substring(5, 2), System.Globalization.NumberStyles.AllowHexSpecifier), int.Parse(strHxColor.Substring(7, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
                }
            }
            catch
            {
                MyColor = System.Drawing.Color.FromArgb(0, 0, 0);
            }


            return MyColor;
        }
        #endregion

        /// <summary>
        /// Resetting the widths on each paint keeps both labels as wide as the control after it is
        /// resized.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            lbTit.Width = this.Width;
            lbBarTit.Width = this.Width;
        }

        #endregion

        #region '鼠标事件触发外部鼠标点击。

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave a null delegate. The sender passed on is the inner control,
            // not this UserControl.
            MouseEventHandler tmp = this.MouseDown;
            if (tmp != null)
            {
                tmp(sender, e);
            }
        }

        private void lbBarTit_MouseDown(object sender, MouseEventArgs e)
        {
            MouseEventHandler tmp = this.MouseDown;
            if (tmp != null)
            {
                tmp(sender, e);
            }
        }

        private void lbTit_MouseDown(object sender, MouseEventArgs e)
        {
            MouseEventHandler tmp = this.MouseDown;
            if (tmp != null)
            {
                tmp(sender, e);
            }
        }
        #endregion

        #region '申请永久使用

        private void lbCloses_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://shop.example/item?id=1000");
        }
        #endregion

        #region '窗体关闭事件

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components owns the two RoundLabels, which were constructed with it, so
                // disposing it releases them.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
