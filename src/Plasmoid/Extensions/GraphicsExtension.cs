/*
 * Builds a closed GraphicsPath for a rectangle whose chosen corners are quarter-circle arcs, then
 * fills or outlines it. Each public call builds a fresh path from the same generator and disposes
 * it once drawing is done.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Plasmoid.Extensions
{
    /// <summary>
    /// Rounded rectangles on a Graphics; the filter picks which corners are rounded.
    /// </summary>
    public static class GraphicsExtension
    {
        private static GraphicsPath GenerateRoundedRectangle(Rectangle rect, int radius, RectangleEdgeFilter filter)
        {
            // Each arc sits in a square whose side is the diameter. With radius 5 on the rectangle
            // 0,0,100,50, the top-left arc's box is 0,0,10,10 and the top-right arc's box starts
            // at x 90.
            int diameter = radius * 2;
            GraphicsPath path = new GraphicsPath();
            // A radius of zero or less, or no corners selected, gives the plain rectangle with no
            // arcs.
            if (radius <= 0 || filter == RectangleEdgeFilter.None)
            {
                path.AddRectangle(rect);
                return path;
            }
            // Corners are added clockwise from the top-left. An unrounded corner is a zero-length
            // line at the corner point, so the straight edges that join consecutive segments still
            // pass through that sharp corner.
            if ((filter & RectangleEdgeFilter.TopLeft) != 0)
                path.AddArc(rect.Left, rect.Top, diameter, diameter, 180, 90);
            else
                path.AddLine(rect.Left, rect.Top, rect.Left, rect.Top);
            if ((filter & RectangleEdgeFilter.TopRight) != 0)
                path.AddArc(rect.Right - diameter, rect.Top, diameter, diameter, 270, 90);
            else
                path.AddLine(rect.Right, rect.Top, rect.Right, rect.Top);
            if ((filter & RectangleEdgeFilter.BottomRight) != 0)
                path.AddArc(rect.Right - diameter, rect.Bottom - diameter, diameter, diameter, 0, 90);
            else
                path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);
            if ((filter & RectangleEdgeFilter.BottomLeft) != 0)
                path.AddArc(rect.Left, rect.Bottom - diameter, diameter, diameter, 90, 90);
            else
                path.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Bottom);
            // Closing the figure adds the left edge, from the bottom-left corner back up to the
            // starting point.
            path.CloseFigure();
            return path;
        }

        public static void FillRoundedRectangle(this Graphics graphics, Brush brush, Rectangle rect, int radius, RectangleEdgeFilter filter = RectangleEdgeFilter.All)
        {
            using (GraphicsPath path = GenerateRoundedRectangle(rect, radius, filter))
            {
                graphics.FillPath(brush, path);
            }
        }

        public static void DrawRoundedRectangle(this Graphics graphics, Pen pen, Rectangle rect, int radius, RectangleEdgeFilter filter = RectangleEdgeFilter.All)
        {
            using (GraphicsPath path = GenerateRoundedRectangle(rect, radius, filter))
            {
                graphics.DrawPath(pen, path);
            }
        }
    }
}
