using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;

namespace RalroVo.Tests
{
    /// <summary>
    /// A fresh per-user data folder for each ApplicationObject, and a search folder tree.
    /// </summary>
    public static class TestData
    {
        public static ApplicationObject NewAppObject()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", TestImages.NewFolder());
            return new ApplicationObject();
        }

        /// <summary>
        /// copies/a.jpg and nested/deep/a_copy.jpg are the same file, copies/a_small.jpg the same
        /// picture at half the size; b.png and b_small.jpg the same picture at two sizes; c.bmp and
        /// d.png unrelated; notes.txt is no image.
        /// </summary>
        public static string SearchTree()
        {
            string dir = TestImages.NewFolder();
            string a = TestImages.Draw(Path.Combine(dir, "copies", "a.jpg"), 320, 240, 11, ImageFormat.Jpeg);
            Directory.CreateDirectory(Path.Combine(dir, "nested", "deep"));
            File.Copy(a, Path.Combine(dir, "nested", "deep", "a_copy.jpg"));
            TestImages.Draw(Path.Combine(dir, "copies", "a_small.jpg"), 160, 120, 11, ImageFormat.Jpeg);
            TestImages.Draw(Path.Combine(dir, "b.png"), 400, 300, 12, ImageFormat.Png);
            TestImages.Draw(Path.Combine(dir, "nested", "b_small.jpg"), 200, 150, 12, ImageFormat.Jpeg);
            TestImages.Draw(Path.Combine(dir, "c.bmp"), 300, 300, 13, ImageFormat.Bmp);
            TestImages.Draw(Path.Combine(dir, "nested", "d.png"), 250, 200, 14, ImageFormat.Png);
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "not an image");
            return dir;
        }

        /// <summary>
        /// Runs a task of the ApplicationObject and waits for its OnSearchFinished.
        /// </summary>
        public static OnFinishEventEnum RunAndWait(ApplicationObject ao, Action start, out bool canceled)
        {
            OnFinishEventEnum kind = OnFinishEventEnum.Filter;
            bool wasCanceled = false;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                ao.OnSearchFinished = (k, c) => { kind = k; wasCanceled = c; done.Set(); };
                start();
                if (!done.Wait(TimeSpan.FromMinutes(2)))
                    throw new TimeoutException();
            }
            canceled = wasCanceled;
            return kind;
        }
    }
}
