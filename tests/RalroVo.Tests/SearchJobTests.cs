/*
 * Runs a full search through the main window's menu and checks the resulting duplicate list, its
 * groups and its view modes. SearchThroughMainForm is shared by the other test classes. It starts
 * the window, answers each SearchForm with the folder, and clicks Search > New.... It then pumps
 * messages until the search reports finished and the window is out of search mode.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Manina.Windows.Forms;
using View = Manina.Windows.Forms.View;
using Xunit;

namespace RalroVo.Tests
{
    public class SearchJobTests
    {
        static List<string> Names(ImageListView list)
        {
            return list.Items.Select(i => i.GroupID + ":" + Path.GetFileName(i.FileName)).OrderBy(n => n).ToList();
        }

        /// <summary>
        /// Runs Search > New... over a folder, the generated search tree by default, and waits for the list.
        /// </summary>
        public static MainForm SearchThroughMainForm(out string dir, string folder = null)
        {
            folder = folder ?? TestData.SearchTree();
            // A SearchForm that opens during the start gets the folder and is accepted. Returning
            // true keeps Start from also closing it with OK.
            MainForm form = MainFormTests.Start(d =>
            {
                SearchForm searchForm = d as SearchForm;
                if (searchForm == null)
                    return false;
                searchForm.AddFolder(folder);
                searchForm.Accept();
                return true;
            });
            ApplicationObject ao = MainFormTests.Get<ApplicationObject>(form, "AppObject");
            ToolStripMenuItem newItem = MainFormTests.Get<ToolStripMenuItem>(form, "newToolStripMenuItem1");
            ImageListView list = MainFormTests.Get<ImageListView>(form, "imageListView");
            // The New... click blocks while its SearchForm is shown, so this timer fills in the
            // folder and accepts it from the dialog's loop.
            Timer closer = new Timer { Interval = 50 };
            closer.Tick += (s, e) =>
            {
                SearchForm searchForm = Application.OpenForms.OfType<SearchForm>().FirstOrDefault(f => f.Modal);
                if (searchForm != null)
                {
                    searchForm.AddFolder(folder);
                    searchForm.Accept();
                }
            };
            closer.Start();
            newItem.PerformClick();
            closer.Stop();
            ToolStripItem cancelButton = MainFormTests.Get<ToolStripButton>(form, "SearchButton2");
            // The search runs in the background, so the wait needs the finished flag plus two
            // toolbar signs that the window has left search mode. The 60-second limit of Pump
            // applies.
            MainFormTests.Pump(() => ao.searchStatus.isFinished && !cancelButton.Available && newItem.Enabled);
            // A canceled search would leave a partial list, so the helper fails at once.
            Assert.False(ao.isCanceled);
            dir = folder;
            return form;
        }

        [Fact]
        public void SearchFillsTheListAndExactCopiesOnlyKeepsTheExactGroup()
        {
            string dir;
            MainForm form = SearchThroughMainForm(out dir);
            try
            {
                ImageListView list = MainFormTests.Get<ImageListView>(form, "imageListView");
                List<string> names = Names(list);
                // The five grouped images are a.jpg, a_copy.jpg, a_small.jpg, b.png and
                // b_small.jpg. d.png and notes.txt join no group.
                Assert.Equal(5, names.Count);
                // The resized copy of a picture that has an exact copy joins their group.
                var groups = list.Items.GroupBy(i => i.GroupID).Select(g => string.Join(",", g.Select(i => Path.GetFileName(i.FileName)).OrderBy(n => n))).OrderBy(g => g).ToList();
                Assert.Equal(new[] { "a.jpg,a_copy.jpg,a_small.jpg", "b.png,b_small.jpg" }, groups);
                Assert.Same(MainFormTests.Get<TabPage>(form, "imageListViewPage"), MainFormTests.Get<TabControl>(form, "MainTabControl").SelectedTab);
                Assert.Equal("Search", MainFormTests.Get<ToolStripButton>(form, "SearchButton2").Text);

                ApplicationObject ao = MainFormTests.Get<ApplicationObject>(form, "AppObject");
                // The flag is cleared before each rebuild so that the wait sees this rebuild
                // finish, not the earlier search.
                ao.searchStatus.isFinished = false;
                MainFormTests.Get<ToolStripMenuItem>(form, "showExactFileCopiesToolStripMenuItem").PerformClick();
                // Exact copies keeps only the byte-equal pair.
                MainFormTests.Pump(() => ao.searchStatus.isFinished && list.Items.Count == 2);
                Assert.Equal(new[] { "a.jpg", "a_copy.jpg" }, list.Items.Select(i => Path.GetFileName(i.FileName)).OrderBy(n => n));
                ao.searchStatus.isFinished = false;
                MainFormTests.Get<ToolStripMenuItem>(form, "similarOnlyToolStripMenuItem").PerformClick();
                // Similar only brings back all five grouped images.
                MainFormTests.Pump(() => ao.searchStatus.isFinished && list.Items.Count == 5);

                MainFormTests.Get<ToolStripMenuItem>(form, "detailsToolStripMenuItem").PerformClick();
                Assert.Equal(View.Details, list.View);
                MainFormTests.Get<ToolStripMenuItem>(form, "thumbnailToolStripMenuItem").PerformClick();
                Assert.Equal(View.Thumbnails, list.View);
            }
            finally
            {
                MainFormTests.Close(form);
            }
        }
    }
}
