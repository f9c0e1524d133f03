/*
 * Extension helpers: one upper-cases the first character of a string, the other centres a control
 * horizontally inside its parent.
 */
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
        /// Centres the control horizontally in its parent's client area; its top stays.
        /// </summary>
        public static void Centerize(this Control control)
        {
            if (control.Parent == null)
            {
                return;
            }
            // Integer division rounds down. A parent client width of 301 and a control width of
            // 100 give Left 100.
            control.Left = (control.Parent.ClientSize.Width - control.Width) / 2;
        }
    }
}
