/*
 * Turns background search and scan callbacks into updates of the duplicate image list and the
 * window, and deletes checked files under a per-run cap. Worker-side entry points such as
 * OnDuplicateFound, OnSearchFinished and the database-changed handlers pass their arguments to a
 * matching UI handler through Control.Invoke. Each record in a duplicate group becomes an
 * ImageListViewItem, and record and item point at each other through Tag and LinkedObjectDict.
 * When a run ends, the finish handler applies the view settings, refreshes the statistics and puts
 * the search controls back. The delete path copies at most 30 checked records, removes each file
 * to the recycle bin or for good, and always reports completion on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using FentaVex.Database;
using FentaVex.ImageLibrary;
using Manina.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
using System.Diagnostics.Contracts;
using PSTaskDialog;
using ImageListView = Manina.Windows.Forms.ImageListView;
using ImageListViewItem = Manina.Windows.Forms.ImageListViewItem;
using System.Security.AccessControl;
using System.Drawing.Drawing2D;
using Newtonsoft.Json;
using FentaVex.ImageListview.Adaptors;
using ImageListViewCheckedItemCollection = Manina.Windows.Forms.ImageListView.ImageListViewCheckedItemCollection;
using FentaVex.Progress;
using System.Management;
using FentaVex;
using FentaVex.ImageListview.Renderers;
using ProgressBar = System.Windows.Forms.ProgressBar;
using RalroVo.Statistics;

namespace RalroVo {
    public partial class MainForm : Form {

        #region Fields

        private string mThumbnailDbFN;
        private bool isFirst;
        private DFThumbnailDB dfThumbnailDB;
        /// <summary>
        /// Adaptor between the image list view and thumbnails: it caches thumbnails, applies EXIF
        /// rotation, saves thumbnails of deleted files and is told which thumbnail database is
        /// current. It can still be null when the thumbnail-database event arrives, which is why
        /// that handler checks it.
        /// </summary>
        private DFImageListAdaptor ImageListAdaptor;
        private FilterForm filterForm;
        private AutoMarkForm autoMarkForm;
        private SearchSettingForm searchSettingForm;
        private SearchForm searchForm;
        private TrialForm trialForm;
        private RegForm regForm;
        private AboutForm aboutForm;
        private SettingsForm settingForm;
        private UpdateForm updateForm;
        private SearchSettingFormAlt searchSettingAltForm;
        private FeedbackForm feedBackForm;
        private LogForm logForm;
        private UniqueFinderForm uniqueFinderForm;
        private DeleteForm deleteForm;
        private List<Tuple<ToolStripItem, bool>> toolStripItemList;
        private ProgressController mProgressController;
        public bool isMenuClicked;
        public bool isMenuDropDownClosed;
        public DFImageListFlatRenderer imgLvRenderer;
        private ToolStrip toolStrip1;
        private ToolStripButton SearchButton2;
        private TablessControl MainTabControl;
        private TabPage imageListViewPage;
        private TabPage frontPage;
        private ImageListView imageListView;
        private Label PerformSearchLabel;
        private PictureBox ProgressImage;
        private Panel BottomPanel;
        private TrackBar ZoomTrackbar;
        private ProgressBar ProgressBar;
        private Label ProgressLabel;
        private ToolStripDropDownButton ViewDropDownButton;
        private ToolStripMenuItem sortGroupsByToolStripMenuItem;
        private ToolStripButton AutoMarkButton;
        private ToolStripButton DeleteButton;
        private Panel StatPanel;
        private Chart StatChart;
        private Label DuplicateCountLabel;
        private Label label5;
        private Label DeletedCountLabel;
        private Label label3;
        private Label TotalItemLabel;
        private Label label1;
        private Button ClearBucketButton;
        private Label InBucketCountLabel;
        private Label label7;
        private Label GroupCountLabel;
        private ToolStripMenuItem hideEmptyGroupsToolStripMenuItem;
        private ToolStripMenuItem hideDeletedImagesToolStripMenuItem;
        private PictureBox InfoDeletedPictureBox;
        private Label InfoDeletedLabel;
        private Label InfoLabel;
        private ToolTip toolTip1;
        private ToolStripButton BuyButton;
        private ToolStripDropDownButton HelpButton;
        private ToolStripMenuItem registerToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem websiteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem displayToolStripMenuItem;
        private ToolStripMenuItem contactToolStripMenuItem;
        private ToolStripSeparator traceToolStripSeparator;
        private ToolStripMenuItem traceToolStripMenuItem;
        private ToolStripMenuItem viewPerGroupToolStripMenuItem;
        private ToolStripMenuItem checkForUpdateToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ContextMenuStrip ImageListViewContextMenuStrip;
        private ToolStripMenuItem ILVOpenToolStripMenuItem;
        private ToolStripMenuItem ILVOpenFolderToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private Panel panel1;
        private ToolStripMenuItem duplicatesToolStripMenuItem;
        private TabPage tabPage1;
        private Button CancelButton;
        private Label label2;
        private Label label4;
        private ComboBox comboBox2;
        private ToolStripMenuItem goToToolStripMenuItem;
        private ToolStripMenuItem nextMarkedToolStripMenuItem;
        private ToolStripMenuItem previouslyMarkedToolStripMenuItem;
        private ToolStripMenuItem similarOnlyToolStripMenuItem;
        private ToolStripMenuItem giveReviewOrFeedbackToolStripMenuItem;
        private ToolStripMenuItem display3ToolStripMenuItem;
        private ToolStripMenuItem synchronizeListToolStripMenuItem;
        private ToolStripMenuItem deleteSelectedToolStripMenuItem;
        private ToolStripMenuItem autoMarkToolStripMenuItem;
        private ToolStripMenuItem sameFolderToolStripMenuItem;
        private ToolStripMenuItem sameFormatToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem thumbnailViewToolStripMenuItem;
        private ToolStripRadioButtonMenuItem thumbnailToolStripMenuItem;
        private ToolStripRadioButtonMenuItem galleryToolStripMenuItem;
        private ToolStripRadioButtonMenuItem detailsToolStripMenuItem;
        private ToolStripRadioButtonMenuItem totalFileSizeToolStripMenuItem;
        private ToolStripRadioButtonMenuItem duplicateCountToolStripMenuItem;
        private ToolStripRadioButtonMenuItem folderToolStripMenuItem;
        private ToolStripRadioButtonMenuItem showSimilarExactDupsToolStripMenuItem;
        private ToolStripRadioButtonMenuItem showExactFileCopiesToolStripMenuItem;
        private ToolStripMenuItem snapToolStripMenuItem;
        private ToolStripMenuItem columnCountToolStripMenuItem;
        private ToolStripMenuItem columnToolStripMenuItem;
        private ToolStripMenuItem columnsToolStripMenuItem;
        private ToolStripMenuItem columnsToolStripMenuItem1;
        private ToolStripMenuItem columnsToolStripMenuItem2;
        private ToolStripMenuItem columnsToolStripMenuItem3;
        private ToolStripMenuItem columnsToolStripMenuItem4;
        private ToolStripMenuItem columnsToolStripMenuItem5;
        private ToolStripMenuItem columnsToolStripMenuItem6;
        private ToolStripMenuItem columnsToolStripMenuItem7;
        private ToolStripMenuItem columnsToolStripMenuItem8;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem sortEachGroupsByToolStripMenuItem;
        private ToolStripMenuItem imageSort_fileSizeToolStripMenuItem;
        private ToolStripMenuItem imageSort_folderToolStripMenuItem;
        private ToolStripMenuItem imageSort_imageSizeToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem synchronizeListToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem settingsToolStripMenuItem1;
        private ToolStripMenuItem uniqueFilesFinderToolStripMenuItem;
        private Label ShowAllDuplicatesBCLabel;
        private PictureBox pictureBox1;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem statisticsToolStripMenuItem;
        private Panel NewStatPanel;
        private Panel panel3;
        private Label label9;
        private ContextMenuStrip StatTreeViewContextMenu;
        private ToolStripMenuItem showOnlyThisFormatToolStripMenuItem;
        private ToolStripMenuItem filterGroupsContainThisToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem displayFullPathToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem findUniqueFilesHereToolStripMenuItem;
        private PictureBox StatCloseButton;
        private ToolStripMenuItem markAllButThisToolStripMenuItem;
        private ToolStripMenuItem markAllInHereToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripDropDownButton SearchButton;
        private ToolStripMenuItem newToolStripMenuItem1;
        private ToolStripMenuItem search_openToolStripMenuItem;
        private ToolStripMenuItem search_saveToolStripMenuItem;
        private ToolStripSeparator viewLogToolStripSeparator;
        private ToolStripMenuItem viewLogToolStripMenuItem;
        private ToolStripMenuItem gettingStartedToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ContextMenuStrip filterContextMenuStrip;
        private ToolStripMenuItem displayMatchedImagesToolStripMenuItem;
        private ToolStripMenuItem displayGroupsHaveAtLeastOneMatchedImageToolStripMenuItem;
        private Panel FinderPanel;
        private TextBox FindTextBox;
        private Label label11;
        private PictureBox FindSettings;
        private ToolStripMenuItem findInListToolStripMenuItem2;
        private PictureBox FindClearButton;
        private Label FindCountLabel;
        private ContextMenuStrip findSettingContextMenuStrip;
        private ToolStripMenuItem containsToolStripMenuItem;
        private ToolStripMenuItem startWithToolStripMenuItem;
        private ToolStripMenuItem exactMatchToolStripMenuItem;
        private Panel panel5;
        private CheckBox FindShowOnlyMatchedCheckBox;
        private CheckBox FindHighlightCheckBox;
        private Label BeforeOccurenceSeparator;
        private Label label8;
        private Label FindQuickActionLabel;
        private Label AfterOccurenceSeparator;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem fullNameToolStripMenuItem;
        private ToolStripMenuItem fileNameToolStripMenuItem;
        private ToolStripMenuItem folderNameToolStripMenuItem;
        private ContextMenuStrip findQuickActionContextMenuStrip;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem deleteAllMatchedToolStripMenuItem;
        private Label label13;
        private Panel FindRightPanel;
        private Label label6;
        private ToolStripMenuItem markAllToolStripMenuItem;
        private ToolStripMenuItem unmarkAllToolStripMenuItem;
        private ToolStripMenuItem showMatchedOnlyToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripMenuItem setAsOriginalToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem findInListToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator21;
        private ToolStripMenuItem sameFileExtensionToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator23;
        private FlowLayoutPanel ItemCountPanel;
        private Button GoToPrevMarkedButton;
        private Button GoToNextMarkedButton;
        private FlowLayoutPanel GroupCountPanel;
        private PictureBox pictureBox2;
        private Label InfoGroupCountLabel;
        private ToolTip ImageListViewToolTip;
        private TablessControl StatTabs;
        private TabPage FolderPage;
        private TabPage StatFileSizeTab;
        private ComboBox StatSelectorComboBox;
        private Panel StatSelectionPanel;
        private TreeView StatTreeview;
        private Chart StatCompChart;
        private LinkLabel StatTagLinkLabel;
        private Button StatCompSelButton;
        private LinkLabel StatAutoMarkLinkLabel;
        private ContextMenuStrip StatCompMenuStrip;

        #endregion Fields

        #region Public Methods and Operators

        /// <summary>
        /// Must run on the UI thread because it adds to imageListView; OnDuplicateFound gets it
        /// there with Invoke. Every record in the list becomes one item carrying the same GroupID,
        /// the record's own vgid as VGroupID, and the record itself as Tag, which the delete code
        /// later casts back to TFileRecord.
        /// </summary>
        public void OnDuplicateFoundThreadHandler(List<TFileRecord> duplicateList, int groupNumber) {
            foreach (TFileRecord record in duplicateList)
            {
                ImageListViewItem imgLvItem = new ImageListViewItem(record.name);
                imgLvItem.GroupID = groupNumber;
                imgLvItem.Tag = record;
                imgLvItem.VGroupID = record.vgid;
                // A record that was shown before still holds its old item under this key, so the
                // old link is removed first and the Add below never meets an existing key. The
                // record then points only at its newest item.
                if (record.LinkedObjectDict.ContainsKey("imagelistviewitem"))
                {
                    record.LinkedObjectDict.Remove("imagelistviewitem");
                }
                record.LinkedObjectDict.Add("imagelistviewitem", imgLvItem);
                imageListView.Items.Add(imgLvItem);
            }
        }

        /// <summary>
        /// Single-record version of the handler above. It sets GroupID, Tag and the record's item
        /// link but not VGroupID, so the item keeps whatever VGroupID it has by default until
        /// something such as RenumberImageListViewVGid assigns one.
        /// </summary>
        public void OnDuplicateFoundThreadHandler(TFileRecord record, int groupNumber) {
            ImageListViewItem imgLvItem = new ImageListViewItem(record.name);
            imgLvItem.GroupID = groupNumber;
            imgLvItem.Tag = record;
            if (record.LinkedObjectDict.ContainsKey("imagelistviewitem"))
            {
                record.LinkedObjectDict.Remove("imagelistviewitem");
            }
            record.LinkedObjectDict.Add("imagelistviewitem", imgLvItem);
            imageListView.Items.Add(imgLvItem);
        }

        /// <summary>
        /// Control.Invoke is synchronous, so the calling worker waits here until every item of the
        /// group has been added on the UI thread.
        /// </summary>
        public void OnDuplicateFound(List<TFileRecord> duplicateList, int groupNumber) {
            imageListView.Invoke(
               new Action(() => { OnDuplicateFoundThreadHandler(duplicateList, groupNumber); }));
        }
        #endregion Public Methods and Operators

        #region Methods

        /// <summary>
        /// Gives items consecutive visual group numbers starting at 0, in the list's current order,
        /// and moves to the next number each time GroupID changes from one item to the next. For
        /// GroupIDs 7,7,3,3,3,9 the items get 0,0,1,1,1,2. Only neighbouring items are compared, so
        /// GroupIDs 7,3,7 become three visual groups 0,1,2.
        /// </summary>
        void RenumberImageListViewVGid() {
            int vgid = 0;
            int previousGid = -1;
            for (int i = 0; i < imageListView.Items.Count; i++)
            {
                ImageListViewItem ilvItem = imageListView.Items[i];
                ilvItem.VGroupID = vgid;
                // -1 marks that no item has been seen yet; the first item keeps vgid 0 and only
                // records its GroupID.
                if (previousGid == -1)
                {
                    previousGid = ilvItem.GroupID;
                }
                else
                {
                    if (previousGid != ilvItem.GroupID)//new group
                    {
                        vgid++;
                        ilvItem.VGroupID = vgid;
                        previousGid = ilvItem.GroupID;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread when a scan, filter, sort or database open ends. On success each
        /// event type applies its own setup and then statistics are refreshed. On cancel only the
        /// scan and open cases reset the databases. Both paths then resume layout, clear the
        /// progress state and refresh statistics again, and a scan also resets the search controls.
        /// </summary>
        public void OnSearchFinishedThread_UIHandler(OnFinishEventEnum eventType, bool isCanceled) {
            Trace.WriteLine($"{eventType}finished, isCanceled = {isCanceled}");
            if (!isCanceled)
            {
                // After a finished scan the temporary thumbnail database becomes the current one,
                // and EXIF rotation follows the parameters the scan was started with.
                if (eventType == OnFinishEventEnum.Scan)
                {
                    Trace.WriteLine("OnSearchFinishedThreadHandler " + AppObject.GetTempThumbDBFn());
                    AppObject.OpenThumbDBSetAsCurrent(AppObject.GetTempThumbDBFn(), true);
                    ImageListAdaptor.SetExifRotate(AppObject.searchParameter.IsAutoRotateExif);
                }
                // Filter, sort and open all rebuild what is visible, so the deleted-image and
                // empty-group settings are reapplied. Hiding empty groups takes two calls,
                // HideGroupsWithNoDuplicate and then ImageListView_HideOrphanedGroups.
                if (eventType == OnFinishEventEnum.Filter || eventType == OnFinishEventEnum.Sort || eventType == OnFinishEventEnum.OpenDB)
                {
                    ImageListView_ShowDeletedItems(AppObject.appSettings.IsHideDeletedImages);
                    if (AppObject.appSettings.IsHideEmptyGroups)
                    {
                        HideGroupsWithNoDuplicate();
                        ImageListView_HideOrphanedGroups();
                    }
                }

                // An opened database uses the EXIF setting saved with that search, not the current
                // search parameters that a fresh scan uses.
                if (eventType == OnFinishEventEnum.OpenDB)
                {
                    Trace.WriteLine("AppObject.searchSave.IsExifAutoRotate > " + AppObject.searchSave.IsExifAutoRotate);
                    ImageListAdaptor.SetExifRotate(AppObject.searchSave.IsExifAutoRotate);
                }
                // Only scan and open load a new result set, so the statistics page is rebuilt just
                // for them. RefreshStat runs for every successful event.
                if (eventType == OnFinishEventEnum.Scan || eventType == OnFinishEventEnum.OpenDB)
                    RefreshStatPage();
                RefreshStat();
            }
            else
            {
                // A canceled scan or open may leave partly filled databases, so all of them are
                // reset. A canceled filter or sort keeps the loaded data.
                if (eventType == OnFinishEventEnum.Scan || eventType == OnFinishEventEnum.OpenDB)
                {
                    AppObject.ResetAllDB();
                }
            }

            // Runs whether or not the work was canceled, so the list is laid out again and redrawn
            // in every case.
            imageListView.ResumeLayout();
            imageListView.UpdateLayoutManager();
            SetProgressStatus(false, isCanceled, false);
            RefreshStat();

            // Puts the search menu item and button back into their idle state, with the text reset
            // and Tag "0", and shows the drop-down SearchButton again in place of SearchButton2.
            if (eventType == OnFinishEventEnum.Scan)
            {
                newToolStripMenuItem1.Text = "New...";
                newToolStripMenuItem1.Tag = "0";
                newToolStripMenuItem1.Enabled = true;
                SearchButton2.Text = "Search";
                SearchButton2.Tag = "0";
                SearchButton2.Enabled = true;
                SearchButton.Visible = true;
                SearchButton2.Visible = false;
            }
        }

        /// <summary>
        /// Invoke through MainTabControl blocks the worker until the UI handler has finished.
        /// </summary>
        public void OnSearchFinished(OnFinishEventEnum eventType, bool isCanceled) {
            MainTabControl.Invoke(
                new Action(() => { OnSearchFinishedThread_UIHandler(eventType, isCanceled); }));
        }



        /// <summary>
        /// Builds 512x512 thumbnail cache entries for every record in fileList, with as many
        /// threads as the search parameters allow. Parallel.ForEach returns only when all records
        /// are done, so the caller is blocked for the whole run. G1 is the same list object as
        /// fileList, not a copy.
        /// </summary>
        public void OnGetBigThumbnail(List<TFileRecord> fileList, ProgressStatus searchStatus) {
            List<TFileRecord> G1 = fileList;

            ParallelOptions po = new ParallelOptions();
            po.MaxDegreeOfParallelism = AppObject.searchParameter.GetDegreeOfParallelism();
            // CacheThumbnail is called from several threads at once. The progress counter is
            // shared across those threads, so it goes up with Interlocked.Increment and no update
            // is lost.
            Parallel.ForEach(G1, po, (str) => {
                ImageListAdaptor.CacheThumbnail(str, new System.Drawing.Size(512, 512));
                System.Threading.Interlocked.Increment(ref searchStatus.ProgressValue);
            });
        }


        /// <summary>
        /// Points the adaptor at the thumbnail database now in use; nothing happens while no
        /// adaptor exists. The file name is used only for the trace line in
        /// OnCurrentThumbDatabaseChanged.
        /// </summary>
        public void OnCurrentThumbDatabaseChanged_UIHandler(DFThumbnailDB currentDB, string fn) {
            if (ImageListAdaptor != null)
            {
                ImageListAdaptor.SetDeletedImageThumbnailDB(currentDB);
            }
        }

        public void OnCurrentThumbDatabaseChanged(DFThumbnailDB currentDB, string fn) {
            Trace.WriteLine("OnCurrentThumbDatabaseChanged = " + fn);
            MainTabControl.Invoke(
                new Action(() => { OnCurrentThumbDatabaseChanged_UIHandler(currentDB, fn); }));
        }

        /// <summary>
        /// Refreshes the window title and stores fn as the last database folder name. The database
        /// object and name arguments are not read here.
        /// </summary>
        public void OnCurrentDatabaseChanged_UIHandler(DFDB currentDB, string name, string fn) {
            this.Text = AppObject.GetFullAppName(true);
            AppObject.appSettings.LastDBFolderName = fn;
        }

        public void OnCurrentDatabaseChanged(DFDB currentDB, string name, string fn) {
            Trace.WriteLine("OnCurrentDatabaseChanged = " + fn);
            MainTabControl.Invoke(
                new Action(() => { OnCurrentDatabaseChanged_UIHandler(currentDB, name, fn); }));
        }

        /// <summary>
        /// Clears recList, then copies the TFileRecord from the Tag of each checked item in index
        /// order, for at most the first 30 (indices 0 to 29). With 3 checked items recList gets 3
        /// records; with 45 it gets the first 30. Each cast relies on Tag holding a TFileRecord, as
        /// the duplicate-found handlers set it.
        /// </summary>
        private void DeleteFillTrial(ImageListViewCheckedItemCollection cItems, List<TFileRecord> recList) {
            recList.Clear();
            if (cItems.Count > 0)
            {
                recList.Add((TFileRecord)cItems[0].Tag);
            }
            if (cItems.Count > 1)
            {
                recList.Add((TFileRecord)cItems[1].Tag);
            }
            if (cItems.Count > 2)
            {
                recList.Add((TFileRecord)cItems[2].Tag);
            }
            if (cItems.Count > 3)
            {
                recList.Add((TFileRecord)cItems[3].Tag);
            }
            if (cItems.Count > 4)
            {
                recList.Add((TFileRecord)cItems[4].Tag);
            }
            if (cItems.Count > 5)
            {
                recList.Add((TFileRecord)cItems[5].Tag);
            }
            if (cItems.Count > 6)
            {
                recList.Add((TFileRecord)cItems[6].Tag);
            }
            if (cItems.Count > 7)
            {
                recList.Add((TFileRecord)cItems[7].Tag);
            }
            if (cItems.Count > 8)
            {
                recList.Add((TFileRecord)cItems[8].Tag);
            }
            if (cItems.Count > 9)
            {
                recList.Add((TFileRecord)cItems[9].Tag);
            }
            if (cItems.Count > 10)
            {
                recList.Add((TFileRecord)cItems[10].Tag);
            }
            if (cItems.Count > 11)
            {
                recList.Add((TFileRecord)cItems[11].Tag);
            }
            if (cItems.Count > 12)
            {
                recList.Add((TFileRecord)cItems[12].Tag);
            }
            if (cItems.Count > 13)
            {
                recList.Add((TFileRecord)cItems[13].Tag);
            }
            if (cItems.Count > 14)
            {
                recList.Add((TFileRecord)cItems[14].Tag);
            }
            if (cItems.Count > 15)
            {
                recList.Add((TFileRecord)cItems[15].Tag);
            }
            if (cItems.Count > 16)
            {
                recList.Add((TFileRecord)cItems[16].Tag);
            }
            if (cItems.Count > 17)
            {
                recList.Add((TFileRecord)cItems[17].Tag);
            }
            if (cItems.Count > 18)
            {
                recList.Add((TFileRecord)cItems[18].Tag);
            }
            if (cItems.Count > 19)
            {
                recList.Add((TFileRecord)cItems[19].Tag);
            }
            if (cItems.Count > 20)
            {
                recList.Add((TFileRecord)cItems[20].Tag);
            }
            if (cItems.Count > 21)
            {
                recList.Add((TFileRecord)cItems[21].Tag);
            }
            if (cItems.Count > 22)
            {
                recList.Add((TFileRecord)cItems[22].Tag);
            }
            if (cItems.Count > 23)
            {
                recList.Add((TFileRecord)cItems[23].Tag);
            }
            if (cItems.Count > 24)
            {
                recList.Add((TFileRecord)cItems[24].Tag);
            }
            if (cItems.Count > 25)
            {
                recList.Add((TFileRecord)cItems[25].Tag);
            }
            if (cItems.Count > 26)
            {
                recList.Add((TFileRecord)cItems[26].Tag);
            }
            if (cItems.Count > 27)
            {
                recList.Add((TFileRecord)cItems[27].Tag);
            }
            if (cItems.Count > 28)
            {
                recList.Add((TFileRecord)cItems[28].Tag);
            }
            if (cItems.Count > 29)
            {
                // Index 29 is the last one copied; this matches the 30 passes of the loop in
                // DeleteCheckedFileTaskTrial, which never reads past index 29.
                recList.Add((TFileRecord)cItems[29].Tag);
            }

        }
        /// <summary>
        /// Deletes the records gathered by DeleteFillTrial, one pass per record and at most 30
        /// passes. It stops early when the list runs out, when AppObject.isCanceled is set, or when
        /// the deletion counter passes its limit. UI work goes through imageListView.Invoke, and
        /// the finally block reports completion even after an early return or an exception.
        /// </summary>
        private void DeleteCheckedFileTaskTrial(List<TFileRecord> recList) {
            try
            {
                for (int i = 0; i < 30; i++)
                {
                    // This try covers one record only: a failure is traced and the loop moves on
                    // to the next file.
                    try
                    {
                        if (i >= recList.Count)
                        {
                            return;
                        }
                        TFileRecord record = recList[i];

                        if (AppObject.isCanceled == true)
                        {
                            return;
                        }
                        // The lower-cased path root is the key into RecycleBinSkipDict; for
                        // example C:\Photos\a.jpg gives c:\. A file on a drive mapped to true is
                        // not deleted or counted, but progress still advances for it.
                        string driveRoot = Path.GetPathRoot(record.name.ToLower());
                        bool isRecycleBinDrive = AppObject.RecycleBinSkipDict.ContainsKey(driveRoot) && AppObject.RecycleBinSkipDict[driveRoot];
                        if (isRecycleBinDrive == false)
                        {
                            // When this comparison does not match, every deletion attempt is
                            // counted before the file is touched, so a delete that then fails
                            // still counts.
                            if (this.AppObject.RgnRec.intNullMe(this.AppObject.RgnRec.SN) != this.AppObject.RgnRec.trueRes)
                            {
                                //<demo mode - trial reminder>
                                AppObject.TrlRec.DeletedCount++;
                                AppObject.SessionDeleteCount++;
                                // With TrLimit 10 and DeletedCount at 10 before this record, the
                                // count becomes 11, which is more than 10. The trial-end handler
                                // then runs on the UI thread, this file is left in place, and the
                                // return also sends the finally block's finished handler.
                                if (AppObject.TrlRec.DeletedCount > AppObject.TrlRec.TrLimit)
                                {
                                    imageListView.Invoke(
                                    new Action(() => { DeleteCheckedFileTrialEnd_Handler(); }));
                                    return;
                                }
                                //</demo mode>
                            }

                            // Runs before the file is removed, while the image file still exists.
                            SaveThumbnailToDatabase(record);
                            //Delete original
                            if (!AppObject.appSettings.DeleteSettings.IsDeletePermanently)
                            {
                                Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(record.name, UIOption.OnlyErrorDialogs,
                                                                                   RecycleOption.SendToRecycleBin);
                            }
                            else
                            {
                                Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(record.name, UIOption.OnlyErrorDialogs,
                                                                                   RecycleOption.DeletePermanently);
                            }
                            // Only reached once DeleteFile has returned without an exception, so
                            // the record is marked deleted only for a file that was actually
                            // removed.
                            record.DeleteItem(record, record);

                            UpdateDatabasesOnDelete(record);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("(DeleteCheckedFile) " + ex.Message);
                    }
                    // Incremented after every pass that did not return early, including passes
                    // that failed or were skipped. Unlike OnGetBigThumbnail it is not an
                    // interlocked increment.
                    AppObject.searchStatus.ProgressValue++;
                }
            }
            finally
            {
                // Runs after every exit from the loop, so the UI is always told that deletion
                // ended.
                imageListView.Invoke(
                new Action(() => { DeleteCheckedFileFinished_Handler(); }));
            }
        }


        /// <summary>
        /// Because of the Conditional attribute, calls to this method are kept only in builds that
        /// define the proversion symbol; in other builds the delete loop skips it. It does nothing
        /// when no duplicate database is open. It marks the record deleted by its fn key, stamps
        /// the saved search's modified date, and logs the deletion.
        /// </summary>
        [Conditional("proversion")]
        private void UpdateDatabasesOnDelete(TFileRecord record) {
            if (AppObject.CurrentAppDatabases.DuplicateDB != null)
            {
                AppObject.CurrentAppDatabases.DuplicateDB.UpdateDb("fn", record.name, new HashSet<string>() { "isdeleted" }, record);
                AppObject.searchSave.ModifiedDate = DateTime.Now;
                AppObject.CurrentAppDatabases.DuplicateDB.UpdateDb(null, null, new HashSet<string>() { "modifieddate" }, AppObject.searchSave);
                // The log text follows the same setting that chose the delete mode above, so the
                // logged action matches what was done to the file.
                if (!AppObject.appSettings.DeleteSettings.IsDeletePermanently)
                {
                    AppObject.InsertLogToDB("delete", record.name, true);
                }
                else
                {
                    AppObject.InsertLogToDB("delete permanently", record.name, true);
                }
            }
        }

        /// <summary>
        /// Calls to this method are likewise kept only in builds that define proversion. A
        /// thumbnail is saved only when a deleted-thumbnail database is open and the setting to
        /// preserve thumbnails is on.
        /// </summary>
        [Conditional("proversion")]
        private void SaveThumbnailToDatabase(TFileRecord record) {
            if (AppObject.CurrentAppDatabases.DeletedThumbnailDB != null && AppObject.appSettings.DeleteSettings.IsPreserveThumbnails)
            {
                ImageListAdaptor.SaveThumbnailToDB(record, AppObject.CurrentAppDatabases.DeletedThumbnailDB);
            }
        }
        #endregion

    }
}
