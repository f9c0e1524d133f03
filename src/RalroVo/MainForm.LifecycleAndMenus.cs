/*
 * Main window startup, shutdown and menu handling for a duplicate-image finder: Load builds the
 * list view, thumbnail cache, dialogs, progress controller and registration state once, and Shown
 * then restores settings and reopens the last search. Search, filter and sort handlers share one
 * pattern: snapshot which toolbar items are enabled, clear the list, suspend its layout, set
 * AppObject.OnSearchFinished and start the work in AppObject. Progress start and stop come back
 * through ProgressController_StartStop, which switches tabs and panels. The isFirst flag stays
 * true until Shown has run its one-time setup. The proversion symbol defined here keeps the calls
 * to OpenLastSearch and ConfirmDiscardSave compiled; because of [Conditional], removing it drops
 * those calls and leaves isCanceled false.
 */
#define proversion
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Manina.Windows.Forms;
using System.Diagnostics;
using System.IO;
using FentaVex.ImageListview.Adaptors;
using FentaVex.ImageListview.Renderers;
using System.Text.RegularExpressions;
using FentaVex.ImageLibrary;
using FentaVex;
using FentaVex.Extensions;
using FentaVex.Progress;
using PSTaskDialog;
using FentaVex.Database;
using NLog;
using Microsoft.Win32;


namespace RalroVo
{
    public partial class MainForm : Form
    {

