namespace RalroVo
{
    /// <summary>
    /// Scope of marking option
    /// </summary>
    public enum AutoMarkScopeOptionEnum
    {
        /// <summary>
        /// Whether auto-mark applies to every group or only to selected ones.
        /// </summary>
        AllGroups,
        SelectedGroups,
    }
}
