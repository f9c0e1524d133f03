/*
 * Deletes the images marked in the list view, runs the statistics panel and the Find box, all over
 * the duplicate groups held in AppObject. DeleteButton_Click checks the trial limit and the marks,
 * asks for confirmation, asks once per drive that has no recycle bin and stores each answer in
 * AppObject.RecycleBinSkipDict. DeleteCheckedFile then resets the progress state and starts
 * DeleteCheckedFileTask on a background task, which hands control back to the UI thread through
 * imageListView.Invoke when it ends. RefreshStat recomputes AppObject.duplicateStat and redraws
 * the chart, while the folder tree and the Compare chart are built from duplicateGroupsFiltered.
 * Several handlers share one sequence: set filterParameter, disable the toolbar, clear the list,
 * wire OnSearchFinished, call FilterDuplicates, then reset filterParameter.
 */
using System;
using System.Collections.Generic;

using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;


using System.IO;

using System.Security.Cryptography;

using FentaVex.Progress;
using NLog;
using Manina.Windows.Forms;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;
using RalroVo.Filter;
using RalroVo.Statistics;

using Microsoft.VisualBasic.FileIO;

using System.Security;
using System.Data.SQLite;


namespace RalroVo
{
    public partial class MainForm : Form
    {
        // sorting function for statistics TreeView
        class NodeSorter : System.Collections.IComparer
        {
            /// <summary>
            /// Orders statistics tree nodes so that higher ImageCount comes first: for counts 5 and
            /// 3, sNode.ImageCount.CompareTo(fNode.ImageCount) is 3.CompareTo(5), which is
            /// negative, so the node with 5 goes first.
            /// </summary>
            public int Compare(object x, object y)
            {
                // Both arguments are cast with as, so the tree must hold only StatTreeNode items
                // for the comparisons below to work.
                var fNode = x as RalroVo.Statistics.StatTreeNode;
                var sNode = y as RalroVo.Statistics.StatTreeNode;

                // Nodes with more duplicates sort first, and ties fall back to text order.
                if (fNode.ImageCount != sNode.ImageCount)
                    return sNode.ImageCount.CompareTo(fNode.ImageCount);

                // Equal counts fall back to the culture-sensitive string CompareTo on the node
                // text, so ties read alphabetically.
                return fNode.Text.CompareTo(sNode.Text);
            }
        }

