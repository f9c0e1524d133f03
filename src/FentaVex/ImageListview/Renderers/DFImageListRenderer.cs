/*
 * Renders a duplicates view. Each item gets a faint white backdrop, the standard thumbnail content
 * and, outside details view, one line with pixel dimensions and file size. Each group header is a
 * gradient band titled "Duplicates Group" plus the group name. MeasureItem reserves two text rows
 * beneath the thumbnail so that line fits.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Manina.Windows.Forms;
using Manina.Windows.Forms.ImageListViewRenderers;
using View = Manina.Windows.Forms.View;

using RalroVo;

using Plasmoid.Extensions;

namespace FentaVex.ImageListview.Renderers
{
    class DFImageListRenderer : ImageListView.ImageListViewRenderer
    {
        public bool ShowHighlight;
        public DFImageListRenderer()
        {
            this.ShowHighlight = false;
        }

        

        public override Size MeasureItemMargin(View view)
        {
            // Details rows keep 2 pixels of spacing; thumbnails keep 8.
            if (view == View.Details)
                return new Size(2,2);
            return new Size(8, 8);
        }

        public override Size MeasureItem(View view)
        {
            Size value = new Size();
            int fh = ImageListView.Font.Height;


            if (view == View.Details) // Do not change height in details view
                return base.MeasureItem(view);

            Size margin = new Size(4, 4);
            // The thumbnail plus 4-pixel margins on each side, plus two font-height rows and a gap
            // of max(8, fh/3); a 96x96 thumbnail with fh 15 gives 104 x 142.
            value = base.ImageListView.ThumbnailSize + margin + margin;
            value.Height += ( fh * 2 ) + Math.Max(8, fh / 3);
            return value;
        }

        

        public override void DrawGroupHeader(Graphics g, ImageListView.ImageListViewGroup group, string name, Rectangle bounds)
        {
            // Shrinks the band by 4 pixels at top and bottom, leaving space between groups.
            bounds.Inflate(0, -4);
            LinearGradientBrush gradientBrush = new LinearGradientBrush(bounds, Color.Black, Color.Black, 90.0F, false);
            ColorBlend cb = new ColorBlend();
            // The first two stops share one color, so the top half is flat and the blend toward
            // the third color happens in the lower half.
            cb.Positions = new float[] { 0, .5F, 1 };
            cb.Colors = new Color[] { Color.FromArgb(255, Color.FromArgb(9920817)), Color.FromArgb(255, Color.FromArgb(9920817)), Color.FromArgb(255, Color.FromArgb(1839884)) };
            gradientBrush.InterpolationColors = cb;
            g.FillRectangle(gradientBrush, bounds);
            gradientBrush.Dispose();
            // Very narrow bounds skip the title. Otherwise it is left-aligned, single-line and
            // ends in an ellipsis when too long, and GroupHeaderFont falls back to the list font.
            if (bounds.Width > 4)
            {
                using (StringFormat format = new StringFormat())
                {
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(230, 230, 230, 230)))
                        g.DrawString("Duplicates Group " + name, ImageListView.GroupHeaderFont == null ? ImageListView.Font : ImageListView.GroupHeaderFont, brush, bounds, format);
                }
            }
        }


        public override void DrawItem(Graphics g, ImageListViewItem item, ItemState state, Rectangle bounds)
        {
            // Translucent white under the base content, in every view.
            Brush gradientBrush = new SolidBrush(Color.FromArgb(75, 255, 255, 255));
            g.FillRectangle(gradientBrush, bounds);
            gradientBrush.Dispose();

            base.DrawItem(g, item, state, bounds);

            if (base.ImageListView.View != View.Details)
            {
                Size margin = new Size(4, 4);

                string str = string.Format("{0} x {1} ({2})", item.Dimensions.Width, item.Dimensions.Height, Manina.Windows.Forms.Utility.FormatSize(item.FileSize));
                Color clr = base.ImageListView.Colors.ForeColor;
                Size textSize = TextRenderer.MeasureText(str, ImageListView.Font);
                // Starts just under the thumbnail, then Offset moves down one row, so the line
                // uses the second text row that MeasureItem reserved.
                Rectangle subItemBounds = new Rectangle(bounds.Left + margin.Width, bounds.Top + 2 * margin.Height + base.ImageListView.ThumbnailSize.Height, base.ImageListView.ThumbnailSize.Width, textSize.Height);
                subItemBounds.Offset(0, textSize.Height + margin.Height);
                TextRenderer.DrawText(g, str, ImageListView.Font, subItemBounds, clr, TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);

            }
        }
    }
}
