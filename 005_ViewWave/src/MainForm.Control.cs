/*
 * Handles the main window's user actions and their side effects: file opening and drag and drop,
 * preprocessing of each loaded record, graph option changes, clipboard copy, printing, export, and
 * settings load and save. Most actions change a field of the shared `sets` object and then call
 * ShowGraph, which redraws from those settings. Files enter through ReadInitialFile, which
 * replaces the current record, or ReadAppendingFile, which merges into it. Both run PreprocessData
 * and then AnalyzeData before drawing. MainForm_Load must run before MainForm_Shown, because Shown
 * reads `sets`, `prep` and `argFiles`, which Load creates or fills.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace ViewWave
{
  public partial class MainForm : Form
  {
    /// <summary>
    /// Centers the picture box in the panel. When the picture is larger than the panel, the offset
    /// is clamped to 0 so the image starts at the top left: a panel 800 wide and a box 1000 wide
    /// gives -100, which becomes 0. This is skipped while minimized, when the client area has
    /// collapsed.
    /// </summary>
    private void CenterPictureBox()
    {
      if (this.WindowState != FormWindowState.Minimized) {
        this.pictureBoxMain.Left =
          (this.panelMain.ClientRectangle.Width - this.pictureBoxMain.Width) / 2;

        if (this.pictureBoxMain.Left < 0)
          this.pictureBoxMain.Left = 0;

        this.pictureBoxMain.Top =
          (this.panelMain.ClientRectangle.Height - this.pictureBoxMain.Height) / 2;

        if (this.pictureBoxMain.Top < 0)
          this.pictureBoxMain.Top = 0;
      }
    }

    /// <summary>
    /// Steps to the next grid type and wraps around. This relies on the enum values running from 0
    /// to n-1. With three values, index 2 becomes 3, which equals the count, so it goes back to 0.
    /// </summary>
    private void ChangeGridType()
    {
      int index = (int) this.sets.GridType;

      if (++index == Enum.GetValues(typeof(GraphTool.GridTypes)).Length)
        index = 0;

      this.ChangeGridType((GraphTool.GridTypes) index);
    }

    /// <summary>
    /// Stores the grid type, redraws, then updates the menu check marks. Both the cycling overload
    /// and direct menu choices come through here.
    /// </summary>
    private void ChangeGridType(GraphTool.GridTypes grd)
    {
      this.sets.GridType = grd;

      this.ShowGraph();

      this.SwitchGridMenuChecked(grd);
    }

    private void ChangeLegendPosition()
    {
      switch (this.sets.LegPosition) {
        case GraphTool.Positions.TopLeft:
          this.ChangeLegendPosition(GraphTool.Positions.TopRight);
          break;
        case GraphTool.Positions.TopRight:
          this.ChangeLegendPosition(GraphTool.Positions.BottomRight);
          // The legend cycles clockwise from the upper left, then to None (no legend), and
          // then back to the upper left. Any value outside the four corners restarts the cycle at
          // TopLeft.
          break;
        case GraphTool.Positions.BottomRight:
          this.ChangeLegendPosition(GraphTool.Positions.BottomLeft);
          break;
        case GraphTool.Positions.BottomLeft:
          this.ChangeLegendPosition(GraphTool.Positions.None);
          break;
        default:
          this.ChangeLegendPosition(GraphTool.Positions.TopLeft);
          break;
      }
    }

    private void ChangeLegendPosition(GraphTool.Positions pos)
    {
      this.sets.LegPosition = pos;

      this.ShowGraph();

      this.SwitchLegendMenuChecked(pos);
    }

    /// <summary>
    /// `id` indexes `zoomRates`, whose entries are percentages, so an entry of 150 gives a
    /// ZoomFactor of 1.5. The same `id` picks the checked zoom menu item.
    /// </summary>
    private void ChangeZoomRate(int id)
    {
      this.sets.ZoomFactor = this.zoomRates[id] * 0.01f;

      this.ShowGraph();

      this.SwitchZoomMenuChecked(id);
    }

    /// <summary>
    /// The combo box holds either channels or sensors, depending on the current report type, so its
    /// index is stored in the matching setting. The `refreshing` flag is raised by
    /// RefreshChanSelector while it refills the box, so selection changes made there store the
    /// index without redrawing.
    /// </summary>
    private void ComboBoxChanSelector_SelectedIndexChanged(object sender, EventArgs e)
    {
      switch (this.currentReportType) {
        case Report.Types.Channel:
          this.sets.TargetChannel = this.comboBoxChanSelector.SelectedIndex;
          if (!this.refreshing)
            this.ShowGraph();
          break;
        case Report.Types.Sensor:
          this.sets.TargetSensor = this.comboBoxChanSelector.SelectedIndex;
          if (!this.refreshing)
            this.ShowGraph();
          break;
      }
    }

    /// <summary>
    /// A drop on the picture box appends every existing file to the loaded record. A drop on the
    /// panel replaces the record with the first existing file and appends the rest. Paths that do
    /// not exist are skipped.
    /// </summary>
    private void Control_DragDrop(object sender, DragEventArgs e)
    {
      var files = (string[]) e.Data.GetData(DataFormats.FileDrop);

      if (files.Length == 0)
        return;

      if (sender is PictureBox) {
        foreach (var file in files)
          if (File.Exists(file))
            this.ReadFile(file, true);

      } else if (sender is Panel) {
        var append = false;

        foreach (var file in files)
          if (File.Exists(file)) {
            this.ReadFile(file, append);
            append = true;
          }
      }
    }

    /// <summary>
    /// Accepts the drop as a copy only when every dropped path is an existing file. A single
    /// missing path, or a folder, leaves Effect at its default, and the drop is refused.
    /// </summary>
    private void Control_DragEnter(object sender, DragEventArgs e)
    {
      if (!e.Data.GetDataPresent(DataFormats.FileDrop))
        return;

      var files = (string[]) e.Data.GetData(DataFormats.FileDrop);

      foreach (var file in files)
        if (!File.Exists(file))
          return;

      e.Effect = DragDropEffects.Copy;
    }

    /// <summary>
    /// Does nothing without a record or with no channels. Both branches draw the same page, the
    /// report or the current graph, through a GraphTool.Clip open/close pair. The EMF+ branch draws
    /// onto an image sized from the page size in millimetres. The other branch draws onto a device
    /// context.
    /// </summary>
    private void CopyGraphToClipboard()
    {
      if (this.rec == null || this.rec.ChannelCount == 0)
        return;

      if (this.sets.UsesEmfPlus) {
        var psize = this.view.PageSizeInMm(this.sets.CurrentGraphType);
        var size = psize.ToSize();
        var rcf = new RectangleF(0, 0, size.Width, size.Height);
        var img = GraphTool.Clip.OpenPlus(this.Handle, rcf);

        using (var g = Graphics.FromImage(img))
          if (this.sets.CurrentGraphType == Graph.Types.Report)
            this.view.DrawReport(g);
          else
            this.view.DrawGraph(g);

        GraphTool.Clip.ClosePlus(this.Handle, img);

      } else {
        var hc = GraphTool.Clip.Open(this.Handle);

        using (var g = Graphics.FromHdc(hc))
          if (this.sets.CurrentGraphType == Graph.Types.Report)
            this.view.DrawReport(g);
          else
            this.view.DrawGraph(g);

        GraphTool.Clip.Close(this.Handle, hc);
      }
    }

    /// <summary>
    /// While the window is maximized or minimized, changes to the stored location and size are
    /// cancelled, so the saved values keep the bounds of the normal window.
    /// </summary>
    private void Default_SettingChanging(object sender, System.Configuration.SettingChangingEventArgs e)
    {
      if (this.WindowState != FormWindowState.Normal)
        if (e.SettingName == "WindowLocation" ||
          e.SettingName == "WindowSize")
          e.Cancel = true;
    }

    /// <summary>
    /// Builds the save dialog for the chosen text format and proposes a name made of the record's
    /// start time to the minute (twelve digits), the station code, "_" and the target. On OK it
    /// writes the file behind a wait cursor and remembers the folder as the next export path.
    /// </summary>
    private void ExportData(string target, ExportDialog.ExportFileTypes type, bool trim)
    {
      using (var sfd = new SaveFileDialog())
      {
        switch(type)
        {
          case ExportDialog.ExportFileTypes.Csv:
            sfd.Filter = Properties.Resources.FilterCsvFiles;
            sfd.DefaultExt = "csv";
            break;
          case ExportDialog.ExportFileTypes.Tsv:
            sfd.Filter = Properties.Resources.FilterTsvFiles;
            sfd.DefaultExt = "tsv";
            break;
          case ExportDialog.ExportFileTypes.Txt:
            sfd.Filter = Properties.Resources.FilterTextFiles;
            sfd.DefaultExt = "txt";
            break;
        }
        sfd.Title = Properties.Resources.Export + Description.GraphDesc[target];
        sfd.InitialDirectory = Properties.Settings.Default.ExportPath;

        var filename = this.rec.StartTime.ToString("yyyyMMddHHmm");
        filename += this.rec.Station.Code;
        filename += "_" + target;

        sfd.FileName = filename;

        if (sfd.ShowDialog(this) == DialogResult.OK)
        {
          var fname = sfd.FileName;

          this.Cursor = Cursors.WaitCursor;
          this.ShowStatus(Properties.Resources.StatusExportingData + fname + "...");

          this.WriteDataFile(fname, target, trim);

          this.Cursor = Cursors.Default;
          this.ShowStatus("");

          Properties.Settings.Default.ExportPath = Path.GetDirectoryName(fname);
        }
      }
    }

    /// <summary>
    /// The dialog keeps the factors and label from the previous use. Channels is preset to two
    /// entries. After the operation adds the new channel, it is the last index (ChannelCount - 1).
    /// Only that channel is integrated and given Fourier and response analysis, and this must
    /// happen before ShowGraph draws it.
    /// </summary>
    private void GetAddingChannel()
    {
      using (var csdlg = new ChannelSelectorDialog())
      {
        csdlg.Factors = this.addChFactors;
        csdlg.Label = this.addChLabel;

        csdlg.Channels = new int[2];

        if (csdlg.ShowDialog(this, ChannelSelectorDialog.Modes.AddChannel, this.sets.ChanLabels) == DialogResult.OK)
        {
          var chans = csdlg.Channels;
          this.addChFactors = csdlg.Factors;
          this.addChLabel = csdlg.Label;

          this.rec.AddChannelByOperation(chans, this.addChFactors, this.addChLabel);

          this.rec.IntegrateAcc(this.rec.ChannelCount - 1);
          StrongMotion.Calc.FourierAnalysis(this.rec, this.fset, this.rec.ChannelCount - 1);
          StrongMotion.Calc.ResponseAnalysis(this.rec, this.rset, this.rec.ChannelCount - 1);

          this.sets.AddChannel(this.addChLabel);

          this.ShowGraph();
        }
      }
    }

    /// <summary>
    /// The application settings are always saved. The XML settings and the two databases are
    /// written only when SavesSettingsAtEnd is set, and each database only when its SourcePath is
    /// not empty.
    /// </summary>
    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      Properties.Settings.Default.Save();

      if (this.sets.SavesSettingsAtEnd)
      {
        Settings.SaveToXmlFile(sets, null);

        if (this.dbEvent.SourcePath.Length > 0)
          Utility.Database.SaveDatabaseToXmlFile(this.dbEvent, "Event.config");
        if (this.dbStation.SourcePath.Length > 0)
          Utility.Database.SaveDatabaseToXmlFile(this.dbStation, "Station.config");
      }

      this.optdlg?.Dispose();
    }

    /// <summary>
    /// Backspace shifts the time axis back one step. Space shifts it forward, and Shift+Space
    /// shifts it back.
    /// </summary>
    private void MainForm_KeyDown(object sender, KeyEventArgs e)
    {
      switch (e.KeyCode)
      {
        case Keys.Back:
        {
          this.ShiftTimeAxis(-1);
        }
        break;
        case Keys.Space:
        {
          var shift = (e.Modifiers & Keys.Shift) == Keys.Shift;
          var direction = shift ? -1 : 1;
          this.ShiftTimeAxis(direction);
        }
        break;
      }
    }

    /// <summary>
    /// The order matters. The handler is attached first so that later changes to window settings
    /// are filtered. ProcessArgs runs before the settings are read because it may set
    /// `resetsSettings`. Every object that is not loaded falls back to a default instance, so
    /// `sets`, `prep` and both databases are never null when the Viewer is created.
    /// </summary>
    private void MainForm_Load(object sender, EventArgs e)
    {
      Properties.Settings.Default.SettingChanging += this.Default_SettingChanging;

      this.ProcessArgs();

      // 設定をアプリケーションの最新バージョンにアップデートする必要がある
      // もし初起動的状態で設定情報がアップグレードされていないなければ
      // 設定ファイルをアップグレードさせる
      if (!Properties.Settings.Default.IsUpgraded)
      {
        // Upgrade copies the settings from a previous application version. IsUpgraded makes this
        // happen only once.
        Properties.Settings.Default.Upgrade();
        Properties.Settings.Default.IsUpgraded = true;
      }

      if (!this.resetsSettings)
      {
        this.sets = Settings.LoadFromXmlFile(null);

        // Offered only when no current XML settings exist and no import was answered before. Yes
        // loads the file found and No declines; both set IsImported so the question is not asked
        // again. Cancel leaves the flag unset, so the prompt returns at the next start.
        if (this.sets == null && !Properties.Settings.Default.IsImported)
        {
          var path = Settings.FindSettingFile();
          if (path != null)
          {
            var msg = Properties.Resources.MsgPrevSet1 + Environment.NewLine;
            msg += string.Format(Properties.Resources.MsgPrevSet2, path);
            msg += Environment.NewLine;
            msg += Properties.Resources.MsgPrevSet3;
            msg += Environment.NewLine;

            var result = MessageBox.Show(
              msg, Properties.Resources.MsgBoxTitlePrevSet,
              MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
              this.sets = Settings.LoadFromXmlFile(path);
              Properties.Settings.Default.IsImported = true;
            }
            else if (result == DialogResult.No)
              Properties.Settings.Default.IsImported = true;
          }
        }
      }

      if (this.sets == null) this.sets = new Settings();

      this.prep = PreprocessSetting.LoadFromXmlFile();
      if (this.prep == null) this.prep = new PreprocessSetting();

      this.dbStation = Utility.Database.LoadDatabaseFromXmlFile("Station");
      if (this.dbStation == null) this.dbStation = StrongMotion.Query.Define("Station");

      this.dbEvent = Utility.Database.LoadDatabaseFromXmlFile("Event");
      if (this.dbEvent == null) this.dbEvent = StrongMotion.Query.Define("Event");

      this.view = new Viewer(this);
      this.view.Settings = this.sets;
    }

    private void MainForm_Resize(object sender, EventArgs e)
    {
      this.CenterPictureBox();
    }

    /// <summary>
    /// The menu lists must be built before the check-mark updates that use them. Zoom entry 2 is
    /// selected as the start rate. Command-line files load like a panel drop: the first replaces
    /// the record and the others append. The peak menu is refreshed again after loading because the
    /// record may have changed.
    /// </summary>
    private void MainForm_Shown(object sender, EventArgs e)
    {
      this.MakeMenuItemList();

      this.pictureBoxMain.AllowDrop = true;

      this.pictureBoxMain.Visible = false;

      this.AddZoomSubMenu();
      this.ChangeZoomRate(2);

      this.AddRecentFileSubMenu();

      this.SwitchMenuEnable(false);

      this.SwitchToolbarStatus(Properties.Settings.Default.ShowsToolbar);
      this.SwitchStatusbarStatus(Properties.Settings.Default.ShowsStatusbar);
      this.SwitchMenubarStatus(Properties.Settings.Default.ShowsMenubar);

      this.RefreshMenuMarkPeak();
      this.SwitchGridMenuChecked(this.sets.GridType);
      this.SwitchLegendMenuChecked(this.sets.LegPosition);

      if (this.argFiles.Count > 0)
      {
        var append = false;

        foreach (var file in this.argFiles)
        {
          if (File.Exists(file))
          {
            this.ReadFile(file, append);
            append = true;
          }
        }
      }

      this.RefreshMenuMarkPeak();
    }

    /// <summary>
    /// Gathers the menu items into lists whose positions the Switch…Checked and graph-menu methods
    /// index. `graphItemCount` records how many graph menu items there are. The toolbar list is
    /// kept separately and is shorter, because it has no 2D spectrum entries.
    /// </summary>
    private void MakeMenuItemList()
    {
      this.menuItemsGrid.Add(this.toolStripMenuItemGridNone);
      this.menuItemsGrid.Add(this.toolStripMenuItemGridMajor);
      this.menuItemsGrid.Add(this.toolStripMenuItemGridFull);

      this.menuItemsLegend.Add(this.toolStripMenuItemLegendNone);
      this.menuItemsLegend.Add(this.toolStripMenuItemLegendUpperLeft);
      this.menuItemsLegend.Add(this.toolStripMenuItemLegendUpperRight);
      this.menuItemsLegend.Add(this.toolStripMenuItemLegendLowerLeft);
      this.menuItemsLegend.Add(this.toolStripMenuItemLegendLowerRight);

      this.menuItemsGraph.Add(this.toolStripMenuItemAcc);
      this.menuItemsGraph.Add(this.toolStripMenuItemVel);
      this.menuItemsGraph.Add(this.toolStripMenuItemDisp);
      this.menuItemsGraph.Add(this.toolStripMenuItemHusid);
      this.menuItemsGraph.Add(this.toolStripMenuItemFspAmp);
      this.menuItemsGraph.Add(this.toolStripMenuItemFspPhase);
      this.menuItemsGraph.Add(this.toolStripMenuItemFspReal);
      this.menuItemsGraph.Add(this.toolStripMenuItemFspImag);
      this.menuItemsGraph.Add(this.toolStripMenuItemPower);
      this.menuItemsGraph.Add(this.toolStripMenuItemAutoCor);
      this.menuItemsGraph.Add(this.toolStripMenuItemSa);
      this.menuItemsGraph.Add(this.toolStripMenuItemSv);
      this.menuItemsGraph.Add(this.toolStripMenuItemSd);
      this.menuItemsGraph.Add(this.toolStripMenuItempSv);
      this.menuItemsGraph.Add(this.toolStripMenuItemSa2d);
      this.menuItemsGraph.Add(this.toolStripMenuItemSv2d);
      this.menuItemsGraph.Add(this.toolStripMenuItemSd2d);
      this.menuItemsGraph.Add(this.toolStripMenuItempSv2d);
      this.menuItemsGraph.Add(this.toolStripMenuItemVe);
      this.menuItemsGraph.Add(this.toolStripMenuItemSaSd);
      this.menuItemsGraph.Add(this.toolStripMenuItemOrbitAcc);
      this.menuItemsGraph.Add(this.toolStripMenuItemOrbitVel);
      this.menuItemsGraph.Add(this.toolStripMenuItemOrbitDisp);
      this.menuItemsGraph.Add(this.toolStripMenuItemFspRatioAmp);
      this.menuItemsGraph.Add(this.toolStripMenuItemFspRatioPhase);
      this.menuItemsGraph.Add(this.toolStripMenuItemFspRatioReal);
      this.menuItemsGraph.Add(this.toolStripMenuItemFspRatioImag);
      this.menuItemsGraph.Add(this.toolStripMenuItemCross);
      this.menuItemsGraph.Add(this.toolStripMenuItemCoherence);
      this.menuItemsGraph.Add(this.toolStripMenuItemRespRatio);
      this.menuItemsGraph.Add(this.toolStripMenuItemCrossCor);
      this.menuItemsGraph.Add(this.toolStripMenuItemGroupDelay);

      this.graphItemCount = this.menuItemsGraph.Count;

      this.toolItemsGraph.Add(this.toolStripButtonAcc);
      this.toolItemsGraph.Add(this.toolStripButtonVel);
      this.toolItemsGraph.Add(this.toolStripButtonDisp);
      this.toolItemsGraph.Add(this.toolStripButtonHusid);
      this.toolItemsGraph.Add(this.toolStripMenuItemFspAmp2);
      this.toolItemsGraph.Add(this.toolStripMenuItemFspPhase2);
      this.toolItemsGraph.Add(this.toolStripMenuItemFspReal2);
      this.toolItemsGraph.Add(this.toolStripMenuItemFspImag2);
      this.toolItemsGraph.Add(this.toolStripMenuItemPower2);
      this.toolItemsGraph.Add(this.toolStripMenuItemAutoCor2);
      this.toolItemsGraph.Add(this.toolStripMenuItemSa2);
      this.toolItemsGraph.Add(this.toolStripMenuItemSv2);
      this.toolItemsGraph.Add(this.toolStripMenuItemSd2);
      this.toolItemsGraph.Add(this.toolStripMenuItempSv2);
      this.toolItemsGraph.Add(this.toolStripMenuItemVe2);
      this.toolItemsGraph.Add(this.toolStripMenuItemSaSd2);
      this.toolItemsGraph.Add(this.toolStripMenuItemOrbitAcc2);
      this.toolItemsGraph.Add(this.toolStripMenuItemOrbitVel2);
      this.toolItemsGraph.Add(this.toolStripMenuItemOrbitDisp2);
      this.toolItemsGraph.Add(this.toolStripMenuItemFspRatioAmp2);
      this.toolItemsGraph.Add(this.toolStripMenuItemFspRatioPhase2);
      this.toolItemsGraph.Add(this.toolStripMenuItemFspRatioReal2);
      this.toolItemsGraph.Add(this.toolStripMenuItemFspRatioImag2);
      this.toolItemsGraph.Add(this.toolStripMenuItemCross2);
      this.toolItemsGraph.Add(this.toolStripMenuItemCoherence2);
      this.toolItemsGraph.Add(this.toolStripMenuItemRespRatio2);
      this.toolItemsGraph.Add(this.toolStripMenuItemCrossCor2);
      this.toolItemsGraph.Add(this.toolStripMenuItemGroupDelay2);
    }

    /// <summary>
    /// Builds one filter string from all supported formats. The chosen filter index is kept in a
    /// field, so the next dialog opens on the same format during this session.
    /// </summary>
    private void OpenFile(bool append)
    {
      var filter = Properties.Resources.FilterStrongMotionFiles;
      filter += "|" + Properties.Resources.FilterAcFiles;
      filter += "|" + Properties.Resources.FilterKnetFiles;
      filter += "|" + Properties.Resources.FilterSmacFiles;
      filter += "|" + Properties.Resources.FilterTosokuFiles;
      filter += "|" + Properties.Resources.FilterUsFiles;
      filter += "|" + Properties.Resources.FilterGnsFiles;
      filter += "|" + Properties.Resources.FilterEvtFiles;
      filter += "|" + Properties.Resources.FilterJmaFiles;
      filter += "|" + Properties.Resources.FilterAllFiles;

      using (var ofd = new OpenFileDialog())
      {
        ofd.Filter = filter;
        ofd.FilterIndex = this.prevOpenFileFilterIndex;
        ofd.InitialDirectory = Properties.Settings.Default.DataPath;
        ofd.Title = append ? Properties.Resources.TitleAppendFile : Properties.Resources.TitleOpenFile;
        ofd.FileName = "";

        if (ofd.ShowDialog(this) == DialogResult.OK)
        {
          this.prevOpenFileFilterIndex = ofd.FilterIndex;

          this.ReadFile(ofd.FileName, append);
        }
      }
    }

    /// <summary>
    /// A right click on the picture opens the View menu's drop-down, like a context menu.
    /// </summary>
    private void PictureBoxMain_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        this.toolStripMenuItemView.ShowDropDown();
      }
    }

    private void PictureBoxMain_SizeChanged(object sender, EventArgs e)
    {
      this.CenterPictureBox();
    }

    /// <summary>
    /// Applies the preprocessing options to a newly read record, in this order: drop no-signal
    /// channels and warn about them; optionally edit the options (Cancel keeps the old ones); pick
    /// channels; resample; remove the offset; filter; rotate; multiply; trim. It then flags
    /// velocity channels, finds the peaks on the final data, and optionally replaces the station
    /// and event headers from the databases.
    /// </summary>
    private void PreprocessData(StrongMotion.Record targetRec)
    {
      if (targetRec.AvoidNoSignalChannel() > 0)
      {
        MessageBox.Show(
          string.Format(Properties.Resources.WarnNoSig, targetRec.FileName, string.Join(",", targetRec.AvoidedChannels)),
          Properties.Resources.MsgBoxTitleWarn, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }

      if (this.prep.ShowsDialog)
      {
        using (var pd = new PreprocessDialog())
        {
          pd.Preprocess = this.prep;

          if (pd.ShowDialog(this) == DialogResult.OK)
            this.prep = pd.Preprocess;
        }
      }

      if (this.prep.SelectsChannel)
      {
        var lbls = targetRec.ChannelLabels.ToArray();

        using (var cpdlg = new ChannelPickerDialog())
        {
          if (cpdlg.ShowDialog(this, lbls) == DialogResult.OK)
          {
            var chans = cpdlg.UsingChannels;

            if (chans != null && chans.Length > 0)
              targetRec.PickChannel(chans);
          }
        }
      }

      if (this.prep.ResamplesWave)
        targetRec.ResampleWave(this.prep.ResamplingFreq);

      if (this.prep.RemovesOffset)
        targetRec.RemoveOffset(this.prep.TimeLengthOfOffset);

      if (this.prep.UsesFilter)
        targetRec.ApplyFilter(
          this.prep.LowcutFreq,
          this.prep.HighcutFreq,
          this.prep.FilterOrder);

      // Rotation needs at least three channels and is skipped otherwise.
      if (this.prep.RotatesWave && targetRec.ChannelCount > 2)
        targetRec.RotateWave(this.prep.RotationalAngle);

      if (this.prep.MultipliesFactor)
        targetRec.MultiplyFactor(this.prep.Multiplier);

      if (this.prep.TrimsTime)
        targetRec.TrimTime(this.prep.TrimmingStart, this.prep.TrimmingLength);

      if (this.prep.HasVelocity)
      {
        // VelocityChannels holds 1-based channel numbers, so 3 marks index 2. Numbers outside the
        // record's range are ignored.
        for (int i = 0; i < this.prep.VelocityChannels.Length; i++)
        {
          var idx = this.prep.VelocityChannels[i] - 1;
          if (idx >= 0 && idx < targetRec.ChannelCount)
            targetRec.Channels[idx].IsVelocity = true;
        }
      }

      // チャンネル名に"[V]"が含まれる場合
      for (int i = 0; i < targetRec.ChannelCount; i++)
      {
        if (targetRec.Channels[i].Label.IndexOf("[V]") >= 0)
          targetRec.Channels[i].IsVelocity = true;
      }

      // A channel in cm/s is treated as velocity whatever its label.
      for (int i = 0; i < targetRec.ChannelCount; i++)
      {
        if (targetRec.Channels[i].Unit == "cm/s")
          targetRec.Channels[i].IsVelocity = true;
      }

      targetRec.FindPeak();

      // ヘッダ情報をデータベースと照合する
      if (this.prep.InquiresToDatabase)
      {
        if (this.dbStation.RefersDatabase && targetRec.Station.Code.Length > 0)
        {
          // Matches the station code exactly, with single quotes doubled so an apostrophe stays
          // inside the quoted value. The first matching station replaces the header.
          var query = this.dbStation.QueryItems["Code"] + "='" + targetRec.Station.Code.Replace("'", "''") + "'";
          var stlist = StrongMotion.Query.InquireStations(this.dbStation, query);
          if (stlist.Count > 0)
            targetRec.Station = stlist[0];
        }

        if (this.dbEvent.RefersDatabase)
        {
          // DateTime.MinValue marks a missing time. Without an origin time, the record's start
          // time is used to look up the event, and without either no lookup is made.
          var time = targetRec.Event.OriginTime;
          if (time == DateTime.MinValue)
            time = targetRec.StartTime;

          if (time > DateTime.MinValue)
          {
            var eelist = StrongMotion.Query.InquireEvents(this.dbEvent, time);
            if (eelist.Count > 0)
              targetRec.Event = eelist[0];
          }
        }
      }
    }

    /// <summary>
    /// Prints a single page. Outside Mono the graph is drawn straight onto the printer graphics.
    /// </summary>
    private void PrintGraph(object sender, PrintPageEventArgs e)
    {
      if (this.rec.ChannelCount == 0)
        return;

      // libgdiplus (Mono) misplaces text on a printer page, so there the page is drawn on a bitmap
      // at 300 dpi as the window draws it, and the bitmap is printed at the page's size.
      var onMono = Type.GetType("Mono.Runtime") != null;
      var px = this.view.PageSizeInPixel(this.sets.CurrentGraphType);
      // The bitmap is the page pixel size scaled by 300/96 in integer arithmetic, so 960 pixels
      // becomes 3000. PageScale applies the same factor, so the drawing code, which uses page
      // pixel coordinates, fills the larger bitmap.
      var bmp = onMono ? new Bitmap(px.Width * 300 / 96, px.Height * 300 / 96) : null;
      var g = onMono ? Graphics.FromImage(bmp) : e.Graphics;
      if (onMono)
      {
        g.Clear(Color.White);
        g.PageScale = 300 / 96f;
      }

      if (this.sets.CurrentGraphType == Graph.Types.Report)
        this.view.DrawReport(g);
      else
        this.view.DrawGraph(g);

      if (onMono)
      {
        // The bitmap is then stretched onto the printer page in millimetres at the page's real
        // size. The bitmap graphics is disposed before the bitmap is drawn.
        var mm = this.view.PageSizeInMm(this.sets.CurrentGraphType);
        g.Dispose();
        e.Graphics.PageUnit = GraphicsUnit.Millimeter;
        e.Graphics.DrawImage(bmp, 0, 0, mm.Width, mm.Height);
        bmp.Dispose();
      }

      e.HasMorePages = false;
    }

    /// <summary>
    /// Skips args[0], the program path. Arguments starting with '-' or '/' are options, and only
    /// the exact, case-sensitive "resetsettings" is recognized; any other option is ignored. Every
    /// remaining argument is taken as a file to open.
    /// </summary>
    private void ProcessArgs()
    {
      var args = Environment.GetCommandLineArgs();

      if (args.Length > 1)
      {
        for (int i = 1; i < args.Length; i++)
        {
          var arg = args[i];

          if (arg[0] == '-' || arg[0] == '/')
          {
            var opt = arg.Substring(1);
            if (opt == "resetsettings")
              this.resetsSettings = true;
          }
          else
            // Kept as a full path, so that the recent-files list still finds it from another folder.
            this.argFiles.Add(Path.GetFullPath(arg));
        }
      }
    }

    /// <summary>
    /// A read error is shown, and the HasData check then decides whether anything is merged.
    /// Merging changes channel counts, so parameters, report menus and analyses are rebuilt, and
    /// the view returns to the acceleration graph.
    /// </summary>
    private void ReadAppendingFile(string filename)
    {
      var apprec = new StrongMotion.Record();

      apprec.MaxContFiles = this.prep.NumOfContinuousFiles;

      try
      {
        apprec.ReadDataFile(filename);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      if (apprec.HasData)
      {
        this.PreprocessData(apprec);

        if (this.prep.AdjustsStartTime &&
          this.rec.StartTime > DateTime.MinValue &&
          apprec.StartTime > DateTime.MinValue)
        {
          // Aligns the two start times by trimming whichever record started earlier. If the
          // appended record began 10 s earlier, diff is 10 and 10 s are cut from its start. If it
          // began later, the main record is cut instead.
          var diff = (this.rec.StartTime - apprec.StartTime).TotalSeconds;
          if (diff > 0)
            apprec.TrimTime(diff, 0);

          else if (diff < 0)
            this.rec.TrimTime(-diff, 0);
        }

        this.rec.AppendData(apprec);

        this.sets.InitStrongMotionParams(this.rec);
        this.AddReportSubMenu();
        this.AnalyzeData();

        this.ShowGraph(Graph.Types.Acc);

        this.ShowParam();
      }
    }

    /// <summary>
    /// The current record is replaced before reading, so after a failed read `rec` is an empty
    /// record and nothing is drawn.
    /// </summary>
    private void ReadInitialFile(string filename)
    {
      this.rec = new StrongMotion.Record();

      this.rec.MaxContFiles = this.prep.NumOfContinuousFiles;

      try
      {
        this.rec.ReadDataFile(filename);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      if (this.rec.HasData)
      {
        this.PreprocessData(this.rec);
        this.sets.InitStrongMotionParams(this.rec);

        // When the new record is from the same station with the same channel count, the previous
        // choice of drawn channels and channel pairs is restored instead of the defaults.
        if (this.rec.Station.Code == this.currentStationCode && this.rec.ChannelCount == this.currentChannelCount)
        {
          this.sets.DrawsChannels = this.currentDrawsChannels;
          this.sets.RelChanPairs = this.currentRelChanPairs;
        }

        this.AddReportSubMenu();
        this.AnalyzeData();

        this.ShowGraph(Graph.Types.Acc);

        this.ShowParam();
      }
    }

    /// <summary>
    /// Fills the selector only for reports that work per channel or per sensor. Sensors are listed
    /// from 1 and are not named. For every other report and for non-report graphs it is hidden.
    /// </summary>
    private void RefreshChanSelector()
    {
      this.refreshing = true;

      this.comboBoxChanSelector.Items.Clear();

      if (this.sets.CurrentGraphType == Graph.Types.Report)
      {
        this.currentReportType = this.sets.Reports[this.sets.CurrentReportIndex].Type;

        switch (this.currentReportType)
        {
          case Report.Types.Channel:
            for (int i = 0; i < this.sets.NumChans; i++)
              this.comboBoxChanSelector.Items.Add(this.sets.ChanLabels[i]);

            this.comboBoxChanSelector.SelectedIndex = this.sets.TargetChannel;
            this.comboBoxChanSelector.Visible = true;
            break;

          case Report.Types.Sensor:
            for (int i = 0; i < this.rec.SensorCount; i++)
              this.comboBoxChanSelector.Items.Add("Sensor" + (i + 1));

            this.comboBoxChanSelector.SelectedIndex = this.sets.TargetSensor;
            this.comboBoxChanSelector.Visible = true;
            break;

          default:
            this.comboBoxChanSelector.Visible = false;
            break;
        }
      }
      else
        this.comboBoxChanSelector.Visible = false;

      this.refreshing = false;
    }

    /// <summary>
    /// Combines the capabilities of every graph on screen: each flag is reset and then turned on if
    /// any graph allows it. A log axis can be reduced and shifted, and magnified only when Max/Min
    /// exceeds 9, so 1–10 can be magnified and 1–5 cannot. A linear axis can be reduced and
    /// magnified but not shifted. pSv and phase graphs can only be shifted. Any type not listed
    /// leaves the flags unchanged.
    /// </summary>
    private void RefreshAmpControls()
    {
      this.reducibleAmpAxis = false;
      this.magnifiableAmpAxis = false;
      this.shiftableAmpAxis = false;

      foreach (var gt in this.graphsContained)
      {
        switch (gt)
        {
          case Graph.Types.Acc:
          case Graph.Types.Vel:
          case Graph.Types.Disp:
          case Graph.Types.FspAmp:
          case Graph.Types.FspReal:
          case Graph.Types.FspImag:
          case Graph.Types.Power:
          case Graph.Types.Sa:
          case Graph.Types.Sv:
          case Graph.Types.Sd:
          case Graph.Types.Sa2D:
          case Graph.Types.Sv2D:
          case Graph.Types.Sd2D:
          case Graph.Types.pSv2D:
          case Graph.Types.Ve:
          case Graph.Types.VepSv:
          case Graph.Types.SaSd:
          case Graph.Types.OrbitAcc:
          case Graph.Types.OrbitVel:
          case Graph.Types.OrbitDisp:
          case Graph.Types.FspRatioAmp:
          case Graph.Types.FspRatioReal:
          case Graph.Types.FspRatioImag:
          case Graph.Types.Cross:
          case Graph.Types.RespRatio:
          case Graph.Types.GroupDelay:
          {
            // Orbit and 2D graphs share the axis settings of their base type, so "OrbitAcc" uses
            // "Acc" and "Sa2D" uses "Sa". The SaSd graph plots Sa against Sd, so it uses both.
            var keys = gt == Graph.Types.SaSd ? new[] { "Sa", "Sd" }
              : new[] { gt.ToString().Replace("Orbit", "").Replace("2D", "") };

            foreach (var t in keys)
            {
              if (this.sets.Axes[t].ScalesInLog)
              {
                this.reducibleAmpAxis = true;
                if (this.sets.Axes[t].Max / this.sets.Axes[t].Min > 9)
                  this.magnifiableAmpAxis = true;
                this.shiftableAmpAxis = true;
              }
              else
              {
                this.reducibleAmpAxis = true;
                this.magnifiableAmpAxis = true;
              }
            }
            break;
          }
          case Graph.Types.pSv:
            this.shiftableAmpAxis = true;
            break;
          case Graph.Types.FspPhase:
          case Graph.Types.FspRatioPhase:
            this.shiftableAmpAxis = true;
            break;
        }
      }

      this.toolStripMenuItemAmpMagnify.Enabled = this.magnifiableAmpAxis;
      this.toolStripButtonMagnifyY.Enabled = this.magnifiableAmpAxis;
      this.toolStripMenuItemAmpReduce.Enabled = this.reducibleAmpAxis;
      this.toolStripButtonReduceY.Enabled = this.reducibleAmpAxis;

      this.toolStripMenuItemAmpUp.Enabled = this.shiftableAmpAxis;
      this.toolStripMenuItemAmpDown.Enabled = this.shiftableAmpAxis;
      this.toolStripButtonDown.Enabled = this.shiftableAmpAxis;
      this.toolStripButtonUp.Enabled = this.shiftableAmpAxis;

      // The parent Amp menu is enabled when at least one of its actions is available.
      this.toolStripMenuItemAmp.Enabled = this.reducibleAmpAxis || this.magnifiableAmpAxis || this.shiftableAmpAxis;
    }
  } // end of class MainForm
} // end of namespace ViewWave
