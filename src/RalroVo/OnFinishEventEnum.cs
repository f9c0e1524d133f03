namespace RalroVo
{
    /// <summary>
    /// operaions when app finished running
    /// </summary>
    public enum OnFinishEventEnum
    {
        /// <summary>
        /// Identifies which finished operation raised the event.
        /// </summary>
        Scan,       // after completed searching
        Filter,     // after completed filtering
        Sort,       // after completed sorting
        OpenDB      // after opening an ddb
    }
}
