namespace RalroVo
{
    /// <summary>
    /// Chart type for scanning statistic
    /// </summary>
    public enum StatisticChartType
    {
        /// <summary>
        /// Whether the statistic chart plots bytes or file counts.
        /// </summary>
        BySize,
        ByCount,
    }
}
