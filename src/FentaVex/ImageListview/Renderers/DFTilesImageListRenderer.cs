/*
 * Keeps the standard tiles layout and replaces only the group header with a vertical gradient band
 * titled "Duplicates Group" plus the group name.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Manina.Windows.Forms;
using Manina.Windows.Forms.ImageListViewRenderers;

using RalroVo;

using Plasmoid.Extensions;

namespace FentaVex.ImageListview.Renderers
{
    class DFTilesImageListRenderer : TilesRenderer
    {    

        public override void DrawGroupHeader(Graphics g, ImageListView.ImageListViewGroup group, string name, Rectangle bounds)
        {
            // Trims 4 pixels from the top and bottom of the header area before filling it.
            bounds.Inflate(0, -4);
            // The gradient runs from an opaque orange at the top to black. The header text is drawn
            // in black.
            Brush groupBackground = new LinearGradientBrush(bounds, Color.FromArgb(255, Color.FromArgb(11555328)), Color.Black, LinearGradientMode.Vertical);
            g.FillRectangle(groupBackground, bounds);
            groupBackground.Dispose();
            // Very narrow bounds skip the title. Otherwise it is left-aligned, vertically
            // centered, single-line and trimmed with an ellipsis, and GroupHeaderFont falls back
            // to the list font.
            if (bounds.Width > 4)
            {
                using (StringFormat format = new StringFormat())
                {
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    using (SolidBrush brush = new SolidBrush(Color.Black))
                        g.DrawString("Duplicates Group " + name, ImageListView.GroupHeaderFont == null ? ImageListView.Font : ImageListView.GroupHeaderFont, brush, bounds, format);
                }
            }
        }
    }
}