        private void MainForm_Load(object sender, EventArgs e)
        {
         
            // The one-time setup below runs only while isFirst is still true; MainForm_Shown
            // clears the flag after its own first-run work.
            if (isFirst)
            {
                if (FentaVex.Controls.FolderChooser.IsWin7OrLater())
                {
                    toolStrip1.Renderer = new CustomToolStripProfessionalRenderer();
                }


                imgLvRenderer = new DFImageListFlatRenderer(AppObject.appSettings);

                imageListView.SetRenderer(imgLvRenderer);
                imageListView.Columns.Add(ColumnType.FileName, "File Name");
                imageListView.Columns.Add(ColumnType.FolderPath, "Folder Path");
                imageListView.Columns.Add(ColumnType.FileSize, "File Size");
                imageListView.Columns.Add(ColumnType.Resolution, "Image Size");
                imageListView.Columns.Add(ColumnType.DateModified);
                imageListView.Columns.Add(ColumnType.DateCreated);
                imageListView.Columns.Add(ColumnType.Custom3, "Group ID");

                imageListView.SortOrder = Manina.Windows.Forms.SortOrder.Ascending;
                imageListView.SortColumn = 2;

                trafficLight.Release(2);

                // A thumbnail cache whose schema has no "imgwidth" column is deleted and rebuilt
                // empty rather than migrated, so cached thumbnails from it are lost.
                bool isThumnailDBrequireRebuild = false;


                mThumbnailDbFN = Path.Combine(AppObject.AppDataFolder, "thumbs.dfdb");
                // This probe instance is disposed before the file may be deleted; deleting while
                // it was still open would fail on the open handle.
                using (dfThumbnailDB = new DFThumbnailDB(mThumbnailDbFN))
                {
                    if (dfThumbnailDB.IsColumnExists("imgwidth") == false)
                    {
                        isThumnailDBrequireRebuild = true;
                    }
                }

                if (isThumnailDBrequireRebuild)
                {
                    File.Delete(mThumbnailDbFN);
                }


                // This second instance is the live cache that stays open and is handed to the
                // adaptor below.
                dfThumbnailDB = new DFThumbnailDB(mThumbnailDbFN);


                mThumbnailDbFN = Path.Combine(AppObject.AppDataFolder, "deletedImageThumbs.dfdb");

                // The adaptor receives trafficLight as well; the Release(2) call above is made
                // before the adaptor exists.
                ImageListAdaptor = new DFImageListAdaptor(imageListView,
                           dfThumbnailDB,
                           AppObject.CurrentAppDatabases.DeletedThumbnailDB,
                           this.trafficLight);

                // Adaptors, renderer and columns are all in place before any items are added.
                imageListView.SetDefaultAdaptor(ImageListAdaptor);

                InfoDeletedLabel.ForeColor = Color.FromArgb(50, 50, 50);
                InfoLabel.ForeColor = InfoDeletedLabel.ForeColor;
                InfoGroupCountLabel.ForeColor = InfoDeletedLabel.ForeColor;

                filterForm = new FilterForm(AppObject);
                autoMarkForm = new AutoMarkForm(AppObject);
                searchSettingForm = new SearchSettingForm(AppObject);
                trialForm = new TrialForm(AppObject);
                regForm = new RegForm(AppObject);
                aboutForm = new AboutForm(AppObject);
                settingForm = new SettingsForm(AppObject);
                updateForm = new UpdateForm(AppObject);

                searchSettingAltForm = new SearchSettingFormAlt(AppObject.searchParameter);
                searchForm = new SearchForm(AppObject.searchParameter, searchSettingAltForm);
                feedBackForm = new FeedbackForm(AppObject);
                logForm = new LogForm(AppObject);

                uniqueFinderForm = new UniqueFinderForm(AppObject);
                deleteForm = new DeleteForm(AppObject);



                // The 500 is passed to the controller alongside the three progress controls;
                // StartStop events from it drive ProgressController_StartStop.
                mProgressController = new ProgressController(ProgressBar, ProgressImage, ProgressLabel, 500);
                mProgressController.SetProgressStatus_Obj(AppObject.searchStatus);
                mProgressController.IsShowControlsOnStartStop = true;
                // Later calls to Start and Stop on this controller raise StartStop, which is where
                // buttons, tabs and panels are toggled.
                mProgressController.OnStartStop += new ProgressController.StartStopHandler(ProgressController_StartStop);


                // Holds the snapshot of items and their prior Enabled states used by
                // SetToolStripItemDisabledList and SetToolstripMenuEnabled.
                toolStripItemList = new List<Tuple<ToolStripItem, bool>>();
                // These delegates let AppObject call back into the form when the current duplicate
                // or thumbnail database is swapped.
                AppObject.OnCurrentDatabaseChangedEventDelegate = OnCurrentDatabaseChanged;
                AppObject.OnCurrentThumbDatabaseChangedEventDelegate = OnCurrentThumbDatabaseChanged;

                try
                {
                    // Ppn is cleared first so that if the parent-process lookup throws, it holds
                    // an empty string rather than an earlier value.
                    AppObject.Ppn = "";
                    String ppn = ParentProcess.ParentProcessUtilities.GetParentProcess().ProcessName.ToLower();
                    AppObject.Ppn = ppn;
                    // The lowercased parent process name is compared with a decrypted stored
                    // value; on a match isPo is set, three error boxes are shown and the
                    // application exits.
                    if (ppn.Contains(AppObject.RgnRec.DecryptStr(AppObject.RgnRec.poAddr)))
                    {
                        AppObject.isPo = true;
                        for (int i = 0; i < 3; i++)
                        {
                            MessageBox.Show(AppObject.RgnRec.DecryptStr(AppObject.RgnRec.cmAddr), "", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                        }
                        Application.Exit();
                    }
                }
                catch (Exception te) { }

                string sn = AppObject.RgnRec.SN;
                // This branch runs only when a serial number exists, has no signature, and passes
                // the older check intNullMeOld.
                if (String.IsNullOrWhiteSpace(AppObject.RgnRec.SNSignature) && !String.IsNullOrWhiteSpace(sn) && AppObject.RgnRec.intNullMeOld(AppObject.RgnRec.SN) == AppObject.RgnRec.trueRes)
                {
                    string error = "";
                    error = AppObject.RgnRec.DecryptStrList(new string[] { AppObject.RgnRec.ntAddr1, AppObject.RgnRec.ntAddr2, AppObject.RgnRec.ntAddr3, AppObject.RgnRec.ntAddr4, AppObject.RgnRec.ntAddr5 });
                    // The pattern matches a literal backslash followed by n, so escaped newlines
                    // in the decrypted text become real line breaks.
                    error = Regex.Replace(error, @"\\n", Environment.NewLine);
                    MessageBox.Show(this, error, ApplicationObject.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    registerToolStripMenuItem.Text = "Activate";
                    regForm.isActivate = true;
                    // regForm runs in activation mode here; the registration record is written to
                    // FnTr only when the dialog reports success through res.
                    regForm.ShowDialog(this);
                    if (regForm.res)
                    {
                        AppObject.RgnRec.SaveToFile(AppObject.RgnRec.FnTr);
                    }
                }

                
                // Both branches set the title the same way; the registered branch also hides the
                // register menu item and the Buy button through SetRegistered.
                if (AppObject.RgnRec.intNullMe(AppObject.RgnRec.SN) != AppObject.RgnRec.trueRes)
                    this.Text = AppObject.GetFullAppName(true);
                else
                    SetRegistered();

                // Trace and diagnostic menu items appear only while a debugger is attached.
                if (Debugger.IsAttached)
                {
                    traceToolStripSeparator.Visible = true;
                    traceToolStripMenuItem.Visible = true;
                    displayToolStripMenuItem.Visible = true;
                    display3ToolStripMenuItem.Visible = true;
                }



            }

            // These two lists are filled on every Load, outside the isFirst block.
            FindMatchModeMenuItem.Add(containsToolStripMenuItem);
            FindMatchModeMenuItem.Add(startWithToolStripMenuItem);
            FindMatchModeMenuItem.Add(exactMatchToolStripMenuItem);

            FindMatchAgainstMenuItem.Add(fullNameToolStripMenuItem);
            FindMatchAgainstMenuItem.Add(fileNameToolStripMenuItem);
            FindMatchAgainstMenuItem.Add(folderNameToolStripMenuItem);
            SearchButton.Visible = true;
            SearchButton2.Visible = false;

        }

        /// <summary>
        /// Because of [Conditional], calls to this method exist only where proversion is defined;
        /// the #define at the top of this file keeps the call in MainForm_Shown.
        /// </summary>
        [Conditional("proversion")]
        private void OpenLastSearch()
        {
            Trace.WriteLine("AppObject.appSettings.LastDBFolderName > " + AppObject.appSettings.LastDBFolderName);
            
            // Nothing is reopened unless one of the two settings is on and a last database path
            // was recorded.
            if (AppObject.appSettings.IsSaveLastSearch || AppObject.appSettings.IsAutoOpenLastOpened)
                if (!String.IsNullOrEmpty(AppObject.appSettings.LastDBFolderName))
                {
                    string LastDBFn = AppObject.appSettings.LastDBFolderName;
                    // Saves before version 1730 keep the deleted-image thumbnail DB in the same
                    // folder as the search DB.
                    string LastDeletedThumbDBFn = Path.Combine(Path.GetDirectoryName(LastDBFn), AppObject.DeletedImageThumbnailsDBFn);

                    Trace.WriteLine(AppObject.LastSearchDBFn);
                    Trace.WriteLine("LastDBFn = " + LastDBFn);
                    Trace.WriteLine("LastDeletedThumbDBFn = " + LastDeletedThumbDBFn);

                    // A path equal to LastSearchDBFn means the last session ended on an unsaved
                    // search; it is reopened only when IsSaveLastSearch is on, even if
                    // IsAutoOpenLastOpened is set.
                    if (LastDBFn == AppObject.LastSearchDBFn)
                    {
                        if (AppObject.appSettings.IsSaveLastSearch)
                        {
                            AppObject.InitLastSearchDB();
                            AppObject.OpenDFDBSetAsCurrent(LastDBFn, isLastSearchDB: true);
                            // The unsaved search keeps its thumbnails in the same file, so
                            // LastDBFn is passed to OpenThumbDBSetAsCurrent too.
                            LoadDuplicatesDB(AppObject.lastSearchDB, AppObject.OpenThumbDBSetAsCurrent(LastDBFn), "Opening last unsaved search");
                        }
                    }
                    else
                        if (File.Exists(LastDBFn))
                        {
                            if (AppObject.appSettings.IsAutoOpenLastOpened)
                            {

                                Trace.WriteLine("(AutoLoad)" + LastDBFn);
                                // searchSave.AppVersionInt is read after this call, so the
                                // thumbnail file choice below uses whatever state
                                // OpenDFDBSetAsCurrent has left in searchSave.
                                FentaVex.Database.DFDB duplicateDB = AppObject.OpenDFDBSetAsCurrent(LastDBFn);
                                // As when a save is opened: from version 1730 on, a save holds its
                                // deleted-image thumbnails itself.
                                FentaVex.ImageLibrary.DFThumbnailDB deletedThumbDB = AppObject.OpenThumbDBSetAsCurrent(
                                    AppObject.searchSave.AppVersionInt < 1730 ? LastDeletedThumbDBFn : LastDBFn);
                                LoadDuplicatesDB(duplicateDB, deletedThumbDB, "Opening last opened search");
                            }
                        }

                }

        }


        private void MainForm_Shown(object sender, EventArgs e)
        {

            //Not Registered
            if (AppObject.RgnRec.intNullMe(AppObject.RgnRec.SN) != AppObject.RgnRec.trueRes)
            {
                // An unregistered copy shows the modal trial dialog before any other startup work
                // in Shown.
                trialForm.ShowDialog(this);
            }

            // The version file records the last version that ran; a missing file is created with
            // the current version and changes nothing else.
            if (!File.Exists(AppObject.AppVersionFn))
            {
                File.WriteAllText(AppObject.AppVersionFn, AppObject.AppVersionInt.ToString());
            }
            else
            {
                string FileVersion = File.ReadAllText(AppObject.AppVersionFn);
                int iFileVersion = 0;
                // A file that does not parse as an integer is left untouched and nothing is reset.
                if (int.TryParse(FileVersion, out iFileVersion))
                {
                    // Upgrading resets the trial deletion counter: a stored "1700" with current
                    // 1730 rewrites the file to 1730 and sets DeletedCount to 0. An equal or
                    // higher stored number changes nothing.
                    if (iFileVersion < Convert.ToInt32(AppObject.AppVersionInt))
                    {
                        File.WriteAllText(AppObject.AppVersionFn, AppObject.AppVersionInt.ToString());
                        AppObject.TrlRec.DeletedCount = 0;
                    }
                }
            }


            if (AppObject.appSettings.IsCheckForUpdateOnStart)
                CheckForUpdate(true, false);



            if (isFirst)
            {

                StatTabs.SelectedTab = StatFileSizeTab;
                // The menu strip and the button each hold the other in Tag, so either can be
                // reached from the other.
                StatCompMenuStrip.Tag = StatCompSelButton;
                StatCompSelButton.Tag = StatCompMenuStrip;
                AddStatCompMenuItems();
                StatSelectorComboBox.SelectedIndex = 1;
                StatCompChart.Centerize();
                StatAutoMarkLinkLabel.Centerize();
                StatTagLinkLabel.Centerize();
                // isFirst is cleared here, after MainForm_Load's first-run block has already used
                // it.
                isFirst = false;

                // Settings are applied before the saved search parameters are cloned and before
                // OpenLastSearch runs, so the reopened search loads into a fully set-up view.
                ApplyAppSettings(AppObject.appSettings);
                if (AppObject.appSettings.IsSaveLastSearchSettings)
                {
                    AppObject.searchParameter.Clone(AppObject.appSettings.SearchParameter);
                }


                OpenLastSearch();

            }

        }

        [Conditional("proversion")]
        private void ConfirmDiscardSave(string currentEvent, bool isForce, ref bool isCanceled)
        {
            // A prompt appears only if auto-saving is off or isForce is true, the confirmation
            // option is on, and the unsaved last-search database is current.
            if (!AppObject.appSettings.IsSaveLastSearch || isForce)
                if (AppObject.appSettings.ConfirmationSettings.IsShowOnDiscardingUnsavedSearch)
                    if (AppObject.IsUsingLastSearchDB())
                    {
                        DialogResult isOK = cTaskDialog.MessageBox(this, " ", "Confirmation", String.Format("Save current search ?", currentEvent), null, null, "Don't ask me again",
                                   eTaskDialogButtons.YesNoCancel, eSysIcons.Question, eSysIcons.Question);

                        Trace.WriteLine(cTaskDialog.VerificationChecked);
                        // Ticking "Don't ask me again" turns the confirmation option off for later
                        // calls.
                        AppObject.appSettings.ConfirmationSettings.IsShowOnDiscardingUnsavedSearch = !cTaskDialog.VerificationChecked;


                        // Cancel aborts the caller's action; Yes aborts it only if SaveSearch
                        // returns false; No leaves isCanceled false, so the unsaved search is
                        // discarded.
                        isCanceled = isOK == System.Windows.Forms.DialogResult.Cancel;
                        if (isOK == System.Windows.Forms.DialogResult.Yes)
                            isCanceled = !SaveSearch();
                    }

        }


        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool isCanceled = false;
            // isForce is false here, so with auto-save of the last search on, closing never
            // prompts.
            ConfirmDiscardSave("Exiting program", false, ref isCanceled);
            e.Cancel = isCanceled;
            AppObject.isExiting = true;
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Form state is copied into appSettings before SaveAllData writes everything out; the
            // opposite order would persist the old settings.
            GetAppSettings(AppObject.appSettings);
            AppObject.SaveAllData();
        }

        private void Application_ApplicationExit(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Records each item with its current Enabled value, replacing any earlier snapshot.
        /// </summary>
        private void SetToolStripItemDisabledList(List<ToolStripItem> itemList)
        {
            toolStripItemList.Clear();
            foreach (ToolStripItem item in itemList)
            {
                toolStripItemList.Add(new Tuple<ToolStripItem, bool>(item, item.Enabled));
            }
        }

        /// <summary>
        /// True disables every recorded item; false restores each one to the state recorded in the
        /// snapshot, not simply to enabled.
        /// </summary>
        private void SetToolstripMenuEnabled(bool SetDisabled)
        {
            foreach (var item in toolStripItemList)
            {
                if (SetDisabled)
                    item.Item1.Enabled = false;
                else
                    item.Item1.Enabled = item.Item2;
            }
        }


        private void ProgressController_StartStop(object source, bool isStart)
        {
            // Runs on every progress start (isStart true) and stop (false) raised by
            // mProgressController.
            PerformSearchLabel.Visible = !isStart;


            AutoMarkButton.Enabled = !isStart;
            DeleteButton.Enabled = !isStart;
            ViewDropDownButton.Enabled = !isStart;
            // View Log is enabled only while a duplicate database is loaded, whatever isStart is.
            viewLogToolStripMenuItem.Enabled = AppObject.CurrentAppDatabases.DuplicateDB == null ? false : true;
            // Save is offered only for the unsaved last-search database; an opened saved search
            // gets the tooltip below instead.
            search_saveToolStripMenuItem.Enabled = AppObject.IsUsingLastSearchDB();
            search_openToolStripMenuItem.Enabled = !isStart;

            if ((!search_saveToolStripMenuItem.Enabled) && (!AppObject.IsUsingLastSearchDB()))
                search_saveToolStripMenuItem.ToolTipText = "Saved search is automatically updated if modified";
            else
                search_saveToolStripMenuItem.ToolTipText = "";

            if (isStart)
                MainTabControl.SelectedTab = frontPage;
            else
                MainTabControl.SelectedTab = imageListViewPage;


            // A cancelled run that has just stopped returns to the front page with the result
            // panels hidden and the action buttons disabled, and skips the normal finish layout
            // below.
            if ((AppObject.isCanceled) && (!isStart))
            {
                MainTabControl.SelectedTab = frontPage;

                ZoomTrackbar.Visible = false;
                ItemCountPanel.Visible = false;
                GroupCountPanel.Visible = false;
                BottomPanel.Visible = false;

                // The bottom panel is 13 pixels tall while running or after a cancel and 30 after
                // a normal finish.
                BottomPanel.Height = 13;
                AutoMarkButton.Enabled = false;
                DeleteButton.Enabled = false;
                ViewDropDownButton.Enabled = false;
                return;

            }



            if (isStart)
            {
                ZoomTrackbar.Visible = false;
                ItemCountPanel.Visible = false;
                BottomPanel.Visible = true;
                BottomPanel.Height = 13;
                GroupCountPanel.Visible = false;
            }
            else
            {
                ItemCountPanel.Visible = true;
                ZoomTrackbar.Visible = true;
                BottomPanel.Visible = true;
                BottomPanel.Height = 30;

                GroupCountPanel.Visible = true;
            }

        }


        private void SetProgressStatus(bool val, bool isCanceled = false, bool isShowCancelButton = false)
        {
            // Stopping without a cancel restores the snapshot taken by
            // SetToolStripItemDisabledList; starting does not touch the snapshot items here.
            if ((!val) && (!isCanceled))
                SetToolstripMenuEnabled(val);

            if (val)
            {
                mProgressController.Start();
            }
            else
            {
                mProgressController.Stop();
            }

            // Stopping always hides CancelButton; starting shows it only when isShowCancelButton
            // is true, so (true, false, false) leaves its visibility unchanged.
            if ((isShowCancelButton && val != false) || (!val))
            {
                CancelButton.Visible = val;
            }

        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            AppObject.isCanceled = true;
        }

        public void DeletedImageThumbnailDB_Dispose(ref DFThumbnailDB thumbDB)
        {
            // isCurrent is evaluated before disposal, while the reference can still be compared
            // with the adaptor's database.
            bool isCurrent = (thumbDB != null) && (ImageListAdaptor != null) && (thumbDB == ImageListAdaptor.dfDeletedImageThumbnailDB);

            if (thumbDB != null)
            {
                thumbDB.Dispose();
                thumbDB = null;
            }
            // The ref is null by this point whether it came in null or was just disposed, so the
            // adaptor's deleted-image database is cleared on every call.
            if ((isCurrent) || (thumbDB == null))
                ImageListAdaptor.SetDeletedImageThumbnailDB(null);

        }


        public DFThumbnailDB DeletedImageThumbnailDB_OpenOrCreate(string fn, bool isDeleteIfExists)
        {
            // isDeleteIfExists is passed to the DFThumbnailDB constructor, and the new database
            // becomes the adaptor's deleted-image source at once; the caller gets the same
            // instance back and disposes it through DeletedImageThumbnailDB_Dispose.
            DFThumbnailDB deletedImageThumbDB = new DFThumbnailDB(fn, isDeleteIfExists);
            ImageListAdaptor.SetDeletedImageThumbnailDB(deletedImageThumbDB);

            return deletedImageThumbDB;
        }


        private void searchButton_Click(object sender, EventArgs e)
        {
            int tag = 0;
            // The Tag of whichever search control is active picks the action: 0 starts a search, 1
            // cancels the running one.
            ToolStripItem searchButton = newToolStripMenuItem1;
            if (SearchButton2.Visible)
            {
                searchButton = SearchButton2;
            }

            tag = Convert.ToInt32(searchButton.Tag);

            switch (tag)
            {
                case 0:
                    {
                        if (searchForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                        {

                            if (AppObject.IsUsingLastSearchDB())
                            {
                                bool isCanceled = false;
                                // isForce is true here, so an unsaved search prompts even when
                                // auto-saving of the last search is on; choosing Cancel abandons
                                // the new search.
                                ConfirmDiscardSave("Performing new search", true, ref isCanceled);
                                if (isCanceled)
                                    return;

                            }
                            Trace.WriteLine(AppObject.CurrentAppDatabases.DeletedThumbnailDB == null);
                            AppObject.ResetAllDB();

                            // Snapshots these items so SetProgressStatus can restore their states
                            // when the search stops.
                            SetToolStripItemDisabledList(new List<ToolStripItem> { AutoMarkButton, DeleteButton, ViewDropDownButton,
                                                                                   search_openToolStripMenuItem, search_saveToolStripMenuItem, viewLogToolStripMenuItem
                            });
                            SetProgressStatus(true, false, false);


                            imageListView.Items.Clear();
                            imageListView.GroupColumn = -1;
                            imageListView.SuspendLayout();




                            // The callbacks are assigned before SearchDuplicates starts so results
                            // and the finish notice reach this form.
                            AppObject.OnDuplicateFoundEventDelegate = OnDuplicateFound;
                            AppObject.OnSearchFinished = OnSearchFinished;
                            AppObject.OnGetBigThumbnail = OnGetBigThumbnail;

                            AppObject.SearchDuplicates();

                            // The visible button is swapped for SearchButton2, which gets Tag "1"
                            // so the next click takes the cancel branch.
                            SearchButton2.Visible = true;
                            SearchButton.Visible = false;
                            searchButton = SearchButton2;

                            if (searchButton != null)
                            {
                                searchButton.Tag = "1";
                                searchButton.Text = "Cancel";
                            }
                        }
                        else
                        {
                            return;
                        }
                        break;
                    }

                case 1:
                    {
                        // The cancel button is disabled so it cannot be clicked twice, and the
                        // start button is shown again.
                        AppObject.CancelSearch();
                        if (searchButton != null)
                            searchButton.Enabled = false;
                        SearchButton.Visible = true;
                        SearchButton2.Visible = false;

                        break;
                    }

            }

        }




        private void FilterButton_Click(object sender, EventArgs e)
        {

            // A filter pass runs only when the dialog returns OK and the parameters report a
            // change.
            if (filterForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                if (AppObject.filterParameter.IsChanged)
                {
                    SetToolStripItemDisabledList(new List<ToolStripItem> { AutoMarkButton, DeleteButton, ViewDropDownButton, SearchButton
                    });

                    Trace.WriteLine(AppObject.filterParameter.IsDisplayFileCopiesOnly);
                    Trace.WriteLine(AppObject.filterParameter.HashThreshold);


                    imageListView.Items.Clear();
                    imageListView.GroupColumn = -1;

                    imageListView.SuspendLayout();



                    AppObject.OnSearchFinished = OnSearchFinished;
                    AppObject.FilterDuplicates();
                    // The parameter object is reset only after FilterDuplicates has been started
                    // with it.
                    AppObject.filterParameter.Reset();

                    RefreshStat();

                }

            }
        }

        private void CheckMenuItemExclusively(ToolStripMenuItem menuItem, int minTag = 0)
        {
            // Checks the clicked item, then unchecks only the first other checked sibling whose
            // Tag is at least minTag and stops. Items with no Tag count as 0, so with minTag 10 a
            // checked item tagged 0 keeps its check.
            menuItem.Checked = true;

            int tag;

            ToolStripMenuItem item;
            foreach (ToolStripItem i in menuItem.GetCurrentParent().Items)
            {
                tag = 0;
                if (i.Tag != null)
                    tag = Convert.ToInt32(i.Tag);
                item = null;
                if (i is ToolStripMenuItem)
                    item = (ToolStripMenuItem)i;
                if (item != null)
                {
                    if (item != menuItem)
                    {
                        if (item.Checked)
                        {
                            if (tag >= minTag)
                            {
                                item.Checked = false;
                                // The break means at most one other item is unchecked per call,
                                // which keeps a single selection within the group.
                                break;
                            }

                        }
                    }
                }
            }
        }


        /// <summary>
        /// Tags 10, 11 and 12 choose the Thumbnails, Gallery and Details views. The focused item is
        /// remembered so it can be scrolled back into view after the layout changes.
        /// </summary>
        private void ViewMenuItemClick(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            // minTag 10 limits the exclusive check to the view items, so other checked items in
            // the same menu keep their state.
            CheckMenuItemExclusively(item, 10);

            ImageListViewItem currentItem = imageListView.Items.FocusedItem;

            switch (Convert.ToInt32(item.Tag))
            {
                case 10:
                    imageListView.View = Manina.Windows.Forms.View.Thumbnails;
                    break;
                case 11:
                    imageListView.View = Manina.Windows.Forms.View.Gallery;
                    break;
                case 12:
                    imageListView.View = Manina.Windows.Forms.View.Details;
                    break;
            }
            // The layout manager is rebuilt and zoom reapplied after the view change and before
            // EnsureVisible, so scrolling uses the new item sizes.
            imageListView.UpdateLayoutManager();
            ApplyZoomValue(AppObject.appSettings);

            if (currentItem != null)
                imageListView.EnsureVisible(currentItem.Index);
        }

        private void AutoMarkButton_Click(object sender, EventArgs e)
        {
            int currentGroup = 0;

            List<ImageListViewItem> itemList = new List<ImageListViewItem>();
            List<TFileRecord> fileRecList = new List<TFileRecord>();

            // OK auto-marks duplicate groups; Yes clears every check mark; any other result does
            // nothing.
            DialogResult result = autoMarkForm.ShowDialog(this);

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // The checkbox handler is detached while marks are set in bulk so it is not raised
                // for each item, and reattached afterwards.
                imageListView.ItemCheckBoxClick -= imageListView_ItemCheckBoxClick;
                bool IsSelected = false;

                // Walks items in list order, collecting runs with the same GroupID. For GroupIDs
                // 1,1,2,2: item 0 opens group 1, item 2 closes it and marks items 0 and 1, and the
                // last item closes group 2 and marks items 2 and 3.
                for (int i = 0; i < imageListView.Items.Count; i++)
                {
                    ImageListViewItem item = imageListView.Items[i];
                    TFileRecord fileRec = (TFileRecord)item.Tag;

                    if (currentGroup == item.GroupID)
                    {
                        // A group counts as selected if any member is selected, including deleted
                        // ones, even though deleted items are not collected.
                        IsSelected = IsSelected || item.Selected;
                        if (!fileRec.isDeleted)
                        {
                            itemList.Add(item);
                            fileRecList.Add((TFileRecord)item.Tag);
                        }

                    }


                    if ((currentGroup != item.GroupID) || (i == imageListView.Items.Count - 1))
                    {
                        // Groups with fewer than two non-deleted items are not marked.
                        if (itemList.Count > 1)
                        {
                            bool isDoMarkThisGroup = true;

                            if (AppObject.autoMarkParameter.AutoMarkScopeOption == AutoMarkScopeOptionEnum.SelectedGroups)
                            {
                                    if (!IsSelected)
                                        isDoMarkThisGroup = false;
                            }

                            if (isDoMarkThisGroup)
                            {
                                // AutoMarkByProperty's results are applied by position, so they
                                // are taken to be in the same order as fileRecList, which matches
                                // itemList.
                                List<Tuple<TFileRecord, bool>> fileRecMarkedList = AppObject.autoMarkParameter.AutoMarkByProperty(fileRecList);
                                for (int j = 0; j < fileRecMarkedList.Count; j++)
                                    itemList[j].Checked = fileRecMarkedList[j].Item2; ;
                            }
                            
                        }

                        itemList.Clear();
                        fileRecList.Clear();
                        // The item that closed the previous run opens the next one; after the last
                        // item this restart has no further effect.
                        IsSelected = item.Selected;
                        if (!fileRec.isDeleted)
                        {
                            itemList.Add(item);
                            fileRecList.Add((TFileRecord)item.Tag);
                        }
                        currentGroup = item.GroupID;
                    }
                }

                
                imageListView.Refresh();

                imageListView.ItemCheckBoxClick += imageListView_ItemCheckBoxClick;
                RefreshStat();
            }
            else
                if (result == System.Windows.Forms.DialogResult.Yes )
                {
                    // The checkbox handler is detached during UncheckAll, and the stats are
                    // refreshed before it is reattached.
                    imageListView.ItemCheckBoxClick -= imageListView_ItemCheckBoxClick;
                    imageListView.UncheckAll();
                    RefreshStat();
                    imageListView.ItemCheckBoxClick += imageListView_ItemCheckBoxClick;

                }

        }


        private void SortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            CheckMenuItemExclusively(item);

            // The menu item's Tag is converted straight into a SortByEnum value, so tags must
            // match the enum's numbers.
            AppObject.sortParameter.SortBy = (SortParameter.SortByEnum)Convert.ToInt32(item.Tag);

            if (AppObject.sortParameter.IsChanged)
            {

                SetToolStripItemDisabledList(new List<ToolStripItem> { AutoMarkButton, DeleteButton, ViewDropDownButton, SearchButton
                });

                // With no items listed, the new order is only recorded in sortParameter and no
                // re-sort starts.
                if (imageListView.Items.Count > 0)
                {
                    imageListView.Items.Clear();
                    imageListView.GroupColumn = -1;
                    AppObject.OnSearchFinished = OnSearchFinished;

                    imageListView.SuspendLayout();
                    // isCanceled is cleared so a cancel from an earlier run does not affect this
                    // sort.
                    AppObject.isCanceled = false;

                    AppObject.SortDuplicates();
                    AppObject.sortParameter.Reset();

                    // isCanceled is read after SortDuplicates returns, so SetProgressStatus
                    // receives whatever that call left in it.
                    SetProgressStatus(true, AppObject.isCanceled);
                }
            }

        }

        private void SortImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            CheckMenuItemExclusively(item);

            // Same flow as SortToolStripMenuItem_Click, but the Tag sets ImageSortByEnum, the
            // order within groups.
            AppObject.sortParameter.ImageSortBy = (SortParameter.ImageSortByEnum)Convert.ToInt32(item.Tag);

            if (AppObject.sortParameter.IsChanged)
            {

                SetToolStripItemDisabledList(new List<ToolStripItem> { AutoMarkButton, DeleteButton, ViewDropDownButton, SearchButton
                });

                if (imageListView.Items.Count > 0)
                {
                    imageListView.Items.Clear();
                    imageListView.GroupColumn = -1;
                    AppObject.OnSearchFinished = OnSearchFinished;

                    imageListView.SuspendLayout();
                    AppObject.isCanceled = false;
                    
                    AppObject.SortDuplicates();
                    AppObject.sortParameter.Reset();

                    SetProgressStatus(true, AppObject.isCanceled);
                }
            }

        }

