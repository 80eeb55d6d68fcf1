/*
 * Holds the main window's state and the logic for loading strong-motion records, recomputing their
 * derived analyses, and building the menus whose items change at run time. A read goes through
 * ReadFile, which previews CSV or text input, loads or appends the record, and stores the path in
 * the persisted recent-file list. New settings arrive through ApplySettings, which rebuilds the
 * report items, runs AnalyzeData and redraws. AnalyzeData reads the RequiresUpdate flags on the
 * shared Settings object to decide which calculations to redo, and clears them when done. Report
 * and zoom items are created in pairs, one for the menu bar and one for the toolbar, and each pair
 * shares a Tag so one click handler serves both.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Resources;

using StrongMotion;


namespace ViewWave {
  public partial class MainForm : Form {
    private Report.Types currentReportType;
    private bool changeableTimeAxis = false;
    private bool reducibleAmpAxis;
    private bool magnifiableAmpAxis = false;
    private bool shiftableAmpAxis = false;
    /// <summary>
    /// Number of leading entries in menuItemsGraph that are fixed graph items; AddReportSubMenu
    /// keeps these and drops every entry after them before adding report items.
    /// </summary>
    private int graphItemCount;
    private List<Graph.Types> graphsContained = new List<Graph.Types>();
    private bool refreshing = false;
    private bool resetsSettings = false;
    /// <summary>
    /// Current settings; their RequiresUpdate flags tell AnalyzeData which results are stale and
    /// must be recalculated.
    /// </summary>
    private Settings sets;
    private PreprocessSetting prep;
    private List<string> argFiles = new List<string>();
    /// <summary>
    /// The loaded record; null until a file has been read, and AnalyzeData does nothing while it is
    /// null or has no channels.
    /// </summary>
    private Record rec;
    /// <summary>
    /// Fourier and response settings copied from sets inside AnalyzeData; the relation and
    /// response-ratio steps reuse them, so a call that flags only Rel works with the copies from
    /// the last Four or Resp update.
    /// </summary>
    private FourSettings fset;
    private RespSettings rset;
    private Viewer view;
    private Utility.Database dbEvent;
    private Utility.Database dbStation;
    /// <summary>
    /// Cap on the persisted recent-file list; when a new path would exceed it, the last entry is
    /// dropped.
    /// </summary>
    private readonly int maxRecentFiles = 10;
    private int prevOpenFileFilterIndex = 0;
    private int currentChannelCount;
    private List<bool> currentDrawsChannels;
    private List<int[]> currentRelChanPairs;

    private IContainer components;
    private ToolStripContainer toolStripContainer1;
    private MenuStrip menuStripMain;
    private ToolStripMenuItem toolStripMenuItemFile;
    private ToolStripMenuItem toolStripMenuItemOpen;
    private ToolStripMenuItem toolStripMenuItemAppend;
    private ToolStripMenuItem toolStripMenuItemRecentFiles;
    private ToolStripMenuItem toolStripMenuItemSaveAsACFile;
    private ToolStripMenuItem toolStripMenuItemExport;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem toolStripMenuItemClose;
    private ToolStripMenuItem toolStripMenuItemPrint;
    private ToolStripMenuItem toolStripMenuItemExit;
    private ToolStripMenuItem toolStripMenuItemEdit;
    private ToolStripMenuItem toolStripMenuItemCopy;
    private ToolStripMenuItem toolStripMenuItemCopyAsImage;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem toolStripMenuItemAddNewChannel;
    private ToolStripMenuItem toolStripMenuItemView;
    private ToolStripMenuItem toolStripMenuItemAcc;
    private ToolStripMenuItem toolStripMenuItemVel;
    private ToolStripMenuItem toolStripMenuItemDisp;
    private ToolStripMenuItem toolStripMenuItemHusid;
    private ToolStripMenuItem toolStripMenuItemFour;
    private ToolStripMenuItem toolStripMenuItemFspAmp;
    private ToolStripMenuItem toolStripMenuItemFspPhase;
    private ToolStripMenuItem toolStripMenuItemPower;
    private ToolStripMenuItem toolStripMenuItemAutoCor;
    private ToolStripMenuItem toolStripMenuItemFspReal;
    private ToolStripMenuItem toolStripMenuItemFspImag;
    private ToolStripMenuItem toolStripMenuItemResp;
    private ToolStripMenuItem toolStripMenuItemSa;
    private ToolStripMenuItem toolStripMenuItemSv;
    private ToolStripMenuItem toolStripMenuItemSd;
    private ToolStripMenuItem toolStripMenuItempSv;
    private ToolStripMenuItem toolStripMenuItemVe;
    private ToolStripMenuItem toolStripMenuItemRel;
    private ToolStripMenuItem toolStripMenuItemFspRatioAmp;
    private ToolStripMenuItem toolStripMenuItemFspRatioPhase;
    private ToolStripMenuItem toolStripMenuItemCross;
    private ToolStripMenuItem toolStripMenuItemCoherence;
    private ToolStripMenuItem toolStripMenuItemRespRatio;
    private ToolStripMenuItem toolStripMenuItemCrossCor;
    private ToolStripMenuItem toolStripMenuItemFspRatioReal;
    private ToolStripMenuItem toolStripMenuItemFspRatioImag;
    private ToolStripMenuItem toolStripMenuItemOrbit;
    private ToolStripMenuItem toolStripMenuItemOrbitAcc;
    private ToolStripMenuItem toolStripMenuItemOrbitVel;
    private ToolStripMenuItem toolStripMenuItemOrbitDisp;
    private ToolStripMenuItem toolStripMenuItemReport;
    private ToolStripMenuItem toolStripMenuItemSensor1;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem toolStripMenuItemTime;
    private ToolStripMenuItem toolStripMenuItemTimeForward;
    private ToolStripMenuItem toolStripMenuItemTimeBack;
    private ToolStripMenuItem toolStripMenuItemTimeMagnify;
    private ToolStripMenuItem toolStripMenuItemTimeReduce;
    private ToolStripMenuItem toolStripMenuItemZoom;
    private ToolStripMenuItem toolStripMenuItemLegend;
    private ToolStripMenuItem toolStripMenuItemLegendNone;
    private ToolStripMenuItem toolStripMenuItemLegendUpperLeft;
    private ToolStripMenuItem toolStripMenuItemLegendUpperRight;
    private ToolStripMenuItem toolStripMenuItemLegendLowerLeft;
    private ToolStripMenuItem toolStripMenuItemLegendLowerRight;
    private ToolStripMenuItem toolStripMenuItemLegendCycle;
    private ToolStripMenuItem toolStripMenuItemGrid;
    private ToolStripMenuItem toolStripMenuItemGridNone;
    private ToolStripMenuItem toolStripMenuItemGridMajor;
    private ToolStripMenuItem toolStripMenuItemGridFull;
    private ToolStripMenuItem toolStripMenuItemGridCycle;
    private ToolStripMenuItem toolStripMenuItemTool;
    private ToolStripMenuItem toolStripMenuItemOption;
    private ToolStripMenuItem toolStripMenuItemPreproc;
    private ToolStripMenuItem toolStripMenuItemHelp;
    private ToolStripMenuItem toolStripMenuItemAbout;
    private ToolStripComboBox comboBoxChanSelector;
    private Panel panelMain;
    private PictureBox pictureBoxMain;
    private ToolStrip toolStripMain;
    private StatusStrip statusStripMain;
    private ToolStripStatusLabel toolStripStatusLabelStatus;
    private ToolStripStatusLabel toolStripStatusLabelParam;
    private ToolStripButton toolStripButtonOpen;
    private ToolStripButton toolStripButtonAppend;
    private ToolStripButton toolStripButtonPrint;
    private ToolStripButton toolStripButtonCopy;
    private ToolStripButton toolStripButtonAcc;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStripButton toolStripButtonVel;
    private ToolStripButton toolStripButtonDisp;
    private ToolStripSplitButton toolStripSplitButtonFour;
    private ToolStripSplitButton toolStripSplitButtonOrbit;
    private ToolStripSplitButton toolStripSplitButtonResp;
    private ToolStripSplitButton toolStripSplitButtonReport;
    private ToolStripButton toolStripButtonBackward;
    private ToolStripButton toolStripButtonForward;
    private ToolStripButton toolStripButtonReduce;
    private ToolStripButton toolStripButtonMagnify;
    private ToolStripSeparator toolStripSeparator8;
    private ToolStripButton toolStripButtonProp;
    private ToolStripButton toolStripButtonOption;
    private ToolStripSeparator toolStripSeparator9;
    private ToolStripSplitButton toolStripSplitButtonRel;
    private ToolStripMenuItem toolStripMenuItemFspAmp2;
    private ToolStripMenuItem toolStripMenuItemPower2;
    private ToolStripMenuItem toolStripMenuItemAutoCor2;
    private ToolStripMenuItem toolStripMenuItemSa2;
    private ToolStripMenuItem toolStripMenuItemSv2;
    private ToolStripMenuItem toolStripMenuItemSd2;
    private ToolStripMenuItem toolStripMenuItempSv2;
    private ToolStripMenuItem toolStripMenuItemVe2;
    private ToolStripMenuItem toolStripMenuItemFspRatioAmp2;
    private ToolStripMenuItem toolStripMenuItemFspRatioPhase2;
    private ToolStripMenuItem toolStripMenuItemCross2;
    private ToolStripMenuItem toolStripMenuItemCoherence2;
    private ToolStripMenuItem toolStripMenuItemRespRatio2;
    private ToolStripMenuItem toolStripMenuItemCrossCor2;
    private ToolStripMenuItem toolStripMenuItemFspRatioReal2;
    private ToolStripMenuItem toolStripMenuItemFspRatioImag2;
    private ToolStripButton toolStripButtonHusid;
    private ToolStripMenuItem toolStripMenuItemOrbitAcc2;
    private ToolStripMenuItem toolStripMenuItemOrbitVel2;
    private ToolStripMenuItem toolStripMenuItemOrbitDisp2;
    private ToolStripSeparator toolStripSeparator10;
    private ToolStripSeparator toolStripSeparator7;
    private ToolStripDropDownButton toolStripDropDownButtonZoom;
    private ToolStripMenuItem toolStripMenuItemZoom0;
    private ToolStripMenuItem toolStripMenuItemZoom1;
    private ToolStripMenuItem toolStripMenuItemZoom2;
    private ToolStripMenuItem toolStripMenuItemZoom3;
    private ToolStripMenuItem toolStripMenuItemZoom4;
    private ToolStripMenuItem toolStripMenuItemZoom5;
    private ToolStripButton toolStripButtonPeak;
    private ToolStripSeparator toolStripSeparator11;
    private ToolStripMenuItem toolStripMenuItemStation;
    private ToolStripSeparator toolStripSeparator12;
    private ToolStripMenuItem toolStripMenuItemToolbar;
    private ToolStripMenuItem toolStripMenuItemStatusbar;
    private ToolStripMenuItem toolStripMenuItemMenu;
    private ContextMenuStrip contextMenuStripView;
    private ToolStripMenuItem toolStripMenuItemCopy2;
    private ToolStripMenuItem toolStripMenuItemCopyAsImage2;
    private ToolStripMenuItem toolStripMenuItemProperties;
    private ToolStripMenuItem toolStripMenuItemPeak;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripMenuItem toolStripMenuItemGroupDelay;
    private ToolStripMenuItem toolStripMenuItemGroupDelay2;
    private ToolStripMenuItem toolStripMenuItemWebsite;
    private ToolStripMenuItem toolStripMenuItemFspPhase2;
    private ToolStripMenuItem toolStripMenuItemFspReal2;
    private ToolStripMenuItem toolStripMenuItemFspImag2;
    private ToolStripMenuItem toolStripMenuItemSaSd;
    private ToolStripMenuItem toolStripMenuItemSaSd2;
    private ToolStripMenuItem toolStripMenuItemMarkPeaks;
    private ToolStripMenuItem toolStripMenuItemDatabase;
    private ToolStripMenuItem toolStripMenuItemDatabaseStation;
    private ToolStripMenuItem toolStripMenuItemDatabaseEvent;
    private ToolStripMenuItem toolStripMenuItemResp2d;
    private ToolStripMenuItem toolStripMenuItemSa2d;
    private ToolStripMenuItem toolStripMenuItemSv2d;
    private ToolStripMenuItem toolStripMenuItemSd2d;
    private ToolStripMenuItem toolStripMenuItempSv2d;
    private ToolStripButton toolStripButtonTimeZero;
    private ToolStripMenuItem toolStripMenuItemTimeZero;
    private ToolStripSeparator toolStripSeparator13;
    private ToolStripButton toolStripButtonMagnifyY;
    private ToolStripButton toolStripButtonReduceY;
    private ToolStripMenuItem toolStripMenuItemAmp;
    private ToolStripMenuItem toolStripMenuItemAmpMagnify;
    private ToolStripMenuItem toolStripMenuItemAmpReduce;
    private ToolStripMenuItem toolStripMenuItemVepSv;
    private ToolStripMenuItem toolStripMenuItemVepSv2;
    private ToolStripButton toolStripButtonUp;
    private ToolStripButton toolStripButtonDown;
    private ToolStripMenuItem toolStripMenuItemAmpUp;
    private ToolStripMenuItem toolStripMenuItemAmpDown;

    /// <summary>
    /// Menu-bar items that select a graph, followed by the report items; toolItemsGraph holds the
    /// toolbar counterparts, and report items are appended to both lists in step.
    /// </summary>
    private readonly List<ToolStripMenuItem> menuItemsGraph = new List<ToolStripMenuItem>();
    private readonly List<ToolStripMenuItem> menuItemsGrid = new List<ToolStripMenuItem>();
    private readonly List<ToolStripMenuItem> menuItemsLegend = new List<ToolStripMenuItem>();
    private readonly List<ToolStripMenuItem> menuItemsZoom = new List<ToolStripMenuItem>();
    private readonly List<object> toolItemsGraph = new List<object>();
    private readonly List<ToolStripMenuItem> toolItemsZoom = new List<ToolStripMenuItem>();

    private OptionDialog optdlg = new OptionDialog();
    /// <summary>
    /// Zoom percentages; each zoom item's Tag is an index into this array, e.g. Tag 3 means 125%.
    /// </summary>
    private readonly int[] zoomRates = new int[] { 50, 75, 100, 125, 150, 200 };

    private double[] addChFactors = new double[] { 1.0, 1.0 };
    private string addChLabel = "NewChannel";

    private string currentStationCode = "";

    public MainForm() {
      InitializeComponent();
    }

    /// <summary>
    /// Recomputes only the derived data whose Settings.UpdateTargets flag is set in
    /// sets.RequiresUpdate, then clears every flag. Calculations run synchronously on the UI
    /// thread, with ShowStatus keeping the status bar current between steps.
    /// </summary>
    public void AnalyzeData() {
      if (this.rec == null || this.rec.ChannelCount == 0) {
        return;
      }
      this.Cursor = Cursors.WaitCursor;

      // Flag widening comes first so the checks below see it: a new time window also refreshes
      // Fourier or orbit results that are synced to it, and a channel change refreshes the
      // response when several dampings are used.
      if (this.sets.FourierTimeMode == Settings.FourierTimeModes.Sync && this.sets.RequiresUpdate.HasFlag(Settings.UpdateTargets.Time)) {
        this.sets.RequiresUpdate |= Settings.UpdateTargets.Four;
      }
      if (this.sets.OrbitMode == Viewer.OrbitModes.Sync && this.sets.RequiresUpdate.HasFlag(Settings.UpdateTargets.Time)) {
        this.sets.RequiresUpdate |= Settings.UpdateTargets.Orbit;
      }
      if (this.sets.Resp.IsMultiDamping && this.sets.RequiresUpdate.HasFlag(Settings.UpdateTargets.Channel)) {
        this.sets.RequiresUpdate |= Settings.UpdateTargets.Resp;
      }

      if (this.sets.RequiresUpdate.HasFlag(Settings.UpdateTargets.Integ)) {
        // The record takes the current integration settings before IntegrateAcc runs. The Vel and
        // Disp series are rebuilt from acceleration, so their peaks are recomputed afterwards.
        this.rec.Integ = this.sets.Integ;
        ShowStatus(ViewWave.Properties.Resources.StatusIntegratingAcc);
        this.rec.IntegrateAcc(0);
        // DC offset removal subtracts each channel's first sample from all of its samples, so
        // every velocity and displacement trace starts at zero; e.g. 0.3, 0.5, 0.2 becomes 0.0,
        // 0.2, -0.1.
        if (this.sets.RemoveDCOffsetFromVelDisp) {
          for (int i = 0; i < this.rec.ChannelCount; i++) {
            double v = this.rec.DataList["Vel"][i][0];
            for (int j = 0; j < this.rec.StepCount; j++) {
              this.rec.DataList["Vel"][i][j] -= v;
            }
            v = this.rec.DataList["Disp"][i][0];
            for (int j = 0; j < this.rec.StepCount; j++) {
              this.rec.DataList["Disp"][i][j] -= v;
            }
          }
        }
        this.rec.PeakList["Vel"] = Calc.PeakValue(this.rec.DataList["Vel"]);
        this.rec.PeakList["Disp"] = Calc.PeakValue(this.rec.DataList["Disp"]);
      }
      // Intensity is recalculated on every call, whatever flags are set.
      this.rec.CalcIntensity();

      if (this.sets.RequiresUpdate.HasFlag(Settings.UpdateTargets.Four)) {
        // A fresh FourSettings copy gets its analysis window from the time mode: All uses the
        // whole record, Fixed uses the stored start and length, and Sync uses the current time
        // axis.
        this.fset = new FourSettings(this.sets.Four);
        double tlrec = this.rec.StepCount * this.rec.TimeInterval;
        switch (this.sets.FourierTimeMode) {
          case Settings.FourierTimeModes.All:
            this.fset.TimeStart = 0.0;
            this.fset.TimeLength = tlrec;
            break;
          case Settings.FourierTimeModes.Fixed:
            this.fset.TimeStart = this.sets.Four.TimeStart;
            this.fset.TimeLength = this.sets.Four.TimeLength;
            break;
          case Settings.FourierTimeModes.Sync:
            this.fset.TimeStart = this.sets.Axes["Time"].Min;
            this.fset.TimeLength = this.sets.Axes["Time"].Max - this.sets.Axes["Time"].Min;
            // Sync clamps only the length to the record duration, not the start; e.g. 6000 steps
            // at 0.01 s give tlrec = 60, and an axis of 10 to 90 s gives start 10 and length 60
            // rather than 80.
            if (this.fset.TimeLength > tlrec) {
              this.fset.TimeLength = tlrec;
            }
            break;
        }
        ShowStatus(ViewWave.Properties.Resources.StatusCalculatingFour);
        Calc.FourierAnalysis(this.rec, this.fset, 0);
      }

      // Either Resp or Resp2d triggers the full response calculation; the 2D pass runs only when
      // 2D plots are enabled and uses the stored 2D channel pairs.
      if (this.sets.RequiresUpdate.HasFlag(Settings.UpdateTargets.Resp) ||
          this.sets.RequiresUpdate.HasFlag(Settings.UpdateTargets.Resp2d)) {
        this.rset = new RespSettings(this.sets.Resp);
        ShowStatus(ViewWave.Properties.Resources.StatusCalculatingResp);
        Calc.ResponseAnalysis(this.rec, this.rset, 0);
        if (this.sets.Plots2dResp) {
          Calc.ResponseAnalysis2D(this.rec, this.rset, this.sets.Resp2dChanPairs);
          ShowStatus(ViewWave.Properties.Resources.StatusCalculatingResp);
        }
      }

      // Relation results use fset and the response ratio uses rset, so these steps must follow the
      // Fourier and response calculations above; when only Rel is set they use the copies left by
      // an earlier call.
      if (this.sets.RequiresUpdate.HasFlag(Settings.UpdateTargets.Four) ||
          this.sets.RequiresUpdate.HasFlag(Settings.UpdateTargets.Rel)) {
        ShowStatus(ViewWave.Properties.Resources.StatusCalculatingRelation);
        Calc.RelationAnalysis(this.rec, this.fset, this.sets.RelChanPairs);
      }
      if (this.sets.RequiresUpdate.HasFlag(Settings.UpdateTargets.Resp) ||
          this.sets.RequiresUpdate.HasFlag(Settings.UpdateTargets.Rel)) {
        ShowStatus(ViewWave.Properties.Resources.StatusCalculatingRelation);
        Calc.ResponseRatio(this.rec, this.rset, this.sets.RelChanPairs);
      }
      // With the flags cleared, the next call repeats none of the flagged calculations until new
      // targets are marked.
      this.sets.RequiresUpdate = Settings.UpdateTargets.None;

      this.Cursor = Cursors.Default;
      ShowStatus("");
    }

    /// <summary>
    /// Installs a new Settings object and brings the view up to date. AddReportSubMenu and the
    /// Label check run before AnalyzeData because AnalyzeData resets RequiresUpdate to None, which
    /// would hide the Report and Label flags they test.
    /// </summary>
    public void ApplySettings(Settings newSets) {
      this.sets = newSets;
      this.view.Settings = this.sets;
      AddReportSubMenu();
      if (this.sets.RequiresUpdate.HasFlag(Settings.UpdateTargets.Label)) {
        this.rec.ChannelLabels = this.sets.ChanLabels;
        RefreshChanSelector();
      }
      RefreshMenuMarkPeak();
      AnalyzeData();
      Switch2dMenuEnable();
      ShowGraph();
    }

    /// <summary>
    /// Rebuilds the Recent Files submenu from the persisted list, one item per path in list order.
    /// The full path is the item text, which SubMenuRecentFile_Click reads back. With no stored
    /// list, the submenu is disabled.
    /// </summary>
    private void AddRecentFileSubMenu() {
      this.toolStripMenuItemRecentFiles.DropDownItems.Clear();
      if (Properties.Settings.Default.RecentFiles == null) {
        this.toolStripMenuItemRecentFiles.Enabled = false;
        return;
      }
      int targetIndex = 0;
      foreach (string recent in Properties.Settings.Default.RecentFiles) {
        ToolStripMenuItem oneMenu = new ToolStripMenuItem() {
          Name = "subMenuRecentFile" + targetIndex++.ToString(),
          Text = recent
        };
        oneMenu.Click += new EventHandler(SubMenuRecentFile_Click);
        this.toolStripMenuItemRecentFiles.DropDownItems.Add(oneMenu);
      }
      this.toolStripMenuItemRecentFiles.Enabled = true;
    }

    /// <summary>
    /// Enables or disables the report menu and split button according to whether any reports exist,
    /// and rebuilds their items only when the Report update flag is set.
    /// </summary>
    private void AddReportSubMenu() {
      if (this.sets.Reports == null || this.sets.Reports.Count == 0) {
        this.toolStripMenuItemReport.Enabled = false;
        this.toolStripSplitButtonReport.Enabled = false;
        return;
      }
      this.toolStripMenuItemReport.Enabled = true;
      this.toolStripSplitButtonReport.Enabled = true;

      if (this.sets.RequiresUpdate.HasFlag(Settings.UpdateTargets.Report)) {
        this.toolStripMenuItemReport.DropDownItems.Clear();
        this.toolStripSplitButtonReport.DropDownItems.Clear();

        // Drops report items added on a previous rebuild. The first graphItemCount entries are the
        // fixed graph items and are kept. Each report item has its twin at the end of
        // toolItemsGraph, so one item is dropped there too.
        for (int i = this.menuItemsGraph.Count - 1; i >= this.graphItemCount; i--) {
          this.menuItemsGraph.RemoveAt(i);
          this.toolItemsGraph.RemoveAt(this.toolItemsGraph.Count - 1);
        }

        int targetIndex = 0;
        int enableCount = 0;
        foreach (Report r in this.sets.Reports) {
          // A report is usable when the settings hold more than one channel, or when it is a
          // Channel report.
          bool isUsable = this.sets.NumChans > 1 || r.Type == Report.Types.Channel;
          // Both copies of an item carry the same Tag, 'Report' plus its index in sets.Reports,
          // which SubMenuReport_Click parses back. The menu copy goes to menuItemsGraph and the
          // toolbar copy to toolItemsGraph, so the two lists stay aligned.
          ToolStripMenuItem reportMenu = new ToolStripMenuItem() {
            Name = "subMenuReport1" + targetIndex.ToString(),
            Text = r.Name,
            Tag = "Report" + targetIndex.ToString(),
            ImageScaling = ToolStripItemImageScaling.None,
            Enabled = isUsable
          };
          reportMenu.Click += new EventHandler(SubMenuReport_Click);
          this.toolStripMenuItemReport.DropDownItems.Add(reportMenu);
          this.menuItemsGraph.Add(reportMenu);

          reportMenu = new ToolStripMenuItem() {
            Name = "subMenuReport2" + targetIndex.ToString(),
            Text = r.Name,
            Tag = "Report" + targetIndex.ToString(),
            ImageScaling = ToolStripItemImageScaling.None,
            Enabled = isUsable
          };
          reportMenu.Click += new EventHandler(SubMenuReport_Click);
          this.toolStripSplitButtonReport.DropDownItems.Add(reportMenu);
          this.toolItemsGraph.Add(reportMenu);

          if (isUsable)
            enableCount++;

          targetIndex++;
        }
        // When reports exist but none is usable, both entry points are disabled, e.g. settings
        // with one channel and only non-Channel reports.
        if (enableCount == 0) {
          this.toolStripMenuItemReport.Enabled = false;
          this.toolStripSplitButtonReport.Enabled = false;
        }
        // XOR clears the Report flag, which is known to be set inside this branch.
        this.sets.RequiresUpdate ^= Settings.UpdateTargets.Report;
      }
    }

    /// <summary>
    /// Moves or inserts the path at the top of the persisted list, keeping at most maxRecentFiles
    /// entries, then rebuilds the submenu.
    /// </summary>
    private void AddToRecentFileList(string filename) {
      if (Properties.Settings.Default.RecentFiles == null) {
        Properties.Settings.Default.RecentFiles = new System.Collections.Specialized.StringCollection();
      }

      int index = Properties.Settings.Default.RecentFiles.IndexOf(filename);
      // The path is already first, so nothing changes and the submenu is left as it is.
      if (index == 0) {
        return;
      }
      // A path found lower down is removed first, so it appears only once after the insert.
      if (index > 0) {
        Properties.Settings.Default.RecentFiles.RemoveAt(index);
      }

      index = Properties.Settings.Default.RecentFiles.Count;
      // Example: with 10 entries and a new path, the entry at index 9 is dropped before inserting,
      // leaving 10. A path moved up from index 3 leaves 9 entries after its removal, so nothing is
      // dropped.
      if (index >= this.maxRecentFiles) {
        Properties.Settings.Default.RecentFiles.RemoveAt(--index);
      }
      Properties.Settings.Default.RecentFiles.Insert(0, filename);
      AddRecentFileSubMenu();
    }

    /// <summary>
    /// Builds one zoom item per zoomRates entry in both the Zoom menu and the toolbar dropdown.
    /// Each Tag holds the rate index, e.g. index 3 shows '125%'.
    /// </summary>
    private void AddZoomSubMenu() {
      this.toolStripMenuItemZoom.DropDownItems.Clear();
      this.toolStripDropDownButtonZoom.DropDownItems.Clear();
      ResourceManager resources = Properties.Resources.ResourceManager;
      for (int i = 0; i < this.zoomRates.Length; i++) {
        ToolStripMenuItem rateMenu = new ToolStripMenuItem() {
          Name = "subMenuZoom1" + i.ToString(),
          Text = this.zoomRates[i].ToString() + "%",
          Tag = i
        };
        // Uses an image resource named 'zoom_' plus the index when one exists, and the generic
        // zoom image otherwise.
        string imagename = "zoom_" + i.ToString();
        Image zoomimage = (Image)resources.GetObject(imagename);
        rateMenu.Image = zoomimage == null
                       ? Properties.Resources.zoom
                       : (Image)resources.GetObject(imagename);
        rateMenu.ImageScaling = ToolStripItemImageScaling.None;
        rateMenu.Click += new EventHandler(SubMenuZoom_Click);
        this.toolStripMenuItemZoom.DropDownItems.Add(rateMenu);
        menuItemsZoom.Add(rateMenu);
        rateMenu = new ToolStripMenuItem() {
          Name = "subMenuZoom2" + i.ToString(),
          Text = this.zoomRates[i].ToString() + "%",
          Tag = i,
          Image = zoomimage == null
                       ? Properties.Resources.zoom
                       : (Image)resources.GetObject(imagename),
          ImageScaling = ToolStripItemImageScaling.None
        };
        rateMenu.Click += new EventHandler(SubMenuZoom_Click);
        this.toolStripDropDownButtonZoom.DropDownItems.Add(rateMenu);
        toolItemsZoom.Add(rateMenu);
      }
    }

    /// <summary>
    /// Shows an error and returns if the file is missing. CSV and text files first go through a preview
    /// dialog, and cancelling it aborts the read without changing anything.
    /// </summary>
    public void ReadFile(string filename, bool append) {
      if (!File.Exists(filename)) {
        MessageBox.Show(string.Format(ViewWave.Properties.Resources.ErrorFileNotExist, filename), ViewWave.Properties.Resources.MsgBoxTitleError,
                           MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      Record.FileTypes type = Record.CheckFileType(filename);
      // CSV and text files share one static Record.FileOption, created on first use, so the
      // options accepted in the preview carry over to the next such file. The detected type is set
      // on it before the dialog opens.
      if (type == Record.FileTypes.Csv || type == Record.FileTypes.Text) {
        using (FilePreviewDialog dlg = new FilePreviewDialog()) {
          if (Record.FileOption == null) {
            Record.FileOption = new Record.DataFileOption();
          }
          Record.FileOption.FileType = type;
          dlg.FileOption = Record.FileOption;
          dlg.Filename = filename;
          if (dlg.ShowDialog(this) == DialogResult.OK) {
            Record.FileOption = dlg.FileOption;
          }
          else {
            return;
          }
        }
      }
      this.Cursor = Cursors.WaitCursor;
      ShowStatus(string.Format(ViewWave.Properties.Resources.StatusReadingData, filename));
      // An append runs only onto a record that has data; otherwise the file is read as a new record.
      if (append && this.rec != null && this.rec.HasData) {
        ReadAppendingFile(filename);
      }
      else {
        ReadInitialFile(filename);
      }
      this.Cursor = Cursors.Default;
      ShowStatus("");
      // The data folder, recent list and window title are updated after every completed read, new
      // or appended; the title takes the record's display name.
      Properties.Settings.Default.DataPath = Path.GetDirectoryName(filename);
      AddToRecentFileList(filename);
      this.Text = this.rec.DisplayName + " - ViewWave";
    }

    /// <summary>
    /// Application.DoEvents processes pending window messages, so the label repaints during the
    /// long synchronous work in AnalyzeData and ReadFile; it also lets other queued events run in
    /// the middle of that work.
    /// </summary>
    public void ShowStatus(string msg) {
      this.toolStripStatusLabelStatus.Text = msg;
      Application.DoEvents();
    }

    /// <summary>
    /// Opens the path shown on the clicked item; holding Shift appends it to the current record
    /// instead of replacing it.
    /// </summary>
    protected void SubMenuRecentFile_Click(object sender, System.EventArgs e) {
      string filename = ((ToolStripMenuItem)sender).Text;
      bool append = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
      ReadFile(filename, append);
    }

    /// <summary>
    /// Shared by the menu and toolbar copies of each report item. The sensor and channel targets
    /// reset to 0, and the report index is recovered from the Tag, e.g. 'Report2' gives 2.
    /// </summary>
    protected void SubMenuReport_Click(object sender, System.EventArgs e) {
      this.sets.TargetSensor = 0;
      this.sets.TargetChannel = 0;
      string indexString = ((ToolStripMenuItem)sender).Tag.ToString();
      indexString = indexString.Replace("Report", "");
      this.sets.CurrentReportIndex = int.Parse(indexString);
      ShowGraph(Graph.Types.Report);
    }
  }
}
