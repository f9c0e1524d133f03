// Stand-in for Manina.Windows.Forms.ImageListView's nested types (collections, columns, groups,
// the renderer and adaptor bases) and the TilesRenderer, written from their callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Manina.Windows.Forms
{
    public partial class ImageListView
    {
        public class ImageListViewItemCollection : IEnumerable<ImageListViewItem>
        {
            private readonly ImageListView owner;
            private readonly List<ImageListViewItem> items = new List<ImageListViewItem>();
            private ImageListViewItem focused;

            internal ImageListViewItemCollection(ImageListView owner) { this.owner = owner; }

            public int Count { get { return items.Count; } }
            public ImageListViewItem this[int index] { get { return items[index]; } }

            public ImageListViewItem FocusedItem
            {
                get { return focused; }
                set { focused = value; owner.Invalidate(); }
            }

            public void Add(ImageListViewItem item) { Insert(items.Count, item); }

            public void Insert(int index, ImageListViewItem item)
            {
                item.owner = owner;
                items.Insert(index, item);
                owner.OnItemsChanged(null);
            }

            public bool Remove(ImageListViewItem item)
            {
                bool removed = items.Remove(item);
                if (removed)
                {
                    item.owner = null;
                    owner.OnItemsChanged(item);
                }
                return removed;
            }

            public void Clear()
            {
                foreach (ImageListViewItem item in items) item.owner = null;
                items.Clear();
                focused = null;
                owner.ClearThumbnailCache();
                owner.OnItemsChanged(null);
            }

            internal int IndexOf(ImageListViewItem item) { return items.IndexOf(item); }

            public IEnumerator<ImageListViewItem> GetEnumerator() { return items.GetEnumerator(); }
            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }

        /// <summary>
        /// A snapshot of the items that are checked (or selected) when it is asked for.
        /// </summary>
        public class ImageListViewCheckedItemCollection : IEnumerable<ImageListViewItem>
        {
            private readonly List<ImageListViewItem> items;

            internal ImageListViewCheckedItemCollection(IEnumerable<ImageListViewItem> items) { this.items = items.ToList(); }

            public int Count { get { return items.Count; } }
            public ImageListViewItem this[int index] { get { return items[index]; } }
            public IEnumerator<ImageListViewItem> GetEnumerator() { return items.GetEnumerator(); }
            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }

        public class ImageListViewColumnHeader
        {
            public ColumnType Type { get; private set; }
            public string Text { get; set; }
            public int Width { get; set; }

            public ImageListViewColumnHeader(ColumnType type, string text)
            {
                Type = type;
                Text = text;
                Width = 100;
            }
        }

        public class ImageListViewColumnHeaderCollection : IEnumerable<ImageListViewColumnHeader>
        {
            private readonly ImageListView owner;
            private readonly List<ImageListViewColumnHeader> columns = new List<ImageListViewColumnHeader>();

            internal ImageListViewColumnHeaderCollection(ImageListView owner) { this.owner = owner; }

            public int Count { get { return columns.Count; } }
            public ImageListViewColumnHeader this[int index] { get { return columns[index]; } }

            public void Add(ColumnType type) { Add(type, DefaultText(type)); }

            public void Add(ColumnType type, string text)
            {
                columns.Add(new ImageListViewColumnHeader(type, text));
                owner.UpdateLayoutManager();
            }

            private static string DefaultText(ColumnType type)
            {
                switch (type)
                {
                    case ColumnType.DateCreated: return "Created";
                    case ColumnType.DateModified: return "Modified";
                    case ColumnType.FileSize: return "Size";
                    case ColumnType.FolderPath: return "Folder";
                    case ColumnType.FilePath: return "Path";
                    default: return type.ToString();
                }
            }

            public IEnumerator<ImageListViewColumnHeader> GetEnumerator() { return columns.GetEnumerator(); }
            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }

        /// <summary>
        /// The items that share a GroupID; owner is the list of groups in display order.
        /// </summary>
        public class ImageListViewGroup
        {
            internal readonly List<ImageListViewItem> items = new List<ImageListViewItem>();
            public readonly List<ImageListViewGroup> owner;
            public string Name { get; private set; }
            public bool Collapsed { get; set; }
            public int ItemCount { get { return items.Count; } }

            internal ImageListViewGroup(string name, List<ImageListViewGroup> owner)
            {
                Name = name;
                this.owner = owner;
            }
        }

        /// <summary>
        /// Supplies thumbnails, source files and detail values for items.
        /// </summary>
        public abstract class ImageListViewItemAdaptor : IDisposable
        {
            public abstract Image GetThumbnail(object key, Size size, UseEmbeddedThumbnails useEmbeddedThumbnails, bool useExifOrientation, bool useWIC);
            public abstract string GetSourceImage(object key);
            public abstract Utility.Tuple<ColumnType, string, object>[] GetDetails(object key, bool useWIC);
            public abstract void Dispose();
        }

        /// <summary>
        /// Measures and draws items, group headers and details cells. The base draws a plain item:
        /// the thumbnail with the file name under it, or a row of cells in details view.
        /// </summary>
        public class ImageListViewRenderer
        {
            public ImageListView ImageListView { get; internal set; }

            public virtual Size MeasureItemMargin(View view)
            {
                return view == View.Details ? new Size(0, 0) : new Size(4, 4);
            }

            public virtual Size MeasureItem(View view)
            {
                if (view == View.Details)
                    return new Size(0, ImageListView.Font.Height + 6);
                return new Size(ImageListView.ThumbnailSize.Width + 8, ImageListView.ThumbnailSize.Height + 8 + ImageListView.Font.Height + 4);
            }

            public virtual int MeasureGroupHeaderHeight()
            {
                Font font = ImageListView.GroupHeaderFont ?? ImageListView.Font;
                return font.Height + 12;
            }

            public virtual void DrawGroupHeader(Graphics g, ImageListViewGroup group, string name, Rectangle bounds)
            {
                Font font = ImageListView.GroupHeaderFont ?? ImageListView.Font;
                TextRenderer.DrawText(g, name + " (" + group.ItemCount + ")", font, bounds, ImageListView.Colors.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                int y = bounds.Top + bounds.Height / 2;
                g.DrawLine(SystemPens.ControlDark, bounds.Left + TextRenderer.MeasureText(name + " (" + group.ItemCount + ")", font).Width + 4, y, bounds.Right - 4, y);
            }

            public virtual void DrawItem(Graphics g, ImageListViewItem item, ItemState state, Rectangle bounds)
            {
                if ((state & ItemState.Selected) != 0)
                    using (Brush b = new SolidBrush(Color.FromArgb(96, SystemColors.Highlight)))
                        g.FillRectangle(b, bounds);
                else if ((state & ItemState.Hovered) != 0)
                    using (Brush b = new SolidBrush(Color.FromArgb(32, SystemColors.Highlight)))
                        g.FillRectangle(b, bounds);
                if ((state & ItemState.Focused) != 0)
                    using (Pen p = new Pen(SystemColors.Highlight))
                        g.DrawRectangle(p, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                if (ImageListView.View == View.Details)
                    return;

                Size thumbSize = ImageListView.ThumbnailSize;
                Rectangle thumbArea = new Rectangle(bounds.Left + 4, bounds.Top + 4, thumbSize.Width, thumbSize.Height);
                Image img = ImageListView.GetCachedThumbnail(item);
                if (img != null)
                {
                    float scale = Math.Min(1f, Math.Min((float)thumbArea.Width / img.Width, (float)thumbArea.Height / img.Height));
                    Size s = new Size((int)(img.Width * scale), (int)(img.Height * scale));
                    g.DrawImage(img, new Rectangle(thumbArea.Left + (thumbArea.Width - s.Width) / 2, thumbArea.Top + (thumbArea.Height - s.Height) / 2, s.Width, s.Height));
                }
                else
                {
                    g.DrawRectangle(SystemPens.ControlDark, thumbArea);
                }
                Rectangle textArea = new Rectangle(bounds.Left + 4, thumbArea.Bottom + 2, thumbSize.Width, ImageListView.Font.Height + 2);
                if (textArea.Bottom <= bounds.Bottom)
                    TextRenderer.DrawText(g, System.IO.Path.GetFileName(item.FileName), ImageListView.Font, textArea, ImageListView.Colors.ForeColor,
                    TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine);
            }

            public virtual void DrawColumnItem(Graphics g, ImageListViewItem item, ItemState state, ImageListViewColumnHeader column, Rectangle bounds)
            {
                Rectangle text = Rectangle.Inflate(bounds, -3, 0);
                if (column == ImageListView.Columns[0] && ImageListView.ShowCheckBoxes)
                    text = new Rectangle(text.Left + CheckBoxSize + 6, text.Top, Math.Max(0, text.Width - CheckBoxSize - 6), text.Height);
                TextRenderer.DrawText(g, item.GetColumnText(column.Type), ImageListView.Font, text, ImageListView.Colors.ForeColor,
                    TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }
    }
}

namespace Manina.Windows.Forms.ImageListViewRenderers
{
    /// <summary>
    /// Tiles: the thumbnail on the left, the file's name, dimensions and size beside it.
    /// </summary>
    public class TilesRenderer : ImageListView.ImageListViewRenderer
    {
        private const int TextWidth = 180;

        public override Size MeasureItem(View view)
        {
            if (view == View.Details)
                return base.MeasureItem(view);
            Size thumb = ImageListView.ThumbnailSize;
            return new Size(thumb.Width + TextWidth + 12, thumb.Height + 8);
        }

        public override void DrawItem(Graphics g, ImageListViewItem item, ItemState state, Rectangle bounds)
        {
            if (ImageListView.View == View.Details)
            {
                base.DrawItem(g, item, state, bounds);
                return;
            }
            Size thumb = ImageListView.ThumbnailSize;
            base.DrawItem(g, item, state, new Rectangle(bounds.Left, bounds.Top, thumb.Width + 8, bounds.Height));
            int lineHeight = ImageListView.Font.Height + 2;
            Rectangle line = new Rectangle(bounds.Left + thumb.Width + 12, bounds.Top + 4, TextWidth, lineHeight);
            foreach (string text in new[] { System.IO.Path.GetFileName(item.FileName), item.GetColumnText(ColumnType.Dimensions), Utility.FormatSize(item.FileSize) })
            {
                TextRenderer.DrawText(g, text, ImageListView.Font, line, ImageListView.Colors.ForeColor, TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                line.Offset(0, lineHeight);
            }
        }
    }
}
