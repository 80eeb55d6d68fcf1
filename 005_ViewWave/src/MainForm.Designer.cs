namespace ViewWave {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using GraphTool;
    using StrongMotion;
    using Utility;

    /// <summary>
    /// ViewWaveメインウインドウクラス
    /// </summary>
    public partial class MainForm : Form {
        #region "--------------------- フォーム           ---------------------"
        /// <summary>
        /// フォーム初期化手続き
        /// </summary>
        #region "--------------------- Designer 生成 ---------------------"
        private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.statusStripMain = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabelStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelParam = new System.Windows.Forms.ToolStripStatusLabel();
			this.panelMain = new System.Windows.Forms.Panel();
			this.pictureBoxMain = new System.Windows.Forms.PictureBox();
			this.contextMenuStripView = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemCopy2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCopyAsImage2 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStripMain = new System.Windows.Forms.MenuStrip();
			this.toolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAppend = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemRecentFiles = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemSaveAsACFile = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemClose = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCopyAsImage = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemAddNewChannel = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemView = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAcc = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemVel = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDisp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemHusid = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFour = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFspAmp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemPower = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAutoCor = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFspPhase = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFspReal = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFspImag = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemResp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSa = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSv = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSd = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItempSv = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemVe = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSaSd = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemVepSv = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemResp2d = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSa2d = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSv2d = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSd2d = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItempSv2d = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemOrbit = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemOrbitAcc = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemOrbitVel = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemOrbitDisp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemRel = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFspRatioAmp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFspRatioPhase = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCross = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCoherence = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemRespRatio = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCrossCor = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFspRatioReal = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFspRatioImag = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemGroupDelay = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemReport = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSensor1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemTime = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemTimeZero = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemTimeBack = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemTimeForward = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemTimeMagnify = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemTimeReduce = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAmp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAmpMagnify = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAmpReduce = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAmpUp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAmpDown = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemZoom = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemLegend = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemLegendNone = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemLegendUpperLeft = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemLegendUpperRight = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemLegendLowerLeft = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemLegendLowerRight = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemLegendCycle = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemGrid = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemGridNone = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemGridMajor = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemGridFull = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemGridCycle = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemMarkPeaks = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemTool = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemPeak = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemStation = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemOption = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemPreproc = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDatabase = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDatabaseStation = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDatabaseEvent = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemToolbar = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemStatusbar = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemWebsite = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.comboBoxChanSelector = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripMain = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonOpen = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonAppend = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonAcc = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonVel = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonDisp = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonHusid = new System.Windows.Forms.ToolStripButton();
			this.toolStripSplitButtonFour = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripMenuItemFspAmp2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemPower2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAutoCor2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFspPhase2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFspReal2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFspImag2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSplitButtonResp = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripMenuItemSa2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSv2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSd2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItempSv2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemVe2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSaSd2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemVepSv2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSplitButtonOrbit = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripMenuItemOrbitAcc2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemOrbitVel2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemOrbitDisp2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSplitButtonRel = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripMenuItemFspRatioAmp2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFspRatioPhase2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCross2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCoherence2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemRespRatio2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCrossCor2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFspRatioReal2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFspRatioImag2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemGroupDelay2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSplitButtonReport = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripDropDownButtonZoom = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripMenuItemZoom0 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemZoom1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemZoom2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemZoom3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemZoom4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemZoom5 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonTimeZero = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonBackward = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonForward = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonMagnify = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonReduce = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonMagnifyY = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonReduceY = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonUp = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonDown = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonPeak = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonProp = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonOption = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.statusStripMain.SuspendLayout();
			this.panelMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMain)).BeginInit();
			this.contextMenuStripView.SuspendLayout();
			this.menuStripMain.SuspendLayout();
			this.toolStripMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripContainer1
			// 
			resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
			// 
			// toolStripContainer1.BottomToolStripPanel
			// 
			resources.ApplyResources(this.toolStripContainer1.BottomToolStripPanel, "toolStripContainer1.BottomToolStripPanel");
			this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStripMain);
			// 
			// toolStripContainer1.ContentPanel
			// 
			resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
			this.toolStripContainer1.ContentPanel.Controls.Add(this.panelMain);
			// 
			// toolStripContainer1.LeftToolStripPanel
			// 
			resources.ApplyResources(this.toolStripContainer1.LeftToolStripPanel, "toolStripContainer1.LeftToolStripPanel");
			this.toolStripContainer1.Name = "toolStripContainer1";
			// 
			// toolStripContainer1.RightToolStripPanel
			// 
			resources.ApplyResources(this.toolStripContainer1.RightToolStripPanel, "toolStripContainer1.RightToolStripPanel");
			// 
			// toolStripContainer1.TopToolStripPanel
			// 
			resources.ApplyResources(this.toolStripContainer1.TopToolStripPanel, "toolStripContainer1.TopToolStripPanel");
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.menuStripMain);
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripMain);
			// 
			// statusStripMain
			// 
			resources.ApplyResources(this.statusStripMain, "statusStripMain");
			this.statusStripMain.DataBindings.Add(new System.Windows.Forms.Binding("Visible", global::ViewWave.Properties.Settings.Default, "ShowsStatusbar", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.statusStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
			this.statusStripMain.ImageScalingSize = new System.Drawing.Size(27, 27);
			this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelStatus,
            this.toolStripStatusLabelParam});
			this.statusStripMain.Name = "statusStripMain";
			this.statusStripMain.Visible = global::ViewWave.Properties.Settings.Default.ShowsStatusbar;
			// 
			// toolStripStatusLabelStatus
			// 
			resources.ApplyResources(this.toolStripStatusLabelStatus, "toolStripStatusLabelStatus");
			this.toolStripStatusLabelStatus.Name = "toolStripStatusLabelStatus";
			this.toolStripStatusLabelStatus.Spring = true;
			// 
			// toolStripStatusLabelParam
			// 
			resources.ApplyResources(this.toolStripStatusLabelParam, "toolStripStatusLabelParam");
			this.toolStripStatusLabelParam.Name = "toolStripStatusLabelParam";
			// 
			// panelMain
			// 
			resources.ApplyResources(this.panelMain, "panelMain");
			this.panelMain.AllowDrop = true;
			this.panelMain.Controls.Add(this.pictureBoxMain);
			this.panelMain.Name = "panelMain";
			this.panelMain.DragDrop += new System.Windows.Forms.DragEventHandler(this.Control_DragDrop);
			this.panelMain.DragEnter += new System.Windows.Forms.DragEventHandler(this.Control_DragEnter);
			this.panelMain.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelMain_Paint);
			
			// 
			// pictureBoxMain
			// 
			resources.ApplyResources(this.pictureBoxMain, "pictureBoxMain");
			this.pictureBoxMain.BackColor = System.Drawing.Color.White;
			this.pictureBoxMain.ContextMenuStrip = this.contextMenuStripView;
			this.pictureBoxMain.Name = "pictureBoxMain";
			this.pictureBoxMain.TabStop = false;
			this.pictureBoxMain.DragDrop += new System.Windows.Forms.DragEventHandler(this.Control_DragDrop);
			this.pictureBoxMain.DragEnter += new System.Windows.Forms.DragEventHandler(this.Control_DragEnter);
			// 
			// contextMenuStripView
			// 
			resources.ApplyResources(this.contextMenuStripView, "contextMenuStripView");
			this.contextMenuStripView.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.contextMenuStripView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCopy2,
            this.toolStripMenuItemCopyAsImage2});
			this.contextMenuStripView.Name = "contextMenuStripView";
			// 
			// toolStripMenuItemCopy2
			// 
			resources.ApplyResources(this.toolStripMenuItemCopy2, "toolStripMenuItemCopy2");
			this.toolStripMenuItemCopy2.Image = global::ViewWave.Properties.Resources.clip;
			this.toolStripMenuItemCopy2.Name = "toolStripMenuItemCopy2";
			this.toolStripMenuItemCopy2.Click += new System.EventHandler(this.ToolStripMenuItemCopy_Click);
			// 
			// toolStripMenuItemCopyAsImage2
			// 
			resources.ApplyResources(this.toolStripMenuItemCopyAsImage2, "toolStripMenuItemCopyAsImage2");
			this.toolStripMenuItemCopyAsImage2.Image = global::ViewWave.Properties.Resources.clip2;
			this.toolStripMenuItemCopyAsImage2.Name = "toolStripMenuItemCopyAsImage2";
			this.toolStripMenuItemCopyAsImage2.Click += new System.EventHandler(this.ToolStripMenuItemCopyAsImage_Click);
			// 
			// menuStripMain
			// 
			resources.ApplyResources(this.menuStripMain, "menuStripMain");
			this.menuStripMain.AllowDrop = true;
			this.menuStripMain.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::ViewWave.Properties.Settings.Default, "MenubarLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.menuStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
			this.menuStripMain.ImageScalingSize = new System.Drawing.Size(27, 27);
			this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFile,
            this.toolStripMenuItemEdit,
            this.toolStripMenuItemView,
            this.toolStripMenuItemTool,
            this.toolStripMenuItemHelp,
            this.comboBoxChanSelector});
			this.menuStripMain.Location = global::ViewWave.Properties.Settings.Default.MenubarLocation;
			this.menuStripMain.Name = "menuStripMain";
			
			// 
			// toolStripMenuItemFile
			// 
			resources.ApplyResources(this.toolStripMenuItemFile, "toolStripMenuItemFile");
			this.toolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOpen,
            this.toolStripMenuItemAppend,
            this.toolStripMenuItemRecentFiles,
            this.toolStripSeparator11,
            this.toolStripMenuItemSaveAsACFile,
            this.toolStripMenuItemExport,
            this.toolStripSeparator1,
            this.toolStripMenuItemClose,
            this.toolStripMenuItemPrint,
            this.toolStripMenuItemExit});
			this.toolStripMenuItemFile.Name = "toolStripMenuItemFile";
			// 
			// toolStripMenuItemOpen
			// 
			resources.ApplyResources(this.toolStripMenuItemOpen, "toolStripMenuItemOpen");
			this.toolStripMenuItemOpen.Image = global::ViewWave.Properties.Resources.open;
			this.toolStripMenuItemOpen.Name = "toolStripMenuItemOpen";
			this.toolStripMenuItemOpen.Click += new System.EventHandler(this.ToolStripMenuItemOpen_Click);
			// 
			// toolStripMenuItemAppend
			// 
			resources.ApplyResources(this.toolStripMenuItemAppend, "toolStripMenuItemAppend");
			this.toolStripMenuItemAppend.Image = global::ViewWave.Properties.Resources.append;
			this.toolStripMenuItemAppend.Name = "toolStripMenuItemAppend";
			this.toolStripMenuItemAppend.Click += new System.EventHandler(this.ToolStripMenuItemAppend_Click);
			// 
			// toolStripMenuItemRecentFiles
			// 
			resources.ApplyResources(this.toolStripMenuItemRecentFiles, "toolStripMenuItemRecentFiles");
			this.toolStripMenuItemRecentFiles.Image = global::ViewWave.Properties.Resources.recent;
			this.toolStripMenuItemRecentFiles.Name = "toolStripMenuItemRecentFiles";
			// 
			// toolStripSeparator11
			// 
			resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			// 
			// toolStripMenuItemSaveAsACFile
			// 
			resources.ApplyResources(this.toolStripMenuItemSaveAsACFile, "toolStripMenuItemSaveAsACFile");
			this.toolStripMenuItemSaveAsACFile.Image = global::ViewWave.Properties.Resources.save;
			this.toolStripMenuItemSaveAsACFile.Name = "toolStripMenuItemSaveAsACFile";
			this.toolStripMenuItemSaveAsACFile.Click += new System.EventHandler(this.ToolStripMenuItemSaveAsACFile_Click);
			// 
			// toolStripMenuItemExport
			// 
			resources.ApplyResources(this.toolStripMenuItemExport, "toolStripMenuItemExport");
			this.toolStripMenuItemExport.Image = global::ViewWave.Properties.Resources.save2;
			this.toolStripMenuItemExport.Name = "toolStripMenuItemExport";
			this.toolStripMenuItemExport.Click += new System.EventHandler(this.ToolStripMenuItemExport_Click);
			// 
			// toolStripSeparator1
			// 
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			// 
			// toolStripMenuItemClose
			// 
			resources.ApplyResources(this.toolStripMenuItemClose, "toolStripMenuItemClose");
			this.toolStripMenuItemClose.Image = global::ViewWave.Properties.Resources.close;
			this.toolStripMenuItemClose.Name = "toolStripMenuItemClose";
			this.toolStripMenuItemClose.Click += new System.EventHandler(this.ToolStripMenuItemClose_Click);
			// 
			// toolStripMenuItemPrint
			// 
			resources.ApplyResources(this.toolStripMenuItemPrint, "toolStripMenuItemPrint");
			this.toolStripMenuItemPrint.Image = global::ViewWave.Properties.Resources.print;
			this.toolStripMenuItemPrint.Name = "toolStripMenuItemPrint";
			this.toolStripMenuItemPrint.Click += new System.EventHandler(this.ToolStripMenuItemPrint_Click);
			// 
			// toolStripMenuItemExit
			// 
			resources.ApplyResources(this.toolStripMenuItemExit, "toolStripMenuItemExit");
			this.toolStripMenuItemExit.Image = global::ViewWave.Properties.Resources.exit;
			this.toolStripMenuItemExit.Name = "toolStripMenuItemExit";
			this.toolStripMenuItemExit.Click += new System.EventHandler(this.ToolStripMenuItemExit_Click);
			// 
			// toolStripMenuItemEdit
			// 
			resources.ApplyResources(this.toolStripMenuItemEdit, "toolStripMenuItemEdit");
			this.toolStripMenuItemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCopy,
            this.toolStripMenuItemCopyAsImage,
            this.toolStripSeparator2,
            this.toolStripMenuItemAddNewChannel});
			this.toolStripMenuItemEdit.Name = "toolStripMenuItemEdit";
			
			// 
			// toolStripMenuItemCopy
			// 
			resources.ApplyResources(this.toolStripMenuItemCopy, "toolStripMenuItemCopy");
			this.toolStripMenuItemCopy.Image = global::ViewWave.Properties.Resources.clip;
			this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
			this.toolStripMenuItemCopy.Click += new System.EventHandler(this.ToolStripMenuItemCopy_Click);
			// 
			// toolStripMenuItemCopyAsImage
			// 
			resources.ApplyResources(this.toolStripMenuItemCopyAsImage, "toolStripMenuItemCopyAsImage");
			this.toolStripMenuItemCopyAsImage.Image = global::ViewWave.Properties.Resources.clip2;
			this.toolStripMenuItemCopyAsImage.Name = "toolStripMenuItemCopyAsImage";
			this.toolStripMenuItemCopyAsImage.Click += new System.EventHandler(this.ToolStripMenuItemCopyAsImage_Click);
			// 
			// toolStripSeparator2
			// 
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			// 
			// toolStripMenuItemAddNewChannel
			// 
			resources.ApplyResources(this.toolStripMenuItemAddNewChannel, "toolStripMenuItemAddNewChannel");
			this.toolStripMenuItemAddNewChannel.Image = global::ViewWave.Properties.Resources.newch;
			this.toolStripMenuItemAddNewChannel.Name = "toolStripMenuItemAddNewChannel";
			this.toolStripMenuItemAddNewChannel.Click += new System.EventHandler(this.ToolStripMenuItemAddNewChannel_Click);
			// 
			// toolStripMenuItemView
			// 
			resources.ApplyResources(this.toolStripMenuItemView, "toolStripMenuItemView");
			this.toolStripMenuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAcc,
            this.toolStripMenuItemVel,
            this.toolStripMenuItemDisp,
            this.toolStripMenuItemHusid,
            this.toolStripMenuItemFour,
            this.toolStripMenuItemResp,
            this.toolStripMenuItemResp2d,
            this.toolStripMenuItemOrbit,
            this.toolStripMenuItemRel,
            this.toolStripMenuItemReport,
            this.toolStripSeparator3,
            this.toolStripMenuItemTime,
            this.toolStripMenuItemAmp,
            this.toolStripMenuItemZoom,
            this.toolStripMenuItemLegend,
            this.toolStripMenuItemGrid,
            this.toolStripMenuItemMarkPeaks});
			this.toolStripMenuItemView.Name = "toolStripMenuItemView";
			
			// 
			// toolStripMenuItemAcc
			// 
			resources.ApplyResources(this.toolStripMenuItemAcc, "toolStripMenuItemAcc");
			this.toolStripMenuItemAcc.Image = global::ViewWave.Properties.Resources.acc;
			this.toolStripMenuItemAcc.Name = "toolStripMenuItemAcc";
			this.toolStripMenuItemAcc.Tag = "Acc";
			this.toolStripMenuItemAcc.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemVel
			// 
			resources.ApplyResources(this.toolStripMenuItemVel, "toolStripMenuItemVel");
			this.toolStripMenuItemVel.Image = global::ViewWave.Properties.Resources.vel;
			this.toolStripMenuItemVel.Name = "toolStripMenuItemVel";
			this.toolStripMenuItemVel.Tag = "Vel";
			this.toolStripMenuItemVel.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemDisp
			// 
			resources.ApplyResources(this.toolStripMenuItemDisp, "toolStripMenuItemDisp");
			this.toolStripMenuItemDisp.Image = global::ViewWave.Properties.Resources.disp;
			this.toolStripMenuItemDisp.Name = "toolStripMenuItemDisp";
			this.toolStripMenuItemDisp.Tag = "Disp";
			this.toolStripMenuItemDisp.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemHusid
			// 
			resources.ApplyResources(this.toolStripMenuItemHusid, "toolStripMenuItemHusid");
			this.toolStripMenuItemHusid.Image = global::ViewWave.Properties.Resources.husid;
			this.toolStripMenuItemHusid.Name = "toolStripMenuItemHusid";
			this.toolStripMenuItemHusid.Tag = "Husid";
			this.toolStripMenuItemHusid.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemFour
			// 
			resources.ApplyResources(this.toolStripMenuItemFour, "toolStripMenuItemFour");
			this.toolStripMenuItemFour.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFspAmp,
            this.toolStripMenuItemPower,
            this.toolStripMenuItemAutoCor,
            this.toolStripMenuItemFspPhase,
            this.toolStripMenuItemFspReal,
            this.toolStripMenuItemFspImag});
			this.toolStripMenuItemFour.Image = global::ViewWave.Properties.Resources.fsp;
			this.toolStripMenuItemFour.Name = "toolStripMenuItemFour";
			
			// 
			// toolStripMenuItemFspAmp
			// 
			resources.ApplyResources(this.toolStripMenuItemFspAmp, "toolStripMenuItemFspAmp");
			this.toolStripMenuItemFspAmp.Image = global::ViewWave.Properties.Resources.fsp;
			this.toolStripMenuItemFspAmp.Name = "toolStripMenuItemFspAmp";
			this.toolStripMenuItemFspAmp.Tag = "FspAmp";
			this.toolStripMenuItemFspAmp.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemPower
			// 
			resources.ApplyResources(this.toolStripMenuItemPower, "toolStripMenuItemPower");
			this.toolStripMenuItemPower.Image = global::ViewWave.Properties.Resources.pxx;
			this.toolStripMenuItemPower.Name = "toolStripMenuItemPower";
			this.toolStripMenuItemPower.Tag = "Power";
			this.toolStripMenuItemPower.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemAutoCor
			// 
			resources.ApplyResources(this.toolStripMenuItemAutoCor, "toolStripMenuItemAutoCor");
			this.toolStripMenuItemAutoCor.Image = global::ViewWave.Properties.Resources.autocor;
			this.toolStripMenuItemAutoCor.Name = "toolStripMenuItemAutoCor";
			this.toolStripMenuItemAutoCor.Tag = "AutoCor";
			this.toolStripMenuItemAutoCor.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemFspPhase
			// 
			resources.ApplyResources(this.toolStripMenuItemFspPhase, "toolStripMenuItemFspPhase");
			this.toolStripMenuItemFspPhase.Image = global::ViewWave.Properties.Resources.argx;
			this.toolStripMenuItemFspPhase.Name = "toolStripMenuItemFspPhase";
			this.toolStripMenuItemFspPhase.Tag = "FspPhase";
			this.toolStripMenuItemFspPhase.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemFspReal
			// 
			resources.ApplyResources(this.toolStripMenuItemFspReal, "toolStripMenuItemFspReal");
			this.toolStripMenuItemFspReal.Image = global::ViewWave.Properties.Resources.rex;
			this.toolStripMenuItemFspReal.Name = "toolStripMenuItemFspReal";
			this.toolStripMenuItemFspReal.Tag = "FspReal";
			this.toolStripMenuItemFspReal.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemFspImag
			// 
			resources.ApplyResources(this.toolStripMenuItemFspImag, "toolStripMenuItemFspImag");
			this.toolStripMenuItemFspImag.Image = global::ViewWave.Properties.Resources.imx;
			this.toolStripMenuItemFspImag.Name = "toolStripMenuItemFspImag";
			this.toolStripMenuItemFspImag.Tag = "FspImag";
			this.toolStripMenuItemFspImag.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemResp
			// 
			resources.ApplyResources(this.toolStripMenuItemResp, "toolStripMenuItemResp");
			this.toolStripMenuItemResp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemSa,
            this.toolStripMenuItemSv,
            this.toolStripMenuItemSd,
            this.toolStripMenuItempSv,
            this.toolStripMenuItemVe,
            this.toolStripMenuItemSaSd,
            this.toolStripMenuItemVepSv});
			this.toolStripMenuItemResp.Image = global::ViewWave.Properties.Resources.psv;
			this.toolStripMenuItemResp.Name = "toolStripMenuItemResp";
			this.toolStripMenuItemResp.Tag = "";
			
			// 
			// toolStripMenuItemSa
			// 
			resources.ApplyResources(this.toolStripMenuItemSa, "toolStripMenuItemSa");
			this.toolStripMenuItemSa.Image = global::ViewWave.Properties.Resources.sa;
			this.toolStripMenuItemSa.Name = "toolStripMenuItemSa";
			this.toolStripMenuItemSa.Tag = "Sa";
			this.toolStripMenuItemSa.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemSv
			// 
			resources.ApplyResources(this.toolStripMenuItemSv, "toolStripMenuItemSv");
			this.toolStripMenuItemSv.Image = global::ViewWave.Properties.Resources.sv;
			this.toolStripMenuItemSv.Name = "toolStripMenuItemSv";
			this.toolStripMenuItemSv.Tag = "Sv";
			this.toolStripMenuItemSv.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemSd
			// 
			resources.ApplyResources(this.toolStripMenuItemSd, "toolStripMenuItemSd");
			this.toolStripMenuItemSd.Image = global::ViewWave.Properties.Resources.sd;
			this.toolStripMenuItemSd.Name = "toolStripMenuItemSd";
			this.toolStripMenuItemSd.Tag = "Sd";
			this.toolStripMenuItemSd.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItempSv
			// 
			resources.ApplyResources(this.toolStripMenuItempSv, "toolStripMenuItempSv");
			this.toolStripMenuItempSv.Image = global::ViewWave.Properties.Resources.psv;
			this.toolStripMenuItempSv.Name = "toolStripMenuItempSv";
			this.toolStripMenuItempSv.Tag = "pSv";
			this.toolStripMenuItempSv.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemVe
			// 
			resources.ApplyResources(this.toolStripMenuItemVe, "toolStripMenuItemVe");
			this.toolStripMenuItemVe.Image = global::ViewWave.Properties.Resources.ve;
			this.toolStripMenuItemVe.Name = "toolStripMenuItemVe";
			this.toolStripMenuItemVe.Tag = "Ve";
			this.toolStripMenuItemVe.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemSaSd
			// 
			resources.ApplyResources(this.toolStripMenuItemSaSd, "toolStripMenuItemSaSd");
			this.toolStripMenuItemSaSd.Image = global::ViewWave.Properties.Resources.sasd;
			this.toolStripMenuItemSaSd.Name = "toolStripMenuItemSaSd";
			this.toolStripMenuItemSaSd.Tag = "SaSd";
			this.toolStripMenuItemSaSd.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemVepSv
			// 
			resources.ApplyResources(this.toolStripMenuItemVepSv, "toolStripMenuItemVepSv");
			this.toolStripMenuItemVepSv.Image = global::ViewWave.Properties.Resources.vepsv;
			this.toolStripMenuItemVepSv.Name = "toolStripMenuItemVepSv";
			this.toolStripMenuItemVepSv.Tag = "VepSv";
			this.toolStripMenuItemVepSv.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemResp2d
			// 
			resources.ApplyResources(this.toolStripMenuItemResp2d, "toolStripMenuItemResp2d");
			this.toolStripMenuItemResp2d.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemSa2d,
            this.toolStripMenuItemSv2d,
            this.toolStripMenuItemSd2d,
            this.toolStripMenuItempSv2d});
			this.toolStripMenuItemResp2d.Image = global::ViewWave.Properties.Resources.psv2d;
			this.toolStripMenuItemResp2d.Name = "toolStripMenuItemResp2d";
			
			// 
			// toolStripMenuItemSa2d
			// 
			resources.ApplyResources(this.toolStripMenuItemSa2d, "toolStripMenuItemSa2d");
			this.toolStripMenuItemSa2d.Image = global::ViewWave.Properties.Resources.sa2d;
			this.toolStripMenuItemSa2d.Name = "toolStripMenuItemSa2d";
			this.toolStripMenuItemSa2d.Tag = "Sa2D";
			this.toolStripMenuItemSa2d.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemSv2d
			// 
			resources.ApplyResources(this.toolStripMenuItemSv2d, "toolStripMenuItemSv2d");
			this.toolStripMenuItemSv2d.Image = global::ViewWave.Properties.Resources.sv2d;
			this.toolStripMenuItemSv2d.Name = "toolStripMenuItemSv2d";
			this.toolStripMenuItemSv2d.Tag = "Sv2D";
			this.toolStripMenuItemSv2d.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemSd2d
			// 
			resources.ApplyResources(this.toolStripMenuItemSd2d, "toolStripMenuItemSd2d");
			this.toolStripMenuItemSd2d.Image = global::ViewWave.Properties.Resources.sd2d;
			this.toolStripMenuItemSd2d.Name = "toolStripMenuItemSd2d";
			this.toolStripMenuItemSd2d.Tag = "Sd2D";
			this.toolStripMenuItemSd2d.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItempSv2d
			// 
			resources.ApplyResources(this.toolStripMenuItempSv2d, "toolStripMenuItempSv2d");
			this.toolStripMenuItempSv2d.Image = global::ViewWave.Properties.Resources.psv2d;
			this.toolStripMenuItempSv2d.Name = "toolStripMenuItempSv2d";
			this.toolStripMenuItempSv2d.Tag = "pSv2D";
			this.toolStripMenuItempSv2d.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemOrbit
			// 
			resources.ApplyResources(this.toolStripMenuItemOrbit, "toolStripMenuItemOrbit");
			this.toolStripMenuItemOrbit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOrbitAcc,
            this.toolStripMenuItemOrbitVel,
            this.toolStripMenuItemOrbitDisp});
			this.toolStripMenuItemOrbit.Image = global::ViewWave.Properties.Resources.orbit_disp;
			this.toolStripMenuItemOrbit.Name = "toolStripMenuItemOrbit";
			
			// 
			// toolStripMenuItemOrbitAcc
			// 
			resources.ApplyResources(this.toolStripMenuItemOrbitAcc, "toolStripMenuItemOrbitAcc");
			this.toolStripMenuItemOrbitAcc.Image = global::ViewWave.Properties.Resources.orbit_acc;
			this.toolStripMenuItemOrbitAcc.Name = "toolStripMenuItemOrbitAcc";
			this.toolStripMenuItemOrbitAcc.Tag = "OrbitAcc";
			this.toolStripMenuItemOrbitAcc.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemOrbitVel
			// 
			resources.ApplyResources(this.toolStripMenuItemOrbitVel, "toolStripMenuItemOrbitVel");
			this.toolStripMenuItemOrbitVel.Image = global::ViewWave.Properties.Resources.orbit_vel;
			this.toolStripMenuItemOrbitVel.Name = "toolStripMenuItemOrbitVel";
			this.toolStripMenuItemOrbitVel.Tag = "OrbitVel";
			this.toolStripMenuItemOrbitVel.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemOrbitDisp
			// 
			resources.ApplyResources(this.toolStripMenuItemOrbitDisp, "toolStripMenuItemOrbitDisp");
			this.toolStripMenuItemOrbitDisp.Image = global::ViewWave.Properties.Resources.orbit_disp;
			this.toolStripMenuItemOrbitDisp.Name = "toolStripMenuItemOrbitDisp";
			this.toolStripMenuItemOrbitDisp.Tag = "OrbitDisp";
			this.toolStripMenuItemOrbitDisp.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemRel
			// 
			resources.ApplyResources(this.toolStripMenuItemRel, "toolStripMenuItemRel");
			this.toolStripMenuItemRel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFspRatioAmp,
            this.toolStripMenuItemFspRatioPhase,
            this.toolStripMenuItemCross,
            this.toolStripMenuItemCoherence,
            this.toolStripMenuItemRespRatio,
            this.toolStripMenuItemCrossCor,
            this.toolStripMenuItemFspRatioReal,
            this.toolStripMenuItemFspRatioImag,
            this.toolStripMenuItemGroupDelay});
			this.toolStripMenuItemRel.Image = global::ViewWave.Properties.Resources.rel;
			this.toolStripMenuItemRel.Name = "toolStripMenuItemRel";
			
			// 
			// toolStripMenuItemFspRatioAmp
			// 
			resources.ApplyResources(this.toolStripMenuItemFspRatioAmp, "toolStripMenuItemFspRatioAmp");
			this.toolStripMenuItemFspRatioAmp.Image = global::ViewWave.Properties.Resources.absyx;
			this.toolStripMenuItemFspRatioAmp.Name = "toolStripMenuItemFspRatioAmp";
			this.toolStripMenuItemFspRatioAmp.Tag = "FspRatioAmp";
			this.toolStripMenuItemFspRatioAmp.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemFspRatioPhase
			// 
			resources.ApplyResources(this.toolStripMenuItemFspRatioPhase, "toolStripMenuItemFspRatioPhase");
			this.toolStripMenuItemFspRatioPhase.Image = global::ViewWave.Properties.Resources.argyx;
			this.toolStripMenuItemFspRatioPhase.Name = "toolStripMenuItemFspRatioPhase";
			this.toolStripMenuItemFspRatioPhase.Tag = "FspRatioPhase";
			this.toolStripMenuItemFspRatioPhase.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemCross
			// 
			resources.ApplyResources(this.toolStripMenuItemCross, "toolStripMenuItemCross");
			this.toolStripMenuItemCross.Image = global::ViewWave.Properties.Resources.pxy;
			this.toolStripMenuItemCross.Name = "toolStripMenuItemCross";
			this.toolStripMenuItemCross.Tag = "Cross";
			this.toolStripMenuItemCross.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemCoherence
			// 
			resources.ApplyResources(this.toolStripMenuItemCoherence, "toolStripMenuItemCoherence");
			this.toolStripMenuItemCoherence.Image = global::ViewWave.Properties.Resources.coh;
			this.toolStripMenuItemCoherence.Name = "toolStripMenuItemCoherence";
			this.toolStripMenuItemCoherence.Tag = "Coherence";
			this.toolStripMenuItemCoherence.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemRespRatio
			// 
			resources.ApplyResources(this.toolStripMenuItemRespRatio, "toolStripMenuItemRespRatio");
			this.toolStripMenuItemRespRatio.Image = global::ViewWave.Properties.Resources.sayx;
			this.toolStripMenuItemRespRatio.Name = "toolStripMenuItemRespRatio";
			this.toolStripMenuItemRespRatio.Tag = "RespRatio";
			this.toolStripMenuItemRespRatio.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemCrossCor
			// 
			resources.ApplyResources(this.toolStripMenuItemCrossCor, "toolStripMenuItemCrossCor");
			this.toolStripMenuItemCrossCor.Image = global::ViewWave.Properties.Resources.cxy;
			this.toolStripMenuItemCrossCor.Name = "toolStripMenuItemCrossCor";
			this.toolStripMenuItemCrossCor.Tag = "CrossCor";
			this.toolStripMenuItemCrossCor.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemFspRatioReal
			// 
			resources.ApplyResources(this.toolStripMenuItemFspRatioReal, "toolStripMenuItemFspRatioReal");
			this.toolStripMenuItemFspRatioReal.Image = global::ViewWave.Properties.Resources.reyx;
			this.toolStripMenuItemFspRatioReal.Name = "toolStripMenuItemFspRatioReal";
			this.toolStripMenuItemFspRatioReal.Tag = "FspRatioReal";
			this.toolStripMenuItemFspRatioReal.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemFspRatioImag
			// 
			resources.ApplyResources(this.toolStripMenuItemFspRatioImag, "toolStripMenuItemFspRatioImag");
			this.toolStripMenuItemFspRatioImag.Image = global::ViewWave.Properties.Resources.imyx;
			this.toolStripMenuItemFspRatioImag.Name = "toolStripMenuItemFspRatioImag";
			this.toolStripMenuItemFspRatioImag.Tag = "FspRatioImag";
			this.toolStripMenuItemFspRatioImag.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemGroupDelay
			// 
			resources.ApplyResources(this.toolStripMenuItemGroupDelay, "toolStripMenuItemGroupDelay");
			this.toolStripMenuItemGroupDelay.Image = global::ViewWave.Properties.Resources.gdelay;
			this.toolStripMenuItemGroupDelay.Name = "toolStripMenuItemGroupDelay";
			this.toolStripMenuItemGroupDelay.Tag = "GroupDelay";
			this.toolStripMenuItemGroupDelay.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemReport
			// 
			resources.ApplyResources(this.toolStripMenuItemReport, "toolStripMenuItemReport");
			this.toolStripMenuItemReport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemSensor1});
			this.toolStripMenuItemReport.Image = global::ViewWave.Properties.Resources.report;
			this.toolStripMenuItemReport.Name = "toolStripMenuItemReport";
			
			// 
			// toolStripMenuItemSensor1
			// 
			resources.ApplyResources(this.toolStripMenuItemSensor1, "toolStripMenuItemSensor1");
			this.toolStripMenuItemSensor1.Name = "toolStripMenuItemSensor1";
			
			// 
			// toolStripSeparator3
			// 
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			
			// 
			// toolStripMenuItemTime
			// 
			resources.ApplyResources(this.toolStripMenuItemTime, "toolStripMenuItemTime");
			this.toolStripMenuItemTime.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemTimeZero,
            this.toolStripMenuItemTimeBack,
            this.toolStripMenuItemTimeForward,
            this.toolStripMenuItemTimeMagnify,
            this.toolStripMenuItemTimeReduce});
			this.toolStripMenuItemTime.Image = global::ViewWave.Properties.Resources.axisx;
			this.toolStripMenuItemTime.Name = "toolStripMenuItemTime";
			
			// 
			// toolStripMenuItemTimeZero
			// 
			resources.ApplyResources(this.toolStripMenuItemTimeZero, "toolStripMenuItemTimeZero");
			this.toolStripMenuItemTimeZero.Image = global::ViewWave.Properties.Resources.tozero;
			this.toolStripMenuItemTimeZero.Name = "toolStripMenuItemTimeZero";
			this.toolStripMenuItemTimeZero.Click += new System.EventHandler(this.ToolStripMenuItemTimeZero_Click);
			// 
			// toolStripMenuItemTimeBack
			// 
			resources.ApplyResources(this.toolStripMenuItemTimeBack, "toolStripMenuItemTimeBack");
			this.toolStripMenuItemTimeBack.Image = global::ViewWave.Properties.Resources.backward;
			this.toolStripMenuItemTimeBack.Name = "toolStripMenuItemTimeBack";
			this.toolStripMenuItemTimeBack.Tag = "Backward";
			this.toolStripMenuItemTimeBack.Click += new System.EventHandler(this.ToolStripMenuItemBack_Click);
			// 
			// toolStripMenuItemTimeForward
			// 
			resources.ApplyResources(this.toolStripMenuItemTimeForward, "toolStripMenuItemTimeForward");
			this.toolStripMenuItemTimeForward.Image = global::ViewWave.Properties.Resources.forward;
			this.toolStripMenuItemTimeForward.Name = "toolStripMenuItemTimeForward";
			this.toolStripMenuItemTimeForward.Tag = "Forward";
			this.toolStripMenuItemTimeForward.Click += new System.EventHandler(this.ToolStripMenuItemForward_Click);
			// 
			// toolStripMenuItemTimeMagnify
			// 
			resources.ApplyResources(this.toolStripMenuItemTimeMagnify, "toolStripMenuItemTimeMagnify");
			this.toolStripMenuItemTimeMagnify.Image = global::ViewWave.Properties.Resources.enlarge;
			this.toolStripMenuItemTimeMagnify.Name = "toolStripMenuItemTimeMagnify";
			this.toolStripMenuItemTimeMagnify.Tag = "Magnify";
			this.toolStripMenuItemTimeMagnify.Click += new System.EventHandler(this.ToolStripMenuItemMagnify_Click);
			// 
			// toolStripMenuItemTimeReduce
			// 
			resources.ApplyResources(this.toolStripMenuItemTimeReduce, "toolStripMenuItemTimeReduce");
			this.toolStripMenuItemTimeReduce.Image = global::ViewWave.Properties.Resources.reduce;
			this.toolStripMenuItemTimeReduce.Name = "toolStripMenuItemTimeReduce";
			this.toolStripMenuItemTimeReduce.Tag = "Reduce";
			this.toolStripMenuItemTimeReduce.Click += new System.EventHandler(this.ToolStripMenuItemReduce_Click);
			// 
			// toolStripMenuItemAmp
			// 
			resources.ApplyResources(this.toolStripMenuItemAmp, "toolStripMenuItemAmp");
			this.toolStripMenuItemAmp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAmpMagnify,
            this.toolStripMenuItemAmpReduce,
            this.toolStripMenuItemAmpUp,
            this.toolStripMenuItemAmpDown});
			this.toolStripMenuItemAmp.Image = global::ViewWave.Properties.Resources.axisy;
			this.toolStripMenuItemAmp.Name = "toolStripMenuItemAmp";
			
			// 
			// toolStripMenuItemAmpMagnify
			// 
			resources.ApplyResources(this.toolStripMenuItemAmpMagnify, "toolStripMenuItemAmpMagnify");
			this.toolStripMenuItemAmpMagnify.Image = global::ViewWave.Properties.Resources.magnifyy;
			this.toolStripMenuItemAmpMagnify.Name = "toolStripMenuItemAmpMagnify";
			this.toolStripMenuItemAmpMagnify.Click += new System.EventHandler(this.ToolStripMenuItemAmpMagnify_Click);
			// 
			// toolStripMenuItemAmpReduce
			// 
			resources.ApplyResources(this.toolStripMenuItemAmpReduce, "toolStripMenuItemAmpReduce");
			this.toolStripMenuItemAmpReduce.Image = global::ViewWave.Properties.Resources.reducey;
			this.toolStripMenuItemAmpReduce.Name = "toolStripMenuItemAmpReduce";
			this.toolStripMenuItemAmpReduce.Click += new System.EventHandler(this.ToolStripMenuItemAmpReduce_Click);
			// 
			// toolStripMenuItemAmpUp
			// 
			resources.ApplyResources(this.toolStripMenuItemAmpUp, "toolStripMenuItemAmpUp");
			this.toolStripMenuItemAmpUp.Image = global::ViewWave.Properties.Resources.up;
			this.toolStripMenuItemAmpUp.Name = "toolStripMenuItemAmpUp";
			this.toolStripMenuItemAmpUp.Click += new System.EventHandler(this.ToolStripMenuItemAmpUp_Click);
			// 
			// toolStripMenuItemAmpDown
			// 
			resources.ApplyResources(this.toolStripMenuItemAmpDown, "toolStripMenuItemAmpDown");
			this.toolStripMenuItemAmpDown.Image = global::ViewWave.Properties.Resources.down;
			this.toolStripMenuItemAmpDown.Name = "toolStripMenuItemAmpDown";
			this.toolStripMenuItemAmpDown.Click += new System.EventHandler(this.ToolStripMenuItemAmpDown_Click);
			// 
			// toolStripMenuItemZoom
			// 
			resources.ApplyResources(this.toolStripMenuItemZoom, "toolStripMenuItemZoom");
			this.toolStripMenuItemZoom.Name = "toolStripMenuItemZoom";
			// 
			// toolStripMenuItemLegend
			// 
			resources.ApplyResources(this.toolStripMenuItemLegend, "toolStripMenuItemLegend");
			this.toolStripMenuItemLegend.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemLegendNone,
            this.toolStripMenuItemLegendUpperLeft,
            this.toolStripMenuItemLegendUpperRight,
            this.toolStripMenuItemLegendLowerLeft,
            this.toolStripMenuItemLegendLowerRight,
            this.toolStripMenuItemLegendCycle});
			this.toolStripMenuItemLegend.Image = global::ViewWave.Properties.Resources.leg_none;
			this.toolStripMenuItemLegend.Name = "toolStripMenuItemLegend";
			
			// 
			// toolStripMenuItemLegendNone
			// 
			resources.ApplyResources(this.toolStripMenuItemLegendNone, "toolStripMenuItemLegendNone");
			this.toolStripMenuItemLegendNone.Image = global::ViewWave.Properties.Resources.leg_none;
			this.toolStripMenuItemLegendNone.Name = "toolStripMenuItemLegendNone";
			this.toolStripMenuItemLegendNone.Tag = "None";
			this.toolStripMenuItemLegendNone.Click += new System.EventHandler(this.ToolStripMenuItemLegend_Click);
			// 
			// toolStripMenuItemLegendUpperLeft
			// 
			resources.ApplyResources(this.toolStripMenuItemLegendUpperLeft, "toolStripMenuItemLegendUpperLeft");
			this.toolStripMenuItemLegendUpperLeft.Image = global::ViewWave.Properties.Resources.leg_topleft;
			this.toolStripMenuItemLegendUpperLeft.Name = "toolStripMenuItemLegendUpperLeft";
			this.toolStripMenuItemLegendUpperLeft.Tag = "TopLeft";
			this.toolStripMenuItemLegendUpperLeft.Click += new System.EventHandler(this.ToolStripMenuItemLegend_Click);
			// 
			// toolStripMenuItemLegendUpperRight
			// 
			resources.ApplyResources(this.toolStripMenuItemLegendUpperRight, "toolStripMenuItemLegendUpperRight");
			this.toolStripMenuItemLegendUpperRight.Image = global::ViewWave.Properties.Resources.leg_topright;
			this.toolStripMenuItemLegendUpperRight.Name = "toolStripMenuItemLegendUpperRight";
			this.toolStripMenuItemLegendUpperRight.Tag = "TopRight";
			this.toolStripMenuItemLegendUpperRight.Click += new System.EventHandler(this.ToolStripMenuItemLegend_Click);
			// 
			// toolStripMenuItemLegendLowerLeft
			// 
			resources.ApplyResources(this.toolStripMenuItemLegendLowerLeft, "toolStripMenuItemLegendLowerLeft");
			this.toolStripMenuItemLegendLowerLeft.Image = global::ViewWave.Properties.Resources.leg_bottomleft;
			this.toolStripMenuItemLegendLowerLeft.Name = "toolStripMenuItemLegendLowerLeft";
			this.toolStripMenuItemLegendLowerLeft.Tag = "BottomLeft";
			this.toolStripMenuItemLegendLowerLeft.Click += new System.EventHandler(this.ToolStripMenuItemLegend_Click);
			// 
			// toolStripMenuItemLegendLowerRight
			// 
			resources.ApplyResources(this.toolStripMenuItemLegendLowerRight, "toolStripMenuItemLegendLowerRight");
			this.toolStripMenuItemLegendLowerRight.Image = global::ViewWave.Properties.Resources.leg_bottomright;
			this.toolStripMenuItemLegendLowerRight.Name = "toolStripMenuItemLegendLowerRight";
			this.toolStripMenuItemLegendLowerRight.Tag = "BottomRight";
			this.toolStripMenuItemLegendLowerRight.Click += new System.EventHandler(this.ToolStripMenuItemLegend_Click);
			// 
			// toolStripMenuItemLegendCycle
			// 
			resources.ApplyResources(this.toolStripMenuItemLegendCycle, "toolStripMenuItemLegendCycle");
			this.toolStripMenuItemLegendCycle.Image = global::ViewWave.Properties.Resources.cycle;
			this.toolStripMenuItemLegendCycle.Name = "toolStripMenuItemLegendCycle";
			this.toolStripMenuItemLegendCycle.Tag = "Cycle";
			this.toolStripMenuItemLegendCycle.Click += new System.EventHandler(this.ToolStripMenuItemLegend_Click);
			// 
			// toolStripMenuItemGrid
			// 
			resources.ApplyResources(this.toolStripMenuItemGrid, "toolStripMenuItemGrid");
			this.toolStripMenuItemGrid.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemGridNone,
            this.toolStripMenuItemGridMajor,
            this.toolStripMenuItemGridFull,
            this.toolStripMenuItemGridCycle});
			this.toolStripMenuItemGrid.Image = global::ViewWave.Properties.Resources.grid_major;
			this.toolStripMenuItemGrid.Name = "toolStripMenuItemGrid";
			
			// 
			// toolStripMenuItemGridNone
			// 
			resources.ApplyResources(this.toolStripMenuItemGridNone, "toolStripMenuItemGridNone");
			this.toolStripMenuItemGridNone.Image = global::ViewWave.Properties.Resources.grid_none;
			this.toolStripMenuItemGridNone.Name = "toolStripMenuItemGridNone";
			this.toolStripMenuItemGridNone.Tag = "None";
			this.toolStripMenuItemGridNone.Click += new System.EventHandler(this.ToolStripMenuItemGrid_Click);
			// 
			// toolStripMenuItemGridMajor
			// 
			resources.ApplyResources(this.toolStripMenuItemGridMajor, "toolStripMenuItemGridMajor");
			this.toolStripMenuItemGridMajor.Image = global::ViewWave.Properties.Resources.grid_major;
			this.toolStripMenuItemGridMajor.Name = "toolStripMenuItemGridMajor";
			this.toolStripMenuItemGridMajor.Tag = "Major";
			this.toolStripMenuItemGridMajor.Click += new System.EventHandler(this.ToolStripMenuItemGrid_Click);
			// 
			// toolStripMenuItemGridFull
			// 
			resources.ApplyResources(this.toolStripMenuItemGridFull, "toolStripMenuItemGridFull");
			this.toolStripMenuItemGridFull.Image = global::ViewWave.Properties.Resources.grid_full;
			this.toolStripMenuItemGridFull.Name = "toolStripMenuItemGridFull";
			this.toolStripMenuItemGridFull.Tag = "Full";
			this.toolStripMenuItemGridFull.Click += new System.EventHandler(this.ToolStripMenuItemGrid_Click);
			// 
			// toolStripMenuItemGridCycle
			// 
			resources.ApplyResources(this.toolStripMenuItemGridCycle, "toolStripMenuItemGridCycle");
			this.toolStripMenuItemGridCycle.Image = global::ViewWave.Properties.Resources.cycle;
			this.toolStripMenuItemGridCycle.Name = "toolStripMenuItemGridCycle";
			this.toolStripMenuItemGridCycle.Tag = "Cycle";
			this.toolStripMenuItemGridCycle.Click += new System.EventHandler(this.ToolStripMenuItemGrid_Click);
			// 
			// toolStripMenuItemMarkPeaks
			// 
			resources.ApplyResources(this.toolStripMenuItemMarkPeaks, "toolStripMenuItemMarkPeaks");
			this.toolStripMenuItemMarkPeaks.Image = global::ViewWave.Properties.Resources.peak_m;
			this.toolStripMenuItemMarkPeaks.Name = "toolStripMenuItemMarkPeaks";
			this.toolStripMenuItemMarkPeaks.Click += new System.EventHandler(this.ToolStripMenuItemMarkPeaks_Click);
			// 
			// toolStripMenuItemTool
			// 
			resources.ApplyResources(this.toolStripMenuItemTool, "toolStripMenuItemTool");
			this.toolStripMenuItemTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemPeak,
            this.toolStripMenuItemStation,
            this.toolStripMenuItemProperties,
            this.toolStripSeparator4,
            this.toolStripMenuItemOption,
            this.toolStripMenuItemPreproc,
            this.toolStripMenuItemDatabase,
            this.toolStripSeparator12,
            this.toolStripMenuItemToolbar,
            this.toolStripMenuItemStatusbar,
            this.toolStripMenuItemMenu});
			this.toolStripMenuItemTool.Name = "toolStripMenuItemTool";
			
			// 
			// toolStripMenuItemPeak
			// 
			resources.ApplyResources(this.toolStripMenuItemPeak, "toolStripMenuItemPeak");
			this.toolStripMenuItemPeak.Image = global::ViewWave.Properties.Resources.peak_q;
			this.toolStripMenuItemPeak.Name = "toolStripMenuItemPeak";
			this.toolStripMenuItemPeak.Click += new System.EventHandler(this.ToolStripMenuItemPeak_Click);
			// 
			// toolStripMenuItemStation
			// 
			resources.ApplyResources(this.toolStripMenuItemStation, "toolStripMenuItemStation");
			this.toolStripMenuItemStation.Image = global::ViewWave.Properties.Resources.station;
			this.toolStripMenuItemStation.Name = "toolStripMenuItemStation";
			this.toolStripMenuItemStation.Click += new System.EventHandler(this.ToolStripMenuItemStation_Click);
			// 
			// toolStripMenuItemProperties
			// 
			resources.ApplyResources(this.toolStripMenuItemProperties, "toolStripMenuItemProperties");
			this.toolStripMenuItemProperties.Image = global::ViewWave.Properties.Resources.info;
			this.toolStripMenuItemProperties.Name = "toolStripMenuItemProperties";
			this.toolStripMenuItemProperties.Click += new System.EventHandler(this.ToolStripMenuItemProperties_Click);
			// 
			// toolStripSeparator4
			// 
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			// 
			// toolStripMenuItemOption
			// 
			resources.ApplyResources(this.toolStripMenuItemOption, "toolStripMenuItemOption");
			this.toolStripMenuItemOption.Image = global::ViewWave.Properties.Resources.tool;
			this.toolStripMenuItemOption.Name = "toolStripMenuItemOption";
			this.toolStripMenuItemOption.Click += new System.EventHandler(this.ToolStripMenuItemOption_Click);
			// 
			// toolStripMenuItemPreproc
			// 
			resources.ApplyResources(this.toolStripMenuItemPreproc, "toolStripMenuItemPreproc");
			this.toolStripMenuItemPreproc.Image = global::ViewWave.Properties.Resources.wrench;
			this.toolStripMenuItemPreproc.Name = "toolStripMenuItemPreproc";
			this.toolStripMenuItemPreproc.Click += new System.EventHandler(this.ToolStripMenuItemPreproc_Click);
			// 
			// toolStripMenuItemDatabase
			// 
			resources.ApplyResources(this.toolStripMenuItemDatabase, "toolStripMenuItemDatabase");
			this.toolStripMenuItemDatabase.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDatabaseStation,
            this.toolStripMenuItemDatabaseEvent});
			this.toolStripMenuItemDatabase.Image = global::ViewWave.Properties.Resources.db;
			this.toolStripMenuItemDatabase.Name = "toolStripMenuItemDatabase";
			
			// 
			// toolStripMenuItemDatabaseStation
			// 
			resources.ApplyResources(this.toolStripMenuItemDatabaseStation, "toolStripMenuItemDatabaseStation");
			this.toolStripMenuItemDatabaseStation.Image = global::ViewWave.Properties.Resources.station;
			this.toolStripMenuItemDatabaseStation.Name = "toolStripMenuItemDatabaseStation";
			this.toolStripMenuItemDatabaseStation.Click += new System.EventHandler(this.ToolStripMenuItemDatabaseStation_Click);
			// 
			// toolStripMenuItemDatabaseEvent
			// 
			resources.ApplyResources(this.toolStripMenuItemDatabaseEvent, "toolStripMenuItemDatabaseEvent");
			this.toolStripMenuItemDatabaseEvent.Image = global::ViewWave.Properties.Resources.quake;
			this.toolStripMenuItemDatabaseEvent.Name = "toolStripMenuItemDatabaseEvent";
			this.toolStripMenuItemDatabaseEvent.Click += new System.EventHandler(this.ToolStripMenuItemDatabaseEvent_Click);
			// 
			// toolStripSeparator12
			// 
			resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			// 
			// toolStripMenuItemToolbar
			// 
			resources.ApplyResources(this.toolStripMenuItemToolbar, "toolStripMenuItemToolbar");
			this.toolStripMenuItemToolbar.Image = global::ViewWave.Properties.Resources.tool_bar;
			this.toolStripMenuItemToolbar.Name = "toolStripMenuItemToolbar";
			this.toolStripMenuItemToolbar.Click += new System.EventHandler(this.ToolStripMenuItemToolbar_Click);
			// 
			// toolStripMenuItemStatusbar
			// 
			resources.ApplyResources(this.toolStripMenuItemStatusbar, "toolStripMenuItemStatusbar");
			this.toolStripMenuItemStatusbar.Image = global::ViewWave.Properties.Resources.status_bar;
			this.toolStripMenuItemStatusbar.Name = "toolStripMenuItemStatusbar";
			this.toolStripMenuItemStatusbar.Click += new System.EventHandler(this.ToolStripMenuItemStatusbar_Click);
			// 
			// toolStripMenuItemMenu
			// 
			resources.ApplyResources(this.toolStripMenuItemMenu, "toolStripMenuItemMenu");
			this.toolStripMenuItemMenu.Image = global::ViewWave.Properties.Resources.menu_bar;
			this.toolStripMenuItemMenu.Name = "toolStripMenuItemMenu";
			this.toolStripMenuItemMenu.Click += new System.EventHandler(this.ToolStripMenuItemMenu_Click);
			// 
			// toolStripMenuItemHelp
			// 
			resources.ApplyResources(this.toolStripMenuItemHelp, "toolStripMenuItemHelp");
			this.toolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemWebsite,
            this.toolStripMenuItemAbout});
			this.toolStripMenuItemHelp.Name = "toolStripMenuItemHelp";
			
			// 
			// toolStripMenuItemWebsite
			// 
			resources.ApplyResources(this.toolStripMenuItemWebsite, "toolStripMenuItemWebsite");
			this.toolStripMenuItemWebsite.Image = global::ViewWave.Properties.Resources.earth;
			this.toolStripMenuItemWebsite.Name = "toolStripMenuItemWebsite";
			this.toolStripMenuItemWebsite.Click += new System.EventHandler(this.ToolStripMenuItemWebsite_Click);
			// 
			// toolStripMenuItemAbout
			// 
			resources.ApplyResources(this.toolStripMenuItemAbout, "toolStripMenuItemAbout");
			this.toolStripMenuItemAbout.Image = global::ViewWave.Properties.Resources.viewwave;
			this.toolStripMenuItemAbout.Name = "toolStripMenuItemAbout";
			this.toolStripMenuItemAbout.Click += new System.EventHandler(this.ToolStripMenuItemAbout_Click);
			// 
			// comboBoxChanSelector
			// 
			resources.ApplyResources(this.comboBoxChanSelector, "comboBoxChanSelector");
			this.comboBoxChanSelector.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.comboBoxChanSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChanSelector.Name = "comboBoxChanSelector";
			this.comboBoxChanSelector.SelectedIndexChanged += new System.EventHandler(this.ComboBoxChanSelector_SelectedIndexChanged);
			// 
			// toolStripMain
			// 
			resources.ApplyResources(this.toolStripMain, "toolStripMain");
			this.toolStripMain.DataBindings.Add(new System.Windows.Forms.Binding("Visible", global::ViewWave.Properties.Settings.Default, "ShowsToolbar", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.toolStripMain.ImageScalingSize = new System.Drawing.Size(27, 27);
			this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonOpen,
            this.toolStripButtonAppend,
            this.toolStripButtonPrint,
            this.toolStripSeparator5,
            this.toolStripButtonCopy,
            this.toolStripSeparator6,
            this.toolStripButtonAcc,
            this.toolStripButtonVel,
            this.toolStripButtonDisp,
            this.toolStripButtonHusid,
            this.toolStripSplitButtonFour,
            this.toolStripSplitButtonResp,
            this.toolStripSplitButtonOrbit,
            this.toolStripSplitButtonRel,
            this.toolStripSplitButtonReport,
            this.toolStripSeparator10,
            this.toolStripDropDownButtonZoom,
            this.toolStripSeparator7,
            this.toolStripButtonTimeZero,
            this.toolStripButtonBackward,
            this.toolStripButtonForward,
            this.toolStripButtonMagnify,
            this.toolStripButtonReduce,
            this.toolStripSeparator13,
            this.toolStripButtonMagnifyY,
            this.toolStripButtonReduceY,
            this.toolStripButtonUp,
            this.toolStripButtonDown,
            this.toolStripSeparator8,
            this.toolStripButtonPeak,
            this.toolStripButtonProp,
            this.toolStripButtonOption,
            this.toolStripSeparator9});
			this.toolStripMain.Name = "toolStripMain";
			this.toolStripMain.Stretch = true;
			this.toolStripMain.Visible = global::ViewWave.Properties.Settings.Default.ShowsToolbar;
			// 
			// toolStripButtonOpen
			// 
			resources.ApplyResources(this.toolStripButtonOpen, "toolStripButtonOpen");
			this.toolStripButtonOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonOpen.Image = global::ViewWave.Properties.Resources.open;
			this.toolStripButtonOpen.Name = "toolStripButtonOpen";
			this.toolStripButtonOpen.Click += new System.EventHandler(this.ToolStripMenuItemOpen_Click);
			// 
			// toolStripButtonAppend
			// 
			resources.ApplyResources(this.toolStripButtonAppend, "toolStripButtonAppend");
			this.toolStripButtonAppend.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonAppend.Image = global::ViewWave.Properties.Resources.append;
			this.toolStripButtonAppend.Name = "toolStripButtonAppend";
			this.toolStripButtonAppend.Click += new System.EventHandler(this.ToolStripMenuItemAppend_Click);
			// 
			// toolStripButtonPrint
			// 
			resources.ApplyResources(this.toolStripButtonPrint, "toolStripButtonPrint");
			this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonPrint.Image = global::ViewWave.Properties.Resources.print;
			this.toolStripButtonPrint.Name = "toolStripButtonPrint";
			this.toolStripButtonPrint.Click += new System.EventHandler(this.ToolStripMenuItemPrint_Click);
			// 
			// toolStripSeparator5
			// 
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			// 
			// toolStripButtonCopy
			// 
			resources.ApplyResources(this.toolStripButtonCopy, "toolStripButtonCopy");
			this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCopy.Image = global::ViewWave.Properties.Resources.clip;
			this.toolStripButtonCopy.Name = "toolStripButtonCopy";
			this.toolStripButtonCopy.Click += new System.EventHandler(this.ToolStripMenuItemCopy_Click);
			// 
			// toolStripSeparator6
			// 
			resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			// 
			// toolStripButtonAcc
			// 
			resources.ApplyResources(this.toolStripButtonAcc, "toolStripButtonAcc");
			this.toolStripButtonAcc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonAcc.Image = global::ViewWave.Properties.Resources.acc;
			this.toolStripButtonAcc.Name = "toolStripButtonAcc";
			this.toolStripButtonAcc.Tag = "Acc";
			this.toolStripButtonAcc.Click += new System.EventHandler(this.ToolStripButtonView_Click);
			// 
			// toolStripButtonVel
			// 
			resources.ApplyResources(this.toolStripButtonVel, "toolStripButtonVel");
			this.toolStripButtonVel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonVel.Image = global::ViewWave.Properties.Resources.vel;
			this.toolStripButtonVel.Name = "toolStripButtonVel";
			this.toolStripButtonVel.Tag = "Vel";
			this.toolStripButtonVel.Click += new System.EventHandler(this.ToolStripButtonView_Click);
			// 
			// toolStripButtonDisp
			// 
			resources.ApplyResources(this.toolStripButtonDisp, "toolStripButtonDisp");
			this.toolStripButtonDisp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonDisp.Image = global::ViewWave.Properties.Resources.disp;
			this.toolStripButtonDisp.Name = "toolStripButtonDisp";
			this.toolStripButtonDisp.Tag = "Disp";
			this.toolStripButtonDisp.Click += new System.EventHandler(this.ToolStripButtonView_Click);
			// 
			// toolStripButtonHusid
			// 
			resources.ApplyResources(this.toolStripButtonHusid, "toolStripButtonHusid");
			this.toolStripButtonHusid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonHusid.Image = global::ViewWave.Properties.Resources.husid;
			this.toolStripButtonHusid.Name = "toolStripButtonHusid";
			this.toolStripButtonHusid.Tag = "Husid";
			this.toolStripButtonHusid.Click += new System.EventHandler(this.ToolStripButtonView_Click);
			// 
			// toolStripSplitButtonFour
			// 
			resources.ApplyResources(this.toolStripSplitButtonFour, "toolStripSplitButtonFour");
			this.toolStripSplitButtonFour.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripSplitButtonFour.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFspAmp2,
            this.toolStripMenuItemPower2,
            this.toolStripMenuItemAutoCor2,
            this.toolStripMenuItemFspPhase2,
            this.toolStripMenuItemFspReal2,
            this.toolStripMenuItemFspImag2});
			this.toolStripSplitButtonFour.Image = global::ViewWave.Properties.Resources.fsp;
			this.toolStripSplitButtonFour.Name = "toolStripSplitButtonFour";
			this.toolStripSplitButtonFour.Tag = "FspAmp";
			this.toolStripSplitButtonFour.ButtonClick += new System.EventHandler(this.ToolStripSplitButtonView_Click);
			
			// 
			// toolStripMenuItemFspAmp2
			// 
			resources.ApplyResources(this.toolStripMenuItemFspAmp2, "toolStripMenuItemFspAmp2");
			this.toolStripMenuItemFspAmp2.Image = global::ViewWave.Properties.Resources.fsp;
			this.toolStripMenuItemFspAmp2.Name = "toolStripMenuItemFspAmp2";
			this.toolStripMenuItemFspAmp2.Tag = "FspAmp";
			this.toolStripMenuItemFspAmp2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemPower2
			// 
			resources.ApplyResources(this.toolStripMenuItemPower2, "toolStripMenuItemPower2");
			this.toolStripMenuItemPower2.Image = global::ViewWave.Properties.Resources.pxx;
			this.toolStripMenuItemPower2.Name = "toolStripMenuItemPower2";
			this.toolStripMenuItemPower2.Tag = "Power";
			this.toolStripMenuItemPower2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemAutoCor2
			// 
			resources.ApplyResources(this.toolStripMenuItemAutoCor2, "toolStripMenuItemAutoCor2");
			this.toolStripMenuItemAutoCor2.Image = global::ViewWave.Properties.Resources.autocor;
			this.toolStripMenuItemAutoCor2.Name = "toolStripMenuItemAutoCor2";
			this.toolStripMenuItemAutoCor2.Tag = "AutoCor";
			this.toolStripMenuItemAutoCor2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemFspPhase2
			// 
			resources.ApplyResources(this.toolStripMenuItemFspPhase2, "toolStripMenuItemFspPhase2");
			this.toolStripMenuItemFspPhase2.Image = global::ViewWave.Properties.Resources.argx;
			this.toolStripMenuItemFspPhase2.Name = "toolStripMenuItemFspPhase2";
			this.toolStripMenuItemFspPhase2.Tag = "FspPhase";
			this.toolStripMenuItemFspPhase2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemFspReal2
			// 
			resources.ApplyResources(this.toolStripMenuItemFspReal2, "toolStripMenuItemFspReal2");
			this.toolStripMenuItemFspReal2.Image = global::ViewWave.Properties.Resources.rex;
			this.toolStripMenuItemFspReal2.Name = "toolStripMenuItemFspReal2";
			this.toolStripMenuItemFspReal2.Tag = "FspReal";
			this.toolStripMenuItemFspReal2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemFspImag2
			// 
			resources.ApplyResources(this.toolStripMenuItemFspImag2, "toolStripMenuItemFspImag2");
			this.toolStripMenuItemFspImag2.Image = global::ViewWave.Properties.Resources.imx;
			this.toolStripMenuItemFspImag2.Name = "toolStripMenuItemFspImag2";
			this.toolStripMenuItemFspImag2.Tag = "FspImag";
			this.toolStripMenuItemFspImag2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripSplitButtonResp
			// 
			resources.ApplyResources(this.toolStripSplitButtonResp, "toolStripSplitButtonResp");
			this.toolStripSplitButtonResp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripSplitButtonResp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemSa2,
            this.toolStripMenuItemSv2,
            this.toolStripMenuItemSd2,
            this.toolStripMenuItempSv2,
            this.toolStripMenuItemVe2,
            this.toolStripMenuItemSaSd2,
            this.toolStripMenuItemVepSv2});
			this.toolStripSplitButtonResp.Image = global::ViewWave.Properties.Resources.psv;
			this.toolStripSplitButtonResp.Name = "toolStripSplitButtonResp";
			this.toolStripSplitButtonResp.Tag = "pSv";
			this.toolStripSplitButtonResp.ButtonClick += new System.EventHandler(this.ToolStripSplitButtonView_Click);
			
			// 
			// toolStripMenuItemSa2
			// 
			resources.ApplyResources(this.toolStripMenuItemSa2, "toolStripMenuItemSa2");
			this.toolStripMenuItemSa2.Image = global::ViewWave.Properties.Resources.sa;
			this.toolStripMenuItemSa2.Name = "toolStripMenuItemSa2";
			this.toolStripMenuItemSa2.Tag = "Sa";
			this.toolStripMenuItemSa2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemSv2
			// 
			resources.ApplyResources(this.toolStripMenuItemSv2, "toolStripMenuItemSv2");
			this.toolStripMenuItemSv2.Image = global::ViewWave.Properties.Resources.sv;
			this.toolStripMenuItemSv2.Name = "toolStripMenuItemSv2";
			this.toolStripMenuItemSv2.Tag = "Sv";
			this.toolStripMenuItemSv2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemSd2
			// 
			resources.ApplyResources(this.toolStripMenuItemSd2, "toolStripMenuItemSd2");
			this.toolStripMenuItemSd2.Image = global::ViewWave.Properties.Resources.sd;
			this.toolStripMenuItemSd2.Name = "toolStripMenuItemSd2";
			this.toolStripMenuItemSd2.Tag = "Sd";
			this.toolStripMenuItemSd2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItempSv2
			// 
			resources.ApplyResources(this.toolStripMenuItempSv2, "toolStripMenuItempSv2");
			this.toolStripMenuItempSv2.Image = global::ViewWave.Properties.Resources.psv;
			this.toolStripMenuItempSv2.Name = "toolStripMenuItempSv2";
			this.toolStripMenuItempSv2.Tag = "pSv";
			this.toolStripMenuItempSv2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemVe2
			// 
			resources.ApplyResources(this.toolStripMenuItemVe2, "toolStripMenuItemVe2");
			this.toolStripMenuItemVe2.Image = global::ViewWave.Properties.Resources.ve;
			this.toolStripMenuItemVe2.Name = "toolStripMenuItemVe2";
			this.toolStripMenuItemVe2.Tag = "Ve";
			this.toolStripMenuItemVe2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemSaSd2
			// 
			resources.ApplyResources(this.toolStripMenuItemSaSd2, "toolStripMenuItemSaSd2");
			this.toolStripMenuItemSaSd2.Image = global::ViewWave.Properties.Resources.sasd;
			this.toolStripMenuItemSaSd2.Name = "toolStripMenuItemSaSd2";
			this.toolStripMenuItemSaSd2.Tag = "SaSd";
			this.toolStripMenuItemSaSd2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemVepSv2
			// 
			resources.ApplyResources(this.toolStripMenuItemVepSv2, "toolStripMenuItemVepSv2");
			this.toolStripMenuItemVepSv2.Image = global::ViewWave.Properties.Resources.vepsv;
			this.toolStripMenuItemVepSv2.Name = "toolStripMenuItemVepSv2";
			this.toolStripMenuItemVepSv2.Tag = "VepSv";
			this.toolStripMenuItemVepSv2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripSplitButtonOrbit
			// 
			resources.ApplyResources(this.toolStripSplitButtonOrbit, "toolStripSplitButtonOrbit");
			this.toolStripSplitButtonOrbit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripSplitButtonOrbit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOrbitAcc2,
            this.toolStripMenuItemOrbitVel2,
            this.toolStripMenuItemOrbitDisp2});
			this.toolStripSplitButtonOrbit.Image = global::ViewWave.Properties.Resources.orbit_disp;
			this.toolStripSplitButtonOrbit.Name = "toolStripSplitButtonOrbit";
			this.toolStripSplitButtonOrbit.Tag = "OrbitDisp";
			this.toolStripSplitButtonOrbit.ButtonClick += new System.EventHandler(this.ToolStripSplitButtonView_Click);
			
			// 
			// toolStripMenuItemOrbitAcc2
			// 
			resources.ApplyResources(this.toolStripMenuItemOrbitAcc2, "toolStripMenuItemOrbitAcc2");
			this.toolStripMenuItemOrbitAcc2.Image = global::ViewWave.Properties.Resources.orbit_acc;
			this.toolStripMenuItemOrbitAcc2.Name = "toolStripMenuItemOrbitAcc2";
			this.toolStripMenuItemOrbitAcc2.Tag = "OrbitAcc";
			this.toolStripMenuItemOrbitAcc2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemOrbitVel2
			// 
			resources.ApplyResources(this.toolStripMenuItemOrbitVel2, "toolStripMenuItemOrbitVel2");
			this.toolStripMenuItemOrbitVel2.Image = global::ViewWave.Properties.Resources.orbit_vel;
			this.toolStripMenuItemOrbitVel2.Name = "toolStripMenuItemOrbitVel2";
			this.toolStripMenuItemOrbitVel2.Tag = "OrbitVel";
			this.toolStripMenuItemOrbitVel2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemOrbitDisp2
			// 
			resources.ApplyResources(this.toolStripMenuItemOrbitDisp2, "toolStripMenuItemOrbitDisp2");
			this.toolStripMenuItemOrbitDisp2.Image = global::ViewWave.Properties.Resources.orbit_disp;
			this.toolStripMenuItemOrbitDisp2.Name = "toolStripMenuItemOrbitDisp2";
			this.toolStripMenuItemOrbitDisp2.Tag = "OrbitDisp";
			this.toolStripMenuItemOrbitDisp2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripSplitButtonRel
			// 
			resources.ApplyResources(this.toolStripSplitButtonRel, "toolStripSplitButtonRel");
			this.toolStripSplitButtonRel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripSplitButtonRel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFspRatioAmp2,
            this.toolStripMenuItemFspRatioPhase2,
            this.toolStripMenuItemCross2,
            this.toolStripMenuItemCoherence2,
            this.toolStripMenuItemRespRatio2,
            this.toolStripMenuItemCrossCor2,
            this.toolStripMenuItemFspRatioReal2,
            this.toolStripMenuItemFspRatioImag2,
            this.toolStripMenuItemGroupDelay2});
			this.toolStripSplitButtonRel.Image = global::ViewWave.Properties.Resources.rel;
			this.toolStripSplitButtonRel.Name = "toolStripSplitButtonRel";
			this.toolStripSplitButtonRel.Tag = "FspRatioAmp";
			this.toolStripSplitButtonRel.ButtonClick += new System.EventHandler(this.ToolStripSplitButtonView_Click);
			
			// 
			// toolStripMenuItemFspRatioAmp2
			// 
			resources.ApplyResources(this.toolStripMenuItemFspRatioAmp2, "toolStripMenuItemFspRatioAmp2");
			this.toolStripMenuItemFspRatioAmp2.Image = global::ViewWave.Properties.Resources.absyx;
			this.toolStripMenuItemFspRatioAmp2.Name = "toolStripMenuItemFspRatioAmp2";
			this.toolStripMenuItemFspRatioAmp2.Tag = "FspRatioAmp";
			this.toolStripMenuItemFspRatioAmp2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemFspRatioPhase2
			// 
			resources.ApplyResources(this.toolStripMenuItemFspRatioPhase2, "toolStripMenuItemFspRatioPhase2");
			this.toolStripMenuItemFspRatioPhase2.Image = global::ViewWave.Properties.Resources.argyx;
			this.toolStripMenuItemFspRatioPhase2.Name = "toolStripMenuItemFspRatioPhase2";
			this.toolStripMenuItemFspRatioPhase2.Tag = "FspRatioPhase";
			this.toolStripMenuItemFspRatioPhase2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemCross2
			// 
			resources.ApplyResources(this.toolStripMenuItemCross2, "toolStripMenuItemCross2");
			this.toolStripMenuItemCross2.Image = global::ViewWave.Properties.Resources.pxy;
			this.toolStripMenuItemCross2.Name = "toolStripMenuItemCross2";
			this.toolStripMenuItemCross2.Tag = "Cross";
			this.toolStripMenuItemCross2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemCoherence2
			// 
			resources.ApplyResources(this.toolStripMenuItemCoherence2, "toolStripMenuItemCoherence2");
			this.toolStripMenuItemCoherence2.Image = global::ViewWave.Properties.Resources.coh;
			this.toolStripMenuItemCoherence2.Name = "toolStripMenuItemCoherence2";
			this.toolStripMenuItemCoherence2.Tag = "Coherence";
			this.toolStripMenuItemCoherence2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemRespRatio2
			// 
			resources.ApplyResources(this.toolStripMenuItemRespRatio2, "toolStripMenuItemRespRatio2");
			this.toolStripMenuItemRespRatio2.Image = global::ViewWave.Properties.Resources.sayx;
			this.toolStripMenuItemRespRatio2.Name = "toolStripMenuItemRespRatio2";
			this.toolStripMenuItemRespRatio2.Tag = "RespRatio";
			this.toolStripMenuItemRespRatio2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemCrossCor2
			// 
			resources.ApplyResources(this.toolStripMenuItemCrossCor2, "toolStripMenuItemCrossCor2");
			this.toolStripMenuItemCrossCor2.Image = global::ViewWave.Properties.Resources.cxy;
			this.toolStripMenuItemCrossCor2.Name = "toolStripMenuItemCrossCor2";
			this.toolStripMenuItemCrossCor2.Tag = "CrossCor";
			this.toolStripMenuItemCrossCor2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemFspRatioReal2
			// 
			resources.ApplyResources(this.toolStripMenuItemFspRatioReal2, "toolStripMenuItemFspRatioReal2");
			this.toolStripMenuItemFspRatioReal2.Image = global::ViewWave.Properties.Resources.reyx;
			this.toolStripMenuItemFspRatioReal2.Name = "toolStripMenuItemFspRatioReal2";
			this.toolStripMenuItemFspRatioReal2.Tag = "FspRatioReal";
			this.toolStripMenuItemFspRatioReal2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemFspRatioImag2
			// 
			resources.ApplyResources(this.toolStripMenuItemFspRatioImag2, "toolStripMenuItemFspRatioImag2");
			this.toolStripMenuItemFspRatioImag2.Image = global::ViewWave.Properties.Resources.imyx;
			this.toolStripMenuItemFspRatioImag2.Name = "toolStripMenuItemFspRatioImag2";
			this.toolStripMenuItemFspRatioImag2.Tag = "FspRatioImag";
			this.toolStripMenuItemFspRatioImag2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripMenuItemGroupDelay2
			// 
			resources.ApplyResources(this.toolStripMenuItemGroupDelay2, "toolStripMenuItemGroupDelay2");
			this.toolStripMenuItemGroupDelay2.Image = global::ViewWave.Properties.Resources.gdelay;
			this.toolStripMenuItemGroupDelay2.Name = "toolStripMenuItemGroupDelay2";
			this.toolStripMenuItemGroupDelay2.Tag = "GroupDelay";
			this.toolStripMenuItemGroupDelay2.Click += new System.EventHandler(this.ToolStripMenuItemView_Click);
			// 
			// toolStripSplitButtonReport
			// 
			resources.ApplyResources(this.toolStripSplitButtonReport, "toolStripSplitButtonReport");
			this.toolStripSplitButtonReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripSplitButtonReport.Image = global::ViewWave.Properties.Resources.report;
			this.toolStripSplitButtonReport.Name = "toolStripSplitButtonReport";
			this.toolStripSplitButtonReport.ButtonClick += new System.EventHandler(this.ToolStripSplitButtonReport_ButtonClick);
			// 
			// toolStripSeparator10
			// 
			resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			// 
			// toolStripDropDownButtonZoom
			// 
			resources.ApplyResources(this.toolStripDropDownButtonZoom, "toolStripDropDownButtonZoom");
			this.toolStripDropDownButtonZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDropDownButtonZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemZoom0,
            this.toolStripMenuItemZoom1,
            this.toolStripMenuItemZoom2,
            this.toolStripMenuItemZoom3,
            this.toolStripMenuItemZoom4,
            this.toolStripMenuItemZoom5});
			this.toolStripDropDownButtonZoom.Image = global::ViewWave.Properties.Resources.zoom;
			this.toolStripDropDownButtonZoom.Name = "toolStripDropDownButtonZoom";
			
			// 
			// toolStripMenuItemZoom0
			// 
			resources.ApplyResources(this.toolStripMenuItemZoom0, "toolStripMenuItemZoom0");
			this.toolStripMenuItemZoom0.Name = "toolStripMenuItemZoom0";
			// 
			// toolStripMenuItemZoom1
			// 
			resources.ApplyResources(this.toolStripMenuItemZoom1, "toolStripMenuItemZoom1");
			this.toolStripMenuItemZoom1.Name = "toolStripMenuItemZoom1";
			// 
			// toolStripMenuItemZoom2
			// 
			resources.ApplyResources(this.toolStripMenuItemZoom2, "toolStripMenuItemZoom2");
			this.toolStripMenuItemZoom2.Name = "toolStripMenuItemZoom2";
			// 
			// toolStripMenuItemZoom3
			// 
			resources.ApplyResources(this.toolStripMenuItemZoom3, "toolStripMenuItemZoom3");
			this.toolStripMenuItemZoom3.Name = "toolStripMenuItemZoom3";
			// 
			// toolStripMenuItemZoom4
			// 
			resources.ApplyResources(this.toolStripMenuItemZoom4, "toolStripMenuItemZoom4");
			this.toolStripMenuItemZoom4.Name = "toolStripMenuItemZoom4";
			// 
			// toolStripMenuItemZoom5
			// 
			resources.ApplyResources(this.toolStripMenuItemZoom5, "toolStripMenuItemZoom5");
			this.toolStripMenuItemZoom5.Name = "toolStripMenuItemZoom5";
			
			// 
			// toolStripSeparator7
			// 
			resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			// 
			// toolStripButtonTimeZero
			// 
			resources.ApplyResources(this.toolStripButtonTimeZero, "toolStripButtonTimeZero");
			this.toolStripButtonTimeZero.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonTimeZero.Image = global::ViewWave.Properties.Resources.tozero;
			this.toolStripButtonTimeZero.Name = "toolStripButtonTimeZero";
			this.toolStripButtonTimeZero.Click += new System.EventHandler(this.ToolStripButtonTimeZero_Click);
			// 
			// toolStripButtonBackward
			// 
			resources.ApplyResources(this.toolStripButtonBackward, "toolStripButtonBackward");
			this.toolStripButtonBackward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonBackward.Image = global::ViewWave.Properties.Resources.backward;
			this.toolStripButtonBackward.Name = "toolStripButtonBackward";
			this.toolStripButtonBackward.Click += new System.EventHandler(this.ToolStripMenuItemBack_Click);
			// 
			// toolStripButtonForward
			// 
			resources.ApplyResources(this.toolStripButtonForward, "toolStripButtonForward");
			this.toolStripButtonForward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonForward.Image = global::ViewWave.Properties.Resources.forward;
			this.toolStripButtonForward.Name = "toolStripButtonForward";
			this.toolStripButtonForward.Click += new System.EventHandler(this.ToolStripMenuItemForward_Click);
			// 
			// toolStripButtonMagnify
			// 
			resources.ApplyResources(this.toolStripButtonMagnify, "toolStripButtonMagnify");
			this.toolStripButtonMagnify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonMagnify.Image = global::ViewWave.Properties.Resources.enlarge;
			this.toolStripButtonMagnify.Name = "toolStripButtonMagnify";
			this.toolStripButtonMagnify.Click += new System.EventHandler(this.ToolStripMenuItemMagnify_Click);
			// 
			// toolStripButtonReduce
			// 
			resources.ApplyResources(this.toolStripButtonReduce, "toolStripButtonReduce");
			this.toolStripButtonReduce.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonReduce.Image = global::ViewWave.Properties.Resources.reduce;
			this.toolStripButtonReduce.Name = "toolStripButtonReduce";
			this.toolStripButtonReduce.Click += new System.EventHandler(this.ToolStripMenuItemReduce_Click);
			// 
			// toolStripSeparator13
			// 
			resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			// 
			// toolStripButtonMagnifyY
			// 
			resources.ApplyResources(this.toolStripButtonMagnifyY, "toolStripButtonMagnifyY");
			this.toolStripButtonMagnifyY.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonMagnifyY.Image = global::ViewWave.Properties.Resources.magnifyy;
			this.toolStripButtonMagnifyY.Name = "toolStripButtonMagnifyY";
			this.toolStripButtonMagnifyY.Click += new System.EventHandler(this.ToolStripButtonMagnifyY_Click);
			// 
			// toolStripButtonReduceY
			// 
			resources.ApplyResources(this.toolStripButtonReduceY, "toolStripButtonReduceY");
			this.toolStripButtonReduceY.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonReduceY.Image = global::ViewWave.Properties.Resources.reducey;
			this.toolStripButtonReduceY.Name = "toolStripButtonReduceY";
			this.toolStripButtonReduceY.Click += new System.EventHandler(this.ToolStripButtonReduceY_Click);
			// 
			// toolStripButtonUp
			// 
			resources.ApplyResources(this.toolStripButtonUp, "toolStripButtonUp");
			this.toolStripButtonUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonUp.Image = global::ViewWave.Properties.Resources.up;
			this.toolStripButtonUp.Name = "toolStripButtonUp";
			this.toolStripButtonUp.Click += new System.EventHandler(this.ToolStripButtonUp_Click);
			// 
			// toolStripButtonDown
			// 
			resources.ApplyResources(this.toolStripButtonDown, "toolStripButtonDown");
			this.toolStripButtonDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonDown.Image = global::ViewWave.Properties.Resources.down;
			this.toolStripButtonDown.Name = "toolStripButtonDown";
			this.toolStripButtonDown.Click += new System.EventHandler(this.ToolStripButtonDown_Click);
			// 
			// toolStripSeparator8
			// 
			resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			// 
			// toolStripButtonPeak
			// 
			resources.ApplyResources(this.toolStripButtonPeak, "toolStripButtonPeak");
			this.toolStripButtonPeak.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonPeak.Image = global::ViewWave.Properties.Resources.peak_q;
			this.toolStripButtonPeak.Name = "toolStripButtonPeak";
			this.toolStripButtonPeak.Click += new System.EventHandler(this.ToolStripButtonPeak_Click);
			// 
			// toolStripButtonProp
			// 
			resources.ApplyResources(this.toolStripButtonProp, "toolStripButtonProp");
			this.toolStripButtonProp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonProp.Image = global::ViewWave.Properties.Resources.info;
			this.toolStripButtonProp.Name = "toolStripButtonProp";
			this.toolStripButtonProp.Click += new System.EventHandler(this.ToolStripMenuItemProperties_Click);
			// 
			// toolStripButtonOption
			// 
			resources.ApplyResources(this.toolStripButtonOption, "toolStripButtonOption");
			this.toolStripButtonOption.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonOption.Image = global::ViewWave.Properties.Resources.tool;
			this.toolStripButtonOption.Name = "toolStripButtonOption";
			this.toolStripButtonOption.Click += new System.EventHandler(this.ToolStripMenuItemOption_Click);
			// 
			// toolStripSeparator9
			// 
			resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = global::ViewWave.Properties.Settings.Default.WindowSize;
			this.Controls.Add(this.toolStripContainer1);
			this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::ViewWave.Properties.Settings.Default, "WindowLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.DataBindings.Add(new System.Windows.Forms.Binding("ClientSize", global::ViewWave.Properties.Settings.Default, "WindowSize", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.KeyPreview = true;
			this.Location = global::ViewWave.Properties.Settings.Default.WindowLocation;
			this.Name = "MainForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.ContentPanel.PerformLayout();
			this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.PerformLayout();
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.statusStripMain.ResumeLayout(false);
			this.statusStripMain.PerformLayout();
			this.panelMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMain)).EndInit();
			this.contextMenuStripView.ResumeLayout(false);
			this.menuStripMain.ResumeLayout(false);
			this.menuStripMain.PerformLayout();
			this.toolStripMain.ResumeLayout(false);
			this.toolStripMain.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
        #endregion
    }
}
