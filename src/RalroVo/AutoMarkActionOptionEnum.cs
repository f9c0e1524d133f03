using System;
using System.Windows.Forms;

namespace RalroVo
{
    /// <summary>
    /// Action for auto-mark
    /// </summary>
    public enum AutoMarkActionOptionEnum
    {
        /// <summary>
        /// Whether auto-mark marks matching items or keeps them.
        /// </summary>
        Mark,
        Keep,
    }
}
