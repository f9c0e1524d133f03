using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace RalroVo.Tests
{
    /// <summary>
    /// Pictures drawn at run time for the tests, and fresh folders to hold them.
    /// </summary>
    public static class TestImages
    {
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ralrovo-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Draws picture number `picture` at the given size: the same number gives the same
        /// picture at any size.
        /// </summary>
        public static string Draw(string path, int width, int height, int picture, ImageFormat format)
        {
            using (Bitmap bmp = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.ScaleTransform(width / 100f, height / 100f);
                Random rnd = new Random(picture);
                g.Clear(Color.FromArgb(rnd.Next(256), rnd.Next(256), rnd.Next(256)));
                for (int i = 0; i < 12; i++)
                {
                    using (Brush b = new SolidBrush(Color.FromArgb(rnd.Next(256), rnd.Next(256), rnd.Next(256))))
                    {
                        g.FillEllipse(b, rnd.Next(-20, 90), rnd.Next(-20, 90), rnd.Next(10, 60), rnd.Next(10, 60));
                    }
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                bmp.Save(path, format);
            }
            return path;
        }
    }
}
