/*
 * Keeps one application-wide StyleSettings, loaded from the BackColor and ForeColor appSettings
 * the first time the class is used. ApplyStyle walks a control tree but sets colours only on Form
 * instances. SwitchStyle replaces the style and applies it to every open form.
 */
using Microsoft.Win32;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace EvvaNex.Common
{
    public static class EvvaNexStyleManager
    {
        public static StyleSettings CurrentStyle { get; private set; } = new StyleSettings();

        static EvvaNexStyleManager() {
            LoadStyleFromConfig();
        }

        public static void ApplyStyle(Control control)
        {
            if (control == null) return;

            // 设置窗体的背景色和前景色
            if (control is Form formControl)
            {
                formControl.BackColor = CurrentStyle.BackColor;
                formControl.ForeColor = CurrentStyle.ForeColor;
            }

            // 递归设置子控件样式
            foreach (Control childControl in control.Controls)
            {
                // Only forms are coloured directly; ordinary child controls without their own
                // colour pick up the form's colour through WinForms ambient properties.
                ApplyStyle(childControl);
            }
        }

        public static void SwitchStyle(StyleSettings newStyle)
        {
            CurrentStyle = newStyle;
            // Application.OpenForms includes hidden forms as well as visible ones.
            foreach (Form form in Application.OpenForms)
            {
                ApplyStyle(form);
                form.Invalidate(); // 强制重绘窗口
            }
        }

        private static void LoadStyleFromConfig()
        {
            string backHtml = ConfigurationManager.AppSettings["BackColor"];
            string foreHtml = ConfigurationManager.AppSettings["ForeColor"];

            // An unparsable colour string throws here; because this runs in the static
            // constructor, every later use of the class then fails with
            // TypeInitializationException.
            CurrentStyle.BackColor = ColorTranslator.FromHtml(backHtml);
            CurrentStyle.ForeColor = ColorTranslator.FromHtml(foreHtml);
        }
    }

    public class StyleSettings
    {
        public Color BackColor { get; set; } = SystemColors.Control;

        public Color ForeColor { get; set; } = SystemColors.ControlText;
    }
}