        private void showSimilarExactDupsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var item = sender as ToolStripMenuItem;
            CheckMenuItemExclusively(item);

            int tag = Convert.ToInt32(item.Tag);

            // Tag 0 shows all duplicates, 1 only file copies, 2 only similar images; tags 0 and 2
            // reset HashThreshold to the search's SimThreshold, while 1 leaves the threshold as it
            // was.
            switch (tag)
            {
                case 0:
                    AppObject.filterParameter.HashThreshold = AppObject.searchParameter.SimThreshold;
                    AppObject.filterParameter.IsDisplayFileCopiesOnly = false;
                    AppObject.filterParameter.IsDisplaySimilarDuplicatesOnly = false;
                    break;
                case 1:
                    AppObject.filterParameter.IsDisplayFileCopiesOnly = true;
                    AppObject.filterParameter.IsDisplaySimilarDuplicatesOnly = false;
                    break;
                case 2:
                    AppObject.filterParameter.HashThreshold = AppObject.searchParameter.SimThreshold;
                    AppObject.filterParameter.IsDisplayFileCopiesOnly = false;
                    AppObject.filterParameter.IsDisplaySimilarDuplicatesOnly = true;
                    break;
            }

            // Picking the option already in effect leaves IsChanged false and starts no filter
            // run.
            if (AppObject.filterParameter.IsChanged)
            {

                SetToolStripItemDisabledList(new List<ToolStripItem> { AutoMarkButton, DeleteButton, ViewDropDownButton, SearchButton
                });

                Trace.WriteLine(AppObject.filterParameter.IsDisplayFileCopiesOnly);
                Trace.WriteLine(AppObject.filterParameter.HashThreshold);

                imageListView.Items.Clear();
                imageListView.GroupColumn = -1;
                imageListView.SuspendLayout();

                AppObject.isCanceled = false;

                AppObject.OnSearchFinished = OnSearchFinished;
                AppObject.FilterDuplicates();
                AppObject.filterParameter.Reset();
                
                // isCanceled is read after FilterDuplicates returns, as in the sort handlers.
                SetProgressStatus(true, AppObject.isCanceled);
            }
        }


