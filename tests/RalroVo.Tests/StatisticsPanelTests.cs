/*
 * Tests the statistics panel beside the duplicate list: the folder tree and its context menu, the
 * format filters, the file copies chart with its auto-mark link, and the per-folder image counts.
 * The helpers find tree nodes by their folder tag and run a filter action, then wait for the list
 * to be rebuilt. They also call non-public event methods such as OnNodeMouseClick through
 * reflection, standing in for mouse clicks.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Manina.Windows.Forms;
using RalroVo.Statistics;
using Xunit;

namespace RalroVo.Tests
{
    public class StatisticsPanelTests
    {
        /// <summary>
        /// Fills the folder tree by "display full path" and returns the folder's node.
        /// </summary>
        static TreeNode FolderNode(MainForm form, string folder)
        {
            // The click fills the tree with full-path nodes, whose tags can then be matched
            // against the folder.
            MainFormTests.Get<ToolStripMenuItem>(form, "displayFullPathToolStripMenuItem").PerformClick();
            return FindNode(form, folder);
        }

        internal static TreeNode FindNode(MainForm form, string folder)
        {
            TreeView tree = MainFormTests.Get<TreeView>(form, "StatTreeview");
            Func<TreeNodeCollection, TreeNode> find = null;
            // Node tags hold folders in the form Folderize gives, so the path is converted the
            // same way before comparing.
            string tag = ApplicationObject.Folderize(folder);
            // Depth first: each node yields itself if its tag matches, or else the first match in
            // its subtree, and null if nothing matches. find is declared before assignment so that
            // the lambda can call itself.
            find = nodes => nodes.Cast<TreeNode>().Select(n => (string)n.Tag == tag ? n : find(n.Nodes)).FirstOrDefault(n => n != null);
            return find(tree.Nodes);
        }

        /// <summary>
        /// Runs a filter action and waits until the list is rebuilt.
        /// </summary>
        internal static string[] Filtered(MainForm form, Action action)
        {
            ApplicationObject ao = MainFormTests.Get<ApplicationObject>(form, "AppObject");
            ToolStripDropDownButton view = MainFormTests.Get<ToolStripDropDownButton>(form, "ViewDropDownButton");
            // Cleared first so that the wait needs a fresh finish caused by this action. An
            // enabled view button is the second sign that the rebuild is done.
            ao.searchStatus.isFinished = false;
            action();
            MainFormTests.Pump(() => ao.searchStatus.isFinished && view.Enabled);
            return MainFormTests.Get<ImageListView>(form, "imageListView").Items.Select(i => Path.GetFileName(i.FileName)).OrderBy(n => n).ToArray();
        }

        static void Raise(object control, string method, EventArgs e)
        {
            // Invokes the named non-public instance method with its one event argument, as the
            // control would when the event happens.
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        [Fact]
        public void TheMenuActsOnTheRightClickedNode()
        {
            string dir;
            MainForm form = SearchJobTests.SearchThroughMainForm(out dir);
            try
            {
                TreeView tree = MainFormTests.Get<TreeView>(form, "StatTreeview");
                TreeNode copies = FolderNode(form, Path.Combine(dir, "copies"));
                // The right click must make copies the node the menu acts on. The filter then
                // keeps groups with a file in copies, which is all of a's group, including
                // nested/deep/a_copy.jpg.
                Raise(tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(copies, MouseButtons.Right, 1, 0, 0));
                ToolStripMenuItem filter = MainFormTests.Get<ToolStripMenuItem>(form, "filterGroupsContainThisToolStripMenuItem");
                Assert.Equal(new[] { "a.jpg", "a_copy.jpg", "a_small.jpg" }, Filtered(form, filter.PerformClick));
            }
            finally
            {
                MainFormTests.Close(form);
            }
        }

        [Fact]
        public void ShowAllAfterShowOnlyThisBringsBackTheHiddenImages()
        {
            string dir;
            MainForm form = SearchJobTests.SearchThroughMainForm(out dir);
            try
            {
                TreeView tree = MainFormTests.Get<TreeView>(form, "StatTreeview");
                // Each group keeps one image under nested, and a group of one is hidden.
                tree.SelectedNode = FolderNode(form, Path.Combine(dir, "nested"));
                ToolStripMenuItem showOnly = MainFormTests.Get<ToolStripMenuItem>(form, "showOnlyThisFormatToolStripMenuItem");
                // Under the filter each group keeps a single image, so the list is empty. The Show
                // All label must bring all five back.
                Assert.Empty(Filtered(form, showOnly.PerformClick));
                string[] all = { "a.jpg", "a_copy.jpg", "a_small.jpg", "b.png", "b_small.jpg" };
                Assert.Equal(all, Filtered(form, () => Raise(MainFormTests.Get<Label>(form, "ShowAllDuplicatesBCLabel"), "OnClick", EventArgs.Empty)));
            }
            finally
            {
                MainFormTests.Close(form);
            }
        }
    

        [Fact]
        public void FileCopiesChartsTheCopiesAndAutoMarkMarksThem()
        {
            // A separate folder: a.jpg and its byte copy, and b.png with a smaller JPEG drawing of
            // the same scene.
            string dir = TestImages.NewFolder();
            string a = TestImages.Draw(Path.Combine(dir, "a.jpg"), 320, 240, 11, ImageFormat.Jpeg);
            File.Copy(a, Path.Combine(dir, "a_copy.jpg"));
            TestImages.Draw(Path.Combine(dir, "b.png"), 400, 300, 12, ImageFormat.Png);
            TestImages.Draw(Path.Combine(dir, "b_small.jpg"), 200, 150, 12, ImageFormat.Jpeg);
            MainForm form = SearchJobTests.SearchThroughMainForm(out dir, dir);
            try
            {
                ContextMenuStrip menu = MainFormTests.Get<ContextMenuStrip>(form, "StatCompMenuStrip");
                // The chart's menu item is found by its text "File copies".
                menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "File copies").PerformClick();
                Chart chart = MainFormTests.Get<Chart>(form, "StatCompChart");
                Assert.Equal(new double[] { 2, 2 }, chart.Series["Data"].Points.Select(p => p.YValue));
                // The link's click is raised directly, with a null link.
                Raise(MainFormTests.Get<LinkLabel>(form, "StatAutoMarkLinkLabel"), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(null));
                ImageListView list = MainFormTests.Get<ImageListView>(form, "imageListView");
                // Only the byte-equal pair is marked, and the info label counts 2 of the 4 images.
                Assert.Equal(new[] { "a.jpg", "a_copy.jpg" }, list.CheckedItems.Select(i => Path.GetFileName(i.FileName)).OrderBy(n => n));
                Assert.Equal("2 of 4 photos marked", MainFormTests.Get<Label>(form, "InfoLabel").Text);
            }
            finally
            {
                MainFormTests.Close(form);
            }
        }

        [Fact]
        public void TheFoldersSelectorShowsTheNestedTree()
        {
            string dir;
            MainForm form = SearchJobTests.SearchThroughMainForm(out dir);
            try
            {
                // Index 0 of the selector switches the statistics tabs to the folder page.
                MainFormTests.Get<ComboBox>(form, "StatSelectorComboBox").SelectedIndex = 0;
                Assert.Same(MainFormTests.Get<TabPage>(form, "FolderPage"), MainFormTests.Get<TabControl>(form, "StatTabs").SelectedTab);
                // nested holds b_small.jpg, and nested/deep a_copy.jpg under it.
                var nested = (StatTreeNode)FindNode(form, Path.Combine(dir, "nested"));
                Assert.Equal(2u, nested.ImageCount);
                // Its one child is deep.
                Assert.Single(nested.Nodes);

                // A picture right in the drive root is counted on the root's node.
                TDuplicateGroup group = new TDuplicateGroup();
                // A hand-built group holds one record named by the test folder's drive root plus
                // a.jpg.
                group.Members.Add(new TFileRecord { name = Path.GetPathRoot(dir) + "a.jpg" });
                TDuplicateGroups groups = new TDuplicateGroups();
                groups.groupList.Add(group);
                FolderStatFormingTask task = new FolderStatFormingTask(groups);
                task.ClusterStats();
                // After ClusterStats, the root's entry in propMapperDict must count that one
                // image.
                Assert.Equal(1u, task.propMapperDict[Path.GetPathRoot(dir)].ImageCount);
            }
            finally
            {
                MainFormTests.Close(form);
            }
        }
    }
}
