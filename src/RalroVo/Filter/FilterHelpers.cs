using System;
using System.Text.RegularExpressions;

namespace RalroVo.Filter
{
    /// <summary>
    /// A whole-string pattern where '*' stands for any run of characters and '?' for one.
    /// </summary>
    public class Wildcard : Regex
    {
        public Wildcard(string pattern, RegexOptions options) : base(WildcardToRegex(pattern), options)
        {
        }

        public static string WildcardToRegex(string pattern)
        {
            return "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
        }
    }

    public static class DateTimeExtensions
    {
        /// <summary>
        /// Drops what is below the given span: 10:42:37 truncated to a minute is 10:42:00.
        /// </summary>
        public static DateTime Truncate(this DateTime dateTime, TimeSpan timeSpan)
        {
            if (timeSpan == TimeSpan.Zero)
                return dateTime;
            return dateTime.AddTicks(-(dateTime.Ticks % timeSpan.Ticks));
        }
    }
}