        private void BuyButton_Click(object sender, EventArgs e)
        {
            AppObject.BuyNow("buy_btn");
        }

        public void SetRegistered()
        {
            this.Text = AppObject.GetFullAppName(true);
            registerToolStripMenuItem.Visible = false;
            BuyButton.Visible = false;
        }

        private void registerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            regForm.ShowDialog(this);
            // Both the registration and trial records are saved to disk only after the dialog
            // reports success through res.
            if (regForm.res)
            {
                AppObject.RgnRec.SaveToFile(AppObject.RgnRec.FnTr);
                AppObject.TrlRec.SaveToFile(AppObject.TrlRec.FnTr);
                SetRegistered();
            }


        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            aboutForm.ShowDialog(this);
        }

        private void websiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The address is decrypted at click time, and the source query value's capitalization
            // depends on isC.
            System.Diagnostics.Process.Start(String.Format(AppObject.isC ? @"{0}?source=App" : @"{0}?source=app", AppObject.RgnRec.DecryptStr(AppObject.RgnRec.bsAddr), AppObject.RgnRec.kx));
        }

        private void contactToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppObject.ContactUs();

        }



        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (settingForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                // The View Log item and its separator follow the IsDisableSearchLog setting each
                // time the dialog closes with OK.
                viewLogToolStripSeparator.Visible = !AppObject.appSettings.IsDisableSearchLog;
                viewLogToolStripMenuItem.Visible = !AppObject.appSettings.IsDisableSearchLog;

            }

        }

        private void showImageTypeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var item = (ToolStripMenuItem)sender;

            // The flag is stored in appSettings, which the renderer was built with, and Refresh
            // redraws the items so the change shows at once.
            item.Checked = !item.Checked;
            AppObject.appSettings.IsShowImageType = item.Checked;
            imageListView.Refresh();
        }

    }
}
