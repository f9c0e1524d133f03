using System;
using System.Windows.Forms;

namespace FentaVex.Extensions
{
    public static class StringExtensions
    {
        public static string FirstCharToUpper(this string input)
        {
            if (String.IsNullOrEmpty(input))
            {
                return input;
            }
            return input.Substring(0, 1).ToUpper() + input.Substring(1);
        }
    }

    public static class ControlExtensions
    {
        /// <summary>
        /// Centres the control in its parent's client area.
        /// </summary>
        public static void Centerize(this Control control)
        {
            if (control.Parent == null)
            {
                return;
            }
            control.Left = (control.Parent.ClientSize.Width - control.Width) / 2;
            control.Top = (control.Parent.ClientSize.Height - control.Height) / 2;
        }
    }
}
