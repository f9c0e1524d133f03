/*
 * Draws thumbnails and detail rows for an ImageListView whose items carry a TFileRecord in their
 * Tag. MeasureItem reserves four text rows plus gaps under each thumbnail. DrawItem fills those
 * rows with file size, pixel dimensions and a colored group marker, then adds an optional
 * highlight border, tag icon, file-type badge and deleted overlay. Group headers and markers draw
 * from the same five gradient pairs, with the first two swapped between them, chosen by group
 * position or by rec.vgid. The AppSettings passed to the constructor is read on every paint, so a
 * change to IsShowImageType shows on the next redraw.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using Manina.Windows.Forms;
using Manina.Windows.Forms.ImageListViewRenderers;
using View = Manina.Windows.Forms.View;

using RalroVo;

using Plasmoid.Extensions;

namespace FentaVex.ImageListview.Renderers
{
    public class DFImageListFlatRenderer : ImageListView.ImageListViewRenderer
    {
        /// <summary>
        /// Only IsShowImageType is read here; it decides whether DrawItem paints the extension
        /// badge.
        /// </summary>
        private AppSettings appSettings;
        /// <summary>
        /// Gates both the highlight border and the TagImage icon in DrawItem; it starts false, so
        /// nothing is highlighted until a caller sets it.
        /// </summary>
        public bool IsShowHighlight;
        public Color HighlightColor;
        /// <summary>
        /// Drawn 16x16 at the right edge below the marker row, and only for items whose highlight
        /// border was drawn in the same call; null skips it.
        /// </summary>
        public Image TagImage;

        public DFImageListFlatRenderer(AppSettings az)
        {
            appSettings = az;
            IsShowHighlight = false;
            HighlightColor = Color.Tomato;
            TagImage = null;
        }
                
        /// <summary>
        /// Details view gets no spacing, so rows sit flush; other views leave 8 pixels between
        /// tiles.
        /// </summary>
        public override Size MeasureItemMargin(View view)
        {
            if ( view == View.Details ) 
            {
                return new Size(0,0);
            }
            return new Size(8, 8);
        }

        public override Size MeasureItem(View view)
        {
            Size value = new Size();
            int fh = ImageListView.Font.Height;

            if (view == View.Details) // Do not change height in details view
                return base.MeasureItem(view);

            // Height is the thumbnail plus 4-pixel margins on both sides, then four font-height
            // rows, three gaps of max(8, fh/3) and 5 extra pixels. With a 96x96 thumbnail and fh
            // 15, the width is 104 and the height is 104 + 38 + 23 + 28 = 193.
            Size margin = new Size(4, 4);
            value = base.ImageListView.ThumbnailSize + margin + margin;            
            value.Height += ( fh * 2 ) + Math.Max(8, fh / 3);
            value.Height += fh + Math.Max(8, fh / 3);
            value.Height += fh + Math.Max(8, fh / 3) + 5;            
            return value;
        }
        
        public override int MeasureGroupHeaderHeight()
        {
            // The 80 pixels hold the 40-pixel count box, placed 30 pixels down, and the separator
            // line, placed 20 pixels down; see DrawGroupHeader.
            return 80;
        }

        /// <summary>
        /// Draws the group's item count, not its name, centered in a colored box; collapsed groups
        /// draw nothing. Any exception is written to Trace, and the header is left partly drawn.
        /// </summary>
        public override void DrawGroupHeader(Graphics g, ImageListView.ImageListViewGroup group, string name, Rectangle bounds)
        {
            if (group.Collapsed) return;
            try
            {
            Size strSize = TextRenderer.MeasureText(group.ItemCount.ToString(), ImageListView.Font);
            // The box is at least 40 wide and grows to the text width plus 20, so a count
            // measuring 45 pixels gives a 65-pixel box; it is then moved 30 pixels down.
            Rectangle box = new Rectangle(bounds.Location, new Size(Math.Max(strSize.Width + 20, 40), 40));
            box.Location = new Point(box.Location.X, box.Location.Y + 30);

            // The brush spans the whole header bounds, so the box shows only the slice of the
            // vertical gradient between 30 and 70 pixels down, not the full two-color blend.
            LinearGradientBrush groupBackground = new LinearGradientBrush(bounds, Color.Black, Color.Black, 90.0F, false);
            ColorBlend cb = new ColorBlend();
            cb.Positions = new float[] { 0, 1 };
            // The color follows the group's position in its owner list and cycles every five
            // groups, so index 7 uses case 2.
            int gid = group.owner.IndexOf(group) % 5;
            
            switch ( gid )
            {
                case 0:                     
                    cb.Colors = new Color[] { Color.FromArgb(122, 188, 255), Color.FromArgb(64, 150, 238) };break;
                case 1:
                    cb.Colors = new Color[] { Color.FromArgb(255, 103, 15), Color.FromArgb(255, 103, 15) }; break;
                case 2:                   
                    cb.Colors = new Color[] { Color.FromArgb(205, 235, 142), Color.FromArgb(165, 201, 86) }; break;
                case 3:
                    cb.Colors = new Color[] { Color.FromArgb(241, 231, 103), Color.FromArgb(254, 182, 69) }; break;
                case 4:
                    cb.Colors = new Color[] { Color.FromArgb(229, 112, 231), Color.FromArgb(168, 73, 163) }; break;
            }
            
            groupBackground.InterpolationColors = cb;
            g.FillRectangle(groupBackground, box);
            groupBackground.Dispose();
            // The separator runs 10 pixels above the box, from just inside the left edge to 40
            // pixels past the box's right side.
            using (Pen p = new Pen(Color.FromArgb(200, 241, 229, 229)))
                g.DrawLine(p, bounds.Left + 1, box.Top - 10, box.Right + 40, box.Top - 10);

            // Very narrow headers skip the text.
            if (bounds.Width > 4)
            {
                using (StringFormat format = new StringFormat())
                {
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Center;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(255, 240, 240, 240)))
                    {
                        g.DrawString(group.ItemCount.ToString(), ImageListView.GroupHeaderFont == null ? ImageListView.Font : ImageListView.GroupHeaderFont, brush, box, format);
                    }
                }
            }
        }
            catch ( Exception ex )
            {
                Trace.WriteLine("\tException at DrawGroupHeader:" + ex.Message);
            }
        }

        /// <summary>
        /// Fills bounds with a vertical gradient from the same five pairs as the group headers, but
        /// with cases 0 and 1 swapped, so a group index and a vgid of equal value get different
        /// colors. Used for the custom column cell and for the marker row under a thumbnail.
        /// </summary>
        private void mDrawGroupMarker(Graphics g, int gid, Rectangle bounds)
        {
            gid = gid % 5;
            LinearGradientBrush markerBrush = new LinearGradientBrush(bounds, Color.Black, Color.Black, 90.0F, false);
            ColorBlend cb = new ColorBlend();
            cb.Positions = new float[] { 0, 1 };
            switch (gid)
            {                
                case 1:
                    cb.Colors = new Color[] { Color.FromArgb(122, 188, 255), Color.FromArgb(64, 150, 238) }; break;
                case 0:
                    cb.Colors = new Color[] { Color.FromArgb(255, 103, 15), Color.FromArgb(255, 103, 15) }; break;
                case 2:
                    cb.Colors = new Color[] { Color.FromArgb(205, 235, 142), Color.FromArgb(165, 201, 86) }; break;
                case 3:
                    cb.Colors = new Color[] { Color.FromArgb(241, 231, 103), Color.FromArgb(254, 182, 69) }; break;
                case 4:
                    cb.Colors = new Color[] { Color.FromArgb(229, 112, 231), Color.FromArgb(168, 73, 163) }; break;
            }
            markerBrush.InterpolationColors = cb;
            g.FillRectangle(markerBrush, bounds);            
            markerBrush.Dispose();
        }

        /// <summary>
        /// White rounded box with a half-transparent grey outline; it is the badge background
        /// behind the extension text in DrawItem.
        /// </summary>
        private void mDrawFileType(Graphics g, Rectangle bounds)
        {
            SolidBrush fillBrush = new SolidBrush(Color.White);
            Pen drawPen = new Pen(Color.FromArgb(128, 128, 128, 128),1);
            g.FillRoundedRectangle(fillBrush, bounds, 2);
            g.DrawRoundedRectangle(drawPen, bounds, 2);
            fillBrush.Dispose();
            drawPen.Dispose();
        }

        /// <summary>
        /// Details-view row background. Only the first color of the chosen pair is used, as a solid
        /// fill, so rows alternate between white for odd vgid and light grey for even vgid.
        /// </summary>
        private void mDrawGroupMarkerDetailView(Graphics g, int gid, Rectangle bounds)
        {
            gid = gid % 2;
            
            ColorBlend cb = new ColorBlend();
            cb.Positions = new float[] { 0, 1 };
            switch (gid)
            {
                case 1:
                    cb.Colors = new Color[] { Color.FromArgb(255, 255, 255), Color.FromArgb(64, 150, 238) }; break;
                case 0:
                    cb.Colors = new Color[] { Color.FromArgb(230, 230, 230), Color.FromArgb(255, 103, 15) }; break;
                case 2:
                    cb.Colors = new Color[] { Color.FromArgb(205, 235, 142), Color.FromArgb(165, 201, 86) }; break;
                case 3:
                    cb.Colors = new Color[] { Color.FromArgb(241, 231, 103), Color.FromArgb(254, 182, 69) }; break;
                case 4:
                    cb.Colors = new Color[] { Color.FromArgb(229, 112, 231), Color.FromArgb(168, 73, 163) }; break;
            }
            Brush markerBrush = new SolidBrush(cb.Colors[0]);
            g.FillRectangle(markerBrush, bounds);
            markerBrush.Dispose();
        }

        /// <summary>
        /// The custom column shows rec.gid as text over a marker colored by rec.vgid, so the text
        /// and the color come from different fields. All other columns use the base drawing.
        /// </summary>
        public override void DrawColumnItem(Graphics g, ImageListViewItem item, ItemState state, ImageListView.ImageListViewColumnHeader column, Rectangle bounds)
        {
            TFileRecord rec = item.Tag as TFileRecord;
            if (column.Type == ColumnType.Custom)
            {
                Color clr = base.ImageListView.Colors.ForeColor;
                mDrawGroupMarker(g, rec.vgid, bounds);
    
                TextRenderer.DrawText(g, rec.gid.ToString(), ImageListView.Font, bounds, clr, TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
                
            }
            else
                base.DrawColumnItem(g, item, state, column, bounds);
        }

        /// <summary>
        /// Paints in a fixed order: the details-view row background, the base item content, the
        /// highlight border, then, in thumbnail views, three text rows, the tag icon, the type
        /// badge and the deleted overlay. In details view, deleted records get only a strike line.
        /// Exceptions, such as one from an item whose Tag is not a TFileRecord, are logged to Trace
        /// with the file name, and the rest of that item is skipped.
        /// </summary>
        public override void DrawItem(Graphics g, ImageListViewItem item, ItemState state, Rectangle bounds)
        {            
            try
            {                               
                TFileRecord rec = item.Tag as TFileRecord;
                RecordHighlighter highlighter = null;
                // A record counts as highlighted only through a RecordHighlighter stored under the
                // "highlight" key; any other object there leaves highlighter null.
                if (rec.LinkedObjectDict.ContainsKey("highlight"))
                    highlighter = rec.LinkedObjectDict["highlight"] as RecordHighlighter;
                                        
                Brush bgFillBrush = new SolidBrush(Color.FromArgb(75, 255, 255, 255));                                
                // Drawn before base.DrawItem so the base content paints on top of the alternating
                // background.
                if (base.ImageListView.View == View.Details)
                    this.mDrawGroupMarkerDetailView(g,rec.vgid, bounds);
                bgFillBrush.Dispose();

                base.DrawItem(g, item, state, bounds);                             

                bool isHighlightDrawn = false;
                // The border is 3 pixels wide, inset 1 and shrunk 3 so it stays within bounds, and
                // uses the highlighter's own color rather than the HighlightColor field.
                if ( IsShowHighlight && highlighter != null && highlighter.IsHighlighted && base.ImageListView.View != View.Details)
                {
                    using (Pen p = new Pen(highlighter.HighlightColor, 3))
                        Manina.Windows.Forms.Utility.DrawRoundedRectangle(g, p, bounds.Left + 1, bounds.Top + 1, bounds.Width - 3, bounds.Height - 3,4);
                    isHighlightDrawn = true;
                }                                            

                if (base.ImageListView.View != View.Details)
                {                                        
                    Size margin = new Size(4, 4);

                    string str = "";                    
                    str = string.Format("{0}",Manina.Windows.Forms.Utility.FormatSize(item.FileSize));
                    Color clr = base.ImageListView.Colors.ForeColor;                    
                    Size textSize = TextRenderer.MeasureText(str, ImageListView.Font);
                    // Starts right below the thumbnail and its two margins. The first Offset moves
                    // down one more row before any text, so the size lands on the second row after
                    // the thumbnail. Each row advances by text height plus 4.
                    Rectangle subItemBounds = new Rectangle(bounds.Left + margin.Width, bounds.Top + 2 * margin.Height + base.ImageListView.ThumbnailSize.Height, base.ImageListView.ThumbnailSize.Width, textSize.Height);
                    subItemBounds.Offset(0, textSize.Height + margin.Height);
                    TextRenderer.DrawText(g, str, ImageListView.Font, subItemBounds, clr, TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);

                    str = string.Format("{0} x {1}", item.Dimensions.Width, item.Dimensions.Height);
                    clr = base.ImageListView.Colors.ForeColor;
                    textSize = TextRenderer.MeasureText(str, ImageListView.Font);                  
                    subItemBounds.Offset(0, textSize.Height + margin.Height);
                    TextRenderer.DrawText(g, str, ImageListView.Font, subItemBounds, clr, TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);

                    // Third row: the marker fills the row and rec.gid is drawn over it.
                    subItemBounds.Offset(0, textSize.Height + margin.Height);
                    mDrawGroupMarker(g, rec.vgid, subItemBounds);
                    TextRenderer.DrawText(g, rec.gid.ToString(), ImageListView.Font, subItemBounds, clr, TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);

                    if (IsShowHighlight)
                    {
                        if (isHighlightDrawn && this.TagImage != null)
                        {
                            // The icon sits one text height lower, pinned to the right 16 pixels
                            // of the thumbnail-wide column.
                            subItemBounds.Offset(0, textSize.Height);
                            subItemBounds.X = subItemBounds.Right - 16;
                            subItemBounds.Width = 16;
                            subItemBounds.Height = 16;
                            g.DrawImage(this.TagImage, subItemBounds);
                        }
                    }

                    if (appSettings.IsShowImageType)
                    {
                        // The extension is upper-cased and its dot removed, so "photo.jpg" shows
                        // "JPG"; a name without an extension draws no badge.
                        str = Path.GetExtension(rec.name);
                        if (!string.IsNullOrEmpty(str))
                        {
                            str = str.ToUpper();
                            if (str[0] == '.')
                                str = str.Substring(1, str.Length - 1);
                            textSize = TextRenderer.MeasureText(str, ImageListView.Font);
                            int width = textSize.Width + margin.Width;
                            int height = textSize.Height + margin.Height;
                            // x holds the badge's top and y its left edge, so the badge sits
                            // margin pixels in from the item's top-right corner; its width and
                            // height are the text size plus 4.
                            int x = bounds.Top + margin.Height;
                            int y = bounds.Right - width - margin.Width;
                            subItemBounds = new Rectangle(y, x, width, height);
                            this.mDrawFileType(g, subItemBounds);
                            // Nudges the text one pixel right inside the badge.
                            subItemBounds.Offset(1, 0);
                            TextRenderer.DrawText(g, str, ImageListView.Font, subItemBounds, clr, TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
                            
                        }
                    }

                    if (rec.isDeleted)
                    {
                        // Deleted items are faded with a half-transparent white fill and then
                        // crossed with two red lines, inset 10 pixels.
                        bgFillBrush = new SolidBrush(Color.FromArgb(128, 255, 255, 255));
                        g.FillRectangle(bgFillBrush, bounds);
                        Pen redBoard = new Pen(Color.FromArgb(128, 255, 0, 0), 10);
                        Rectangle inner = Rectangle.Inflate(bounds, -10, -10);
                        g.DrawLine(redBoard, inner.Left, inner.Top, inner.Right, inner.Bottom);
                        g.DrawLine(redBoard, inner.Left, inner.Bottom, inner.Right, inner.Top);
                        bgFillBrush.Dispose();
                        redBoard.Dispose();
                    }


                }
                else
                {
                    if (rec.isDeleted)
                    {
                        // Vertical middle of the row: bounds from 100 to 120 give 110 for the
                        // 2-pixel strike line.
                        int height = (bounds.Bottom - bounds.Top) / 2 + bounds.Top;
                        Pen bgPen = new Pen(Color.FromArgb(100, 255, 0, 0), 2);
                        g.DrawLine(bgPen, bounds.Left, height, bounds.Right, height);
                        bgPen.Dispose();
                    }
                }
                

            }
            catch ( Exception ex )
            {
                Trace.WriteLine("\tException at DrawItem:" + item.FileName + ":"+ ex.Message);
            }
        }

        
    }
}