        #region DeleteCheckedFile Event Handler
        /// <summary>
        /// Runs on a background task started by DeleteCheckedFile. For each record it checks for
        /// cancel, skips drives marked to skip, counts trial deletions, saves the thumbnail,
        /// deletes the file, marks the record and updates the databases. A failure on one file is
        /// traced and the loop moves on to the next.
        /// </summary>
        private void DeleteCheckedFileTask(List<TFileRecord> recList)
        {
            string path;
            foreach (var r in recList)
            {
                try
                {
                    // Cancel is checked only between files, so the file in progress always
                    // finishes; break still reaches the finish handler after the loop.
                    if (AppObject.isCanceled)
                        break;

                    // The path is lowercased before taking its root, the same way
                    // DeleteButton_Click builds its keys, so "D:\Photos\a.jpg" gives "d:\" in both
                    // places.
                    path = Path.GetPathRoot(r.name.ToLower());
                    // A value of true means the user chose Ignore for a drive without a recycle
                    // bin, so its files are left untouched. Note that continue also jumps past the
                    // progress increment at the end of the loop body.
                    if (AppObject.RecycleBinSkipDict.ContainsKey(path) && AppObject.RecycleBinSkipDict[path] == true)
                        continue;

                    // Unlicensed runs only: both counters go up before the file is touched. With a
                    // limit of L, the file that brings DeletedCount to L+1 is not deleted; the
                    // prompt is shown and the loop stops.
                    if (AppObject.RgnRec.intNullMe(AppObject.RgnRec.SN) != AppObject.RgnRec.trueRes)
                    {
                        AppObject.TrlRec.DeletedCount += 1;
                        AppObject.SessionDeleteCount += 1;
                        if (AppObject.TrlRec.DeletedCount > AppObject.TrlRec.TrLimit)
                        {
                            // Invoke is synchronous, so the worker waits on the UI thread's dialog
                            // before it breaks out of the loop.
                            imageListView.Invoke((Action)(() => DeleteCheckedFileTrialEnd_Handler()));
                            break;
                        }
                    }

                    // sqlite needs to handle multi thread concurrency
                    SaveThumbnailToDatabase(r);

                    // The setting picks recycle bin or permanent delete. If DeleteFile throws, the
                    // steps after it are skipped for this file, so the record is not marked and
                    // the database rows stay.
                    if (!AppObject.appSettings.DeleteSettings.IsDeletePermanently)
                        FileSystem.DeleteFile(r.name, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
                    else
                        FileSystem.DeleteFile(r.name, UIOption.OnlyErrorDialogs, RecycleOption.DeletePermanently);


                    // Runs only once the file call has returned, so the record changes only for
                    // files the delete call accepted.
                    r.DeleteItem(r, r);

                    // Update database for removing file record
                    UpdateDatabasesOnDelete(r);
                }
                catch (Exception ex)
                {
                    // Errors go only to the trace output; the user sees no message here beyond any
                    // error dialog from DeleteFile.
                    Trace.WriteLine("(DeleteCheckedFile) " + ex.Message);
                }

                // Progress advances for every record that reaches this point, failed ones
                // included. Records that hit continue or break do not reach it.
                AppObject.searchStatus.ProgressValue += 1;
            }
            // Reached after a normal end, a cancel or a trial stop alike, and it hands the
            // clean-up to the UI thread.
            this.imageListView.Invoke((Action)(() => DeleteCheckedFileFinished_Handler()));
        }

        /// <summary>
        /// Runs on the UI thread through Invoke from the worker. Yes opens the purchase flow with
        /// the "trial_end" source tag.
        /// </summary>
        private void DeleteCheckedFileTrialEnd_Handler()
        {
            DialogResult dialogResult = MessageBox.Show(this,
                "You have exceeded trial version limitation (delete up to 30 images). Would you like to purchase a license key now ?",
                "", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);

            if (dialogResult == DialogResult.Yes)
            {
                AppObject.BuyNow("trial_end");
            }
        }

        /// <summary>
        /// Operation after delete finished
        /// </summary>
        private void DeleteCheckedFileFinished_Handler()
        {
            // Update 1.3, remove item from image list view
            ImageListView_ShowDeletedItems(AppObject.appSettings.IsHideDeletedImages);

            // After deletions some groups may be left with too few members, so those groups and
            // orphaned headers are hidden again while that setting is on.
            if (AppObject.appSettings.IsHideEmptyGroups)
            {
                HideGroupsWithNoDuplicate();
                ImageListView_HideOrphanedGroups();
            }

            // Drops cached thumbnails before the refreshed view redraws.
            imageListView.ClearThumbnailCache();
            // Reattaches the handler removed in DeleteCheckedFile. The two must stay paired, or
            // checkbox clicks fire twice or stop firing.
            imageListView.ItemCheckBoxClick += new ItemCheckBoxClickEventHandler(this.imageListView_ItemCheckBoxClick);
            RefreshStat();
            // Marks the progress run as finished before SetProgressStatus hides the progress
            // display.
            AppObject.searchStatus.isFinished = true;
            SetProgressStatus(false, false, false);

            MainTabControl.SelectedTab = imageListViewPage;
            ItemCountPanel.Visible = true;

            ZoomTrackbar.Visible = true;
            BottomPanel.Visible = true;
            BottomPanel.Height = 30;

            GroupCountPanel.Visible = true;

            // Disabled during the run by PrepareDeleteProgress, the tool strip menu is switched
            // back here.
            SetToolstripMenuEnabled(false);
        }

        /// <summary>
        /// Disables the action buttons and resets searchStatus to a single 100 percent partition.
        /// It also clears isCanceled so a cancel from an earlier run does not stop this one at
        /// once.
        /// </summary>
        private void PrepareDeleteProgress(string title, int count)
        {
            SetToolStripItemDisabledList(new List<ToolStripItem>() { SearchButton2, AutoMarkButton, DeleteButton, ViewDropDownButton, SearchButton });
            SetToolstripMenuEnabled(true);

            AppObject.isCanceled = false;

            AppObject.searchStatus.Reset();
            // The format fills in as title, done and total, so a delete of 10 files shows
            // "Deleting images 3/10" after the third one.
            AppObject.searchStatus.progressPartitionList.Add(new ProgressPartition() { progressStrFormat = title + " {0}/{1}", percentage = 100, isIndeterminate = false });
            AppObject.searchStatus.isFinished = false;
            AppObject.searchStatus.ProgressValue = 0;
            AppObject.searchStatus.TotalCount = count;
        }

        /// <summary>
        /// Delete all file from file list
        /// </summary>
        private void DeleteCheckedFile(List<TFileRecord> recList)
        {
            // TotalCount is the full list size, including files on skipped drives, so progress may
            // stop short of the total.
            PrepareDeleteProgress("Deleting images", recList.Count);
            SetProgressStatus(true, AppObject.isCanceled, true);

            // Removing a new delegate instance works because delegate equality matches on target
            // and method. Checkbox clicks are ignored until the finish handler attaches the
            // handler again.
            imageListView.ItemCheckBoxClick -= new ItemCheckBoxClickEventHandler(this.imageListView_ItemCheckBoxClick);

            // The task is started and not awaited, so the click handler returns at once and the UI
            // stays responsive. All UI work from the task goes through Invoke.
            Task deleteTask = new Task(() => DeleteCheckedFileTask(recList));
            deleteTask.Start();
        }
        #endregion

        #region DeleteButton Click
        /// <summary>
        /// Steps in order: trial check, at least one mark, confirmation form, recycle-bin warnings
        /// per drive, then the background delete. Any Cancel along the way aborts before a file is
        /// touched.
        /// </summary>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult;
            // Unlicensed users already past the limit get the purchase prompt and nothing is
            // deleted.
            if (AppObject.RgnRec.intNullMe(AppObject.RgnRec.SN) != AppObject.RgnRec.trueRes && AppObject.TrlRec.DeletedCount > AppObject.TrlRec.TrLimit)
            {
                dialogResult = MessageBox.Show(this,
                   "You have exceeded trial version limitation (delete up to 30 images). Would you like to purchase a license key now ?",
                   "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dialogResult == DialogResult.Yes)
                    AppObject.BuyNow("trial_end");

                return;
            }
            if (imageListView.CheckedItems.Count == 0)
            {
                MessageBox.Show(this, "Please mark at least an image first", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Only Yes from the confirmation form goes on; any other result returns.
            dialogResult = deleteForm.ShowDialog();
            if (dialogResult != DialogResult.Yes)
                return;

            // A fresh dictionary on each run, so recycle-bin answers last for one delete only.
            AppObject.RecycleBinSkipDict = new Dictionary<string, bool>();

            // Trace output only; it lists the drive roots whose recycle-bin status is known.
            Trace.WriteLine(AppObject.RecycleBinStatusDict.Count);
            foreach (var letter in AppObject.RecycleBinStatusDict.Keys)
            {
                Trace.WriteLine(letter);
            }

            // Go through all of th checked file, check if the
            // drive has recycle bin or not
            if (!AppObject.appSettings.DeleteSettings.IsDeletePermanently)
            {
                // Checked only when sending to the recycle bin, since permanent deletes do not
                // need one.
                foreach (ImageListViewItem item in imageListView.CheckedItems)
                {
                    var rec = item.Tag as TFileRecord;

                    // Lowercased so the key matches the one DeleteCheckedFileTask builds.
                    // RecycleBinStatusDict is read with its indexer, so it must hold an entry for
                    // every root that occurs.
                    var root = Path.GetPathRoot(rec.name.ToLower());

                    // If for certain drive, there's option to supress dialog then skip check
                    if (!AppObject.RecycleBinStatusDict[root] && !AppObject.RecycleBinSkipDict.ContainsKey(root))
                    {
                        // Focuses and scrolls to the first file on that drive so the user sees
                        // what the warning is about.
                        imageListView.Items.FocusedItem = item;
                        imageListView.EnsureVisible(item.Index);

                        // If that root drive has no recycle bin, then warn user
                        DialogResult warningResult;

                        // Each root is warned at most once, since the answer is stored in
                        // RecycleBinSkipDict. Cancel or any unlisted result aborts everything;
                        // Ignore stores true and skips that drive; OK stores false and deletes
                        // there anyway.
                        warningResult = (new WarnNoRecycleBinForm(root)).ShowDialog(this);

                        // if it says okay, then proceed
                        if (warningResult == DialogResult.Cancel)
                            return;
                        else if (warningResult == DialogResult.Ignore)
                            AppObject.RecycleBinSkipDict.Add(root, true);
                        else if (warningResult == DialogResult.OK)
                            AppObject.RecycleBinSkipDict.Add(root, false);
                        else
                            return;

                    }
                }
            }

            // dialogResult still holds the confirmation form's Yes here, since any other answer
            // returned earlier.
            if (dialogResult == DialogResult.Yes)
            {
                // Every checked record goes into the list, including those on skipped drives; the
                // worker filters those out by root.
                List<TFileRecord> recList = new List<TFileRecord>();
                foreach (ImageListViewItem item in imageListView.CheckedItems)
                {
                    recList.Add(item.Tag as TFileRecord);
                }

                DeleteCheckedFile(recList);
            }



        }
        #endregion


        #region HideEmptyGroupsToolstripItem
        /// <summary>
        /// Toggles hiding of empty groups. While it is on, the hide-deleted item is forced on and
        /// disabled; turning it off re-adds hidden items but leaves hide-deleted checked.
        /// </summary>
        private void hideEmptyGroupsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var menu = (ToolStripMenuItem)sender;
            menu.Checked = !menu.Checked;
            AppObject.appSettings.IsHideEmptyGroups = menu.Checked;

            hideDeletedImagesToolStripMenuItem.Enabled = !AppObject.appSettings.IsHideEmptyGroups;

            if (AppObject.appSettings.IsHideEmptyGroups)
            {
                // The hide-deleted handler toggles its item, so it is called only when that item
                // is unchecked, to end up checked.
                if (!hideDeletedImagesToolStripMenuItem.Checked)
                    hideDeletedImagesToolStripMenuItem_Click(hideDeletedImagesToolStripMenuItem, null);

                HideGroupsWithNoDuplicate();
                ImageListView_HideOrphanedGroups();
            }
            else
            {
                ImageListView_ReaddHidden(0);
            }

            RefreshStat();
        }
        #endregion

        #region HideDeletedImagesToolstripItem
        /// <summary>
        /// Toggles hiding of deleted items, applies it to the list view and re-adds hidden items
        /// when it is switched off.
        /// </summary>
        private void hideDeletedImagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var menu = (ToolStripMenuItem)sender;
            menu.Checked = !menu.Checked;
            AppObject.appSettings.IsHideDeletedImages = menu.Checked;

            ImageListView_ShowDeletedItems(AppObject.appSettings.IsHideDeletedImages);

            if (!AppObject.appSettings.IsHideDeletedImages)
                ImageListView_ReaddHidden(1);

            RefreshStat();
        }
        #endregion

        #region CategorizeRec
        /// <summary>
        /// Builds the chain of folders from the drive root down to the file's folder and writes
        /// each one to the trace. For "C:\a\b\x.jpg" it yields "C:\", "C:\a\", "C:\a\b\"; a file
        /// directly in "C:\" yields only "C:\".
        /// </summary>
        public void CategorizeRec(string fn)
        {
            var root = Path.GetPathRoot(fn);
            var folderList = new List<string>();

            // Walk up from the file's folder to the drive root
            var folder = Path.GetDirectoryName(fn);
            // The loop ends when GetFullPath climbs to a string equal to the root, which is why
            // every entry carries the trailing backslash that the root also has.
            while (folder != root)
            {
                if (folder.Length > 0 && folder[folder.Length - 1] != '\\')
                    folder += "\\";

                folderList.Insert(0, folder);
                // Combining with "..\" and normalizing climbs one level, for example "C:\a\b\"
                // becomes "C:\a\".
                folder = Path.GetFullPath(Path.Combine(folder, "..\\"));
            }
            folderList.Insert(0, folder);

            foreach (var f in folderList)
            {
                // DirectoryInfo.Name of "C:\a\b\" is "b", and for the root it is "C:\".
                var name = new DirectoryInfo(f).Name;
                Trace.WriteLine(f);
                Trace.WriteLine("ss > " + name);
            }
        }
        #endregion

        #region displayToolStripMenuItem Click
        private void displayToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Loads a saved search into the view. The database is opened on first use, and the
        /// callbacks are wired before LoadLastSearch so that found groups and the finish event
        /// reach this form.
        /// </summary>
        private void display3ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (AppObject.lastSearchDB == null)
            {
                AppObject.InitLastSearchDB();
            }


            SetToolStripItemDisabledList(new List<ToolStripItem>() { AutoMarkButton, DeleteButton, ViewDropDownButton, SearchButton });

            AppObject.OnDuplicateFoundEventDelegate = new ApplicationObject.DuplicateFoundEventDelegate(OnDuplicateFound);
            AppObject.OnSearchFinished = new ApplicationObject.SearchFinishedEventDelegate(OnSearchFinished);
            SetProgressStatus(true, false, false);
            AppObject.LoadLastSearch(AppObject.lastSearchDB, "TESZZZT");
        }
        #endregion
        #region traceTestToolstripItemMenuclick
        /// <summary>
        /// Writes two tab-separated dumps to AppDataFolder, each overwritten on every run. The
        /// first lists each member of the filtered groups with its name, vgid, deleted flag and
        /// auto-removed flag; the second lists each list view item's file name in view order.
        /// </summary>
        private void traceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var listToWrite = new List<string>();
            foreach (var group in AppObject.duplicateGroupsFiltered.groupList)
                foreach (var rec in group.Members)
                    listToWrite.Add(string.Format("{0}\t{1}\t{2}\t{3}", new object[] { rec.name, rec.vgid, rec.isDeleted, rec.isAutoRemovedNoDup }));
            File.WriteAllLines(Path.Combine(AppObject.AppDataFolder, "test-groups.txt"), listToWrite);

