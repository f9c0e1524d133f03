/*
 * Drives auto-mark and the mark menu items on the main window after a real search over the
 * generated tree, then reads the checked items back from the image list. ClickAndMark clicks a
 * toolbar or menu item while a timer presses OK on each modal AutoMarkForm. Because the click
 * blocks while that dialog is open, the timer ticks from the dialog's own message loop. The second
 * test checks that "next marked" wraps from the last marked item to the first and shows a notice
 * that closes itself.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Manina.Windows.Forms;
using RalroVo.Filter;
using Xunit;

namespace RalroVo.Tests
{
    public class MarkingTests
    {
        /// <summary>
        /// Clicks the item, answering the Auto Mark dialog with OK.
        /// </summary>
        static void ClickAndMark(MainForm form, ToolStripItem item)
        {
            // The timer starts before the click because PerformClick returns only once the modal
            // dialog has closed. Stopping it afterward keeps it from answering later dialogs.
            Timer answer = new Timer { Interval = 50 };
            answer.Tick += (s, e) =>
            {
                foreach (AutoMarkForm dialog in Application.OpenForms.OfType<AutoMarkForm>().Where(f => f.Modal).ToList())
                    ((Button)dialog.AcceptButton).PerformClick();
            };
            answer.Start();
            item.PerformClick();
            answer.Stop();
        }

        /// <summary>
        /// Bare file names, sorted, so the assertions depend neither on list order nor on the test
        /// folder.
        /// </summary>
        static string[] Checked(ImageListView list)
        {
            return list.CheckedItems.Select(i => Path.GetFileName(i.FileName)).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void AutoMarkAndSameFolderMarkTheRightImages()
        {
            string dir;
            MainForm form = SearchJobTests.SearchThroughMainForm(out dir);
            try
            {
                ImageListView list = MainFormTests.Get<ImageListView>(form, "imageListView");
                // The default rule spares the largest file of each group: of the equal copies
                // a.jpg and a_copy.jpg, one.
                ClickAndMark(form, MainFormTests.Get<ToolStripButton>(form, "AutoMarkButton"));
                // Five images in two groups: one of the equal pair is spared, and so is the
                // largest of b's group. That leaves three marked.
                Assert.Equal(3, Checked(list).Length);
                // Taking both equal copies out must leave exactly the two small files, so the
                // third mark is whichever of a.jpg and a_copy.jpg was not spared.
                Assert.Equal(new[] { "a_small.jpg", "b_small.jpg" }, Checked(list).Except(new[] { "a.jpg", "a_copy.jpg" }));

                list.Items.FocusedItem = list.Items.First(i => i.FileName.EndsWith("b_small.jpg"));
                // With b_small.jpg focused, its folder becomes the rule's value. a_small.jpg was
                // marked before and is absent now, so these marks replace the earlier ones.
                ClickAndMark(form, MainFormTests.Get<ToolStripMenuItem>(form, "sameFolderToolStripMenuItem"));
                Assert.Equal(new[] { "a_copy.jpg", "b_small.jpg" }, Checked(list));

                // "same format" is a multi-value rule: JPEG marks b_small.jpg, not b.png.
                ClickAndMark(form, MainFormTests.Get<ToolStripMenuItem>(form, "sameFormatToolStripMenuItem"));
                Assert.Contains("b_small.jpg", Checked(list));
                Assert.DoesNotContain("b.png", Checked(list));

                // In the selected-groups scope, a group whose first item is deleted does not take
                // the selection of the group before it.
                Assert.Equal(5, StatisticsPanelTests.Filtered(form, MainFormTests.Get<ToolStripMenuItem>(form, "folderToolStripMenuItem").PerformClick).Length);
                // Clears every mark and selects only b.png, so the selected-groups scope covers
                // b's group alone.
                foreach (ImageListViewItem item in list.Items)
                {
                    item.Checked = false;
                    item.Selected = item.FileName.EndsWith("b.png");
                }
                ((TFileRecord)list.Items.First(i => i.FileName.EndsWith("a.jpg")).Tag).isDeleted = true;
                MainFormTests.Get<ApplicationObject>(form, "AppObject").autoMarkParameter.AutoMarkScopeOption = AutoMarkScopeOptionEnum.SelectedGroups;
                ClickAndMark(form, MainFormTests.Get<ToolStripButton>(form, "AutoMarkButton"));
                Assert.Equal(new[] { "b_small.jpg" }, Checked(list));

                // A folder rule's editor given a "starts with" rule and then an "is" rule keeps
                // the second one as "is".
                FolderFilterControl editor = new FolderFilterControl();
                editor.SetFilter((StringFilter)BaseFilter.CreateFilterFromFilterStr("FolderFilter>starts with>/p"));
                StringFilter plain = (StringFilter)BaseFilter.CreateFilterFromFilterStr("FolderFilter>is>/p");
                editor.SetFilter(plain);
                // The second rule's mode must still read "is" after the editor first held a
                // "starts with" rule.
                Assert.Equal("is", plain.UIFilterMatchModeStr);
            }
            finally
            {
                MainFormTests.Close(form);
            }
        }

        [Fact]
        public void NextMarkedFromTheLastMarkedWrapsToTheFirst()
        {
            string dir;
            MainForm form = SearchJobTests.SearchThroughMainForm(out dir);
            try
            {
                ImageListView list = MainFormTests.Get<ImageListView>(form, "imageListView");
                // Items 0 and 2 are marked, and item 2, the last marked one, has the focus.
                list.Items[0].Checked = true;
                list.Items[2].Checked = true;
                list.Items.FocusedItem = list.Items[2];
                // RefreshStat is private, so it is invoked through reflection after the marks
                // change and before the next-marked button is used.
                form.GetType().GetMethod("RefreshStat", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                Button next = MainFormTests.Get<Button>(form, "GoToNextMarkedButton");
                next.PerformClick();
                // At the wrap a rounded notice says so, then fades and closes.
                NotifyForm notice = Application.OpenForms.OfType<NotifyForm>().Single();
                Assert.True(notice.Visible);
                Assert.True(MainFormTests.Get<Label>(notice, "EndLabel").Visible);
                Assert.NotNull(notice.Region);
                // Pump runs the message loop until the notice has disposed itself, and throws a
                // TimeoutException after 60 seconds.
                MainFormTests.Pump(() => notice.IsDisposed);
                // The wrap moves both focus and selection to item 0 and takes the selection off
                // item 2.
                Assert.Same(list.Items[0], list.Items.FocusedItem);
                Assert.True(list.Items[0].Selected);
                Assert.False(list.Items[2].Selected);
            }
            finally
            {
                MainFormTests.Close(form);
            }
        }
    }
}
