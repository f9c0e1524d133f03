namespace RalroVo
{
    /// <summary>
    /// Value comparison for marking automatically
    /// </summary>
    public enum AutoMarkByValueOptionEnum
    {
        /// <summary>
        /// Whether the chosen field must differ from the value or equal it.
        /// </summary>
        IsNot,
        Is,
    }
}