            // imageListView

            listToWrite.Clear();
            for (int i = 0; i < imageListView.Items.Count; i++)
            {
                var item = imageListView.Items[i];
                listToWrite.Add(string.Format("{0}", item.FileName));
            }
            File.WriteAllLines(Path.Combine(AppObject.AppDataFolder, "test-imglistview.txt"), listToWrite);

        }

        /// <summary>
        /// Traces the list view index of every member of the filtered groups. The cast needs the
        /// "imagelistviewitem" key on each record, or the lookup throws.
        /// </summary>
        private void EXperimentStripButton_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("duplicateGroupFiltered");
            foreach (var group in AppObject.duplicateGroupsFiltered.groupList)
            {
                foreach (var rec in group.Members)
                {
                    var item = (ImageListViewItem)rec.LinkedObjectDict["imagelistviewitem"];
                    Trace.WriteLine(item.Index);
                }
            }
        }

        #endregion
        #region exportToTextToolStripMenuItem_Click

        /// <summary>
        /// Exports the names from duplicateGroups, not the filtered set, one per line, overwriting
        /// "duplicates.txt" in AppDataFolder.
        /// </summary>
        private void exportToTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var fn = Path.Combine(AppObject.AppDataFolder, "duplicates.txt");
            using (StreamWriter sw = System.IO.File.CreateText(fn))
            {
                foreach (var rec in AppObject.duplicateGroups.GetAllRecords())
                {
                    sw.WriteLine(rec.name);
                }
            }
        }
        #endregion

        #region openToolStripMenuItem_Click
        /// <summary>
        /// The node's Tag holds a path, and Process.Start hands it to the shell to open.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var node = StatTreeview.SelectedNode as RalroVo.Statistics.StatTreeNode;
            if (node == null)
                return;

            Process.Start(node.Tag.ToString());
        }
        #endregion
        
        #region filterGroupsContainThisToolStripMenuItem_Click
        /// <summary>
        /// Refilters to the groups that contain the selected folder. The folder is lowercased and
        /// group mode is on, as opposed to showOnlyThisFormat, which turns group mode off.
        /// </summary>
        private void filterGroupsContainThisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var node = StatTreeview.SelectedNode as RalroVo.Statistics.StatTreeNode;
            if (node == null)
                return;
            
            // Folderize normalizes the folder form of the path before lowercasing, so the
            // comparison in the filter works on one letter case.
            AppObject.filterParameter.FilterFolder = ApplicationObject.Folderize(node.Tag.ToString()).ToLower();
            AppObject.filterParameter.IsFilterGroupMode = true;
            Trace.WriteLine(AppObject.filterParameter.FilterFolder);
            
            SetToolStripItemDisabledList(new List<ToolStripItem>() { AutoMarkButton, DeleteButton, ViewDropDownButton, SearchButton });

            // The list is emptied and grouping turned off before refiltering, with layout
            // suspended while the results come in through OnSearchFinished.
            imageListView.Items.Clear();
            imageListView.GroupColumn = -1;
            imageListView.SuspendLayout();

            AppObject.isCanceled = false;
            AppObject.OnSearchFinished = new ApplicationObject.SearchFinishedEventDelegate(OnSearchFinished);
            AppObject.FilterDuplicates();
            // The parameters are reset as soon as FilterDuplicates returns, so each filter run
            // starts from a clean filterParameter.
            AppObject.filterParameter.Reset();
            SetProgressStatus(true, AppObject.isCanceled, false);
        }
        #endregion
        #region ShowAllDuplicatesBCLabel_Click(object sender, EventArgs e)
        /// <summary>
        /// Clears only the folder filter and reruns the filter; IsFilterGroupMode is left as it is.
        /// </summary>
        private void ShowAllDuplicatesBCLabel_Click(object sender, EventArgs e)
        {
            AppObject.filterParameter.FilterFolder = "";
            Trace.WriteLine(AppObject.filterParameter.FilterFolder);

            SetToolStripItemDisabledList(new List<ToolStripItem>() { AutoMarkButton, DeleteButton, ViewDropDownButton, SearchButton });

            imageListView.Items.Clear();
            imageListView.GroupColumn = -1;
            imageListView.SuspendLayout();

            AppObject.isCanceled = false;
            AppObject.OnSearchFinished = new ApplicationObject.SearchFinishedEventDelegate(OnSearchFinished);
            AppObject.FilterDuplicates();
            AppObject.filterParameter.Reset();
            SetProgressStatus(true, AppObject.isCanceled, false);

        }
        #endregion
        #region displayFullPathToolstripItemMenuclick
        /// <summary>
        /// Switches between a nested tree and flat full-path nodes, then rebuilds the tree.
        /// </summary>
        private void displayFullPathToolStripMenuItem_Click(object sender, EventArgs e)
        {
            displayFullPathToolStripMenuItem.Checked = !displayFullPathToolStripMenuItem.Checked;
            RefreshStatTree();
        }

        /// <summary>
        /// Builds the folder tree from the filtered groups, flat when "display full path" is checked.
        /// </summary>
        private void RefreshStatTree()
        {
            // Recalculate
            StatTreeview.Nodes.Clear();
            // ClusterStats runs synchronously over the filtered groups and must finish before
            // rootNode is added below.
            var v = new FolderStatFormingTask(AppObject.duplicateGroupsFiltered);
            v.isFullPath = displayFullPathToolStripMenuItem.Checked;
            v.ClusterStats();

            // BeginUpdate and EndUpdate keep the tree from redrawing while nodes are added, sorted
            // and expanded.
            StatTreeview.BeginUpdate();
            StatTreeview.Nodes.Add(v.rootNode);
            StatTreeview.TreeViewNodeSorter = new NodeSorter();
            StatTreeview.Sort();
            StatTreeview.ExpandAll();

            StatTreeview.EndUpdate();
            // Selects the root so the context-menu actions always have a node to work on.
            StatTreeview.SelectedNode = StatTreeview.Nodes[0];
        }
        #endregion
        
        #region Statistics panel: selector, Compare menu and its links
        /// <summary>
        /// Stays null until a Compare menu item is chosen. RefreshStatPage and both link handlers
        /// use it without a check, so a comparator page must be shown first.
        /// </summary>
        private StatComparator statComparator;

        /// <summary>
        /// Fills the Compare menu. Each item's Tag pairs a comparator with the FilterValue it sets.
        /// </summary>
        private void AddStatCompMenuItems()
        {
            // One instance per size kind is shared by its "smaller" and "bigger" items, so
            // choosing an item rewrites FilterValue on that shared instance. Menu order is file
            // smaller, file bigger, image smaller, image bigger, then file copies.
            StatComparator fileSize = new StatFileSize(AppObject), imageSize = new StatImageSize(AppObject);
            var items = new[] {
                Tuple.Create("File size: smaller", fileSize, "smaller"), Tuple.Create("File size: bigger", fileSize, "bigger"),
                Tuple.Create("Image size: smaller", imageSize, "smaller"), Tuple.Create("Image size: bigger", imageSize, "bigger"),
                Tuple.Create("File copies", (StatComparator)new StatComparatorDupType(AppObject), "") };
            foreach (var item in items)
                StatCompMenuStrip.Items.Add(item.Item1, null, StatCompMenuItem_Click).Tag = item;
        }

        /// <summary>
        /// The button's Tag holds its ContextMenuStrip, which is shown just below the button.
        /// </summary>
        private void StatCompSelButton_Click(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            ((ContextMenuStrip)control.Tag).Show(control, new Point(0, control.Height));
        }

        /// <summary>
        /// StatCompMenuStrip.Tag holds the selector control, whose Text shows the chosen item's
        /// caption.
        /// </summary>
        private void StatCompMenuItem_Click(object sender, EventArgs e)
        {
            var item = (ToolStripItem)sender;
            var choice = (Tuple<string, StatComparator, string>)item.Tag;
            statComparator = choice.Item2;
            statComparator.FilterValue = choice.Item3;
            ((Control)StatCompMenuStrip.Tag).Text = item.Text;
            RefreshStatPage();
        }

        /// <summary>
        /// Items 0, 1 and 2 are Folders, File size and Image size; a size item takes the first
        /// Compare menu item of its kind.
        /// </summary>
        private void StatSelectorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 shows the folder page and any other index the comparator tab. (index - 1) *
            // 2 maps 1 to menu item 0 (file size smaller) and 2 to item 2 (image size smaller).
            StatTabs.SelectedTab = StatSelectorComboBox.SelectedIndex == 0 ? FolderPage : StatFileSizeTab;
            if (StatSelectorComboBox.SelectedIndex == 0)
                RefreshStatPage();
            else
                StatCompMenuItem_Click(StatCompMenuStrip.Items[(StatSelectorComboBox.SelectedIndex - 1) * 2], e);
        }

        /// <summary>
        /// Computes the page that is showing again: the folder tree, or the chosen comparator over
        /// the filtered groups.
        /// </summary>
        private void RefreshStatPage()
        {
            // The folder page has no comparator, so it is rebuilt from the tree alone.
            if (StatTabs.SelectedTab == FolderPage)
            {
                RefreshStatTree();
                return;
            }
            // Calculate must run before the chart getters and MatchedSet are read, since they draw
            // on its result.
            statComparator.Calculate(AppObject.duplicateGroupsFiltered);
            var points = StatCompChart.Series["Data"].Points;
            // DataBindXY replaces all points, so legends must not outnumber the bound values or
            // the index below goes out of range.
            points.DataBindXY(statComparator.GetChartTitles(), statComparator.GetChartValues());
            string[] legends = statComparator.GetChartLegends();
            for (int i = 0; i < legends.Length; i++)
                points[i].LegendText = legends[i];
            StatCompChart.Invalidate();
        }

        /// <summary>
        /// Sets Checked on every item, so earlier marks are replaced rather than added to: an item
        /// is marked only if it is in MatchedSet and not deleted.
        /// </summary>
        private void StatAutoMarkLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Deleted items are never marked, as with Auto Mark.
            foreach (ImageListViewItem item in imageListView.Items)
            {
                var rec = (TFileRecord)item.Tag;
                item.Checked = !rec.isDeleted && statComparator.MatchedSet.Contains(rec);
            }
            imageListView.Refresh();
            RefreshStat();
        }

        /// <summary>
        /// Highlights the matched images as Find does, tagged with the comparator's picture.
        /// </summary>
        private void StatTagLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The predicate is MatchedSet.Contains, and the renderer draws the comparator's tag
            // image on every highlighted record; the match count and first match are not used
            // here.
            imgLvRenderer.IsShowHighlight = true;
            imgLvRenderer.TagImage = statComparator.GetTagImage();
            TFileRecord firstMatch;
            HighlightRecords(statComparator.MatchedSet.Contains, out firstMatch);
            imageListView.Refresh();
        }

        /// <summary>
        /// Hides the statistics panel; statisticsToolStripMenuItem_Click shows it again.
        /// </summary>
        private void StatCloseButton_Click(object sender, EventArgs e)
        {
            NewStatPanel.Visible = false;
        }

        private void statisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewStatPanel.Visible = true;
        }
        #endregion

        #region showOnlyThisFormatToolStripMenuItem_Click
        /// <summary>
        /// Same as filtering groups by folder, but with group mode off, so the filter works on
        /// single images rather than whole groups.
        /// </summary>
        private void showOnlyThisFormatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var node = StatTreeview.SelectedNode as RalroVo.Statistics.StatTreeNode;
            if (node == null)
                return;
            
            AppObject.filterParameter.FilterFolder = ApplicationObject.Folderize(node.Tag.ToString()).ToLower();
            AppObject.filterParameter.IsFilterGroupMode = false;
            Trace.WriteLine(AppObject.filterParameter.FilterFolder);

            SetToolStripItemDisabledList(new List<ToolStripItem>() { AutoMarkButton, DeleteButton, ViewDropDownButton, SearchButton });

            imageListView.Items.Clear();
            imageListView.GroupColumn = -1;
            imageListView.SuspendLayout();

            AppObject.isCanceled = false;
            AppObject.OnSearchFinished = new ApplicationObject.SearchFinishedEventDelegate(OnSearchFinished);
            AppObject.FilterDuplicates();
            AppObject.filterParameter.Reset();
            SetProgressStatus(true, AppObject.isCanceled, false);
        }
        #endregion

        #region findUniqueFilesHereToolStripMenuItem_Click
        /// <summary>
        /// Opens the unique-files finder and starts a search at the selected node's folder.
        /// </summary>
        private void findUniqueFilesHereToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var node = StatTreeview.SelectedNode as RalroVo.Statistics.StatTreeNode;
            if (node != null)
            {
                var folderRoot = node.Tag.ToString();
                Trace.WriteLine(folderRoot);

                uniqueFinderForm.ShowAndSearch(folderRoot);
            }
        }
        #endregion
        #region uniqueFilesFinderToolStripMenuItem_Click
        private void uniqueFilesFinderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            uniqueFinderForm.Show(this);
        }
        #endregion
        
        #region FIND EVENT HANDLERS
        #region FileSizeToString
        /// <summary>
        /// Forwards to ApplicationObject so sizes are formatted the same everywhere.
        /// </summary>
        private string FileSizeToString(long size)
        {
            return ApplicationObject.FileSizeToString(size);
        }
        #endregion
        #region RefreshStat / RedrawChart
        /// <summary>
        /// Redraw Chart
        /// </summary>
        private void RedrawChart()
        {
            // Size values are read first and replaced by counts only for the ByCount chart type.
            // Point 0 is Duplicates and point 1 is Deleted.
            var duplicateValue = (long)0;
            var deletedValue = (long)0;

            // Determine Duplicate and Deleted value
            duplicateValue = AppObject.duplicateStat.DuplicateSize;
            deletedValue = AppObject.duplicateStat.DeletedSize;

            if (AppObject.duplicateStat.StatChartType == StatisticChartType.ByCount)
            {
                duplicateValue = AppObject.duplicateStat.DuplicateCount;
                deletedValue = AppObject.duplicateStat.DeletedCount;
            }

            var xValues = new string[] { "Duplicates", "Deleted" };
            var yValues = new long[] { duplicateValue, deletedValue };

            StatChart.Series["Data"].Points.DataBindXY(xValues, yValues);

            // Colors are set by index, so they depend on the xValues order above.
            StatChart.Series["Data"].Points[0].Color = Color.FromArgb(255, 103, 15);
            StatChart.Series["Data"].Points[1].Color = Color.FromArgb(122, 188, 255);
            // The #PERCENT{P0} keyword labels each slice with its share of the total at zero
            // decimals: 300 duplicates and 100 deleted show 75% and 25%.
            StatChart.Series["Data"].Label = "#PERCENT{P0}";

            // A chart type other than BySize or ByCount leaves the legends as they were.
            switch(AppObject.duplicateStat.StatChartType)
            {
                case StatisticChartType.BySize:
                    StatChart.Series["Data"].Points[0].LegendText = "Duplicates " + string.Format("[{0}]", FileSizeToString(duplicateValue));
                    StatChart.Series["Data"].Points[1].LegendText = "Deleted " + string.Format("[{0}]", FileSizeToString(deletedValue));
                    break;
                case StatisticChartType.ByCount:
                    StatChart.Series["Data"].Points[0].LegendText = "Duplicates " + string.Format("[{0}]", duplicateValue);
                    StatChart.Series["Data"].Points[1].LegendText = "Deleted " + string.Format("[{0}]", deletedValue);
                    break;
            }

            StatChart.Invalidate();
        }
        /// <summary>
        /// Refresh statistic view according to current database
        /// </summary>
        private void RefreshStat()
        {
            // CalculateStat must run first, since every label below reads duplicateStat.
            AppObject.CalculateStat();

            TotalItemLabel.Text = string.Format("{0} ({1})", AppObject.duplicateStat.TotalItem, FileSizeToString(AppObject.duplicateStat.TotalItemSize));
            DuplicateCountLabel.Text = string.Format("{0} ({1})", AppObject.duplicateStat.DuplicateCount, FileSizeToString(AppObject.duplicateStat.DuplicateSize));
            DeletedCountLabel.Text = string.Format("{0} ({1})", AppObject.duplicateStat.DeletedCount, FileSizeToString(AppObject.duplicateStat.DeletedSize));

            // Update 1.3
            InBucketCountLabel.Text = string.Format("{0} ({1})", AppObject.duplicateStat.InBucketCount, FileSizeToString(AppObject.duplicateStat.InBucketSize));

            // Update 1.3: More detailed chart
            RedrawChart();

            // The tooltip is set only when something is marked, and InfoLabel_MouseDown uses its
            // presence to decide whether clicking navigates.
            if (AppObject.duplicateStat.MarkedItem > 0)
            {
                InfoLabel.Text = string.Format("{0} of {1} photos marked", AppObject.duplicateStat.MarkedItem, AppObject.duplicateStat.TotalItem);
                InfoLabel.Cursor = Cursors.Hand;

                toolTip1.SetToolTip(InfoLabel, "Left click to go to next marked or right click to previous marked image");
            }
            else
            {
                InfoLabel.Text = string.Format("{0} photos", AppObject.duplicateStat.TotalItem);
                InfoLabel.Cursor = Cursors.Arrow;
                toolTip1.SetToolTip(InfoLabel, null);
            }

            // Update 1.2
            if (AppObject.duplicateStat.DeletedCount == 0)
                InfoDeletedLabel.Text = "0";
            else
                InfoDeletedLabel.Text = string.Format("{0} ({1})", AppObject.duplicateStat.DeletedCount, FileSizeToString(AppObject.duplicateStat.DeletedSize));

            GoToNextMarkedButton.Visible = AppObject.duplicateStat.MarkedItem > 0;
            GoToPrevMarkedButton.Visible = AppObject.duplicateStat.MarkedItem > 0;

            
                var parent = ItemCountPanel.Parent;
                // Centers the panel in its parent: a parent 800 wide with a panel 200 wide puts it
                // at x 300.
                ItemCountPanel.Location = new Point((parent.Width - ItemCountPanel.Width) / 2,
                    (parent.Height - ItemCountPanel.Height) / 2);

            // Update 1.7: show group count
            InfoGroupCountLabel.Text = string.Format("{0}", AppObject.duplicateStat.VisibleGroupCount);
        }
        #endregion

        // When you're about to present a statistics
        // Also when clicking on the chart
        #region ChartMenuItem_Click
        private void ChartMenuItem_Click(object sender, EventArgs e)
        {
            // The clicked item's Tag holds the numeric StatisticChartType, and items are checked
            // exclusively starting at tag 0.
            var senderItem = sender as ToolStripMenuItem;

            // updates isCheck
            CheckMenuItemExclusively(senderItem, 0);
            AppObject.duplicateStat.StatChartType = (StatisticChartType)Convert.ToInt32(senderItem.Tag);

            RedrawChart();
        }
        #endregion
        #region FindShowOnlyMatchedRadioButton_CheckedChanged
        /// <summary>
        /// Rebuilds the filter rules: checked adds the current FindFilter as a "string" rule, and
        /// unchecked leaves no rules, so the refilter shows every group again.
        /// </summary>
        private void FindShowOnlyMatchedRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            var senderCheckbox = sender as CheckBox;
            // Group mode is forced on, so matching keeps whole groups that contain a match.
            AppObject.filterParameter.IsFilterGroupMode = true;

            AppObject.filterParameter.ClearRules();
            if (senderCheckbox.Checked)
            {
                AppObject.filterParameter.AddRules("string", FindFilter);
            }
            

            Trace.WriteLine(AppObject.filterParameter.FilterFolder);

            SetToolStripItemDisabledList(new List<ToolStripItem>() { AutoMarkButton, DeleteButton, ViewDropDownButton, SearchButton });

            imageListView.Items.Clear();
            imageListView.GroupColumn = -1;
            imageListView.SuspendLayout();

            AppObject.isCanceled = false;
            AppObject.OnSearchFinished = new ApplicationObject.SearchFinishedEventDelegate(OnSearchFinished);
            AppObject.FilterDuplicates();
            AppObject.filterParameter.Reset();
            SetProgressStatus(true, AppObject.isCanceled, false);
        }
        #endregion
        #region FindHighlightRadioButton_CheckedChanged
        /// <summary>
        /// Highlight files in image view
        /// </summary>
        private void FindHighlightRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The renderer shows highlights only while the box is checked, but records are always
            // re-marked, so checking the box later shows the current matches.
            var senderCheckbox = sender as CheckBox;
            imgLvRenderer.IsShowHighlight = senderCheckbox.Checked;
            imgLvRenderer.TagImage = new Bitmap(Properties.Resources.search);



            TFileRecord scrollToRec = null;

            // FindFilter is copied into a local so the lambda uses the filter in force at this
            // call.
            var filter = FindFilter;

            // Nothing matches while FilterText is empty, which clears every visible highlight
            // after a reset.
            int count = HighlightRecords(rec => !string.IsNullOrEmpty(FilterText) && filter.IsMatch(rec), out scrollToRec);
            FindCountLabel.Text = count.ToString();

            // Scrolls to and focuses the first match, if it has a linked list view item.
            if (scrollToRec != null)
            {
                ImageListViewItem fi = null;
                if (scrollToRec.LinkedObjectDict.ContainsKey("imagelistviewitem"))
                {
                    fi = (ImageListViewItem)scrollToRec.LinkedObjectDict["imagelistviewitem"];
                    imageListView.EnsureVisible(fi.Index);
                    imageListView.Items.FocusedItem = fi;
                }
                
                
            }

            imageListView.Refresh();

            imageListView.Focus();
        }

        /// <summary>
        /// Highlights the visible records of the filtered groups that isMatch accepts and clears the
        /// highlight of the others. Returns how many matched; scrollToRec is the first of them.
        /// </summary>
        private int HighlightRecords(Func<TFileRecord, bool> isMatch, out TFileRecord scrollToRec)
        {
            // Walks the filtered groups in order. Invisible records are skipped and keep whatever
            // highlight they had. With three visible records and two matches it returns 2, and
            // scrollToRec is the first match found.
            scrollToRec = null;
            int count = 0;
            foreach (var group in AppObject.duplicateGroupsFiltered.groupList)
            {
                foreach (var rec in group.Members)
                {
                    // Skipped records do not count toward the total.
                    if (!rec.isVisible)
                        continue;

                    // Remove highlight initialization
                    if (rec.LinkedObjectDict.ContainsKey("highlight"))
                        rec.LinkedObjectDict.Remove("highlight");


                    // The old "highlight" entry is removed first, so this Add cannot throw on a
                    // duplicate key.
                    if (isMatch(rec))
                    {
                        if (count == 0)
                        {
                            scrollToRec = rec;
                        }
                        count++;
                            
                        var f = new RecordHighlighter();
                        f.IsHighlighted = true;
                        rec.LinkedObjectDict.Add("highlight", f);
                    }
                }
            }
            return count;
        }
        #endregion
        #region SetFilterEnabled 
        /// <summary>
        /// Enabling also shows the right-hand panel with the match count; disabling hides it.
        /// </summary>
        private void SetFilterEnabled(bool isEnabled)
        {
            FindHighlightCheckBox.Enabled = isEnabled;
            FindShowOnlyMatchedCheckBox.Enabled = isEnabled;

            FindRightPanel.Visible = isEnabled;
            BeforeOccurenceSeparator.Visible = isEnabled;
        }
        #endregion
        #region FindTextBox_Enter
        /// <summary>
        /// Clears the placeholder text and its italic gray style. This runs whenever FilterText is
        /// empty, whatever the box currently holds.
        /// </summary>
        private void FindTextBox_Enter(object sender, EventArgs e)
        {
            // update 1.7

            if (string.IsNullOrEmpty(FilterText))
            {
                FindTextBox.Text = "";
                FindTextBox.Font = new Font(FindTextBox.Font.FontFamily, FindTextBox.Font.Size);
                FindTextBox.ForeColor = Color.Black;
            }
        }
        #endregion
        #region FindTextBox_Leave
        /// <summary>
        /// Puts the italic gray placeholder back when the box is left empty.
        /// </summary>
        private void FindTextBox_Leave(object sender, EventArgs e)
        {
            Trace.WriteLine("FindTextBox_Leave");
            if (string.IsNullOrEmpty(FindTextBox.Text))
            {
                FindTextBox.Text = "Type text to find here";
                FindTextBox.Font = new Font(FindTextBox.Font.FontFamily, FindTextBox.Font.Size, FontStyle.Italic);
                FindTextBox.ForeColor = Color.DimGray;
            }
        }
        #endregion
        #region FindTextBox_KeyDown - Find button
        /// <summary>
        /// Return starts a find when the box is not empty. SuppressKeyPress keeps the key from
        /// reaching the text box as a character.
        /// </summary>
        private void FindTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                // update 1.7
                if (!string.IsNullOrEmpty(FindTextBox.Text))
                    FindTagOrFilter();
                
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }
        #endregion
        #region FindTagOrFilter
        private void FindTagOrFilter()
        {
            // Trace output only, to mark the start of a find.
            Trace.WriteLine("");

            // Matched against: tags 10, 11 and 12 are the full name, the file name and the folder
            // name.
            foreach (ToolStripMenuItem item in FindMatchAgainstMenuItem)
            {
                if (item.Checked)
                {
                    // Tag 11 gives index 1, the FilenameFilter. A new filter is built on each
                    // find; if no item is checked, the previous FindFilter is kept, and if several
                    // are checked, the last one wins.
                    FindFilter = new StringFilter[] { new FullnameFilter(), new FilenameFilter(), new FolderNameFilter() }[Convert.ToInt32(item.Tag) - 10];
                }
            }

            #region scan for match mode
            // Match Mode
            foreach (ToolStripMenuItem item in FindMatchModeMenuItem)
            {
                if (item.Checked)
                {
                    // The checked item's Tag 0, 1 or 2 is contains, exact or starts with. If several
                    // items are checked, the last one wins.
                    FindFilter.FilterMatchMode = new[] { StringFilter.MatchMode.Contain, StringFilter.MatchMode.Is, StringFilter.MatchMode.StartWith }[Convert.ToInt32(item.Tag)];
                }
            }
            Trace.WriteLine("FindTagOrFilter = " + FindFilter.FilterMatchMode);
            #endregion

            // FilterText becomes the live search text that the highlight predicate and
            // FindTextBox_Enter check.
            FilterText = FindTextBox.Text;
            FindFilter.SetFilterValue(FilterText);
            Trace.WriteLine("FilterText = " + FilterText);

            SetFilterEnabled(true);
            imgLvRenderer.IsShowHighlight = FindHighlightCheckBox.Checked;

            // Highlight matching always reruns, so the match count stays current even when
            // highlighting is off.
            FindHighlightRadioButton_CheckedChanged(FindHighlightCheckBox, null);

            // Refiltering the list happens only when "show only matched" is checked, since it
            // clears and refills the view.
            if (FindShowOnlyMatchedCheckBox.Checked)
                FindShowOnlyMatchedRadioButton_CheckedChanged(FindShowOnlyMatchedCheckBox, null);
        }
        #endregion
        #region FindFilterModeClick
        /// <summary>
        /// Filter mode | Highlight mode
        /// </summary>
        private void FindFilterModeClick(object sender, EventArgs e)
        {
            // Tags of 10 and above belong to the match-against group and smaller tags to the
            // match-mode group; each group is checked exclusively from its base tag. The find then
            // reruns with the new setting.
            var senderItem = sender as ToolStripMenuItem;

            // update isCheck
            var senderTag = Convert.ToInt32(senderItem.Tag);
            if (senderTag >= 10)
                CheckMenuItemExclusively(senderItem, 10);
            else
                CheckMenuItemExclusively(senderItem, 0);


            FindTagOrFilter();
        }
        #endregion
        #region FindClearButton_Click
        /// <summary>
        /// Unchecks both options, restores the placeholder and disables the filter controls.
        /// FilterText is cleared last, so later highlight runs match nothing.
        /// </summary>
        private void FindClearButton_Click(object sender, EventArgs e)
        {
            // Update 1.7
            FindHighlightCheckBox.Checked = false;
            FindShowOnlyMatchedCheckBox.Checked = false;
            FindTextBox.Text = "Type text to find here";
            FindTextBox.Font = new Font(FindTextBox.Font.FontFamily, FindTextBox.Font.Size, FontStyle.Italic);
            FindTextBox.ForeColor = Color.DimGray;

            // update 1.7
            SetFilterEnabled(false);
            FilterText = "";
        }
        #endregion
        #region imageListView_ItemDoubleClick
        /// <summary>
        /// Item double click
        /// </summary>
        private void imageListView_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {
            // Update 1.7: Double click to open the file
            var item = e.Item;
            // The file is opened with its default program only if it still exists, so deleted
            // entries do nothing.
            if (item != null)
            {
                if (File.Exists(item.FileName))
                    Process.Start(item.FileName);
            }
        }
        #endregion
        #region InfoLabel_MouseDown

        /// <summary>
        /// mouse click on info label
        /// </summary>
        private void InfoLabel_MouseDown(object sender, MouseEventArgs e)
        {
            // Navigation works only while RefreshStat has set the tooltip, that is while at least
            // one image is marked. Left goes to the next marked image and right to the previous
            // one.
            if (!string.IsNullOrEmpty(toolTip1.GetToolTip(InfoLabel)))
            {
                if (e.Button == MouseButtons.Left)
                {
                    ImageListView_GoToMarked(true);
                }
                else if (e.Button == MouseButtons.Right)
                {
                    ImageListView_GoToMarked(false);
                }
            }
        }
        #endregion
        #endregion
    }
}
