namespace RalroVo {
    partial class MainForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.SearchButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.newToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.search_openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.search_saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewLogToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.viewLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SearchButton2 = new System.Windows.Forms.ToolStripButton();
            this.AutoMarkButton = new System.Windows.Forms.ToolStripButton();
            this.DeleteButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.uniqueFilesFinderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.synchronizeListToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.findInListToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.statisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.settingsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.thumbnailToolStripMenuItem = new RalroVo.ToolStripRadioButtonMenuItem();
            this.galleryToolStripMenuItem = new RalroVo.ToolStripRadioButtonMenuItem();
            this.detailsToolStripMenuItem = new RalroVo.ToolStripRadioButtonMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.hideDeletedImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideEmptyGroupsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.duplicatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showSimilarExactDupsToolStripMenuItem = new RalroVo.ToolStripRadioButtonMenuItem();
            this.showExactFileCopiesToolStripMenuItem = new RalroVo.ToolStripRadioButtonMenuItem();
            this.similarOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortGroupsByToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.totalFileSizeToolStripMenuItem = new RalroVo.ToolStripRadioButtonMenuItem();
            this.duplicateCountToolStripMenuItem = new RalroVo.ToolStripRadioButtonMenuItem();
            this.folderToolStripMenuItem = new RalroVo.ToolStripRadioButtonMenuItem();
            this.sortEachGroupsByToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageSort_fileSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageSort_folderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageSort_imageSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.viewPerGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findInListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.synchronizeListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.checkForUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.gettingStartedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.giveReviewOrFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.websiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contactToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.registerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.traceToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.displayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.traceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.display3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BuyButton = new System.Windows.Forms.ToolStripButton();
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.GroupCountPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.InfoDeletedPictureBox = new System.Windows.Forms.PictureBox();
            this.InfoDeletedLabel = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.InfoGroupCountLabel = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.ZoomTrackbar = new System.Windows.Forms.TrackBar();
            this.ItemCountPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.GoToNextMarkedButton = new System.Windows.Forms.Button();
            this.InfoLabel = new System.Windows.Forms.Label();
            this.GoToPrevMarkedButton = new System.Windows.Forms.Button();
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.filterContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.displayMatchedImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayGroupsHaveAtLeastOneMatchedImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.FindClearButton = new System.Windows.Forms.PictureBox();
            this.FindSettings = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.StatCloseButton = new System.Windows.Forms.PictureBox();
            this.ImageListViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ILVOpenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ILVOpenFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.goToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nextMarkedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previouslyMarkedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.autoMarkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sameFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sameFileExtensionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.sameFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.thumbnailViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.snapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.columnCountToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.columnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.columnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.columnsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.columnsToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.columnsToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.columnsToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.columnsToolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.columnsToolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.columnsToolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.columnsToolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ShowAllDuplicatesBCLabel = new System.Windows.Forms.Label();
            this.StatTreeViewContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.showOnlyThisFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterGroupsContainThisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.markAllInHereToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.markAllButThisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.findUniqueFilesHereToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.displayFullPathToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FinderPanel = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.BeforeOccurenceSeparator = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.FindShowOnlyMatchedCheckBox = new System.Windows.Forms.CheckBox();
            this.FindHighlightCheckBox = new System.Windows.Forms.CheckBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.FindTextBox = new System.Windows.Forms.TextBox();
            this.FindRightPanel = new System.Windows.Forms.Panel();
            this.FindQuickActionLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.AfterOccurenceSeparator = new System.Windows.Forms.Label();
            this.FindCountLabel = new System.Windows.Forms.Label();
            this.findSettingContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.containsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exactMatchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startWithToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.fullNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folderNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findQuickActionContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.markAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unmarkAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.setAsOriginalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteAllMatchedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showMatchedOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImageListViewToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.imageListView = new Manina.Windows.Forms.ImageListView();
            this.StatCompMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MainTabControl = new RalroVo.TablessControl();
            this.frontPage = new System.Windows.Forms.TabPage();
            this.CancelButton = new System.Windows.Forms.Button();
            this.ProgressLabel = new System.Windows.Forms.Label();
            this.ProgressImage = new System.Windows.Forms.PictureBox();
            this.PerformSearchLabel = new System.Windows.Forms.Label();
            this.imageListViewPage = new System.Windows.Forms.TabPage();
            this.NewStatPanel = new System.Windows.Forms.Panel();
            this.StatTabs = new RalroVo.TablessControl();
            this.FolderPage = new System.Windows.Forms.TabPage();
            this.StatTreeview = new System.Windows.Forms.TreeView();
            this.StatFileSizeTab = new System.Windows.Forms.TabPage();
            this.StatAutoMarkLinkLabel = new System.Windows.Forms.LinkLabel();
            this.StatCompSelButton = new System.Windows.Forms.Button();
            this.StatTagLinkLabel = new System.Windows.Forms.LinkLabel();
            this.StatCompChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.StatSelectionPanel = new System.Windows.Forms.Panel();
            this.StatSelectorComboBox = new System.Windows.Forms.ComboBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.StatPanel = new System.Windows.Forms.Panel();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.GroupCountLabel = new System.Windows.Forms.Label();
            this.ClearBucketButton = new System.Windows.Forms.Button();
            this.InBucketCountLabel = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.DuplicateCountLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.DeletedCountLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.TotalItemLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.StatChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.toolStrip1.SuspendLayout();
            this.BottomPanel.SuspendLayout();
            this.GroupCountPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoDeletedPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZoomTrackbar)).BeginInit();
            this.ItemCountPanel.SuspendLayout();
            this.filterContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FindClearButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FindSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StatCloseButton)).BeginInit();
            this.ImageListViewContextMenuStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.StatTreeViewContextMenu.SuspendLayout();
            this.FinderPanel.SuspendLayout();
            this.FindRightPanel.SuspendLayout();
            this.findSettingContextMenuStrip.SuspendLayout();
            this.findQuickActionContextMenuStrip.SuspendLayout();
            this.MainTabControl.SuspendLayout();
            this.frontPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressImage)).BeginInit();
            this.imageListViewPage.SuspendLayout();
            this.NewStatPanel.SuspendLayout();
            this.StatTabs.SuspendLayout();
            this.FolderPage.SuspendLayout();
            this.StatFileSizeTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StatCompChart)).BeginInit();
            this.StatSelectionPanel.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.StatPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StatChart)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SearchButton,
            this.SearchButton2,
            this.AutoMarkButton,
            this.DeleteButton,
            this.toolStripDropDownButton1,
            this.ViewDropDownButton,
            this.HelpButton,
            this.BuyButton});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.MouseLeave += new System.EventHandler(this.toolStrip1_MouseLeave);
            // 
            // SearchButton
            // 
            this.SearchButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem1,
            this.search_openToolStripMenuItem,
            this.search_saveToolStripMenuItem,
            this.viewLogToolStripSeparator,
            this.viewLogToolStripMenuItem});
            resources.ApplyResources(this.SearchButton, "SearchButton");
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Tag = "0";
            // 
            // newToolStripMenuItem1
            // 
            this.newToolStripMenuItem1.Name = "newToolStripMenuItem1";
            resources.ApplyResources(this.newToolStripMenuItem1, "newToolStripMenuItem1");
            this.newToolStripMenuItem1.Tag = "0";
            this.newToolStripMenuItem1.Click += new System.EventHandler(this.searchButton_Click);
            // 
            // search_openToolStripMenuItem
            // 
            this.search_openToolStripMenuItem.Name = "search_openToolStripMenuItem";
            resources.ApplyResources(this.search_openToolStripMenuItem, "search_openToolStripMenuItem");
            this.search_openToolStripMenuItem.Click += new System.EventHandler(this.search_openToolStripMenuItem_Click);
            // 
            // search_saveToolStripMenuItem
            // 
            resources.ApplyResources(this.search_saveToolStripMenuItem, "search_saveToolStripMenuItem");
            this.search_saveToolStripMenuItem.Name = "search_saveToolStripMenuItem";
            this.search_saveToolStripMenuItem.Click += new System.EventHandler(this.saveSearchToolStripMenuItem_Click);
            // 
            // viewLogToolStripSeparator
            // 
            this.viewLogToolStripSeparator.Name = "viewLogToolStripSeparator";
            resources.ApplyResources(this.viewLogToolStripSeparator, "viewLogToolStripSeparator");
            // 
            // viewLogToolStripMenuItem
            // 
            resources.ApplyResources(this.viewLogToolStripMenuItem, "viewLogToolStripMenuItem");
            this.viewLogToolStripMenuItem.Name = "viewLogToolStripMenuItem";
            this.viewLogToolStripMenuItem.Click += new System.EventHandler(this.viewLogToolStripMenuItem_Click);
            // 
            // SearchButton2
            // 
            resources.ApplyResources(this.SearchButton2, "SearchButton2");
            this.SearchButton2.Name = "SearchButton2";
            this.SearchButton2.Tag = "0";
            this.SearchButton2.Click += new System.EventHandler(this.searchButton_Click);
            // 
            // AutoMarkButton
            // 
            resources.ApplyResources(this.AutoMarkButton, "AutoMarkButton");
            this.AutoMarkButton.Name = "AutoMarkButton";
            this.AutoMarkButton.Click += new System.EventHandler(this.AutoMarkButton_Click);
            // 
            // DeleteButton
            // 
            resources.ApplyResources(this.DeleteButton, "DeleteButton");
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uniqueFilesFinderToolStripMenuItem,
            this.synchronizeListToolStripMenuItem1,
            this.toolStripSeparator16,
            this.findInListToolStripMenuItem2,
            this.statisticsToolStripMenuItem,
            this.toolStripSeparator13,
            this.settingsToolStripMenuItem1});
            resources.ApplyResources(this.toolStripDropDownButton1, "toolStripDropDownButton1");
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            // 
            // uniqueFilesFinderToolStripMenuItem
            // 
            this.uniqueFilesFinderToolStripMenuItem.Name = "uniqueFilesFinderToolStripMenuItem";
            resources.ApplyResources(this.uniqueFilesFinderToolStripMenuItem, "uniqueFilesFinderToolStripMenuItem");
            this.uniqueFilesFinderToolStripMenuItem.Click += new System.EventHandler(this.uniqueFilesFinderToolStripMenuItem_Click);
            // 
            // synchronizeListToolStripMenuItem1
            // 
            resources.ApplyResources(this.synchronizeListToolStripMenuItem1, "synchronizeListToolStripMenuItem1");
            this.synchronizeListToolStripMenuItem1.Name = "synchronizeListToolStripMenuItem1";
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
            // 
            // findInListToolStripMenuItem2
            // 
            this.findInListToolStripMenuItem2.Name = "findInListToolStripMenuItem2";
            resources.ApplyResources(this.findInListToolStripMenuItem2, "findInListToolStripMenuItem2");
            this.findInListToolStripMenuItem2.Click += new System.EventHandler(this.findInListToolStripMenuItem2_Click);
            // 
            // statisticsToolStripMenuItem
            // 
            this.statisticsToolStripMenuItem.Name = "statisticsToolStripMenuItem";
            resources.ApplyResources(this.statisticsToolStripMenuItem, "statisticsToolStripMenuItem");
            this.statisticsToolStripMenuItem.Click += new System.EventHandler(this.statisticsToolStripMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // settingsToolStripMenuItem1
            // 
            this.settingsToolStripMenuItem1.Image = global::RalroVo.Properties.Resources.gear_16;
            this.settingsToolStripMenuItem1.Name = "settingsToolStripMenuItem1";
            resources.ApplyResources(this.settingsToolStripMenuItem1, "settingsToolStripMenuItem1");
            this.settingsToolStripMenuItem1.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // ViewDropDownButton
            // 
            this.ViewDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.thumbnailToolStripMenuItem,
            this.galleryToolStripMenuItem,
            this.detailsToolStripMenuItem,
            this.toolStripSeparator10,
            this.hideDeletedImagesToolStripMenuItem,
            this.hideEmptyGroupsToolStripMenuItem,
            this.toolStripSeparator6,
            this.duplicatesToolStripMenuItem,
            this.sortGroupsByToolStripMenuItem,
            this.sortEachGroupsByToolStripMenuItem,
            this.toolStripSeparator11,
            this.viewPerGroupToolStripMenuItem,
            this.toolStripSeparator7,
            this.toolsToolStripMenuItem});
            resources.ApplyResources(this.ViewDropDownButton, "ViewDropDownButton");
            this.ViewDropDownButton.Name = "ViewDropDownButton";
            // 
            // thumbnailToolStripMenuItem
            // 
            this.thumbnailToolStripMenuItem.Checked = true;
            this.thumbnailToolStripMenuItem.CheckOnClick = true;
            this.thumbnailToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.thumbnailToolStripMenuItem, "thumbnailToolStripMenuItem");
            this.thumbnailToolStripMenuItem.Name = "thumbnailToolStripMenuItem";
            this.thumbnailToolStripMenuItem.Tag = "10";
            this.thumbnailToolStripMenuItem.Click += new System.EventHandler(this.ViewMenuItemClick);
            // 
            // galleryToolStripMenuItem
            // 
            this.galleryToolStripMenuItem.CheckOnClick = true;
            this.galleryToolStripMenuItem.Name = "galleryToolStripMenuItem";
            resources.ApplyResources(this.galleryToolStripMenuItem, "galleryToolStripMenuItem");
            this.galleryToolStripMenuItem.Tag = "11";
            this.galleryToolStripMenuItem.Click += new System.EventHandler(this.ViewMenuItemClick);
            // 
            // detailsToolStripMenuItem
            // 
            this.detailsToolStripMenuItem.CheckOnClick = true;
            this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
            resources.ApplyResources(this.detailsToolStripMenuItem, "detailsToolStripMenuItem");
            this.detailsToolStripMenuItem.Tag = "12";
            this.detailsToolStripMenuItem.Click += new System.EventHandler(this.ViewMenuItemClick);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // hideDeletedImagesToolStripMenuItem
            // 
            this.hideDeletedImagesToolStripMenuItem.Checked = true;
            this.hideDeletedImagesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.hideDeletedImagesToolStripMenuItem.Name = "hideDeletedImagesToolStripMenuItem";
            resources.ApplyResources(this.hideDeletedImagesToolStripMenuItem, "hideDeletedImagesToolStripMenuItem");
            this.hideDeletedImagesToolStripMenuItem.Click += new System.EventHandler(this.hideDeletedImagesToolStripMenuItem_Click);
            this.hideDeletedImagesToolStripMenuItem.EnabledChanged += new System.EventHandler(this.hideDeletedImagesToolStripMenuItem_EnabledChanged);
            // 
            // hideEmptyGroupsToolStripMenuItem
            // 
            this.hideEmptyGroupsToolStripMenuItem.Checked = true;
            this.hideEmptyGroupsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.hideEmptyGroupsToolStripMenuItem.Name = "hideEmptyGroupsToolStripMenuItem";
            resources.ApplyResources(this.hideEmptyGroupsToolStripMenuItem, "hideEmptyGroupsToolStripMenuItem");
            this.hideEmptyGroupsToolStripMenuItem.Click += new System.EventHandler(this.hideEmptyGroupsToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // duplicatesToolStripMenuItem
            // 
            this.duplicatesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showSimilarExactDupsToolStripMenuItem,
            this.showExactFileCopiesToolStripMenuItem,
            this.similarOnlyToolStripMenuItem});
            this.duplicatesToolStripMenuItem.Name = "duplicatesToolStripMenuItem";
            resources.ApplyResources(this.duplicatesToolStripMenuItem, "duplicatesToolStripMenuItem");
            // 
            // showSimilarExactDupsToolStripMenuItem
            // 
            this.showSimilarExactDupsToolStripMenuItem.Checked = true;
            this.showSimilarExactDupsToolStripMenuItem.CheckOnClick = true;
            this.showSimilarExactDupsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showSimilarExactDupsToolStripMenuItem.Name = "showSimilarExactDupsToolStripMenuItem";
            resources.ApplyResources(this.showSimilarExactDupsToolStripMenuItem, "showSimilarExactDupsToolStripMenuItem");
            this.showSimilarExactDupsToolStripMenuItem.Tag = "0";
            this.showSimilarExactDupsToolStripMenuItem.Click += new System.EventHandler(this.showSimilarExactDupsToolStripMenuItem_Click);
            // 
            // showExactFileCopiesToolStripMenuItem
            // 
            this.showExactFileCopiesToolStripMenuItem.CheckOnClick = true;
            this.showExactFileCopiesToolStripMenuItem.Name = "showExactFileCopiesToolStripMenuItem";
            resources.ApplyResources(this.showExactFileCopiesToolStripMenuItem, "showExactFileCopiesToolStripMenuItem");
            this.showExactFileCopiesToolStripMenuItem.Tag = "1";
            this.showExactFileCopiesToolStripMenuItem.Click += new System.EventHandler(this.showSimilarExactDupsToolStripMenuItem_Click);
            // 
            // similarOnlyToolStripMenuItem
            // 
            this.similarOnlyToolStripMenuItem.Name = "similarOnlyToolStripMenuItem";
            resources.ApplyResources(this.similarOnlyToolStripMenuItem, "similarOnlyToolStripMenuItem");
            this.similarOnlyToolStripMenuItem.Tag = "2";
            this.similarOnlyToolStripMenuItem.Click += new System.EventHandler(this.showSimilarExactDupsToolStripMenuItem_Click);
            // 
            // sortGroupsByToolStripMenuItem
            // 
            this.sortGroupsByToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.totalFileSizeToolStripMenuItem,
            this.duplicateCountToolStripMenuItem,
            this.folderToolStripMenuItem});
            this.sortGroupsByToolStripMenuItem.Name = "sortGroupsByToolStripMenuItem";
            resources.ApplyResources(this.sortGroupsByToolStripMenuItem, "sortGroupsByToolStripMenuItem");
            // 
            // totalFileSizeToolStripMenuItem
            // 
            this.totalFileSizeToolStripMenuItem.Checked = true;
            this.totalFileSizeToolStripMenuItem.CheckOnClick = true;
            this.totalFileSizeToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.totalFileSizeToolStripMenuItem.Name = "totalFileSizeToolStripMenuItem";
            resources.ApplyResources(this.totalFileSizeToolStripMenuItem, "totalFileSizeToolStripMenuItem");
            this.totalFileSizeToolStripMenuItem.Tag = "0";
            this.totalFileSizeToolStripMenuItem.Click += new System.EventHandler(this.SortToolStripMenuItem_Click);
            // 
            // duplicateCountToolStripMenuItem
            // 
            this.duplicateCountToolStripMenuItem.CheckOnClick = true;
            this.duplicateCountToolStripMenuItem.Name = "duplicateCountToolStripMenuItem";
            resources.ApplyResources(this.duplicateCountToolStripMenuItem, "duplicateCountToolStripMenuItem");
            this.duplicateCountToolStripMenuItem.Tag = "1";
            this.duplicateCountToolStripMenuItem.Click += new System.EventHandler(this.SortToolStripMenuItem_Click);
            // 
            // folderToolStripMenuItem
            // 
            this.folderToolStripMenuItem.CheckOnClick = true;
            this.folderToolStripMenuItem.Name = "folderToolStripMenuItem";
            resources.ApplyResources(this.folderToolStripMenuItem, "folderToolStripMenuItem");
            this.folderToolStripMenuItem.Tag = "2";
            this.folderToolStripMenuItem.Click += new System.EventHandler(this.SortToolStripMenuItem_Click);
            // 
            // sortEachGroupsByToolStripMenuItem
            // 
            this.sortEachGroupsByToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.imageSort_fileSizeToolStripMenuItem,
            this.imageSort_folderToolStripMenuItem,
            this.imageSort_imageSizeToolStripMenuItem});
            this.sortEachGroupsByToolStripMenuItem.Name = "sortEachGroupsByToolStripMenuItem";
            resources.ApplyResources(this.sortEachGroupsByToolStripMenuItem, "sortEachGroupsByToolStripMenuItem");
            // 
            // imageSort_fileSizeToolStripMenuItem
            // 
            this.imageSort_fileSizeToolStripMenuItem.Checked = true;
            this.imageSort_fileSizeToolStripMenuItem.CheckOnClick = true;
            this.imageSort_fileSizeToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.imageSort_fileSizeToolStripMenuItem.Name = "imageSort_fileSizeToolStripMenuItem";
            resources.ApplyResources(this.imageSort_fileSizeToolStripMenuItem, "imageSort_fileSizeToolStripMenuItem");
            this.imageSort_fileSizeToolStripMenuItem.Tag = "0";
            this.imageSort_fileSizeToolStripMenuItem.Click += new System.EventHandler(this.SortImageToolStripMenuItem_Click);
            // 
            // imageSort_folderToolStripMenuItem
            // 
            this.imageSort_folderToolStripMenuItem.CheckOnClick = true;
            this.imageSort_folderToolStripMenuItem.Name = "imageSort_folderToolStripMenuItem";
            resources.ApplyResources(this.imageSort_folderToolStripMenuItem, "imageSort_folderToolStripMenuItem");
            this.imageSort_folderToolStripMenuItem.Tag = "1";
            this.imageSort_folderToolStripMenuItem.Click += new System.EventHandler(this.SortImageToolStripMenuItem_Click);
            // 
            // imageSort_imageSizeToolStripMenuItem
            // 
            this.imageSort_imageSizeToolStripMenuItem.CheckOnClick = true;
            this.imageSort_imageSizeToolStripMenuItem.Name = "imageSort_imageSizeToolStripMenuItem";
            resources.ApplyResources(this.imageSort_imageSizeToolStripMenuItem, "imageSort_imageSizeToolStripMenuItem");
            this.imageSort_imageSizeToolStripMenuItem.Tag = "2";
            this.imageSort_imageSizeToolStripMenuItem.Click += new System.EventHandler(this.SortImageToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // viewPerGroupToolStripMenuItem
            // 
            this.viewPerGroupToolStripMenuItem.Name = "viewPerGroupToolStripMenuItem";
            resources.ApplyResources(this.viewPerGroupToolStripMenuItem, "viewPerGroupToolStripMenuItem");
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.findInListToolStripMenuItem,
            this.synchronizeListToolStripMenuItem,
            this.toolStripSeparator21,
            this.settingsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            resources.ApplyResources(this.toolsToolStripMenuItem, "toolsToolStripMenuItem");
            // 
            // findInListToolStripMenuItem
            // 
            this.findInListToolStripMenuItem.Name = "findInListToolStripMenuItem";
            resources.ApplyResources(this.findInListToolStripMenuItem, "findInListToolStripMenuItem");
            this.findInListToolStripMenuItem.Click += new System.EventHandler(this.findInListToolStripMenuItem_Click);
            // 
            // synchronizeListToolStripMenuItem
            // 
            this.synchronizeListToolStripMenuItem.Name = "synchronizeListToolStripMenuItem";
            resources.ApplyResources(this.synchronizeListToolStripMenuItem, "synchronizeListToolStripMenuItem");
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            resources.ApplyResources(this.toolStripSeparator21, "toolStripSeparator21");
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Image = global::RalroVo.Properties.Resources.gear_16;
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            resources.ApplyResources(this.settingsToolStripMenuItem, "settingsToolStripMenuItem");
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // HelpButton
            // 
            this.HelpButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkForUpdateToolStripMenuItem,
            this.toolStripSeparator12,
            this.gettingStartedToolStripMenuItem,
            this.toolStripSeparator3,
            this.giveReviewOrFeedbackToolStripMenuItem,
            this.websiteToolStripMenuItem,
            this.contactToolStripMenuItem,
            this.toolStripSeparator5,
            this.registerToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.traceToolStripSeparator,
            this.displayToolStripMenuItem,
            this.traceToolStripMenuItem,
            this.display3ToolStripMenuItem});
            resources.ApplyResources(this.HelpButton, "HelpButton");
            this.HelpButton.Name = "HelpButton";
            // 
            // checkForUpdateToolStripMenuItem
            // 
            this.checkForUpdateToolStripMenuItem.Name = "checkForUpdateToolStripMenuItem";
            resources.ApplyResources(this.checkForUpdateToolStripMenuItem, "checkForUpdateToolStripMenuItem");
            this.checkForUpdateToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdateToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // gettingStartedToolStripMenuItem
            // 
            this.gettingStartedToolStripMenuItem.Name = "gettingStartedToolStripMenuItem";
            resources.ApplyResources(this.gettingStartedToolStripMenuItem, "gettingStartedToolStripMenuItem");
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // giveReviewOrFeedbackToolStripMenuItem
            // 
            this.giveReviewOrFeedbackToolStripMenuItem.Name = "giveReviewOrFeedbackToolStripMenuItem";
            resources.ApplyResources(this.giveReviewOrFeedbackToolStripMenuItem, "giveReviewOrFeedbackToolStripMenuItem");
            this.giveReviewOrFeedbackToolStripMenuItem.Click += new System.EventHandler(this.giveReviewOrFeedbackToolStripMenuItem_Click);
            // 
            // websiteToolStripMenuItem
            // 
            this.websiteToolStripMenuItem.Name = "websiteToolStripMenuItem";
            resources.ApplyResources(this.websiteToolStripMenuItem, "websiteToolStripMenuItem");
            this.websiteToolStripMenuItem.Click += new System.EventHandler(this.websiteToolStripMenuItem_Click);
            // 
            // contactToolStripMenuItem
            // 
            this.contactToolStripMenuItem.Name = "contactToolStripMenuItem";
            resources.ApplyResources(this.contactToolStripMenuItem, "contactToolStripMenuItem");
            this.contactToolStripMenuItem.Click += new System.EventHandler(this.contactToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // registerToolStripMenuItem
            // 
            this.registerToolStripMenuItem.Name = "registerToolStripMenuItem";
            resources.ApplyResources(this.registerToolStripMenuItem, "registerToolStripMenuItem");
            this.registerToolStripMenuItem.Click += new System.EventHandler(this.registerToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // traceToolStripSeparator
            // 
            this.traceToolStripSeparator.Name = "traceToolStripSeparator";
            resources.ApplyResources(this.traceToolStripSeparator, "traceToolStripSeparator");
            // 
            // displayToolStripMenuItem
            // 
            this.displayToolStripMenuItem.Name = "displayToolStripMenuItem";
            resources.ApplyResources(this.displayToolStripMenuItem, "displayToolStripMenuItem");
            this.displayToolStripMenuItem.Click += new System.EventHandler(this.displayToolStripMenuItem_Click);
            // 
            // traceToolStripMenuItem
            // 
            this.traceToolStripMenuItem.Name = "traceToolStripMenuItem";
            resources.ApplyResources(this.traceToolStripMenuItem, "traceToolStripMenuItem");
            this.traceToolStripMenuItem.Click += new System.EventHandler(this.traceToolStripMenuItem_Click);
            // 
            // display3ToolStripMenuItem
            // 
            this.display3ToolStripMenuItem.Name = "display3ToolStripMenuItem";
            resources.ApplyResources(this.display3ToolStripMenuItem, "display3ToolStripMenuItem");
            this.display3ToolStripMenuItem.Click += new System.EventHandler(this.display3ToolStripMenuItem_Click);
            // 
            // BuyButton
            // 
            resources.ApplyResources(this.BuyButton, "BuyButton");
            this.BuyButton.Name = "BuyButton";
            this.BuyButton.Click += new System.EventHandler(this.BuyButton_Click);
            // 
            // BottomPanel
            // 
            this.BottomPanel.Controls.Add(this.GroupCountPanel);
            this.BottomPanel.Controls.Add(this.label11);
            this.BottomPanel.Controls.Add(this.ZoomTrackbar);
            this.BottomPanel.Controls.Add(this.ItemCountPanel);
            this.BottomPanel.Controls.Add(this.ProgressBar);
            resources.ApplyResources(this.BottomPanel, "BottomPanel");
            this.BottomPanel.Name = "BottomPanel";
            // 
            // GroupCountPanel
            // 
            resources.ApplyResources(this.GroupCountPanel, "GroupCountPanel");
            this.GroupCountPanel.Controls.Add(this.InfoDeletedPictureBox);
            this.GroupCountPanel.Controls.Add(this.InfoDeletedLabel);
            this.GroupCountPanel.Controls.Add(this.pictureBox2);
            this.GroupCountPanel.Controls.Add(this.InfoGroupCountLabel);
            this.GroupCountPanel.Name = "GroupCountPanel";
            // 
            // InfoDeletedPictureBox
            // 
            resources.ApplyResources(this.InfoDeletedPictureBox, "InfoDeletedPictureBox");
            this.InfoDeletedPictureBox.Name = "InfoDeletedPictureBox";
            this.InfoDeletedPictureBox.TabStop = false;
            this.toolTip1.SetToolTip(this.InfoDeletedPictureBox, resources.GetString("InfoDeletedPictureBox.ToolTip"));
            // 
            // InfoDeletedLabel
            // 
            resources.ApplyResources(this.InfoDeletedLabel, "InfoDeletedLabel");
            this.InfoDeletedLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.InfoDeletedLabel.Name = "InfoDeletedLabel";
            this.toolTip1.SetToolTip(this.InfoDeletedLabel, resources.GetString("InfoDeletedLabel.ToolTip"));
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::RalroVo.Properties.Resources.category_group;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox2, resources.GetString("pictureBox2.ToolTip"));
            // 
            // InfoGroupCountLabel
            // 
            resources.ApplyResources(this.InfoGroupCountLabel, "InfoGroupCountLabel");
            this.InfoGroupCountLabel.Name = "InfoGroupCountLabel";
            this.toolTip1.SetToolTip(this.InfoGroupCountLabel, resources.GetString("InfoGroupCountLabel.ToolTip"));
            // 
            // label11
            // 
            this.label11.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // ZoomTrackbar
            // 
            resources.ApplyResources(this.ZoomTrackbar, "ZoomTrackbar");
            this.ZoomTrackbar.Maximum = 512;
            this.ZoomTrackbar.Minimum = 64;
            this.ZoomTrackbar.Name = "ZoomTrackbar";
            this.ZoomTrackbar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.ZoomTrackbar.Value = 64;
            this.ZoomTrackbar.ValueChanged += new System.EventHandler(this.ZoomTrackbar_ValueChanged);
            // 
            // ItemCountPanel
            // 
            resources.ApplyResources(this.ItemCountPanel, "ItemCountPanel");
            this.ItemCountPanel.Controls.Add(this.GoToNextMarkedButton);
            this.ItemCountPanel.Controls.Add(this.InfoLabel);
            this.ItemCountPanel.Controls.Add(this.GoToPrevMarkedButton);
            this.ItemCountPanel.Name = "ItemCountPanel";
            // 
            // GoToNextMarkedButton
            // 
            this.GoToNextMarkedButton.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.GoToNextMarkedButton, "GoToNextMarkedButton");
            this.GoToNextMarkedButton.Image = global::RalroVo.Properties.Resources.chevron_down10;
            this.GoToNextMarkedButton.Name = "GoToNextMarkedButton";
            this.GoToNextMarkedButton.Tag = "0";
            this.toolTip1.SetToolTip(this.GoToNextMarkedButton, resources.GetString("GoToNextMarkedButton.ToolTip"));
            this.GoToNextMarkedButton.UseVisualStyleBackColor = true;
            this.GoToNextMarkedButton.Click += new System.EventHandler(this.GoToMarkedContextMenuClick);
            // 
            // InfoLabel
            // 
            resources.ApplyResources(this.InfoLabel, "InfoLabel");
            this.InfoLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.InfoLabel.Name = "InfoLabel";
            this.InfoLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.InfoLabel_MouseDown);
            // 
            // GoToPrevMarkedButton
            // 
            this.GoToPrevMarkedButton.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.GoToPrevMarkedButton, "GoToPrevMarkedButton");
            this.GoToPrevMarkedButton.Image = global::RalroVo.Properties.Resources.chevron_up10;
            this.GoToPrevMarkedButton.Name = "GoToPrevMarkedButton";
            this.GoToPrevMarkedButton.Tag = "1";
            this.toolTip1.SetToolTip(this.GoToPrevMarkedButton, resources.GetString("GoToPrevMarkedButton.ToolTip"));
            this.GoToPrevMarkedButton.UseVisualStyleBackColor = true;
            this.GoToPrevMarkedButton.Click += new System.EventHandler(this.GoToMarkedContextMenuClick);
            // 
            // ProgressBar
            // 
            resources.ApplyResources(this.ProgressBar, "ProgressBar");
            this.ProgressBar.Name = "ProgressBar";
            // 
            // filterContextMenuStrip
            // 
            this.filterContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.displayMatchedImagesToolStripMenuItem,
            this.displayGroupsHaveAtLeastOneMatchedImageToolStripMenuItem});
            this.filterContextMenuStrip.Name = "filterContextMenuStrip";
            resources.ApplyResources(this.filterContextMenuStrip, "filterContextMenuStrip");
            // 
            // displayMatchedImagesToolStripMenuItem
            // 
            this.displayMatchedImagesToolStripMenuItem.Checked = true;
            this.displayMatchedImagesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.displayMatchedImagesToolStripMenuItem.Name = "displayMatchedImagesToolStripMenuItem";
            resources.ApplyResources(this.displayMatchedImagesToolStripMenuItem, "displayMatchedImagesToolStripMenuItem");
            // 
            // displayGroupsHaveAtLeastOneMatchedImageToolStripMenuItem
            // 
            this.displayGroupsHaveAtLeastOneMatchedImageToolStripMenuItem.Name = "displayGroupsHaveAtLeastOneMatchedImageToolStripMenuItem";
            resources.ApplyResources(this.displayGroupsHaveAtLeastOneMatchedImageToolStripMenuItem, "displayGroupsHaveAtLeastOneMatchedImageToolStripMenuItem");
            // 
            // FindClearButton
            // 
            this.FindClearButton.ContextMenuStrip = this.filterContextMenuStrip;
            this.FindClearButton.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.FindClearButton, "FindClearButton");
            this.FindClearButton.Name = "FindClearButton";
            this.FindClearButton.TabStop = false;
            this.toolTip1.SetToolTip(this.FindClearButton, resources.GetString("FindClearButton.ToolTip"));
            this.FindClearButton.Click += new System.EventHandler(this.FindClearButton_Click);
            // 
            // FindSettings
            // 
            this.FindSettings.ContextMenuStrip = this.filterContextMenuStrip;
            this.FindSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.FindSettings, "FindSettings");
            this.FindSettings.Name = "FindSettings";
            this.FindSettings.TabStop = false;
            this.toolTip1.SetToolTip(this.FindSettings, resources.GetString("FindSettings.ToolTip"));
            this.FindSettings.Click += new System.EventHandler(this.FindSettings_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            // 
            // StatCloseButton
            // 
            resources.ApplyResources(this.StatCloseButton, "StatCloseButton");
            this.StatCloseButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.StatCloseButton.Image = global::RalroVo.Properties.Resources.cross_small;
            this.StatCloseButton.Name = "StatCloseButton";
            this.StatCloseButton.TabStop = false;
            this.toolTip1.SetToolTip(this.StatCloseButton, resources.GetString("StatCloseButton.ToolTip"));
            this.StatCloseButton.Click += new System.EventHandler(this.StatCloseButton_Click);
            // 
            // ImageListViewContextMenuStrip
            // 
            this.ImageListViewContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ILVOpenToolStripMenuItem,
            this.ILVOpenFolderToolStripMenuItem,
            this.goToToolStripMenuItem,
            this.toolStripSeparator2,
            this.deleteSelectedToolStripMenuItem,
            this.toolStripSeparator8,
            this.autoMarkToolStripMenuItem,
            this.toolStripSeparator9,
            this.thumbnailViewToolStripMenuItem,
            this.toolStripSeparator23,
            this.propertiesToolStripMenuItem});
            this.ImageListViewContextMenuStrip.Name = "ImageListViewContextMenuStrip";
            resources.ApplyResources(this.ImageListViewContextMenuStrip, "ImageListViewContextMenuStrip");
            // 
            // ILVOpenToolStripMenuItem
            // 
            this.ILVOpenToolStripMenuItem.Name = "ILVOpenToolStripMenuItem";
            resources.ApplyResources(this.ILVOpenToolStripMenuItem, "ILVOpenToolStripMenuItem");
            this.ILVOpenToolStripMenuItem.Click += new System.EventHandler(this.ILVOpenToolStripMenuItem_Click);
            // 
            // ILVOpenFolderToolStripMenuItem
            // 
            this.ILVOpenFolderToolStripMenuItem.Name = "ILVOpenFolderToolStripMenuItem";
            resources.ApplyResources(this.ILVOpenFolderToolStripMenuItem, "ILVOpenFolderToolStripMenuItem");
            this.ILVOpenFolderToolStripMenuItem.Click += new System.EventHandler(this.ILVOpenFolderToolStripMenuItem_Click);
            // 
            // goToToolStripMenuItem
            // 
            this.goToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nextMarkedToolStripMenuItem,
            this.previouslyMarkedToolStripMenuItem});
            this.goToToolStripMenuItem.Name = "goToToolStripMenuItem";
            resources.ApplyResources(this.goToToolStripMenuItem, "goToToolStripMenuItem");
            // 
            // nextMarkedToolStripMenuItem
            // 
            this.nextMarkedToolStripMenuItem.Name = "nextMarkedToolStripMenuItem";
            resources.ApplyResources(this.nextMarkedToolStripMenuItem, "nextMarkedToolStripMenuItem");
            this.nextMarkedToolStripMenuItem.Tag = "0";
            this.nextMarkedToolStripMenuItem.Click += new System.EventHandler(this.GoToMarkedContextMenuClick);
            // 
            // previouslyMarkedToolStripMenuItem
            // 
            this.previouslyMarkedToolStripMenuItem.Name = "previouslyMarkedToolStripMenuItem";
            resources.ApplyResources(this.previouslyMarkedToolStripMenuItem, "previouslyMarkedToolStripMenuItem");
            this.previouslyMarkedToolStripMenuItem.Tag = "1";
            this.previouslyMarkedToolStripMenuItem.Click += new System.EventHandler(this.GoToMarkedContextMenuClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // deleteSelectedToolStripMenuItem
            // 
            this.deleteSelectedToolStripMenuItem.Name = "deleteSelectedToolStripMenuItem";
            resources.ApplyResources(this.deleteSelectedToolStripMenuItem, "deleteSelectedToolStripMenuItem");
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // autoMarkToolStripMenuItem
            // 
            this.autoMarkToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sameFolderToolStripMenuItem,
            this.sameFileExtensionToolStripMenuItem,
            this.toolStripSeparator22,
            this.sameFormatToolStripMenuItem});
            this.autoMarkToolStripMenuItem.Name = "autoMarkToolStripMenuItem";
            resources.ApplyResources(this.autoMarkToolStripMenuItem, "autoMarkToolStripMenuItem");
            // 
            // sameFolderToolStripMenuItem
            // 
            this.sameFolderToolStripMenuItem.Name = "sameFolderToolStripMenuItem";
            resources.ApplyResources(this.sameFolderToolStripMenuItem, "sameFolderToolStripMenuItem");
            this.sameFolderToolStripMenuItem.Tag = "FolderFilter>starts with";
            this.sameFolderToolStripMenuItem.Click += new System.EventHandler(this.sameFolderToolStripMenuItem_Click);
            // 
            // sameFileExtensionToolStripMenuItem
            // 
            this.sameFileExtensionToolStripMenuItem.Name = "sameFileExtensionToolStripMenuItem";
            resources.ApplyResources(this.sameFileExtensionToolStripMenuItem, "sameFileExtensionToolStripMenuItem");
            this.sameFileExtensionToolStripMenuItem.Tag = "FileExtensionFilter>is";
            this.sameFileExtensionToolStripMenuItem.Click += new System.EventHandler(this.sameFolderToolStripMenuItem_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            resources.ApplyResources(this.toolStripSeparator22, "toolStripSeparator22");
            // 
            // sameFormatToolStripMenuItem
            // 
            this.sameFormatToolStripMenuItem.Name = "sameFormatToolStripMenuItem";
            resources.ApplyResources(this.sameFormatToolStripMenuItem, "sameFormatToolStripMenuItem");
            this.sameFormatToolStripMenuItem.Tag = "ImageFormatFilter>is";
            this.sameFormatToolStripMenuItem.Click += new System.EventHandler(this.sameFolderToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // thumbnailViewToolStripMenuItem
            // 
            this.thumbnailViewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.snapToolStripMenuItem,
            this.columnCountToolStripMenuItem});
            this.thumbnailViewToolStripMenuItem.Name = "thumbnailViewToolStripMenuItem";
            resources.ApplyResources(this.thumbnailViewToolStripMenuItem, "thumbnailViewToolStripMenuItem");
            // 
            // snapToolStripMenuItem
            // 
            this.snapToolStripMenuItem.Name = "snapToolStripMenuItem";
            resources.ApplyResources(this.snapToolStripMenuItem, "snapToolStripMenuItem");
            // 
            // columnCountToolStripMenuItem
            // 
            this.columnCountToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.columnToolStripMenuItem,
            this.columnsToolStripMenuItem,
            this.columnsToolStripMenuItem1,
            this.columnsToolStripMenuItem2,
            this.columnsToolStripMenuItem3,
            this.columnsToolStripMenuItem4,
            this.columnsToolStripMenuItem5,
            this.columnsToolStripMenuItem6,
            this.columnsToolStripMenuItem7,
            this.columnsToolStripMenuItem8});
            this.columnCountToolStripMenuItem.Name = "columnCountToolStripMenuItem";
            resources.ApplyResources(this.columnCountToolStripMenuItem, "columnCountToolStripMenuItem");
            // 
            // columnToolStripMenuItem
            // 
            this.columnToolStripMenuItem.Name = "columnToolStripMenuItem";
            resources.ApplyResources(this.columnToolStripMenuItem, "columnToolStripMenuItem");
            // 
            // columnsToolStripMenuItem
            // 
            this.columnsToolStripMenuItem.Name = "columnsToolStripMenuItem";
            resources.ApplyResources(this.columnsToolStripMenuItem, "columnsToolStripMenuItem");
            // 
            // columnsToolStripMenuItem1
            // 
            this.columnsToolStripMenuItem1.Name = "columnsToolStripMenuItem1";
            resources.ApplyResources(this.columnsToolStripMenuItem1, "columnsToolStripMenuItem1");
            // 
            // columnsToolStripMenuItem2
            // 
            this.columnsToolStripMenuItem2.Name = "columnsToolStripMenuItem2";
            resources.ApplyResources(this.columnsToolStripMenuItem2, "columnsToolStripMenuItem2");
            // 
            // columnsToolStripMenuItem3
            // 
            this.columnsToolStripMenuItem3.Name = "columnsToolStripMenuItem3";
            resources.ApplyResources(this.columnsToolStripMenuItem3, "columnsToolStripMenuItem3");
            // 
            // columnsToolStripMenuItem4
            // 
            this.columnsToolStripMenuItem4.Name = "columnsToolStripMenuItem4";
            resources.ApplyResources(this.columnsToolStripMenuItem4, "columnsToolStripMenuItem4");
            // 
            // columnsToolStripMenuItem5
            // 
            this.columnsToolStripMenuItem5.Name = "columnsToolStripMenuItem5";
            resources.ApplyResources(this.columnsToolStripMenuItem5, "columnsToolStripMenuItem5");
            // 
            // columnsToolStripMenuItem6
            // 
            this.columnsToolStripMenuItem6.Name = "columnsToolStripMenuItem6";
            resources.ApplyResources(this.columnsToolStripMenuItem6, "columnsToolStripMenuItem6");
            // 
            // columnsToolStripMenuItem7
            // 
            this.columnsToolStripMenuItem7.Name = "columnsToolStripMenuItem7";
            resources.ApplyResources(this.columnsToolStripMenuItem7, "columnsToolStripMenuItem7");
            // 
            // columnsToolStripMenuItem8
            // 
            this.columnsToolStripMenuItem8.Name = "columnsToolStripMenuItem8";
            resources.ApplyResources(this.columnsToolStripMenuItem8, "columnsToolStripMenuItem8");
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            resources.ApplyResources(this.toolStripSeparator23, "toolStripSeparator23");
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            resources.ApplyResources(this.propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.ShowAllDuplicatesBCLabel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // ShowAllDuplicatesBCLabel
            // 
            resources.ApplyResources(this.ShowAllDuplicatesBCLabel, "ShowAllDuplicatesBCLabel");
            this.ShowAllDuplicatesBCLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ShowAllDuplicatesBCLabel.Name = "ShowAllDuplicatesBCLabel";
            this.ShowAllDuplicatesBCLabel.Click += new System.EventHandler(this.ShowAllDuplicatesBCLabel_Click);
            // 
            // StatTreeViewContextMenu
            // 
            this.StatTreeViewContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.toolStripSeparator4,
            this.showOnlyThisFormatToolStripMenuItem,
            this.filterGroupsContainThisToolStripMenuItem,
            this.toolStripSeparator18,
            this.markAllInHereToolStripMenuItem,
            this.markAllButThisToolStripMenuItem,
            this.toolStripSeparator19,
            this.findUniqueFilesHereToolStripMenuItem,
            this.toolStripSeparator15,
            this.displayFullPathToolStripMenuItem});
            this.StatTreeViewContextMenu.Name = "StatTreeViewContextMenu";
            resources.ApplyResources(this.StatTreeViewContextMenu, "StatTreeViewContextMenu");
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // showOnlyThisFormatToolStripMenuItem
            // 
            this.showOnlyThisFormatToolStripMenuItem.Name = "showOnlyThisFormatToolStripMenuItem";
            resources.ApplyResources(this.showOnlyThisFormatToolStripMenuItem, "showOnlyThisFormatToolStripMenuItem");
            this.showOnlyThisFormatToolStripMenuItem.Click += new System.EventHandler(this.showOnlyThisFormatToolStripMenuItem_Click);
            // 
            // filterGroupsContainThisToolStripMenuItem
            // 
            this.filterGroupsContainThisToolStripMenuItem.Name = "filterGroupsContainThisToolStripMenuItem";
            resources.ApplyResources(this.filterGroupsContainThisToolStripMenuItem, "filterGroupsContainThisToolStripMenuItem");
            this.filterGroupsContainThisToolStripMenuItem.Click += new System.EventHandler(this.filterGroupsContainThisToolStripMenuItem_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            resources.ApplyResources(this.toolStripSeparator18, "toolStripSeparator18");
            // 
            // markAllInHereToolStripMenuItem
            // 
            this.markAllInHereToolStripMenuItem.Name = "markAllInHereToolStripMenuItem";
            resources.ApplyResources(this.markAllInHereToolStripMenuItem, "markAllInHereToolStripMenuItem");
            // 
            // markAllButThisToolStripMenuItem
            // 
            this.markAllButThisToolStripMenuItem.Name = "markAllButThisToolStripMenuItem";
            resources.ApplyResources(this.markAllButThisToolStripMenuItem, "markAllButThisToolStripMenuItem");
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            resources.ApplyResources(this.toolStripSeparator19, "toolStripSeparator19");
            // 
            // findUniqueFilesHereToolStripMenuItem
            // 
            this.findUniqueFilesHereToolStripMenuItem.Name = "findUniqueFilesHereToolStripMenuItem";
            resources.ApplyResources(this.findUniqueFilesHereToolStripMenuItem, "findUniqueFilesHereToolStripMenuItem");
            this.findUniqueFilesHereToolStripMenuItem.Click += new System.EventHandler(this.findUniqueFilesHereToolStripMenuItem_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
            // 
            // displayFullPathToolStripMenuItem
            // 
            this.displayFullPathToolStripMenuItem.Name = "displayFullPathToolStripMenuItem";
            resources.ApplyResources(this.displayFullPathToolStripMenuItem, "displayFullPathToolStripMenuItem");
            this.displayFullPathToolStripMenuItem.Click += new System.EventHandler(this.displayFullPathToolStripMenuItem_Click);
            // 
            // FinderPanel
            // 
            this.FinderPanel.BackColor = System.Drawing.SystemColors.Control;
            this.FinderPanel.Controls.Add(this.label13);
            this.FinderPanel.Controls.Add(this.BeforeOccurenceSeparator);
            this.FinderPanel.Controls.Add(this.label8);
            this.FinderPanel.Controls.Add(this.FindShowOnlyMatchedCheckBox);
            this.FinderPanel.Controls.Add(this.FindHighlightCheckBox);
            this.FinderPanel.Controls.Add(this.panel5);
            this.FinderPanel.Controls.Add(this.FindClearButton);
            this.FinderPanel.Controls.Add(this.FindSettings);
            this.FinderPanel.Controls.Add(this.FindTextBox);
            this.FinderPanel.Controls.Add(this.FindRightPanel);
            resources.ApplyResources(this.FinderPanel, "FinderPanel");
            this.FinderPanel.Name = "FinderPanel";
            // 
            // label13
            // 
            this.label13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // BeforeOccurenceSeparator
            // 
            this.BeforeOccurenceSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.BeforeOccurenceSeparator, "BeforeOccurenceSeparator");
            this.BeforeOccurenceSeparator.Name = "BeforeOccurenceSeparator";
            // 
            // label8
            // 
            this.label8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // FindShowOnlyMatchedCheckBox
            // 
            resources.ApplyResources(this.FindShowOnlyMatchedCheckBox, "FindShowOnlyMatchedCheckBox");
            this.FindShowOnlyMatchedCheckBox.Name = "FindShowOnlyMatchedCheckBox";
            this.FindShowOnlyMatchedCheckBox.UseVisualStyleBackColor = true;
            this.FindShowOnlyMatchedCheckBox.CheckedChanged += new System.EventHandler(this.FindShowOnlyMatchedRadioButton_CheckedChanged);
            // 
            // FindHighlightCheckBox
            // 
            resources.ApplyResources(this.FindHighlightCheckBox, "FindHighlightCheckBox");
            this.FindHighlightCheckBox.Checked = true;
            this.FindHighlightCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.FindHighlightCheckBox.Name = "FindHighlightCheckBox";
            this.FindHighlightCheckBox.UseVisualStyleBackColor = true;
            this.FindHighlightCheckBox.CheckedChanged += new System.EventHandler(this.FindHighlightRadioButton_CheckedChanged);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Tomato;
            this.panel5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel5.ForeColor = System.Drawing.Color.Tomato;
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // FindTextBox
            // 
            resources.ApplyResources(this.FindTextBox, "FindTextBox");
            this.FindTextBox.ForeColor = System.Drawing.Color.DimGray;
            this.FindTextBox.Name = "FindTextBox";
            this.FindTextBox.Enter += new System.EventHandler(this.FindTextBox_Enter);
            this.FindTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindTextBox_KeyDown);
            this.FindTextBox.Leave += new System.EventHandler(this.FindTextBox_Leave);
            // 
            // FindRightPanel
            // 
            this.FindRightPanel.BackColor = System.Drawing.SystemColors.Control;
            this.FindRightPanel.Controls.Add(this.FindQuickActionLabel);
            this.FindRightPanel.Controls.Add(this.label6);
            this.FindRightPanel.Controls.Add(this.AfterOccurenceSeparator);
            this.FindRightPanel.Controls.Add(this.FindCountLabel);
            resources.ApplyResources(this.FindRightPanel, "FindRightPanel");
            this.FindRightPanel.Name = "FindRightPanel";
            // 
            // FindQuickActionLabel
            // 
            this.FindQuickActionLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.FindQuickActionLabel, "FindQuickActionLabel");
            this.FindQuickActionLabel.Name = "FindQuickActionLabel";
            this.FindQuickActionLabel.Click += new System.EventHandler(this.FindQuickActionLabel_Click);
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.SystemColors.Control;
            this.label6.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // AfterOccurenceSeparator
            // 
            this.AfterOccurenceSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.AfterOccurenceSeparator, "AfterOccurenceSeparator");
            this.AfterOccurenceSeparator.Name = "AfterOccurenceSeparator";
            // 
            // FindCountLabel
            // 
            resources.ApplyResources(this.FindCountLabel, "FindCountLabel");
            this.FindCountLabel.Name = "FindCountLabel";
            // 
            // findSettingContextMenuStrip
            // 
            this.findSettingContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.containsToolStripMenuItem,
            this.exactMatchToolStripMenuItem,
            this.startWithToolStripMenuItem,
            this.toolStripSeparator14,
            this.fullNameToolStripMenuItem,
            this.fileNameToolStripMenuItem,
            this.folderNameToolStripMenuItem});
            this.findSettingContextMenuStrip.Name = "contextMenuStrip1";
            resources.ApplyResources(this.findSettingContextMenuStrip, "findSettingContextMenuStrip");
            // 
            // containsToolStripMenuItem
            // 
            this.containsToolStripMenuItem.Checked = true;
            this.containsToolStripMenuItem.CheckOnClick = true;
            this.containsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.containsToolStripMenuItem.Name = "containsToolStripMenuItem";
            resources.ApplyResources(this.containsToolStripMenuItem, "containsToolStripMenuItem");
            this.containsToolStripMenuItem.Tag = "0";
            this.containsToolStripMenuItem.Click += new System.EventHandler(this.FindFilterModeClick);
            // 
            // exactMatchToolStripMenuItem
            // 
            this.exactMatchToolStripMenuItem.CheckOnClick = true;
            this.exactMatchToolStripMenuItem.Name = "exactMatchToolStripMenuItem";
            resources.ApplyResources(this.exactMatchToolStripMenuItem, "exactMatchToolStripMenuItem");
            this.exactMatchToolStripMenuItem.Tag = "1";
            this.exactMatchToolStripMenuItem.Click += new System.EventHandler(this.FindFilterModeClick);
            // 
            // startWithToolStripMenuItem
            // 
            this.startWithToolStripMenuItem.CheckOnClick = true;
            this.startWithToolStripMenuItem.Name = "startWithToolStripMenuItem";
            resources.ApplyResources(this.startWithToolStripMenuItem, "startWithToolStripMenuItem");
            this.startWithToolStripMenuItem.Tag = "2";
            this.startWithToolStripMenuItem.Click += new System.EventHandler(this.FindFilterModeClick);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            // 
            // fullNameToolStripMenuItem
            // 
            this.fullNameToolStripMenuItem.CheckOnClick = true;
            this.fullNameToolStripMenuItem.Name = "fullNameToolStripMenuItem";
            resources.ApplyResources(this.fullNameToolStripMenuItem, "fullNameToolStripMenuItem");
            this.fullNameToolStripMenuItem.Tag = "10";
            this.fullNameToolStripMenuItem.Click += new System.EventHandler(this.FindFilterModeClick);
            // 
            // fileNameToolStripMenuItem
            // 
            this.fileNameToolStripMenuItem.Checked = true;
            this.fileNameToolStripMenuItem.CheckOnClick = true;
            this.fileNameToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.fileNameToolStripMenuItem.Name = "fileNameToolStripMenuItem";
            resources.ApplyResources(this.fileNameToolStripMenuItem, "fileNameToolStripMenuItem");
            this.fileNameToolStripMenuItem.Tag = "11";
            this.fileNameToolStripMenuItem.Click += new System.EventHandler(this.FindFilterModeClick);
            // 
            // folderNameToolStripMenuItem
            // 
            this.folderNameToolStripMenuItem.CheckOnClick = true;
            this.folderNameToolStripMenuItem.Name = "folderNameToolStripMenuItem";
            resources.ApplyResources(this.folderNameToolStripMenuItem, "folderNameToolStripMenuItem");
            this.folderNameToolStripMenuItem.Tag = "12";
            this.folderNameToolStripMenuItem.Click += new System.EventHandler(this.FindFilterModeClick);
            // 
            // findQuickActionContextMenuStrip
            // 
            this.findQuickActionContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.markAllToolStripMenuItem,
            this.unmarkAllToolStripMenuItem,
            this.toolStripSeparator20,
            this.setAsOriginalToolStripMenuItem,
            this.toolStripSeparator17,
            this.deleteAllMatchedToolStripMenuItem});
            this.findQuickActionContextMenuStrip.Name = "findQuickActionContextMenuStrip";
            resources.ApplyResources(this.findQuickActionContextMenuStrip, "findQuickActionContextMenuStrip");
            // 
            // markAllToolStripMenuItem
            // 
            this.markAllToolStripMenuItem.Name = "markAllToolStripMenuItem";
            resources.ApplyResources(this.markAllToolStripMenuItem, "markAllToolStripMenuItem");
            // 
            // unmarkAllToolStripMenuItem
            // 
            this.unmarkAllToolStripMenuItem.Name = "unmarkAllToolStripMenuItem";
            resources.ApplyResources(this.unmarkAllToolStripMenuItem, "unmarkAllToolStripMenuItem");
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            resources.ApplyResources(this.toolStripSeparator20, "toolStripSeparator20");
            // 
            // setAsOriginalToolStripMenuItem
            // 
            resources.ApplyResources(this.setAsOriginalToolStripMenuItem, "setAsOriginalToolStripMenuItem");
            this.setAsOriginalToolStripMenuItem.Name = "setAsOriginalToolStripMenuItem";
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            resources.ApplyResources(this.toolStripSeparator17, "toolStripSeparator17");
            // 
            // deleteAllMatchedToolStripMenuItem
            // 
            this.deleteAllMatchedToolStripMenuItem.Name = "deleteAllMatchedToolStripMenuItem";
            resources.ApplyResources(this.deleteAllMatchedToolStripMenuItem, "deleteAllMatchedToolStripMenuItem");
            // 
            // showMatchedOnlyToolStripMenuItem
            // 
            this.showMatchedOnlyToolStripMenuItem.Name = "showMatchedOnlyToolStripMenuItem";
            resources.ApplyResources(this.showMatchedOnlyToolStripMenuItem, "showMatchedOnlyToolStripMenuItem");
            // 
            // ImageListViewToolTip
            // 
            this.ImageListViewToolTip.AutoPopDelay = 8000;
            this.ImageListViewToolTip.InitialDelay = 500;
            this.ImageListViewToolTip.ReshowDelay = 100;
            // 
            // imageListView
            // 
            this.imageListView.AllowDuplicateFileNames = true;
            this.imageListView.BackColor = System.Drawing.Color.White;
            this.imageListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.imageListView.CacheLimit = "100MB";
            this.imageListView.CheckBoxAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.imageListView.Colors = new Manina.Windows.Forms.ImageListViewColor(resources.GetString("imageListView.Colors"));
            this.imageListView.ColumnHeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.imageListView.ContextMenuStrip = this.ImageListViewContextMenuStrip;
            resources.ApplyResources(this.imageListView, "imageListView");
            this.imageListView.EnableInternalThumbnailer = false;
            this.imageListView.GroupColumn = -1;
            this.imageListView.GroupHeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.imageListView.GroupOrder = Manina.Windows.Forms.SortOrder.Ascending;
            this.imageListView.Name = "imageListView";
            this.imageListView.PersistentCacheFile = "";
            this.imageListView.PersistentCacheSize = ((long)(100));
            this.imageListView.ShowCheckBoxes = true;
            this.imageListView.ThumbnailSize = new System.Drawing.Size(128, 128);
            this.imageListView.ColumnClick += new Manina.Windows.Forms.ColumnClickEventHandler(this.imageListView_ColumnClick);
            this.imageListView.ColumnClickValidation += new Manina.Windows.Forms.ColumnClickValidationEventHandler(this.imageListView_ColumnClickValidation);
            this.imageListView.ItemCheckBoxClick += new Manina.Windows.Forms.ItemCheckBoxClickEventHandler(this.imageListView_ItemCheckBoxClick);
            this.imageListView.ItemHover += new Manina.Windows.Forms.ItemHoverEventHandler(this.imageListView_ItemHover);
            this.imageListView.ItemDoubleClick += new Manina.Windows.Forms.ItemDoubleClickEventHandler(this.imageListView_ItemDoubleClick);
            this.imageListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.imageListView_KeyDown);
            // 
            // StatCompMenuStrip
            // 
            this.StatCompMenuStrip.Name = "StatCompMenuStrip";
            resources.ApplyResources(this.StatCompMenuStrip, "StatCompMenuStrip");
            // 
            // MainTabControl
            // 
            this.MainTabControl.Controls.Add(this.frontPage);
            this.MainTabControl.Controls.Add(this.imageListViewPage);
            this.MainTabControl.Controls.Add(this.tabPage1);
            resources.ApplyResources(this.MainTabControl, "MainTabControl");
            this.MainTabControl.Name = "MainTabControl";
            this.MainTabControl.SelectedIndex = 0;
            // 
            // frontPage
            // 
            this.frontPage.Controls.Add(this.CancelButton);
            this.frontPage.Controls.Add(this.ProgressLabel);
            this.frontPage.Controls.Add(this.ProgressImage);
            this.frontPage.Controls.Add(this.PerformSearchLabel);
            this.frontPage.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.frontPage, "frontPage");
            this.frontPage.Name = "frontPage";
            this.frontPage.UseVisualStyleBackColor = true;
            // 
            // CancelButton
            // 
            resources.ApplyResources(this.CancelButton, "CancelButton");
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // ProgressLabel
            // 
            resources.ApplyResources(this.ProgressLabel, "ProgressLabel");
            this.ProgressLabel.BackColor = System.Drawing.Color.Transparent;
            this.ProgressLabel.Name = "ProgressLabel";
            // 
            // ProgressImage
            // 
            resources.ApplyResources(this.ProgressImage, "ProgressImage");
            this.ProgressImage.Name = "ProgressImage";
            this.ProgressImage.TabStop = false;
            // 
            // PerformSearchLabel
            // 
            resources.ApplyResources(this.PerformSearchLabel, "PerformSearchLabel");
            this.PerformSearchLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PerformSearchLabel.ForeColor = System.Drawing.Color.Silver;
            this.PerformSearchLabel.Name = "PerformSearchLabel";
            this.PerformSearchLabel.Click += new System.EventHandler(this.searchButton_Click);
            // 
            // imageListViewPage
            // 
            this.imageListViewPage.BackColor = System.Drawing.SystemColors.Control;
            this.imageListViewPage.Controls.Add(this.imageListView);
            this.imageListViewPage.Controls.Add(this.NewStatPanel);
            resources.ApplyResources(this.imageListViewPage, "imageListViewPage");
            this.imageListViewPage.Name = "imageListViewPage";
            // 
            // NewStatPanel
            // 
            this.NewStatPanel.BackColor = System.Drawing.SystemColors.Menu;
            this.NewStatPanel.Controls.Add(this.StatTabs);
            this.NewStatPanel.Controls.Add(this.StatSelectionPanel);
            this.NewStatPanel.Controls.Add(this.panel3);
            resources.ApplyResources(this.NewStatPanel, "NewStatPanel");
            this.NewStatPanel.Name = "NewStatPanel";
            // 
            // StatTabs
            // 
            this.StatTabs.Controls.Add(this.FolderPage);
            this.StatTabs.Controls.Add(this.StatFileSizeTab);
            resources.ApplyResources(this.StatTabs, "StatTabs");
            this.StatTabs.Name = "StatTabs";
            this.StatTabs.SelectedIndex = 0;
            // 
            // FolderPage
            // 
            this.FolderPage.BackColor = System.Drawing.SystemColors.Control;
            this.FolderPage.Controls.Add(this.StatTreeview);
            resources.ApplyResources(this.FolderPage, "FolderPage");
            this.FolderPage.Name = "FolderPage";
            this.FolderPage.Tag = "folder";
            // 
            // StatTreeview
            // 
            this.StatTreeview.ContextMenuStrip = this.StatTreeViewContextMenu;
            resources.ApplyResources(this.StatTreeview, "StatTreeview");
            this.StatTreeview.ItemHeight = 20;
            this.StatTreeview.Name = "StatTreeview";
            this.StatTreeview.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.StatTreeview_NodeMouseClick);
            // 
            // StatFileSizeTab
            // 
            this.StatFileSizeTab.BackColor = System.Drawing.SystemColors.Control;
            this.StatFileSizeTab.Controls.Add(this.StatAutoMarkLinkLabel);
            this.StatFileSizeTab.Controls.Add(this.StatCompSelButton);
            this.StatFileSizeTab.Controls.Add(this.StatTagLinkLabel);
            this.StatFileSizeTab.Controls.Add(this.StatCompChart);
            resources.ApplyResources(this.StatFileSizeTab, "StatFileSizeTab");
            this.StatFileSizeTab.Name = "StatFileSizeTab";
            this.StatFileSizeTab.Tag = "file size";
            // 
            // StatAutoMarkLinkLabel
            // 
            resources.ApplyResources(this.StatAutoMarkLinkLabel, "StatAutoMarkLinkLabel");
            this.StatAutoMarkLinkLabel.Name = "StatAutoMarkLinkLabel";
            this.StatAutoMarkLinkLabel.TabStop = true;
            this.StatAutoMarkLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.StatAutoMarkLinkLabel_LinkClicked);
            // 
            // StatCompSelButton
            // 
            resources.ApplyResources(this.StatCompSelButton, "StatCompSelButton");
            this.StatCompSelButton.FlatAppearance.BorderSize = 0;
            this.StatCompSelButton.Image = global::RalroVo.Properties.Resources.chevron_down_8;
            this.StatCompSelButton.Name = "StatCompSelButton";
            this.StatCompSelButton.UseVisualStyleBackColor = true;
            this.StatCompSelButton.Click += new System.EventHandler(this.StatCompSelButton_Click);
            // 
            // StatTagLinkLabel
            // 
            resources.ApplyResources(this.StatTagLinkLabel, "StatTagLinkLabel");
            this.StatTagLinkLabel.Name = "StatTagLinkLabel";
            this.StatTagLinkLabel.TabStop = true;
            this.StatTagLinkLabel.Tag = "0";
            this.StatTagLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.StatTagLinkLabel_LinkClicked);
            // 
            // StatCompChart
            // 
            resources.ApplyResources(this.StatCompChart, "StatCompChart");
            this.StatCompChart.BorderlineColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.StatCompChart.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.Name = "ChartArea1";
            this.StatCompChart.ChartAreas.Add(chartArea1);
            legend1.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;
            legend1.Name = "Legend1";
            this.StatCompChart.Legends.Add(legend1);
            this.StatCompChart.Name = "StatCompChart";
            series1.BorderColor = System.Drawing.Color.White;
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie;
            series1.Legend = "Legend1";
            series1.Name = "Data";
            this.StatCompChart.Series.Add(series1);
            // 
            // StatSelectionPanel
            // 
            this.StatSelectionPanel.Controls.Add(this.StatSelectorComboBox);
            resources.ApplyResources(this.StatSelectionPanel, "StatSelectionPanel");
            this.StatSelectionPanel.Name = "StatSelectionPanel";
            // 
            // StatSelectorComboBox
            // 
            resources.ApplyResources(this.StatSelectorComboBox, "StatSelectorComboBox");
            this.StatSelectorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StatSelectorComboBox.FormattingEnabled = true;
            this.StatSelectorComboBox.Items.AddRange(new object[] {
            resources.GetString("StatSelectorComboBox.Items"),
            resources.GetString("StatSelectorComboBox.Items1"),
            resources.GetString("StatSelectorComboBox.Items2")});
            this.StatSelectorComboBox.Name = "StatSelectorComboBox";
            this.StatSelectorComboBox.SelectedIndexChanged += new System.EventHandler(this.StatSelectorComboBox_SelectedIndexChanged);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Gainsboro;
            this.panel3.Controls.Add(this.StatCloseButton);
            this.panel3.Controls.Add(this.label9);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.StatPanel);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // StatPanel
            // 
            this.StatPanel.BackColor = System.Drawing.SystemColors.Menu;
            this.StatPanel.Controls.Add(this.comboBox2);
            this.StatPanel.Controls.Add(this.label2);
            this.StatPanel.Controls.Add(this.label4);
            this.StatPanel.Controls.Add(this.GroupCountLabel);
            this.StatPanel.Controls.Add(this.ClearBucketButton);
            this.StatPanel.Controls.Add(this.InBucketCountLabel);
            this.StatPanel.Controls.Add(this.label7);
            this.StatPanel.Controls.Add(this.DuplicateCountLabel);
            this.StatPanel.Controls.Add(this.label5);
            this.StatPanel.Controls.Add(this.DeletedCountLabel);
            this.StatPanel.Controls.Add(this.label3);
            this.StatPanel.Controls.Add(this.TotalItemLabel);
            this.StatPanel.Controls.Add(this.label1);
            this.StatPanel.Controls.Add(this.StatChart);
            resources.ApplyResources(this.StatPanel, "StatPanel");
            this.StatPanel.Name = "StatPanel";
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[] {
            resources.GetString("comboBox2.Items"),
            resources.GetString("comboBox2.Items1"),
            resources.GetString("comboBox2.Items2")});
            resources.ApplyResources(this.comboBox2, "comboBox2");
            this.comboBox2.Name = "comboBox2";
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label4
            // 
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // GroupCountLabel
            // 
            resources.ApplyResources(this.GroupCountLabel, "GroupCountLabel");
            this.GroupCountLabel.Name = "GroupCountLabel";
            // 
            // ClearBucketButton
            // 
            resources.ApplyResources(this.ClearBucketButton, "ClearBucketButton");
            this.ClearBucketButton.Name = "ClearBucketButton";
            this.ClearBucketButton.UseVisualStyleBackColor = true;
            // 
            // InBucketCountLabel
            // 
            resources.ApplyResources(this.InBucketCountLabel, "InBucketCountLabel");
            this.InBucketCountLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.InBucketCountLabel.Name = "InBucketCountLabel";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // DuplicateCountLabel
            // 
            resources.ApplyResources(this.DuplicateCountLabel, "DuplicateCountLabel");
            this.DuplicateCountLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DuplicateCountLabel.Name = "DuplicateCountLabel";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // DeletedCountLabel
            // 
            resources.ApplyResources(this.DeletedCountLabel, "DeletedCountLabel");
            this.DeletedCountLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DeletedCountLabel.Name = "DeletedCountLabel";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // TotalItemLabel
            // 
            resources.ApplyResources(this.TotalItemLabel, "TotalItemLabel");
            this.TotalItemLabel.Name = "TotalItemLabel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // StatChart
            // 
            this.StatChart.BorderlineColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.StatChart.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea2.Name = "ChartArea1";
            this.StatChart.ChartAreas.Add(chartArea2);
            legend2.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;
            legend2.Name = "Legend1";
            this.StatChart.Legends.Add(legend2);
            resources.ApplyResources(this.StatChart, "StatChart");
            this.StatChart.Name = "StatChart";
            series2.BorderColor = System.Drawing.Color.White;
            series2.ChartArea = "ChartArea1";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie;
            series2.Legend = "Legend1";
            series2.Name = "Data";
            this.StatChart.Series.Add(series2);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MainTabControl);
            this.Controls.Add(this.FinderPanel);
            this.Controls.Add(this.BottomPanel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.BottomPanel.ResumeLayout(false);
            this.BottomPanel.PerformLayout();
            this.GroupCountPanel.ResumeLayout(false);
            this.GroupCountPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoDeletedPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZoomTrackbar)).EndInit();
            this.ItemCountPanel.ResumeLayout(false);
            this.ItemCountPanel.PerformLayout();
            this.filterContextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FindClearButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FindSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StatCloseButton)).EndInit();
            this.ImageListViewContextMenuStrip.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.StatTreeViewContextMenu.ResumeLayout(false);
            this.FinderPanel.ResumeLayout(false);
            this.FinderPanel.PerformLayout();
            this.FindRightPanel.ResumeLayout(false);
            this.FindRightPanel.PerformLayout();
            this.findSettingContextMenuStrip.ResumeLayout(false);
            this.findQuickActionContextMenuStrip.ResumeLayout(false);
            this.MainTabControl.ResumeLayout(false);
            this.frontPage.ResumeLayout(false);
            this.frontPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressImage)).EndInit();
            this.imageListViewPage.ResumeLayout(false);
            this.NewStatPanel.ResumeLayout(false);
            this.StatTabs.ResumeLayout(false);
            this.FolderPage.ResumeLayout(false);
            this.StatFileSizeTab.ResumeLayout(false);
            this.StatFileSizeTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StatCompChart)).EndInit();
            this.StatSelectionPanel.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.StatPanel.ResumeLayout(false);
            this.StatPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StatChart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
