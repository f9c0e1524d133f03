using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace RalroVo.Tests
{
    public class FindTests
    {
        /// <summary>
        /// Sorted file names of the records that carry a "highlight" link, so the checks do not
        /// depend on group order.
        /// </summary>
        static string[] Highlighted(ApplicationObject ao)
        {
            return ao.duplicateGroupsFiltered.GetAllRecords().Where(r => r.LinkedObjectDict.ContainsKey("highlight"))
                .Select(r => Path.GetFileName(r.name)).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void FindHighlightsByModeAndNameAndUniqueFinderListsFilesInNoGroup()
        {
            // The folder's capital letter must reach the unique finder as it is on disk.
            string dir = Path.Combine(TestImages.NewFolder(), "Pics");
            // Moving the generated tree under "Pics" gives a path with a capital letter, and dir
            // is then passed back unchanged from the search.
            Directory.Move(TestData.SearchTree(), dir);
            MainForm form = SearchJobTests.SearchThroughMainForm(out dir, dir);
            try
            {
                ApplicationObject ao = MainFormTests.Get<ApplicationObject>(form, "AppObject");
                TextBox findBox = MainFormTests.Get<TextBox>(form, "FindTextBox");
                // FindTagOrFilter is non-public, so it is called through reflection; each call
                // runs the find again with the box's current text and settings.
                MethodInfo find = form.GetType().GetMethod("FindTagOrFilter", BindingFlags.NonPublic | BindingFlags.Instance);
                // The match settings are clicked in their open menu.
                MainFormTests.Get<ContextMenuStrip>(form, "findSettingContextMenuStrip").Show(form, 0, 0);

                // The file name is matched by default, so "nested" (a folder) matches nothing.
                findBox.Text = "nested";
                find.Invoke(form, null);
                Assert.Empty(Highlighted(ao));
                findBox.Text = "copy";
                find.Invoke(form, null);
                Assert.Equal(new[] { "a_copy.jpg" }, Highlighted(ao));

                findBox.Text = "b.png";
                // Clicking the exact-match item runs the find itself, so the check follows with no
                // Invoke.
                MainFormTests.Get<ToolStripMenuItem>(form, "exactMatchToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { "b.png" }, Highlighted(ao));
                findBox.Text = "b";
                find.Invoke(form, null);
                // In exact mode "b" no longer matches "b.png".
                Assert.Empty(Highlighted(ao));

                findBox.Text = "nested";
                MainFormTests.Get<ToolStripMenuItem>(form, "containsToolStripMenuItem").PerformClick();
                // With full-name matching the folder part of the path counts, so "nested" now hits
                // the files in nested and nested/deep.
                MainFormTests.Get<ToolStripMenuItem>(form, "fullNameToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { "a_copy.jpg", "b_small.jpg" }, Highlighted(ao));

                UniqueFinderForm unique = MainFormTests.Get<UniqueFinderForm>(form, "uniqueFinderForm");
                MainFormTests.Get<ComboBox>(form, "StatSelectorComboBox").SelectedIndex = 0;
                MainFormTests.Get<TreeView>(form, "StatTreeview").SelectedNode = StatisticsPanelTests.FindNode(form, dir);
                MainFormTests.Get<ToolStripMenuItem>(form, "findUniqueFilesHereToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { "c.bmp", "d.png" }, unique.ResultListBox.Items.Cast<string>().Select(Path.GetFileName).OrderBy(n => n));
                unique.Close();
                // Close leaves the finder undisposed, so the same instance stays usable.
                Assert.False(unique.IsDisposed);
            }
            finally
            {
                MainFormTests.Close(form);
            }
        }
    }
}
