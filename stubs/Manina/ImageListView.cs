// Stand-in for Manina.Windows.Forms.ImageListView, which no registry serves. A working image list
// written from its callers: items laid out in groups by GroupID, drawn through the renderer given to
// SetRenderer, thumbnails and details from the adaptor given to SetDefaultAdaptor, checkboxes,
// selection, focus, scrolling, the Thumbnails, Gallery, Pane and Details views, and columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Manina.Windows.Forms
{
    public partial class ImageListView : Control
    {
        private ImageListViewRenderer renderer;
        private readonly VScrollBar scrollBar = new VScrollBar();
        private readonly Dictionary<Guid, Image> thumbnailCache = new Dictionary<Guid, Image>();
        private readonly List<ImageListViewGroup> groups = new List<ImageListViewGroup>();
        private readonly Dictionary<ImageListViewItem, Rectangle> itemBounds = new Dictionary<ImageListViewItem, Rectangle>();
        private readonly Dictionary<ImageListViewGroup, Rectangle> groupBounds = new Dictionary<ImageListViewGroup, Rectangle>();
        private bool layoutDirty = true;
        private View view = View.Thumbnails;
        private Size thumbnailSize = new Size(96, 96);
        private bool showCheckBoxes;
        private ImageListViewItem hoveredItem;
        private ImageListViewItem anchorItem;
        private Image previewImage;
        private ImageListViewItem previewItem;
        private const int CheckBoxSize = 14;

        public ImageListViewItemAdaptor Adaptor { get; private set; }

        public BorderStyle BorderStyle { get; set; }
        public bool AllowDuplicateFileNames { get; set; }
        public string CacheLimit { get; set; }
        public ContentAlignment CheckBoxAlignment { get; set; }
        public ImageListViewColor Colors { get; set; }
        public Font ColumnHeaderFont { get; set; }
        public bool EnableInternalThumbnailer { get; set; }
        public Font GroupHeaderFont { get; set; }
        public SortOrder GroupOrder { get; set; }
        public string PersistentCacheFile { get; set; }
        public long PersistentCacheSize { get; set; }
        public SortOrder SortOrder { get; set; }
        public int SortColumn { get; set; }
        public int GroupColumn { get; set; }

        public ImageListViewItemCollection Items { get; private set; }
        public ImageListViewColumnHeaderCollection Columns { get; private set; }

        public event ColumnClickEventHandler ColumnClick;
        public event ColumnClickValidationEventHandler ColumnClickValidation;
        public event ItemCheckBoxClickEventHandler ItemCheckBoxClick;
        public event ItemHoverEventHandler ItemHover;
        public event ItemDoubleClickEventHandler ItemDoubleClick;

        public ImageListView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            Colors = new ImageListViewColor();
            CheckBoxAlignment = ContentAlignment.TopLeft;
            Items = new ImageListViewItemCollection(this);
            Columns = new ImageListViewColumnHeaderCollection(this);
            renderer = new ImageListViewRenderer();
            renderer.ImageListView = this;
            scrollBar.Dock = DockStyle.Right;
            scrollBar.Scroll += (s, e) => Invalidate();
            scrollBar.ValueChanged += (s, e) => Invalidate();
            Controls.Add(scrollBar);
        }

        public View View
        {
            get { return view; }
            set { view = value; UpdateLayoutManager(); }
        }

        public Size ThumbnailSize
        {
            get { return thumbnailSize; }
            set { if (thumbnailSize != value) { thumbnailSize = value; ClearThumbnailCache(); UpdateLayoutManager(); } }
        }

        public bool ShowCheckBoxes
        {
            get { return showCheckBoxes; }
            set { showCheckBoxes = value; Invalidate(); }
        }

        public ImageListViewCheckedItemCollection CheckedItems
        {
            get { return new ImageListViewCheckedItemCollection(Items.Where(i => i.Checked)); }
        }

        public ImageListViewCheckedItemCollection SelectedItems
        {
            get { return new ImageListViewCheckedItemCollection(Items.Where(i => i.Selected)); }
        }

        public void SetRenderer(ImageListViewRenderer newRenderer)
        {
            renderer = newRenderer ?? new ImageListViewRenderer();
            renderer.ImageListView = this;
            UpdateLayoutManager();
        }

        public void SetDefaultAdaptor(ImageListViewItemAdaptor adaptor)
        {
            Adaptor = adaptor;
            ClearThumbnailCache();
            Invalidate();
        }

        public void UpdateLayoutManager()
        {
            layoutDirty = true;
            Invalidate();
        }

        public void UncheckAll()
        {
            foreach (ImageListViewItem item in Items)
                item.Checked = false;
            Invalidate();
        }

        public void ClearThumbnailCache()
        {
            foreach (Image img in thumbnailCache.Values)
                if (img != null) img.Dispose();
            thumbnailCache.Clear();
            previewItem = null;
            Invalidate();
        }

        /// <summary>
        /// The item's thumbnail at the list's thumbnail size, asked of the adaptor once and kept.
        /// </summary>
        internal Image GetCachedThumbnail(ImageListViewItem item)
        {
            Image img;
            if (!thumbnailCache.TryGetValue(item.Guid, out img))
            {
                img = Adaptor == null ? null : Adaptor.GetThumbnail(item, thumbnailSize, UseEmbeddedThumbnails.Auto, true, false);
                thumbnailCache[item.Guid] = img;
            }
            return img;
        }

        internal void OnItemsChanged(ImageListViewItem removed)
        {
            if (removed != null)
            {
                if (removed == Items.FocusedItem) Items.FocusedItem = null;
                if (removed == hoveredItem) hoveredItem = null;
                thumbnailCache.Remove(removed.Guid);
            }
            UpdateLayoutManager();
        }

        #region Layout
        private int HeaderHeight { get { return view == View.Details ? (ColumnHeaderFont ?? Font).Height + 8 : 0; } }

        /// <summary>
        /// The area the items are laid out in: Gallery keeps the top and Pane the left for the
        /// focused item's preview.
        /// </summary>
        private Rectangle ItemArea
        {
            get
            {
                Rectangle r = new Rectangle(0, HeaderHeight, Math.Max(1, ClientSize.Width - scrollBar.Width), Math.Max(1, ClientSize.Height - HeaderHeight));
                if (view == View.Gallery)
                {
                    int h = r.Height / 2;
                    r.Y += h; r.Height -= h;
                }
                else if (view == View.Pane)
                {
                    int w = r.Width / 3;
                    r.X += w; r.Width -= w;
                }
                return r;
            }
        }

        private Rectangle PreviewArea
        {
            get
            {
                Rectangle a = ItemArea;
                if (view == View.Gallery) return new Rectangle(0, 0, a.Width, a.Top);
                if (view == View.Pane) return new Rectangle(0, 0, a.Left, ClientSize.Height);
                return Rectangle.Empty;
            }
        }

        private void BuildGroups()
        {
            groups.Clear();
            Dictionary<int, ImageListViewGroup> byId = new Dictionary<int, ImageListViewGroup>();
            foreach (ImageListViewItem item in Items)
            {
                ImageListViewGroup g;
                if (!byId.TryGetValue(item.GroupID, out g))
                {
                    g = new ImageListViewGroup(item.GroupID.ToString(), groups);
                    byId.Add(item.GroupID, g);
                    groups.Add(g);
                }
                g.items.Add(item);
            }
        }

        /// <summary>
        /// Lays the items out in content coordinates, group by group, and sets the scroll range.
        /// </summary>
        private void DoLayout()
        {
            layoutDirty = false;
            BuildGroups();
            itemBounds.Clear();
            groupBounds.Clear();
            Rectangle area = ItemArea;
            Size margin = renderer.MeasureItemMargin(view);
            Size itemSize = renderer.MeasureItem(view);
            int y = 0;
            if (view == View.Details)
            {
                int width = Math.Max(area.Width, Columns.Sum(c => c.Width));
                foreach (ImageListViewGroup g in groups)
                    foreach (ImageListViewItem item in g.items)
                    {
                        itemBounds[item] = new Rectangle(area.Left, y, width, itemSize.Height);
                        y += itemSize.Height + margin.Height;
                    }
            }
            else
            {
                int cellW = itemSize.Width + margin.Width, cellH = itemSize.Height + margin.Height;
                int cols = Math.Max(1, (area.Width - margin.Width) / Math.Max(1, cellW));
                int headerH = renderer.MeasureGroupHeaderHeight();
                foreach (ImageListViewGroup g in groups)
                {
                    groupBounds[g] = new Rectangle(area.Left, y, area.Width, headerH);
                    y += headerH;
                    if (g.Collapsed) continue;
                    for (int i = 0; i < g.items.Count; i++)
                        itemBounds[g.items[i]] = new Rectangle(area.Left + margin.Width + (i % cols) * cellW, y + (i / cols) * cellH, itemSize.Width, itemSize.Height);
                    y += ((g.items.Count + cols - 1) / cols) * cellH + margin.Height;
                }
            }
            scrollBar.Minimum = 0;
            scrollBar.LargeChange = Math.Max(1, area.Height);
            scrollBar.SmallChange = Math.Max(1, itemSize.Height / 2);
            scrollBar.Maximum = Math.Max(0, y);
            scrollBar.Enabled = y > area.Height;
            if (scrollBar.Value > Math.Max(0, y - area.Height)) scrollBar.Value = Math.Max(0, y - area.Height);
        }

        private Rectangle OnScreen(Rectangle content)
        {
            content.Offset(0, ItemArea.Top - scrollBar.Value);
            return content;
        }

        private Rectangle CheckBoxBounds(Rectangle bounds)
        {
            int x = bounds.Left + 4, y = bounds.Top + 4;
            if (CheckBoxAlignment == ContentAlignment.TopRight || CheckBoxAlignment == ContentAlignment.BottomRight || CheckBoxAlignment == ContentAlignment.MiddleRight)
                x = bounds.Right - CheckBoxSize - 4;
            if (CheckBoxAlignment == ContentAlignment.BottomLeft || CheckBoxAlignment == ContentAlignment.BottomRight || CheckBoxAlignment == ContentAlignment.BottomCenter)
                y = bounds.Bottom - CheckBoxSize - 4;
            if (view == View.Details) y = bounds.Top + (bounds.Height - CheckBoxSize) / 2;
            return new Rectangle(x, y, CheckBoxSize, CheckBoxSize);
        }

        /// <summary>
        /// The item under a point of the client area, or null.
        /// </summary>
        public ImageListViewItem HitTest(Point pt)
        {
            if (layoutDirty) DoLayout();
            if (!ItemArea.Contains(pt)) return null;
            foreach (var pair in itemBounds)
                if (OnScreen(pair.Value).Contains(pt)) return pair.Key;
            return null;
        }

        public void EnsureVisible(int itemIndex)
        {
            if (itemIndex < 0 || itemIndex >= Items.Count) return;
            if (layoutDirty) DoLayout();
            Rectangle r;
            if (!itemBounds.TryGetValue(Items[itemIndex], out r)) return;
            int areaH = ItemArea.Height;
            int value = scrollBar.Value;
            if (r.Top < value) value = r.Top;
            else if (r.Bottom > value + areaH) value = r.Bottom - areaH;
            scrollBar.Value = Math.Max(scrollBar.Minimum, Math.Min(value, Math.Max(0, scrollBar.Maximum - areaH + 1)));
            Invalidate();
        }
        #endregion

        #region Painting
        protected override void OnPaint(PaintEventArgs e)
        {
            if (layoutDirty) DoLayout();
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            Rectangle area = ItemArea;
            g.SetClip(area);
            foreach (var pair in groupBounds)
            {
                Rectangle r = OnScreen(pair.Value);
                if (r.IntersectsWith(area)) renderer.DrawGroupHeader(g, pair.Key, pair.Key.Name, r);
            }
            foreach (var pair in itemBounds)
            {
                Rectangle r = OnScreen(pair.Value);
                if (!r.IntersectsWith(area)) continue;
                ImageListViewItem item = pair.Key;
                ItemState state = ItemState.None;
                if (item.Selected) state |= ItemState.Selected;
                if (item == Items.FocusedItem) state |= ItemState.Focused;
                if (item == hoveredItem) state |= ItemState.Hovered;
                if (!item.Enabled) state |= ItemState.Disabled;
                renderer.DrawItem(g, item, state, r);
                if (view == View.Details)
                {
                    int x = r.Left;
                    foreach (ImageListViewColumnHeader column in Columns)
                    {
                        renderer.DrawColumnItem(g, item, state, column, new Rectangle(x, r.Top, column.Width, r.Height));
                        x += column.Width;
                    }
                }
                if (showCheckBoxes)
                    ControlPaint.DrawCheckBox(g, CheckBoxBounds(r), item.Checked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal | ButtonState.Flat);
            }
            g.ResetClip();
            if (view == View.Details) DrawColumnHeaders(g);
            if (view == View.Gallery || view == View.Pane) DrawPreview(g);
            if (BorderStyle != BorderStyle.None) ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        private void DrawColumnHeaders(Graphics g)
        {
            int x = 0;
            Font font = ColumnHeaderFont ?? Font;
            for (int i = 0; i < Columns.Count; i++)
            {
                ImageListViewColumnHeader column = Columns[i];
                Rectangle r = new Rectangle(x, 0, column.Width, HeaderHeight);
                g.FillRectangle(SystemBrushes.Control, r);
                g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                string text = column.Text;
                if (i == SortColumn && SortOrder != SortOrder.None) text += SortOrder == SortOrder.Ascending ? " \u25B2" : " \u25BC";
                TextRenderer.DrawText(g, text, font, Rectangle.Inflate(r, -4, 0), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                x += column.Width;
            }
        }

        /// <summary>
        /// The focused item's image, large, in the Gallery or Pane view's preview area.
        /// </summary>
        private void DrawPreview(Graphics g)
        {
            Rectangle r = Rectangle.Inflate(PreviewArea, -8, -8);
            ImageListViewItem item = Items.FocusedItem;
            if (item == null || Adaptor == null || r.Width <= 0 || r.Height <= 0) return;
            if (previewItem != item)
            {
                if (previewImage != null) previewImage.Dispose();
                previewImage = Adaptor.GetThumbnail(item, r.Size, UseEmbeddedThumbnails.Auto, true, false);
                previewItem = item;
            }
            if (previewImage == null) return;
            float scale = Math.Min(1f, Math.Min((float)r.Width / previewImage.Width, (float)r.Height / previewImage.Height));
            Size s = new Size((int)(previewImage.Width * scale), (int)(previewImage.Height * scale));
            g.DrawImage(previewImage, new Rectangle(r.Left + (r.Width - s.Width) / 2, r.Top + (r.Height - s.Height) / 2, s.Width, s.Height));
        }
        #endregion

        #region Input
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateLayoutManager();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            int max = Math.Max(0, scrollBar.Maximum - scrollBar.LargeChange + 1);
            scrollBar.Value = Math.Max(0, Math.Min(max, scrollBar.Value - e.Delta / 120 * scrollBar.SmallChange * 3));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (view == View.Details && e.Y < HeaderHeight)
            {
                OnColumnHeaderClick(e.X);
                return;
            }
            ImageListViewItem item = HitTest(e.Location);
            if (item == null)
            {
                if (e.Button == MouseButtons.Left && ModifierKeys == Keys.None) ClearSelection();
                return;
            }
            if (showCheckBoxes && e.Button == MouseButtons.Left && CheckBoxBounds(OnScreen(itemBounds[item])).Contains(e.Location))
            {
                item.Checked = !item.Checked;
                if (ItemCheckBoxClick != null) ItemCheckBoxClick(this, new ItemEventArgs(item));
                return;
            }
            if ((ModifierKeys & Keys.Control) != 0)
                item.Selected = !item.Selected;
            else if ((ModifierKeys & Keys.Shift) != 0 && anchorItem != null && anchorItem.owner == this)
            {
                int a = anchorItem.Index, b = item.Index;
                ClearSelection();
                for (int i = Math.Min(a, b); i <= Math.Max(a, b); i++) Items[i].Selected = true;
            }
            else if (!(e.Button == MouseButtons.Right && item.Selected))
            {
                ClearSelection();
                item.Selected = true;
            }
            if ((ModifierKeys & Keys.Shift) == 0) anchorItem = item;
            Items.FocusedItem = item;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ImageListViewItem item = HitTest(e.Location);
            if (item != null && ItemDoubleClick != null) ItemDoubleClick(this, new ItemClickEventArgs(item));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            ImageListViewItem item = HitTest(e.Location);
            if (item != hoveredItem)
            {
                ImageListViewItem previous = hoveredItem;
                hoveredItem = item;
                if (ItemHover != null) ItemHover(this, new ItemHoverEventArgs(item, previous));
                Invalidate();
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down: return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Items.Count == 0) return;
            int index = Items.FocusedItem == null ? -1 : Items.FocusedItem.Index;
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Up) index = Math.Max(0, index - 1);
            else if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Down) index = Math.Min(Items.Count - 1, index + 1);
            else return;
            ClearSelection();
            Items[index].Selected = true;
            Items.FocusedItem = Items[index];
            anchorItem = Items[index];
            EnsureVisible(index);
        }

        private void ClearSelection()
        {
            foreach (ImageListViewItem i in Items) i.Selected = false;
            Invalidate();
        }

        /// <summary>
        /// A click on a header sorts by that column: again on the same column turns the order over.
        /// </summary>
        private void OnColumnHeaderClick(int x)
        {
            int left = 0;
            for (int i = 0; i < Columns.Count; i++)
            {
                ImageListViewColumnHeader column = Columns[i];
                if (x >= left && x < left + column.Width)
                {
                    ColumnClickValidationEventArgs v = new ColumnClickValidationEventArgs(column);
                    if (ColumnClickValidation != null) ColumnClickValidation(this, v);
                    if (!v.IsAllowed) return;
                    SortOrder = (SortColumn == i && SortOrder == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
                    SortColumn = i;
                    if (ColumnClick != null) ColumnClick(this, new ColumnClickEventArgs(column));
                    Invalidate();
                    return;
                }
                left += column.Width;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearThumbnailCache();
                if (previewImage != null) previewImage.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
