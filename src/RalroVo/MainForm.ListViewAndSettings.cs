/*
 * Manages the duplicate-results list in the main window. It moves the selection between checked
 * items, opens files, and hides or re-adds deleted or lone group members. It also loads and saves
 * searches, checks for updates on a worker task, and copies view, zoom, sort and window layout
 * between the form and an AppSettings object. Each TFileRecord carries an isVisible flag and
 * points to its current list item through the "imagelistviewitem" key of LinkedObjectDict. The
 * hide and re-add routines keep that link in step with the list, then call RenumberViewIds on the
 * filtered groups. ApplyAppSettings and GetAppSettings are mirror operations over the same
 * settings fields.
 */
#define proversion

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Linq;
using System.Windows.Forms;
using FreeImageAPI;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Drawing;
using System.Net;
using System.Management;
using Manina.Windows.Forms;
using Newtonsoft.Json;
using FentaVex.Database;
using FentaVex.ImageLibrary;
using System.Data.SQLite;
using RalroVo.Filter;
using FentaVex.ImageListview.Adaptors;
using System.Diagnostics.CodeAnalysis;
using View = Manina.Windows.Forms.View;

namespace RalroVo
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// One shared instance that holds the form's databases, settings, filtered duplicate
        /// groups, version number and registration record; almost every method here reads or writes
        /// through it.
        /// </summary>
        ApplicationObject AppObject = new ApplicationObject();

        Semaphore trafficLight = new Semaphore(0, 2);

        #region ImageListViewEvents

        /// <summary>
        /// Returns true only when item i is checked. In that case it deselects fitem, focuses and
        /// selects item i, and scrolls it into view. Reassigning fitem changes only the local copy,
        /// so callers keep passing the originally focused item and stop at the first true result.
        /// </summary>
        bool ImageListView_SelectMarked(int i,ImageListViewItem fitem)
        {
            bool res = false;
                if (imageListView.Items[i].Checked)
                {
                    if (fitem != null)
                    {
                        fitem.Selected = false;
                    }

                    res = true;
                    fitem = imageListView.Items[i];
                    imageListView.Items.FocusedItem = fitem;
                    fitem.Selected = true;
                    imageListView.EnsureVisible(fitem.Index);
                }

            return res;
        }

        /// <summary>
        /// Searches away from the focused item and skips the focused item itself. With no focus it
        /// starts from index 0. For example, with 10 items and focus on 7 going down, it tests 8
        /// and 9 first, then wraps to test 0 through 6.
        /// </summary>
        void ImageListView_GoToMarked(bool isDown)
        {
            ImageListViewItem fitem = imageListView.Items.FocusedItem;

            int cIndex = 0;
            if (fitem != null)
            {
                cIndex = fitem.Index;
            }

            bool res = false;
            
            if (isDown)
            {
                for (int i = cIndex + 1; i < imageListView.Items.Count; i++)
                {
                    res = ImageListView_SelectMarked(i,fitem);
                    if (res)
                    {
                        break;
                    }
                } //end for loop

                // The wrap-around pass runs only when nothing was found before the end of the
                // list. A hit here shows an end-of-list notice before focus is set back to the
                // list.
                if (!res)
                {
                    for (int i = 0; i < cIndex; i++)
                    {
                        res = ImageListView_SelectMarked(i, fitem);
                        if (res)
                        {
                            NotifyForm notifyForm = new NotifyForm();
                            notifyForm.ShowNotify(this, NotifyForm.NotifyShowType.End);
                            imageListView.Focus();

                            break;
                        }
                    }
                }
            } //end if isDown
            else
            { //not isDown

                for (int i = cIndex - 1; i >= 0; i--)
                {
                    res = ImageListView_SelectMarked(i, fitem);
                    if (res)
                    {
                        break;
                    }
                }

                if (!res)
                {
                    // The upward wrap pass starts at the last item and stops just above the
                    // focused index. A hit shows the beginning-of-list notice.
                    for (int i = imageListView.Items.Count - 1; i > cIndex; i--)
                    {
                        res = ImageListView_SelectMarked(i, fitem);
                        if (res)
                        {
                            NotifyForm notifyForm = new NotifyForm();
                            notifyForm.ShowNotify(this, NotifyForm.NotifyShowType.Beginning);
                            imageListView.Focus();

                            break;
                        }
                    }
                }


            }
        }

        void ILVOpenFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ImageListViewItem item = imageListView.Items.FocusedItem;
            if (item != null)
            {
                // Explorer's /select switch opens the containing folder with the file highlighted.
                // The quotes keep paths that contain spaces as a single argument.
                string strArgs = "/select, \"" + item.FileName + "\"";
                System.Diagnostics.Process.Start("explorer.exe", strArgs);
            }
        }

        void ILVOpenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ImageListViewItem item = imageListView.Items.FocusedItem;
            // Process.Start with a bare file path uses the shell association, so the image opens
            // in the user's default program. Missing files are ignored.
            if (item != null && File.Exists(item.FileName))
            {
                System.Diagnostics.Process.Start(item.FileName);
            }
        }

        /// <summary>
        /// Shared by menu items and buttons that carry a direction in Tag. A Tag of 0, or no Tag at
        /// all (Convert.ToInt32 of null is 0), searches downward. Any nonzero value searches
        /// upward; for example Tag "1" gives par 1 and isdown false.
        /// </summary>
        void GoToMarkedContextMenuClick(object sender, EventArgs e)
        {
            object res = null;
            if (sender is ToolStripMenuItem)
            {
                res = (sender as ToolStripMenuItem).Tag;
            }

            if (sender is Button)
            {
                res = (sender as Button).Tag;
            }

            int par = Convert.ToInt32(res);

            bool isdown = !Convert.ToBoolean(par);
            ImageListView_GoToMarked(isdown);
        }



        /// <summary>
        /// Only flags records and removes nothing. A group whose unprocessed members number exactly
        /// one gets that member flagged isAutoRemovedNoDup. Groups with none, or with two or more,
        /// are left alone. ImageListView_HideOrphanedGroups later removes the flagged items.
        /// </summary>
        void HideGroupsWithNoDuplicate()
        {
            foreach (TDuplicateGroup group in AppObject.duplicateGroupsFiltered.groupList)
            {
                List<TFileRecord> fList = group.GetUnprocessedMember();
                if (fList.Count == 1)
                {
                    TFileRecord f = fList[0];
                    f.isAutoRemovedNoDup = true;
                }
            }
        }

        /// <summary>
        /// With isHide true, deleted records become invisible and every invisible record's item is
        /// removed and unlinked. With isHide false, deleted records that are still listed stay
        /// visible, but they are disabled and unchecked so they cannot be marked again. Nothing is
        /// re-added here; that is done by ImageListView_ReaddHidden with mode 1.
        /// </summary>
        public void ImageListView_ShowDeletedItems(bool isHide)
        {

            try
            {
                imageListView.SuspendLayout();

                // Walks backward so removing an item does not shift the indexes still to be
                // visited.
                for (int i = imageListView.Items.Count - 1; i >= 0; i--)
                {
                    ImageListViewItem imgItem = imageListView.Items[i];
                    TFileRecord f = (TFileRecord)imgItem.Tag;
                    if (f.isDeleted)
                    {
                        f.isVisible = !isHide;

                        if (f.isVisible)
                        {
                            imgItem.Enabled = false;
                            imgItem.Checked = false;
                        }
                        
                    }

                    if (!f.isVisible)
                    {
                        if (isHide)
                        {
                            imageListView.Items.Remove(imgItem);
                            f.LinkedObjectDict.Remove("imagelistviewitem");
                        }
                    }
                }

            }
            finally
            {
                // Runs in finally so renumbering, layout and repaint happen even if a Tag is not a
                // TFileRecord and the cast throws.
                AppObject.duplicateGroupsFiltered.RenumberViewIds();
                imageListView.ResumeLayout();
                imageListView.Refresh();
            }
        }

        /// <summary>
        /// Mode 0 re-adds records flagged isAutoRemovedNoDup and mode 1 re-adds deleted ones; any
        /// other mode adds nothing. Groups and members are walked backward. aCount tracks the index
        /// of the member just after the current one in group order, so each re-added item is
        /// inserted in front of it.
        /// </summary>
        public void ImageListView_ReaddHidden(int mode)
        {
            int aCount = 0;

            if (imageListView.Items.Count > 0)
            {
                 // Only a starting value. The first item added while no anchor has been seen is
                 // appended with Add, and aCount is replaced by the new item's index.
                 aCount = imageListView.Items.Last().Index;
            }

            bool isFirstUsed = false;

            try
            {
                imageListView.SuspendLayout();

                for (int i = AppObject.duplicateGroupsFiltered.groupList.Count - 1; i >= 0 ; i--)
                {
                    TDuplicateGroup g = AppObject.duplicateGroupsFiltered.groupList[i];

                    for (int i2 = g.Members.Count - 1; i2 >= 0; i2--)
                    {
                        TFileRecord f = g.Members[i2];

                        bool isAdd = false;
                        switch (mode)
                        {
                            case 0:
                            isAdd |= f.isAutoRemovedNoDup;
                                break;
                            case 1:
                            isAdd |= f.isDeleted;
                                break;
                        }
                        
                        if (isAdd)
                        {
                            f.isVisible = true;
                            ImageListViewItem newItem = new ImageListViewItem(f.name);
                            newItem.GroupID = g.GroupId;
                            newItem.Tag = f;

                            // A record may still hold a link to an item removed earlier. It is
                            // replaced so the dictionary points at the new item and Add does not
                            // throw on a duplicate key.
                            if (f.LinkedObjectDict.ContainsKey("imagelistviewitem"))
                            {
                                f.LinkedObjectDict.Remove("imagelistviewitem");
                            }
                            f.LinkedObjectDict.Add("imagelistviewitem", newItem);

                            if (!isFirstUsed)
                            {
                                imageListView.Items.Add(newItem);
                                isFirstUsed = true;
                            }
                            else
                            {
                                // Trace with members A, B, C where C sits at index 5 and B is
                                // hidden: C sets aCount to 5; B is inserted at 5, pushing C to 6;
                                // aCount becomes 5; A then resets aCount to its own index.
                                imageListView.Items.Insert(aCount, newItem);
                            }
                            aCount = newItem.Index;
                        }
                        else
                        {
                            // Members that are already listed act as anchors. Their index becomes
                            // the insertion point for the next hidden member found earlier in the
                            // group.
                            if (f.LinkedObjectDict.ContainsKey("imagelistviewitem"))
                            {
                                ImageListViewItem Item = (ImageListViewItem)f.LinkedObjectDict["imagelistviewitem"];
                                aCount = Item.Index;
                                isFirstUsed = true;
                            }
                            
                        }
                    }
                }
            }
            finally
            {
                imageListView.ResumeLayout();

                // After deleted items are restored, the user's hide-deleted setting is applied
                // again. They are then either removed once more or shown disabled and unchecked.
                if (mode == 1)
                {
                    ImageListView_ShowDeletedItems(AppObject.appSettings.IsHideDeletedImages);
                }

                AppObject.duplicateGroupsFiltered.RenumberViewIds();
                imageListView.Refresh();
                
            }
            
            
        }

        /// <summary>
        /// Removes every listed item whose record is flagged isAutoRemovedNoDup, clears its
        /// visibility and drops its link. The backward walk keeps unvisited indexes stable.
        /// </summary>
        public void ImageListView_HideOrphanedGroups()
        {
            try
            {
                imageListView.SuspendLayout();
                
                for (int i = imageListView.Items.Count - 1; i >= 0; i--)
                {
                    ImageListViewItem imgItem = imageListView.Items[i];
                    TFileRecord f = (TFileRecord)imgItem.Tag;
                    if (f.isAutoRemovedNoDup)
                    {
                        f.isVisible = false;
                        imageListView.Items.Remove(imgItem);
                        f.LinkedObjectDict.Remove("imagelistviewitem");
                    }
                }

            }
            finally
            {
                AppObject.duplicateGroupsFiltered.RenumberViewIds();
                imageListView.ResumeLayout();
                imageListView.Refresh();
            }
        }

        #region imageListView Event Handler


        /// <summary>
        /// Space toggles the whole selection as one unit. If every selected item is already
        /// checked, all are unchecked; otherwise all are checked. For example, three selected with
        /// two checked leaves all three checked. An empty selection does nothing.
        /// </summary>
        private void imageListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                bool AllMark = true;
                foreach (ImageListViewItem item in imageListView.SelectedItems)
                {
                    if (!item.Checked)
                    {
                        AllMark = false;
                    }
                }

                foreach (ImageListViewItem item in imageListView.SelectedItems)
                {
                    item.Checked = !AllMark;
                }

                imageListView.Refresh();
            }

        }

        /// <summary>
        /// Recomputes the status figures whenever a single checkbox is clicked.
        /// </summary>
        private void imageListView_ItemCheckBoxClick(object sender, ItemEventArgs e)
        {
            RefreshStat();
        }

        #endregion imageListView Event Handler

        #endregion ImageListViewEvents

        /// <summary>
        /// Prepares the form for a fresh load. It disables the marking, deleting, view and search
        /// buttons, clears the list and its grouping, and starts the progress display. The
        /// OnDuplicateFound and OnSearchFinished callbacks are set first, so they are in place when
        /// LoadLastSearch starts. The deleted-image thumbnail database is handed to
        /// ImageListAdaptor before loading as well.
        /// </summary>
        void LoadDuplicatesDB(DFDB db, DFThumbnailDB deletedDB,string progressTitle)
        {
            imageListView.SuspendLayout();

            List<ToolStripItem> bList = new List<ToolStripItem>() { AutoMarkButton, DeleteButton, ViewDropDownButton, SearchButton };
            SetToolStripItemDisabledList(bList);
           

            imageListView.Items.Clear();
            imageListView.GroupColumn = -1;

            AppObject.OnDuplicateFoundEventDelegate = OnDuplicateFound;
            AppObject.OnSearchFinished = OnSearchFinished;

            SetProgressStatus(true, false, true);

            AppObject.CurrentAppDatabases.DeletedThumbnailDB = deletedDB;
            ImageListAdaptor.SetDeletedImageThumbnailDB(AppObject.CurrentAppDatabases.DeletedThumbnailDB);
            AppObject.LoadLastSearch(db, progressTitle);
        }

        /// <summary>
        /// Returns false if the dialog is cancelled. Otherwise it copies the last-search database
        /// file to the chosen path and reopens that copy as both the current duplicate database and
        /// the thumbnail database. Later changes then go to the saved file. Exceptions from
        /// deleting or copying propagate to the caller.
        /// </summary>
        public bool SaveSearch()
        {
            bool res = false;
            SaveFileDialog sDialog = new SaveFileDialog();
            sDialog.Filter = "RalroVo save files|*.dfdb|All files|*.*";

            if (sDialog.ShowDialog() == DialogResult.OK)
            {
                string tFn = sDialog.FileName;

                // File.Copy without the overwrite flag throws when the destination exists, so an
                // existing file is deleted first.
                if (File.Exists(tFn))
                {
                    File.Delete(tFn);
                }

                File.Copy(AppObject.LastSearchDBFn, tFn);

                AppObject.OpenDFDBSetAsCurrent(tFn, false, Path.GetFileName(sDialog.FileName), false, true, false, true );

                // The current deleted-thumbnail database is disposed before the new copy is opened
                // as the thumbnail database.
                DeletedImageThumbnailDB_Dispose(ref AppObject.CurrentAppDatabases.DeletedThumbnailDB);
                AppObject.OpenThumbDBSetAsCurrent(tFn, false);

                imageListView.Refresh();
                search_saveToolStripMenuItem.Enabled = AppObject.IsUsingLastSearchDB();

                search_saveToolStripMenuItem.ToolTipText = "Saved search is automatically updated if modified";

                res = true;
            }

            return res;
        }

        #region MenuStrip
        void saveSearchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveSearch();
        }

        void search_openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // When the open results are still the unsaved last search, ConfirmDiscardSave runs
            // first. A true result cancels the open.
            if (AppObject.CurrentAppDatabases.DuplicateDB != null)
            {
                if (AppObject.CurrentAppDatabases.DuplicateDB == AppObject.lastSearchDB)
                {
                    bool res = false;
                    ConfirmDiscardSave("Opening saved search", true, ref res);
                    if (res)
                    {
                        return;
                    }
                }
            }
            OpenFileDialog odialog = new OpenFileDialog();
            odialog.Title = "Open Saved Search";
            odialog.Filter = "RalroVo save files|*.dfdb|All files|*.*";
            string dir = "";
            if (odialog.ShowDialog() == DialogResult.OK)
            {
                dir = odialog.FileName;
            }

            // A cancelled dialog leaves dir empty and nothing is reset. The same path serves as
            // both the main database and, by default, the deleted-thumbnail database.
            if (!string.IsNullOrEmpty(dir))
            {
                string dbFn = dir;
                string deletedDBFn = dir; 
                DFThumbnailDB deletedDB = null;
                if (File.Exists(dbFn))
                {
                    try
                    {
                        // All databases and the last-search database are released before the
                        // chosen file is opened. A failure after this point leaves them closed and
                        // shows the error message.
                        AppObject.ResetAllDB();
                        if (AppObject.lastSearchDB != null )
                        {
                            AppObject.lastSearchDB.Dispose();
                            AppObject.lastSearchDB = null;
                        }

                        //open main data db
                        AppObject.OpenDFDBSetAsCurrent(dbFn,false, null,false, true,false,false);

                        // Saves written by versions below 1730 keep deleted thumbnails in a
                        // separate file, named by DeletedImageThumbnailsDBFn, in the save's
                        // folder. Newer saves keep them in the same file.
                        if (AppObject.searchSave.AppVersionInt < 1730)
                        {
                            deletedDBFn = Path.Combine(Path.GetDirectoryName(dir), AppObject.DeletedImageThumbnailsDBFn);
                        }

                        deletedDB = AppObject.OpenThumbDBSetAsCurrent(deletedDBFn,false); 

                        LoadDuplicatesDB(AppObject.CurrentAppDatabases.DuplicateDB, deletedDB, "Opening saved search");

                    }
                    catch (Exception)
                    {
                        MessageBox.Show(this, "Invalid save file.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show(this, "Could not find saved files.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Must run on the UI thread; the worker reaches it through Invoke. res 0 reports an error.
        /// res 1 fills and shows the update dialog with message, version and detail link. res 2
        /// reports that no newer version exists.
        /// </summary>
        public void CheckForUpdateTask_UIHandler(int res, string vafter, string msg, string detailUrl)
        {
            switch (res)
            {
                case 0:
                    MessageBox.Show(this, "Check for update error", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                case 1:
                    updateForm.SetMessage(msg);
                    updateForm.NewVersion = vafter;
                    updateForm.DetailUrl = detailUrl;
                    updateForm.ShowDialog(this);
                    break;
                case 2:
                    MessageBox.Show(this, "No newer version available", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
            }
        }

        /// <summary>
        /// Runs on a worker thread. It builds a query from the decrypted update address, the app
        /// version, the SN when present, the Icono hash value, a registration flag, isC and Ppn. It
        /// downloads the reply to update.txt in the app data folder and parses it into res, vafter,
        /// msg and detailUrl. If the hash call throws, its exception message is sent in place of
        /// the hash.
        /// </summary>
        public void CheckForUpdateTask(bool isSilent,bool isInstall)
        {
            int res = 0;
            string msg = "";
            string vafter = "";
            string detailUrl = "";

            String phashv = "";
            try
            {
                phashv = Icono.GetImageHash();
            }
            catch (Exception ex)
            {
                phashv = ex.Message;
            }

            string addr = string.Format("{0}?ver={1}", AppObject.RgnRec.DecryptStr(AppObject.RgnRec.upAddr), AppObject.AppVersionInt.ToString());

            if (!String.IsNullOrWhiteSpace(AppObject.RgnRec.SN))
            {
                addr += String.Format("&lkey={0}", AppObject.RgnRec.SN);
            }

            if (!String.IsNullOrWhiteSpace(phashv))
            {
                addr += String.Format("&dt={0}", phashv);
            }

            // Sends 1 when intNullMe of the SN equals trueRes, and 0 otherwise.
            int isReg = Convert.ToInt32( (AppObject.RgnRec.intNullMe(AppObject.RgnRec.SN) == AppObject.RgnRec.trueRes));
            addr += String.Format("&rg={0}", isReg);
            addr += String.Format("&ic={0}", Convert.ToInt32(AppObject.isC));
            addr += String.Format("&ppn={0}", AppObject.Ppn);


            string filename = Path.Combine(AppObject.AppDataFolder, "update.txt");

            using (WebClient myWebClient = new WebClient())
            {
                myWebClient.DownloadFile(addr, filename);

                if (File.Exists(filename))
                {
                    bool isJSON = false;
                    string fstr = File.ReadAllText(filename);

                    //banned

                    if (!fstr.Contains(':') && fstr.Contains("!!"))
                    {

                        // Stores the current version in the "cif" file, which the constructor
                        // checks on the next start. It then opens the decrypted address and shows
                        // the decrypted message three times before asking the application to exit.
                        string vnstr = AppObject.AppVersionInt.ToString();
                        File.WriteAllText(Path.Combine(AppObject.AppDataFolder, "cif"), vnstr);

                        for (int i = 0; i < 3; i++)
                        {
                            Process.Start(AppObject.RgnRec.DecryptStr(AppObject.RgnRec.cAddr));
                            MessageBox.Show(AppObject.RgnRec.DecryptStr(AppObject.RgnRec.cmAddr), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        Application.Exit();
                    }

                    if (fstr.Length > 0)
                    {
                        // A reply whose first character is '{' is parsed as JSON; anything else is
                        // treated as "version;message" text.
                        if (fstr[0] == '{')
                        {
                            isJSON = true;
                        }
                    }



                    string[] arr = fstr.Split(new char[] { ';' });


                    if (!isJSON)
                    {
                        // A plain reply with no ';' leaves res at 0, which shows the error dialog
                        // when the check is not silent. For example, "1800;Fixes" against version
                        // 1750 gives res 1 and vafter "1800".
                        if (arr.Length > 1)
                        {
                            if (Convert.ToInt32(arr[0]) > AppObject.AppVersionInt)
                            {
                                vafter = arr[0];
                                res = 1;
                                // Normalises every line ending to CRLF for display. CRLF and lone
                                // CR first become LF, then every LF becomes CRLF; for example
                                // "a\nb\rc" becomes "a\r\nb\r\nc".
                                msg = arr[1].Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n");
                            }
                            else
                            {
                                res = 2;
                                //res. no new ver
                            }
                        }
                    } //if not json
                    else
                    {
                        UpdateRecord ur = Newtonsoft.Json.JsonConvert.DeserializeObject<UpdateRecord>(fstr);
                        detailUrl = ur.details_url;
                        // Versions are compared as integers. An equal or older version gives res
                        // 2.
                        if (ur.ver > AppObject.AppVersionInt)
                        {
                            vafter = ur.ver.ToString();
                            res = 1;
                            msg = ur.whatsnew;
                        }
                        else
                        {
                            res = 2;
                        }
                    }


                    // Silent checks show something only when an update exists; manual checks
                    // always report. Invoke runs the handler on the UI thread and blocks this
                    // worker until the handler returns.
                    if ((isSilent && res == 1) || (!isSilent))
                    {
                        imageListView.Invoke(new Action(() => {
                            CheckForUpdateTask_UIHandler(res, vafter, msg,detailUrl);
                        }));
                    }


                }

            } //end using
        }

        /// <summary>
        /// Returns at once. The whole download and parse run on a new task, and the UI is reached
        /// only through Invoke.
        /// </summary>
        public void CheckForUpdate(bool isSilent, bool isInstall)
        {
            var task = new Task(()=>{CheckForUpdateTask(isSilent,isInstall);});
            task.Start();         

        }//end method


        void checkForUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CheckForUpdate(false, false);
        }

        /// <summary>
        /// Called when the process runs second
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Reacts to the custom show-me message that another launch of the program posts.
            // base.WndProc still runs for every message, so normal handling is kept.
            if (m.Msg == Program.NativeMethods.WM_SHOWME)
            {
                ShowMe();
            }
            base.WndProc(ref m);
        }
        
        /// <summary>
        /// Called by WndProc()
        /// </summary>
        private void ShowMe()
        {
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            // get our current "TopMost" value (ours will always be false though)
            bool top = TopMost;
            // make our form jump to the top of everything
            TopMost = true;
            // set it back to whatever it was
            TopMost = top;
        }
        #endregion MenuStrip


        /// <summary>
        /// Gallery and Thumbnails views each keep their own zoom value; Details and Pane leave the
        /// trackbar untouched. A changed Value raises ValueChanged, which resizes thumbnails and
        /// writes the value back. TrackBar throws if the stored value is outside its range.
        /// </summary>
        public void ApplyZoomValue(AppSettings settings)
        {
            switch (imageListView.View)
            {

                case View.Gallery:
                    ZoomTrackbar.Value = settings.GalleryZoomValue;
                    break;
                case View.Thumbnails:
                    ZoomTrackbar.Value = settings.ZoomValue;
                    break;
                case View.Details:
                case View.Pane:
                    break;
            }
        }

        private void ZoomTrackbar_ValueChanged(object sender, EventArgs e)
        {
            // Thumbnails are square; a value of 120 gives 120 by 120.
            imageListView.ThumbnailSize = new Size(ZoomTrackbar.Value, ZoomTrackbar.Value);

            switch (imageListView.View)
            {

                case View.Gallery:
                    AppObject.appSettings.GalleryZoomValue = ZoomTrackbar.Value;
                    break;
                case View.Thumbnails:
                    AppObject.appSettings.ZoomValue = ZoomTrackbar.Value;
                    break;
                case View.Details:
                case View.Pane:
                    break;
            }
        }
        /// <summary>
        /// Applies a settings object to the form. The view is set first, then the matching view
        /// menu handler runs with null event arguments and that item is checked. After that come
        /// the hide options, zoom, sort mode, window placement, column widths, log visibility and
        /// sort column.
        /// </summary>
        public void ApplyAppSettings(AppSettings settings)
        {
            ToolStripMenuItem item = null;

            imageListView.View = settings.ImageListView_View;
            switch (imageListView.View)
            {

                case View.Details:
                    item = detailsToolStripMenuItem;
                    break;

                case View.Gallery:
                    item = galleryToolStripMenuItem;
                    break;

                case View.Thumbnails:
                    item = thumbnailToolStripMenuItem;
                    break;
            }

            ViewMenuItemClick(item, null);
            item.Checked = true;

            hideDeletedImagesToolStripMenuItem.Checked = settings.IsHideDeletedImages;
            hideEmptyGroupsToolStripMenuItem.Checked = settings.IsHideEmptyGroups;
            // Hide-deleted is disabled while hide-empty-groups is on. GetAppSettings reads the
            // enabled state back.
            hideDeletedImagesToolStripMenuItem.Enabled = !settings.IsHideEmptyGroups;

            ApplyZoomValue(settings);

            item = null;
            switch (settings.ImageListView_SortBy)
            {

                case SortParameter.SortByEnum.TotalFileSize:
                    item = totalFileSizeToolStripMenuItem;
                    break;
                case SortParameter.SortByEnum.DuplicateCount:
                    item = duplicateCountToolStripMenuItem;
                    break;
                case SortParameter.SortByEnum.Folder:
                    item = folderToolStripMenuItem;
                    break;
            }

            // The sort handler is called directly. For a sort value not listed above, item stays
            // null.
            SortToolStripMenuItem_Click(item, null);

            if (settings.MainWindow_IsMaximized)
            {
                this.WindowState = FormWindowState.Maximized;
                
            }
            else
            {
                // Saved placement is restored only when a settings file exists, so a first run
                // keeps the designer's default location and size.
                if (File.Exists(AppObject.appSettingsFn))
                {
                    this.Location = AppObject.appSettings.MainForm_Location;
                    this.Size = AppObject.appSettings.MainForm_Size;
                }
            }

            foreach (ImageListView.ImageListViewColumnHeader col in this.imageListView.Columns)
            {
                // Column widths are matched by lowercased header text. Columns with no saved entry
                // keep their current width.
                if (settings.ColumnSettingDict.ContainsKey(col.Text.ToLower()))
                {
                    col.Width = settings.ColumnSettingDict[col.Text.ToLower()].Width;
                }
            }

            viewLogToolStripMenuItem.Visible = !settings.IsDisableSearchLog;
            viewLogToolStripSeparator.Visible = !settings.IsDisableSearchLog;

            // The sort column is found by exact header text. With no match, SortColumn keeps its
            // current value.
            if (!String.IsNullOrWhiteSpace(settings.ImageListView_SortColumnText))
            {
                for (int c = 0; c < imageListView.Columns.Count; c++)
                {
                    if (imageListView.Columns[c].Text == settings.ImageListView_SortColumnText)
                    {
                        imageListView.SortColumn = c;
                        break;
                    }
                }
            }
            
            imageListView.SortOrder = settings.ImageListView_SortOrder;
            
        }

        /// <summary>
        /// Copies the current form state into settings, mirroring ApplyAppSettings. The sort column
        /// is stored as header text rather than an index, so it survives column reordering.
        /// </summary>
        public void GetAppSettings(AppSettings settings)
        {
            settings.ImageListView_View = imageListView.View;
            settings.IsHideDeletedImages = hideDeletedImagesToolStripMenuItem.Checked;
            settings.IsHideEmptyGroups = hideEmptyGroupsToolStripMenuItem.Checked;
            settings.IsHideEmptyGroups = !hideDeletedImagesToolStripMenuItem.Enabled;

            if (totalFileSizeToolStripMenuItem.Checked)
            {
                settings.ImageListView_SortBy = SortParameter.SortByEnum.TotalFileSize;
            }
            else if (duplicateCountToolStripMenuItem.Checked)
            {
                settings.ImageListView_SortBy = SortParameter.SortByEnum.DuplicateCount;
            }
            else if (folderToolStripMenuItem.Checked)
            {
                settings.ImageListView_SortBy = SortParameter.SortByEnum.Folder;
            }

            settings.ImageListView_SortColumnText = imageListView.Columns[imageListView.SortColumn].Text;
            settings.ImageListView_SortOrder = imageListView.SortOrder;

            settings.MainWindow_IsMaximized = WindowState == FormWindowState.Maximized;


            //backup window setting if not maximized
            if (!settings.MainWindow_IsMaximized)
            {
                settings.MainForm_Location = this.Location;
                settings.MainForm_Size = this.Size;
            }


            // The dictionary is rebuilt from scratch. Dictionary.Add throws if two columns share
            // the same lowercased header text.
            settings.ColumnSettingDict.Clear();
            foreach (ImageListView.ImageListViewColumnHeader col in this.imageListView.Columns)
            {
                settings.ColumnSettingDict.Add(col.Text.ToLower(), new ColumnSettings(col.Text.ToLower(), col.Width));
            }

            // A missing SearchParameter is created before Clone is called on it with the current
            // search parameters.
            if (settings.SearchParameter == null)
            {
                settings.SearchParameter = new SearchParameter();
            }
            settings.SearchParameter.Clone(AppObject.searchParameter);


        }

        #region Filter

        FilterFloatingForm ffForm = new FilterFloatingForm();
        List<ToolStripMenuItem> FindMatchModeMenuItem = new List<ToolStripMenuItem>();
        List<ToolStripMenuItem> FindMatchAgainstMenuItem = new List<ToolStripMenuItem>();

        public string FilterText = "";

        public StringFilter FindFilter = new StringFilter("", "str", "fn",true);

        
        #endregion Filter

        /// <summary>
        /// After the designer setup and the exit hook, it checks the "cif" file written by the
        /// update check. When that file and the CFn file both exist, the CFn contents must pass
        /// RgnRec.VerifySignature against the Icono hash. If they fail, a decrypted address and
        /// message are shown three times and exit is requested. Any exception in this check is
        /// swallowed, and the form starts normally.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);

            isFirst = true;

            try
            {
                String imghash = Icono.GetImageHash();

                if (File.Exists(Path.Combine(AppObject.AppDataFolder, "cif")))
                {
                    if (File.Exists(AppObject.CFn))
                    {
                        String Sign = File.ReadAllText(AppObject.CFn);
                        if (!AppObject.RgnRec.VerifySignature(imghash, Sign))
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                Process.Start(AppObject.RgnRec.DecryptStr(AppObject.RgnRec.cAddr));
                                MessageBox.Show(AppObject.RgnRec.DecryptStr(AppObject.RgnRec.cmAddr), "", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                            }
                            Application.Exit();
                        }
                    }
                }
            }
            catch (Exception )
            {

            }
        }

    }//end mainform
}//end namespace;
