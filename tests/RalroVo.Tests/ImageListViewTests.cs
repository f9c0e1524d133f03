using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using FentaVex.ImageLibrary;
using FentaVex.ImageListview.Adaptors;
using FentaVex.ImageListview.Renderers;
using Manina.Windows.Forms;
using Xunit;

namespace RalroVo.Tests
{
    public class ImageListViewTests
    {
        class ClickableListView : ImageListView
        {
            public void ClickAt(Point p) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); }
        }

        static string DrawSolid(string path, Color color)
        {
            using (Bitmap bmp = new Bitmap(200, 200))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(color);
                bmp.Save(path, ImageFormat.Png);
            }
            return path;
        }

        [Fact]
        public void ListDrawsGroupsWithAdaptorThumbnailsAndChecksOnCheckboxClick()
        {
            string dir = TestImages.NewFolder();
            var recs = new List<TFileRecord>();
            foreach (var c in new[] { Color.Red, Color.Red, Color.Blue })
            {
                string fn = DrawSolid(Path.Combine(dir, recs.Count + ".png"), c);
                recs.Add(new TFileRecord { name = fn, size = new FileInfo(fn).Length, gid = recs.Count < 2 ? 1 : 2, imageSize = new Size(200, 200) });
            }
            using (Form form = new Form { ClientSize = new Size(500, 400) })
            using (DFThumbnailDB thumbs = new DFThumbnailDB(Path.Combine(dir, "thumbs.dfdb")))
            {
                ClickableListView list = new ClickableListView { Dock = DockStyle.Fill, ShowCheckBoxes = true, ThumbnailSize = new Size(64, 64) };
                form.Controls.Add(list);
                list.SetRenderer(new DFImageListFlatRenderer(new AppSettings()));
                list.SetDefaultAdaptor(new DFImageListAdaptor(list, thumbs, null, new Semaphore(2, 2)));
                foreach (TFileRecord rec in recs)
                {
                    ImageListViewItem item = new ImageListViewItem(rec.name) { GroupID = rec.gid, Tag = rec, VGroupID = rec.gid };
                    rec.LinkedObjectDict["imagelistviewitem"] = item;
                    list.Items.Add(item);
                }
                form.Show();
                Application.DoEvents();

                using (Bitmap shot = new Bitmap(list.Width, list.Height))
                {
                    list.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
                    // Group 1 starts under its 80-pixel header; the thumbnail sits 4 pixels into
                    // the item, which starts 8 pixels in.
                    Color first = shot.GetPixel(8 + 4 + 32, 80 + 4 + 32);
                    Assert.True(first.R > 200 && first.B < 60, first.ToString());
                    // The second group's blue thumbnail is drawn below the first group.
                    bool blueBelow = false;
                    for (int y = 80 + 4 + 64; y < shot.Height && !blueBelow; y += 2)
                        for (int x = 0; x < shot.Width && !blueBelow; x += 2)
                        {
                            Color c = shot.GetPixel(x, y);
                            blueBelow = c.B > 200 && c.R < 60 && c.G < 60;
                        }
                    Assert.True(blueBelow);
                }
                Assert.Equal(recs[0].size, list.Items[0].FileSize);

                ItemEventArgs clicked = null;
                list.ItemCheckBoxClick += (s, e) => clicked = e;
                list.ClickAt(new Point(8 + 4 + 5, 80 + 4 + 5));
                Assert.Same(list.Items[0], clicked.Item);
                Assert.Single(list.CheckedItems);
                Assert.Same(list.Items[0], list.CheckedItems[0]);
            }
        }
    }
}
