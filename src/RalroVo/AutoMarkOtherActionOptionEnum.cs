using System;

namespace RalroVo
{
    /// <summary>
    /// Action for others item after marking automatically
    /// </summary>
    public enum AutoMarkOtherActionOptionEnum
    {
        /// <summary>
        /// What happens to items the auto-mark rule did not select.
        /// </summary>
        Ignore,
        Mark,
        Unmark
    }
}
