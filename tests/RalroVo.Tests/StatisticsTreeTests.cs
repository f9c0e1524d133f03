using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Manina.Windows.Forms;
using Xunit;

namespace RalroVo.Tests
{
    public class StatisticsTreeTests
    {
        /// <summary>
        /// Fills the folder tree by "display full path" and returns the folder's node.
        /// </summary>
        static TreeNode FolderNode(MainForm form, string folder)
        {
            MainFormTests.Get<ToolStripMenuItem>(form, "displayFullPathToolStripMenuItem").PerformClick();
            TreeView tree = MainFormTests.Get<TreeView>(form, "StatTreeview");
            Func<TreeNodeCollection, TreeNode> find = null;
            string tag = ApplicationObject.Folderize(folder).ToLower();
            find = nodes => nodes.Cast<TreeNode>().Select(n => (string)n.Tag == tag ? n : find(n.Nodes)).FirstOrDefault(n => n != null);
            return find(tree.Nodes);
        }

        /// <summary>
        /// Runs a filter action and waits until the list is rebuilt.
        /// </summary>
        static string[] Filtered(MainForm form, Action action)
        {
            ApplicationObject ao = MainFormTests.Get<ApplicationObject>(form, "AppObject");
            ToolStripDropDownButton view = MainFormTests.Get<ToolStripDropDownButton>(form, "ViewDropDownButton");
            ao.searchStatus.isFinished = false;
            action();
            MainFormTests.Pump(() => ao.searchStatus.isFinished && view.Enabled);
            return MainFormTests.Get<ImageListView>(form, "imageListView").Items.Select(i => Path.GetFileName(i.FileName)).OrderBy(n => n).ToArray();
        }

        static void Raise(object control, string method, EventArgs e)
        {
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
                Assert.Empty(Filtered(form, showOnly.PerformClick));
                string[] all = { "a.jpg", "a_copy.jpg", "a_small.jpg", "b.png", "b_small.jpg" };
                Assert.Equal(all, Filtered(form, () => Raise(MainFormTests.Get<Label>(form, "ShowAllDuplicatesBCLabel"), "OnClick", EventArgs.Empty)));
            }
            finally
            {
                MainFormTests.Close(form);
            }
        }
    }
}
