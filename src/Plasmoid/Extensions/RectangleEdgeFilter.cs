namespace Plasmoid.Extensions
{
    /// <summary>
    /// Bit flags for rounded corners; All is 15, the union of all four corners (1|2|4|8).
    /// </summary>
    public enum RectangleEdgeFilter
    {
        // No corner
        None = 0,

        // Top-left corner
        TopLeft = 1,

        // Top-right corner
        TopRight = 2,

        // Bottom-left corner
        BottomLeft = 4,

        // Bottom-right corner
        BottomRight = 8,

        // All corners
        All = 15,
    }
}
