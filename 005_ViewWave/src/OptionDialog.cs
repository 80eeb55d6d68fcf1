/*
 * Edits a private copy of the viewer's settings on several tabs (axes, appearance, calculation,
 * channels, orbit, reports, output and extra data) and passes copies of it back to the owning
 * MainForm on Apply. The Settings setter clones the caller's object, and OptionDialog_Load builds
 * the font list, sizes the relation columns and then calls InitControls to write every stored
 * value into the controls. While it does this, ignoreUpdates is above zero so that guarded change
 * handlers do not write the same values back. After that, most handlers write a control's new
 * value into sets, and those that affect calculated results also OR a flag into
 * sets.RequiresUpdate. appKey, axisKey and currentRepNo choose which attribute, axis or report the
 * shared controls show, so the list-box and up-down handlers must set them before other handlers
 * read them.
 */
using GraphTool;
using StrongMotion;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;
using static ViewWave.Viewer;
using Utility;
using ViewWave.Properties;

namespace ViewWave
{
    public partial class OptionDialog : Form
    {
        /// <summary>凡例位置。comboBoxLegend の項目の並び順</summary>
        private enum Legends
        {
            /// <summary>
            /// ComboBoxLegend_SelectedIndexChanged compares the combo's SelectedIndex with these
            /// values cast to int, so None must stay 0 and the others must keep the combo's item
            /// order.
            /// </summary>
            None,
            UpperLeft,
            LowerLeft,
            UpperRight,
            LowerRight
        }

        // 編集中の設定(呼び出し元の設定の複製)
        private Settings sets;
        // コードからコントロールを設定している間は 0 より大きい
        private int ignoreUpdates;
        // [外観]タブの対象(Attributes, Typefaces のキー)
        private string appKey;
        // [軸]タブの対象(Axes のキー)
        private string axisKey;
        // 各リストの項目に対応するキー
        private readonly List<string> axisItem = new List<string>();
        private readonly List<string> titleItem = new List<string>();
        /// <summary>
        /// Maps each index of comboBoxRepGraph to a Graph.Types member name, which
        /// ComboBoxRepGraph_SelectedIndexChanged passes to Enum.Parse and also compares as a
        /// string.
        /// </summary>
        private readonly List<string> graphItem = new List<string>();
        // インストールされているフォント名
        private readonly List<string> fonts = new List<string>();
        /// <summary>
        /// Zero-based index into sets.Reports of the report on the Report tab; numericUpDownRepNo
        /// shows it plus one.
        /// </summary>
        private int currentRepNo;
        /// <summary>
        /// Index that OptionDialog_Shown selects in listBoxAxisTarget, which raises that list's
        /// change handler and so sets axisKey.
        /// </summary>
        private int currentAxisIndex;
        /// <summary>
        /// Column width computed in OptionDialog_Load; ListViewChanRel_ColumnWidthChanging forces
        /// both relation columns back to it.
        /// </summary>
        private int listViewChanRelWidth;

        public OptionDialog()
        {
            InitializeComponent();
            // The first showing is centred on the parent. OptionDialog_Shown then switches to
            // Manual, so a later showing of the same instance uses the form's current Location.
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// The settings being edited. The setter keeps a copy, so the caller's settings stay as
        /// they were until it reads this back after OK.
        /// </summary>
        public Settings Settings
        {
            // Returns the working copy itself, so after OK the caller receives the object that the
            // handlers edited.
            get { return sets; }
            set { sets = CloneSettings(value); }
        }

        // A binary copy keeps the members that are not DataMembers (channels, pairs, update flags).
        private static Settings CloneSettings(Settings source)
        {
            // BinaryFormatter needs every type in the settings' object graph to be serializable,
            // or Serialize throws a SerializationException.
            using (MemoryStream stream = new MemoryStream())
            {
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(stream, source);
                // Rewinds to the start so that Deserialize reads the bytes that Serialize has just
                // written.
                stream.Position = 0;
                return (Settings)formatter.Deserialize(stream);
            }
        }

        #region イベント処理メソッド

        private void AddRepToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item's Tag names the report type.
            Report report = new Report();
            // Enum.Parse throws if a menu item's Tag is not exactly a Report.Types member name.
            report.Type = (Report.Types)Enum.Parse(typeof(Report.Types), (string)((ToolStripMenuItem)sender).Tag);
            sets.Reports.Add(report);
            // The new report is the last one, so pointing currentRepNo at it makes
            // RefreshRepControls show it straight away.
            currentRepNo = sets.Reports.Count - 1;
            sets.RequiresUpdate |= Settings.UpdateTargets.Report;
            RefreshRepControls();
        }

        private void ButtonAppBackColor_Click(object sender, EventArgs e)
        {
            // The picker starts from the stored fill at full opacity, because only the RGB part is
            // picked here and the alpha comes from the up-down below.
            colorDialog.Color = Color.FromArgb(255, sets.Attributes[appKey].FillColor);
            if (colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The alpha stays the one shown in numericUpDownAppBackAlpha.
                Color newBackColor = Color.FromArgb((int)numericUpDownAppBackAlpha.Value, colorDialog.Color);
                sets.Attributes[appKey].FillColor = newBackColor;
                buttonAppBackColor.BackColor = newBackColor;
                // Only keys with a Typeface entry have a sample label. RefreshAppSampleFont
                // indexes Typefaces[appKey] and would throw KeyNotFoundException for the other
                // keys.
                if (sets.Typefaces.ContainsKey(appKey))
                {
                    RefreshAppSampleFont();
                }
            }
        }

        private void ButtonAppFontColor_Click(object sender, EventArgs e)
        {
            // Indexes Typefaces[appKey] directly, so this is valid only while appKey has a
            // typeface entry.
            colorDialog.Color = sets.Typefaces[appKey].Color;
            if (colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                sets.Typefaces[appKey].Color = colorDialog.Color;
                RefreshAppSampleFont();
            }
        }

        private void ButtonAppForeColor_Click(object sender, EventArgs e)
        {
            colorDialog.Color = sets.Attributes[appKey].LineColor;
            if (colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                sets.Attributes[appKey].LineColor = colorDialog.Color;
                // The button's background doubles as the swatch of the current line color.
                buttonAppForeColor.BackColor = colorDialog.Color;
            }
        }

        private void ButtonApply_Click(object sender, EventArgs e)
        {
            // The main window gets a copy, so later edits here and Cancel leave it as applied. It
            // recalculates what the flags ask for, so they start again from none here.
            ((MainForm)Owner).ApplySettings(CloneSettings(sets));
            sets.RequiresUpdate = Settings.UpdateTargets.None;
        }

        private void ButtonChanRelAdd_Click(object sender, EventArgs e)
        {
            using (ChannelSelectorDialog channelSelectorDialog = new ChannelSelectorDialog())
            {
                // The selector starts from a new two-element array that holds zeros. Whatever
                // Channels holds after OK is appended as one more relation pair.
                channelSelectorDialog.Channels = new int[2];
                if (channelSelectorDialog.ShowDialog(this, ChannelSelectorDialog.Modes.Relation, sets.ChanLabels)
                    == DialogResult.OK)
                {
                    sets.RelChanPairs.Add(channelSelectorDialog.Channels);
                    sets.RequiresUpdate |= Settings.UpdateTargets.Rel;
                    RefreshChanControls();
                    // The pair was appended, so the last list item is selected to point at it
                    // after the refresh.
                    listViewChanRel.Items[listViewChanRel.Items.Count - 1].Selected = true;
                }
            }
        }

        private void ButtonChanRelEdit_Click(object sender, EventArgs e)
        {
            // EditChanRel reads SelectedIndices[0], so it must not run with nothing selected.
            if (listViewChanRel.SelectedIndices.Count > 0)
            {
                EditChanRel();
            }
        }

        private void ButtonChanRelRemove_Click(object sender, EventArgs e)
        {
            if (listViewChanRel.SelectedIndices.Count > 0)
            {
                // Only the first selected pair is removed, even if more items are selected.
                sets.RelChanPairs.RemoveAt(listViewChanRel.SelectedIndices[0]);
                sets.RequiresUpdate |= Settings.UpdateTargets.Rel;
                // The refresh disables this button when one pair is left.
                RefreshChanControls();
            }
        }

        private void ButtonDeleteExtra_Click(object sender, EventArgs e)
        {
            // A root node is a file; a label node belongs to its parent's file.
            TreeNode node = triStateTreeViewExtra.SelectedNode;
            if (node != null)
            {
                sets.Extras.RemoveAt(node.Level == 0 ? node.Index : node.Parent.Index);
                RefreshTreeView();
            }
        }

        private void ButtonFile_Click(object sender, EventArgs e)
        {
            // Opens the file menu just under the button's lower left corner.
            contextMenuStripFile.Show(buttonFile, 0, buttonFile.Height);
        }

        private void ButtonReadExtra_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = Resources.FilterCsvFiles + "|" + Resources.FilterTextFiles + "|" + Resources.FilterAllFiles;
                // ReadExtraFile stores the folder of each file it accepts, so the next browse
                // starts where the last accepted file was.
                ofd.InitialDirectory = Properties.Settings.Default.ExtraPath;
                ofd.Multiselect = true;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    foreach (string filename in ofd.FileNames)
                    {
                        // Files are read one at a time. An unsupported data type shows an error
                        // for that file and the loop moves on to the next one.
                        ReadExtraFile(filename);
                    }
                }
            }
        }

        private void ButtonRepAdd_Click(object sender, EventArgs e)
        {
            // The menu's items add a report of their type.
            contextMenuStripAddRep.Show(buttonRepAdd, 0, buttonRepAdd.Height);
        }

        private void ButtonRepGraphAdd_Click(object sender, EventArgs e)
        {
            // The new panel copies the one shown and becomes the last one.
            List<Graph> graphs = sets.Reports[currentRepNo].Graphs;
            // The shown panel number is one-based, so Value 2 copies Graphs[1] through the Graph
            // copy constructor.
            graphs.Add(new Graph(graphs[(int)numericUpDownRepGraphNo.Value - 1]));
            // Maximum is raised before Value, because setting Value above Maximum throws
            // ArgumentOutOfRangeException. With three panels this gives Maximum 4 and Value 4, the
            // copy.
            numericUpDownRepGraphNo.Maximum = graphs.Count;
            numericUpDownRepGraphNo.Value = graphs.Count;
            sets.RequiresUpdate |= Settings.UpdateTargets.Report;
            RefreshRepControls();
        }

        private void ButtonRepGraphRemove_Click(object sender, EventArgs e)
        {
            // RefreshRepControls brings the graph number back within the remaining panels.
            sets.Reports[currentRepNo].Graphs.RemoveAt((int)numericUpDownRepGraphNo.Value - 1);
            sets.RequiresUpdate |= Settings.UpdateTargets.Report;
            RefreshRepControls();
        }

        private void ButtonRepLoad_Click(object sender, EventArgs e)
        {
            // LoadReportSettings assigns a new list only when a file loads, so a reference
            // comparison afterwards tells a load apart from a cancel or an error.
            List<Report> oldReports = sets.Reports;
            // The loaded list may be shorter, so its first report is shown.
            currentRepNo = 0;
            LoadReportSettings();
            // After a load, LoadReportSettings has already refreshed the controls. After a cancel
            // or error the list is unchanged, but currentRepNo is now 0, so the refresh shows the
            // first report.
            if (sets.Reports != oldReports)
            {
                // Example: if the main window showed report 3 and the loaded file holds two
                // reports, the index goes back to 0.
                if (sets.CurrentReportIndex >= sets.Reports.Count)
                {
                    sets.CurrentReportIndex = 0;
                }
                sets.RequiresUpdate |= Settings.UpdateTargets.Report;
            }
            else
            {
                RefreshRepControls();
            }
        }

        private void ButtonRepRemove_Click(object sender, EventArgs e)
        {
            sets.Reports.RemoveAt(currentRepNo);
            // The main window finds its report by CurrentReportIndex, which moves with the list.
            if (currentRepNo < sets.CurrentReportIndex)
            {
                // Example: removing report 1 while the main window shows report 3 moves that
                // report to index 2.
                sets.CurrentReportIndex--;
            }
            // The number must be within the list before RefreshRepControls shows it.
            if (currentRepNo >= sets.Reports.Count)
            {
                // Example: removing report 2 of three leaves two reports, so currentRepNo becomes
                // 1.
                currentRepNo = sets.Reports.Count - 1;
            }
            sets.RequiresUpdate |= Settings.UpdateTargets.Report;
            RefreshRepControls();
        }

        private void ButtonRepSave_Click(object sender, EventArgs e)
        {
            SaveReportSettings();
        }

        private void CheckBoxAppBackColor_CheckedChanged(object sender, EventArgs e)
        {
            // Set while ListBoxAppTarget_SelectedIndexChanged shows a stored fill, which must not
            // be replaced by white.
            if (ignoreUpdates > 0)
            {
                return;
            }

            // A transparent fill means no background.
            if (checkBoxAppBackColor.Checked)
            {
                // Turning the background on starts from white with the alpha currently in the
                // up-down. Any earlier fill color is not kept.
                Color newBackColor = Color.FromArgb((int)numericUpDownAppBackAlpha.Value, Color.White);
                sets.Attributes[appKey].FillColor = newBackColor;
                buttonAppBackColor.BackColor = newBackColor;
            }
            else
            {
                sets.Attributes[appKey].FillColor = Color.Transparent;
            }

            SwitchBackColorControlsVisible(checkBoxAppBackColor.Checked);
            if (sets.Typefaces.ContainsKey(appKey))
            {
                RefreshAppSampleFont();
            }
        }

        private void CheckBoxAppFontBold_CheckedChanged(object sender, EventArgs e)
        {
            // ListBoxAppTarget_SelectedIndexChanged sets this box under the guard while it loads a
            // key's typeface.
            if (ignoreUpdates == 0)
            {
                sets.Typefaces[appKey].Bold = checkBoxAppFontBold.Checked;
                RefreshAppSampleFont();
            }
        }

        private void CheckBoxAppFontItalic_CheckedChanged(object sender, EventArgs e)
        {
            if (ignoreUpdates == 0)
            {
                sets.Typefaces[appKey].Italic = checkBoxAppFontItalic.Checked;
                RefreshAppSampleFont();
            }
        }

        private void CheckBoxAxisFix_CheckedChanged(object sender, EventArgs e)
        {
            if (ignoreUpdates == 0)
            {
                // The guard skips the write while ListBoxAxisTarget_SelectedIndexChanged loads the
                // axis values. That handler calls SwitchAxisControlsStatus once at its end.
                sets.Axes[axisKey].FixesScale = checkBoxAxisFix.Checked;
                SwitchAxisControlsStatus();
            }
        }

        private void CheckBoxAxisLog_CheckedChanged(object sender, EventArgs e)
        {
            if (ignoreUpdates == 0)
            {
                // Like the fixed-scale box, this writes and re-evaluates the axis controls only
                // for a user change.
                sets.Axes[axisKey].ScalesInLog = checkBoxAxisLog.Checked;
                SwitchAxisControlsStatus();
            }
        }

        private void CheckBoxCalcRespMultiDamp_CheckedChanged(object sender, EventArgs e)
        {
            // Has no ignoreUpdates guard, so the assignment in InitControls also sets the Resp
            // flag. OptionDialog_Load clears all flags after InitControls.
            sets.Resp.IsMultiDamping = checkBoxCalcRespMultiDamp.Checked;
            RefreshRespControls(sets.Resp.IsMultiDamping);
            sets.RequiresUpdate |= Settings.UpdateTargets.Resp;
        }

        private void CheckBoxCalcRespPeriodLog_CheckedChanged(object sender, EventArgs e)
        {
            // Also runs when InitControls sets the box, which sets the flag until
            // OptionDialog_Load clears it.
            sets.Resp.DividesPeriodInGeo = checkBoxCalcRespPeriodLog.Checked;
            sets.RequiresUpdate |= Settings.UpdateTargets.Resp;
        }

        private void CheckBoxChanWave_CheckStateChanged(object sender, EventArgs e)
        {
            if (ignoreUpdates > 0)
            {
                return;
            }

            // Checked draws every channel; the other states, which a click reaches from Checked,
            // draw none.
            bool draws = checkBoxChanWave.CheckState == CheckState.Checked;
            // Raised so that ListViewChanWave_ItemChecked returns at once for each item checked
            // here, instead of rescanning the whole list every time.
            ignoreUpdates++;
            for (int i = 0; i < listViewChanWave.Items.Count; i++)
            {
                listViewChanWave.Items[i].Checked = draws;
                // DrawsChannels is indexed in parallel with the list items, one entry per channel.
                sets.DrawsChannels[i] = draws;
            }
            ignoreUpdates--;

            UpdateCheckOfChanWave();
            sets.RequiresUpdate |= Settings.UpdateTargets.Channel;
        }

        private void CheckBoxMisc_CheckedChanged(object sender, EventArgs e)
        {
            // The check box's Tag names a bool property of the settings.
            CheckBox checkBox = (CheckBox)sender;
            // GetProperty returns null for a name that matches no public property, and the
            // SetValue call would then throw, so each Tag must spell a bool property of Settings
            // exactly.
            sets.GetType().GetProperty(checkBox.Tag.ToString()).SetValue(sets, checkBox.Checked);
        }

        private void CheckBoxRep_CheckedChanged(object sender, EventArgs e)
        {
            if (ignoreUpdates > 0)
            {
                return;
            }

            // The check box's Tag names a bool property of the graph shown.
            CheckBox checkBox = (CheckBox)sender;
            // The graph number is one-based, so the panel shown is Graphs[Value - 1] of the
            // current report.
            Graph graph = sets.Reports[currentRepNo].Graphs[(int)numericUpDownRepGraphNo.Value - 1];
            graph.GetType().GetProperty(checkBox.Tag.ToString()).SetValue(graph, checkBox.Checked);
            sets.RequiresUpdate |= Settings.UpdateTargets.Report;
        }

        private void ComboBoxAccUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo's item order must match the AccUnits values, because the index is cast
            // straight to the enum.
            sets.AccUnit = (ViewWave.Settings.AccUnits)comboBoxAccUnit.SelectedIndex;
            // The unit setter rewrites the axis units, the shown one among them.
            textBoxAxisUnit.Text = sets.Axes[axisKey].Unit;
        }

        private void ComboBoxAppFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no item is selected, and nothing is written in that case.
            if (ignoreUpdates == 0 && comboBoxAppFont.SelectedIndex >= 0)
            {
                sets.Typefaces[appKey].Name = (string)comboBoxAppFont.SelectedItem;
                RefreshAppSampleFont();
            }
        }

        private void ComboBoxAppStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ignoreUpdates == 0)
            {
                // The item order must match the DashStyle values, because the index is cast
                // straight to DashStyle.
                sets.Attributes[appKey].LineStyle = (System.Drawing.Drawing2D.DashStyle)comboBoxAppStyle.SelectedIndex;
            }
        }

        private void ComboBoxCalcFourScope_SelectedIndexChanged(object sender, EventArgs e)
        {
            // InitControls fills this combo from Enum.GetNames, which lists names in value order,
            // so the cast holds while the enum values run from 0 without gaps.
            sets.FourierTimeMode = (Settings.FourierTimeModes)comboBoxCalcFourScope.SelectedIndex;
            // Only the fixed mode reads the start and length.
            bool isFixed = sets.FourierTimeMode == Settings.FourierTimeModes.Fixed;
            labelCalcFourTime.Enabled = isFixed;
            textBoxCalcFourTimeStart.Enabled = isFixed;
            textBoxCalcFourTimeLength.Enabled = isFixed;
            sets.RequiresUpdate |= Settings.UpdateTargets.Four;
        }

        private void ComboBoxCalcIntegMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The same value-order rule as for the Fourier combo applies, because InitControls
            // fills this combo from Enum.GetNames of IntegMethods.
            sets.Integ.IntegMethod = (StrongMotion.IntegMethods)((ComboBox)sender).SelectedIndex;
            switch (sets.Integ.IntegMethod)
            {
                case StrongMotion.IntegMethods.Fft: // Butterworth
                case StrongMotion.IntegMethods.Latice: // use lowcut frequency 
                    labelCalcIntegLowcut.Enabled = true;
                    textBoxCalcIntegLowcut.Enabled = true;
                    // Fft and Latice both use the low-cut frequency, and only Fft also uses the
                    // Butterworth order. The velocity, displacement and baseline fields are turned
                    // off.
                    labelCalcIntegButOrder.Enabled = sets.Integ.IntegMethod == StrongMotion.IntegMethods.Fft;
                    textBoxCalcIntegButOrder.Enabled = labelCalcIntegButOrder.Enabled;
                    labelCalcIntegVel.Enabled = false;
                    labelCalcIntegVelFreq.Enabled = false;
                    textBoxCalcIntegVelFreq.Enabled = false;
                    labelCalcIntegVelDamp.Enabled = false;
                    textBoxCalcIntegVelDamp.Enabled = false;
                    labelCalcIntegDisp.Enabled = false;
                    labelCalcIntegDispFreq.Enabled = false;
                    textBoxCalcIntegDispFreq.Enabled = false;
                    labelCalcIntegDispDamp.Enabled = false;
                    textBoxCalcIntegDispDamp.Enabled = false;
                    labelCalcIntegBaseline.Enabled = false;
                    labelCalcIntegBaselineTarget.Enabled = false;
                    ComboBoxCalcIntegBaselineTarget.Enabled = false;
                    labelCalcIntegBaselineOrder.Enabled = false;
                    TextBoxCalcIntegBaselineOrder.Enabled = false;
                    break;
                // Sdof enables the frequency and damping fields for velocity and displacement and
                // turns off the filter and baseline fields.
                case StrongMotion.IntegMethods.Sdof:
                    labelCalcIntegLowcut.Enabled = false;
                    textBoxCalcIntegLowcut.Enabled = false;
                    labelCalcIntegButOrder.Enabled = false;
                    textBoxCalcIntegButOrder.Enabled = false;
                    labelCalcIntegVel.Enabled = true;
                    labelCalcIntegVelFreq.Enabled = true;
                    textBoxCalcIntegVelFreq.Enabled = true;
                    labelCalcIntegVelDamp.Enabled = true;
                    textBoxCalcIntegVelDamp.Enabled = true;
                    labelCalcIntegDisp.Enabled = true;
                    labelCalcIntegDispFreq.Enabled = true;
                    textBoxCalcIntegDispFreq.Enabled = true;
                    labelCalcIntegDispDamp.Enabled = true;
                    textBoxCalcIntegDispDamp.Enabled = true;
                    labelCalcIntegBaseline.Enabled = false;
                    labelCalcIntegBaselineTarget.Enabled = false;
                    ComboBoxCalcIntegBaselineTarget.Enabled = false;
                    labelCalcIntegBaselineOrder.Enabled = false;
                    TextBoxCalcIntegBaselineOrder.Enabled = false;
                    break;
                // Trapezoid enables only the baseline target and baseline order fields.
                case StrongMotion.IntegMethods.Trapezoid:
                    labelCalcIntegLowcut.Enabled = false;
                    textBoxCalcIntegLowcut.Enabled = false;
                    labelCalcIntegButOrder.Enabled = false;
                    textBoxCalcIntegButOrder.Enabled = false;
                    labelCalcIntegVel.Enabled = false;
                    labelCalcIntegVelFreq.Enabled = false;
                    textBoxCalcIntegVelFreq.Enabled = false;
                    labelCalcIntegVelDamp.Enabled = false;
                    textBoxCalcIntegVelDamp.Enabled = false;
                    labelCalcIntegDisp.Enabled = false;
                    labelCalcIntegDispFreq.Enabled = false;
                    textBoxCalcIntegDispFreq.Enabled = false;
                    labelCalcIntegDispDamp.Enabled = false;
                    textBoxCalcIntegDispDamp.Enabled = false;
                    labelCalcIntegBaseline.Enabled = true;
                    labelCalcIntegBaselineTarget.Enabled = true;
                    ComboBoxCalcIntegBaselineTarget.Enabled = true;
                    labelCalcIntegBaselineOrder.Enabled = true;
                    TextBoxCalcIntegBaselineOrder.Enabled = true;
                    break;
                default: // None
                    labelCalcIntegLowcut.Enabled = false;
                    textBoxCalcIntegLowcut.Enabled = false;
                    labelCalcIntegButOrder.Enabled = false;
                    textBoxCalcIntegButOrder.Enabled = false;
                    labelCalcIntegVel.Enabled = false;
                    labelCalcIntegVelFreq.Enabled = false;
                    textBoxCalcIntegVelFreq.Enabled = false;
                    labelCalcIntegVelDamp.Enabled = false;
                    textBoxCalcIntegVelDamp.Enabled = false;
                    labelCalcIntegDisp.Enabled = false;
                    labelCalcIntegDispFreq.Enabled = false;
                    textBoxCalcIntegDispFreq.Enabled = false;
                    labelCalcIntegDispDamp.Enabled = false;
                    textBoxCalcIntegDispDamp.Enabled = false;
                    labelCalcIntegBaseline.Enabled = false;
                    labelCalcIntegBaselineTarget.Enabled = false;
                    ComboBoxCalcIntegBaselineTarget.Enabled = false;
                    labelCalcIntegBaselineOrder.Enabled = false;
                    TextBoxCalcIntegBaselineOrder.Enabled = false;
                    break;
            }

            sets.RequiresUpdate |= Settings.UpdateTargets.Integ;
        }

        private void ComboBoxChanOrbitX_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Element 0 of OrbitChanPair is the X channel and element 1 the Y channel. The combo
            // index is stored directly as a channel index.
            sets.OrbitChanPair[0] = ((ComboBox)sender).SelectedIndex;
            sets.RequiresUpdate |= Settings.UpdateTargets.Orbit;
        }

        private void ComboBoxChanOrbitY_SelectedIndexChanged(object sender, EventArgs e)
        {
            sets.OrbitChanPair[1] = ((ComboBox)sender).SelectedIndex;
            sets.RequiresUpdate |= Settings.UpdateTargets.Orbit;
        }

        private void ComboBoxChanResp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sets the Channel flag rather than Resp, although the value belongs to the response
            // settings.
            sets.Resp.MultiDampingChannel = comboBoxChanResp.SelectedIndex;
            sets.RequiresUpdate |= Settings.UpdateTargets.Channel;
        }

        private void ComboBoxDispUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sets no update flag, unlike the calculation handlers.
            sets.DispUnit = (ViewWave.Settings.DispUnits)comboBoxDispUnit.SelectedIndex;
        }

        private void ComboBoxGraphTitle_SelectedIndexChanged(object sender, EventArgs e)
        {
            string target = titleItem[comboBoxGraphTitle.SelectedIndex];
            // Shows the stored title of the chosen graph type. titleItem maps the combo index back
            // to the GraphTitles key.
            textBoxGraphTitle.Text = sets.GraphTitles[target];
        }

        private void ComboBoxGrid_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo index is cast to GridTypes, so the item order must match that enum.
            sets.GridType = (GridTypes)comboBoxGrid.SelectedIndex;
        }

        private void ComboBoxLegend_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Maps the combo's own order to GraphTool Positions. Any index outside the four cases,
            // including -1, stores None.
            switch (comboBoxLegend.SelectedIndex)
            {
                case (int)Legends.UpperLeft:
                    sets.LegPosition = Positions.TopLeft;
                    break;

                case (int)Legends.LowerLeft:
                    sets.LegPosition = Positions.BottomLeft;
                    break;

                case (int)Legends.UpperRight:
                    sets.LegPosition = Positions.TopRight;
                    break;

                case (int)Legends.LowerRight:
                    sets.LegPosition = Positions.BottomRight;
                    break;

                default: // None
                    sets.LegPosition = Positions.None;
                    break;
            }
        }

        private void ComboBoxMark_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ignoreUpdates == 0)
            {
                // The index is cast to MarkTypes, so the item order must match that enum.
                sets.Attributes[appKey].MarkType = (MarkTypes)comboBoxMark.SelectedIndex;
            }
        }

        private void ComboBoxOrbitType_SelectedIndexChanged(object sender, EventArgs e)
        {
            sets.OrbitMode = (OrbitModes)comboBoxOrbitMode.SelectedIndex;
            // Fixed enables the start and length fields, and Multi also enables the column count
            // and interval. All and Sync turn them all off. A value outside these four leaves the
            // enabled states unchanged.
            switch (sets.OrbitMode)
            {
                case OrbitModes.All:
                case OrbitModes.Sync:
                    labelOrbitColumns.Enabled = false;
                    labelOrbitTimeInterval.Enabled = false;
                    labelOrbitTimeStart.Enabled = false;
                    labelOrbitTimeLength.Enabled = false;
                    textBoxOrbitColumns.Enabled = false;
                    textBoxOrbitTimeInterval.Enabled = false;
                    textBoxOrbitTimeStart.Enabled = false;
                    textBoxOrbitTimeLength.Enabled = false;
                    break;

                case OrbitModes.Fixed:
                    labelOrbitColumns.Enabled = false;
                    labelOrbitTimeInterval.Enabled = false;
                    labelOrbitTimeStart.Enabled = true;
                    labelOrbitTimeLength.Enabled = true;
                    textBoxOrbitColumns.Enabled = false;
                    textBoxOrbitTimeInterval.Enabled = false;
                    textBoxOrbitTimeStart.Enabled = true;
                    textBoxOrbitTimeLength.Enabled = true;
                    break;

                case OrbitModes.Multi:
                    labelOrbitColumns.Enabled = true;
                    labelOrbitTimeInterval.Enabled = true;
                    labelOrbitTimeStart.Enabled = true;
                    labelOrbitTimeLength.Enabled = true;
                    textBoxOrbitColumns.Enabled = true;
                    textBoxOrbitTimeInterval.Enabled = true;
                    textBoxOrbitTimeStart.Enabled = true;
                    textBoxOrbitTimeLength.Enabled = true;
                    break;
            }

            sets.RequiresUpdate |= Settings.UpdateTargets.Orbit;
        }

        private void ComboBoxRepGraph_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The one-based panel number is converted into an index into Graphs.
            int gno = (int)numericUpDownRepGraphNo.Value - 1;
            string graphType = graphItem[comboBoxRepGraph.SelectedIndex];
            sets.Reports[currentRepNo].Graphs[gno].Type = (Graph.Types)Enum.Parse(typeof(Graph.Types), graphType);

            // A Text panel has no title, legend or axes, so its component check boxes are hidden.
            if (graphType == "Text")
            {
                labelRepComp.Visible = false;
                checkBoxRepTitle.Visible = false;
                checkBoxRepLegend.Visible = false;
                checkBoxRepXAxis.Visible = false;
                checkBoxRepYAxis.Visible = false;
            }
            else
            {
                labelRepComp.Visible = true;
                checkBoxRepTitle.Visible = true;
                checkBoxRepLegend.Visible = true;
                checkBoxRepXAxis.Visible = true;
                checkBoxRepYAxis.Visible = true;
            }

            // The legend option is disabled for acceleration, velocity and displacement panels and
            // their orbit forms. The names are the Graph.Types member names compared as strings.
            if (graphType == "Acc" || graphType == "Vel" || graphType == "Disp" ||
                graphType == "OrbitAcc" || graphType == "OrbitVel" || graphType == "OrbitDisp")
            {
                checkBoxRepLegend.Enabled = false;
            }
            else
            {
                checkBoxRepLegend.Enabled = true;
            }
        }

        private void EditChanRel()
        {
            // Uses the first selected item; callers must make sure that one exists.
            int index = listViewChanRel.SelectedIndices[0];
            using (ChannelSelectorDialog channelSelectorDialog = new ChannelSelectorDialog())
            {
                channelSelectorDialog.Channels = sets.RelChanPairs[index];
                if (channelSelectorDialog.ShowDialog(this, ChannelSelectorDialog.Modes.Relation, sets.ChanLabels)
                    == DialogResult.OK)
                {
                    // The pair from the selector replaces the stored one at the same index, so the
                    // order of the relation list is kept.
                    sets.RelChanPairs[index] = channelSelectorDialog.Channels;
                    sets.RequiresUpdate |= Settings.UpdateTargets.Rel;
                    RefreshChanControls();
                    listViewChanRel.Items[index].Selected = true;
                }
            }
        }

        private void InitControls()
        {
            // Returns at once when no settings were assigned before the form loads.
            if (sets == null)
            {
                return;
            }

            // Held for the whole fill. Guarded handlers skip their writes, while unguarded ones
            // still run and may set update flags.
            ignoreUpdates++;

            // [軸の設定]タブのコントロールを設定
            listBoxAxisTarget.Items.Clear();
            axisItem.Clear();
            // axisItem is filled in the same order as the list, so a list index maps back to its
            // Axes key.
            foreach (string axisType in sets.Axes.Keys)
            {
                listBoxAxisTarget.Items.Add(Description.GraphDesc[axisType]);
                axisItem.Add(axisType);
            }

            listBoxAxisTarget.SelectedIndex = 0; // =listBoxAxisTarget_SelectedIndexChangedイベントが呼ばれてSwitchAxisControlsStatus(); 
            comboBoxAccUnit.SelectedIndex = (int)sets.AccUnit;
            comboBoxDispUnit.SelectedIndex = (int)sets.DispUnit;
            comboBoxLegend.SelectedIndex = PositionToIndex(sets.LegPosition);
            comboBoxGrid.SelectedIndex = (int)sets.GridType;
            // The periods are shown as one comma-separated line.
            textBoxPeriodsSaSd.Text = string.Join(",", sets.PeriodsSaSd);

            // [その他]タブのコントロールを設定
            // フォント設定
            comboBoxAppFont.Items.Clear();
            // fonts must already be filled, which OptionDialog_Load does before it calls this
            // method.
            foreach (string facename in fonts)
            {
                comboBoxAppFont.Items.Add(facename);
            }

            listBoxAppTarget.Items.Clear();
            foreach (string target in sets.Attributes.Keys)
            {
                listBoxAppTarget.Items.Add(target);
            }

            // Raises ListBoxAppTarget_SelectedIndexChanged, which sets appKey and selects the
            // stored font name in comboBoxAppFont, so the font items have to be added first.
            listBoxAppTarget.SelectedIndex = 0;

            // 大きさ設定
            foreach (Control item in tabPageSize.Controls)
            {
                // Each text box on the size tab has a Tag that names a Settings property, and its
                // value is shown as text. Other controls there are skipped.
                if (item is TextBox)
                {
                    string propName = item.Tag.ToString();
                    PropertyInfo sizeProp = sets.GetType().GetProperty(propName);
                    ((TextBox)item).Text = sizeProp.GetValue(sets).ToString();
                }
            }

            // [計算]タブのコントロールを設定
            comboBoxCalcIntegMethod.Items.Clear();
            // The captions come from Description.IntegMethodDesc by member name, so every
            // IntegMethods name needs an entry there.
            foreach (string item in Enum.GetNames(typeof(StrongMotion.IntegMethods)))
            {
                comboBoxCalcIntegMethod.Items.Add(Description.IntegMethodDesc[item]);
            }

            // Raises ComboBoxCalcIntegMethod_SelectedIndexChanged, which sets the enabled state of
            // the integration fields for the stored method.
            comboBoxCalcIntegMethod.SelectedIndex = (int)sets.Integ.IntegMethod;

            ComboBoxCalcIntegBaselineTarget.Items.Clear();
            foreach (string item in Enum.GetNames(typeof(StrongMotion.IntegBaselineTarget)))
            {
                ComboBoxCalcIntegBaselineTarget.Items.Add(Description.IntegBaselineTarget[item]);
            }

            ComboBoxCalcIntegBaselineTarget.SelectedIndex = (int)sets.Integ.BaselineTarget;

            foreach (Control item in groupBoxCalcInteg.Controls)
            {
                if (item is TextBox)
                {
                    // Each text box in the integration group is bound through its Tag to a
                    // property of sets.Integ.
                    string propName = item.Tag.ToString();
                    PropertyInfo integProp = sets.Integ.GetType().GetProperty(propName);
                    ((TextBox)item).Text = integProp.GetValue(sets.Integ).ToString();
                }
            }

            checkBoxCalcRemoveDCOffset.Checked = sets.RemoveDCOffsetFromVelDisp;

            comboBoxCalcFourScope.Items.Clear();
            foreach (string name in Enum.GetNames(typeof(Settings.FourierTimeModes)))
            {
                comboBoxCalcFourScope.Items.Add(Description.FourierModeDesc[name]);
            }

            comboBoxCalcFourScope.SelectedIndex = (int)sets.FourierTimeMode;
            textBoxCalcFourTimeStart.Text = sets.Four.TimeStart.ToString();
            textBoxCalcFourTimeLength.Text = sets.Four.TimeLength.ToString();
            textBoxCalcFourParzen.Text = sets.Four.ParzenWidth.ToString();
            foreach (Control item in groupBoxCalcResp.Controls)
            {
                if (item is TextBox)
                {
                    string propName = item.Tag.ToString();
                    // Text boxes in the response group whose Tag is empty are not bound to a Resp
                    // property here.
                    if (propName != "")
                    {
                        PropertyInfo respProp = sets.Resp.GetType().GetProperty(propName);
                        ((TextBox)item).Text = respProp.GetValue(sets.Resp).ToString();
                    }
                }
            }

            checkBoxCalcRespPeriodLog.Checked = sets.Resp.DividesPeriodInGeo;
            checkBoxCalcRespMultiDamp.Checked = sets.Resp.IsMultiDamping;
            textBoxCalcRespMultiDamp.Text = string.Join(",", sets.Resp.MultiDampingRatios);
            // The multi-damping box is placed on the spot of the single-damping box, so the two
            // share one position on the tab.
            textBoxCalcRespMultiDamp.Location = textBoxCalcRespRespDamp.Location;
            RefreshRespControls(sets.Resp.IsMultiDamping); // チェックボックスの状態に合わせてコントロールのステータスを調整

            // [チャンネル]タブのコントロールを設定
            buttonChan3d.Enabled = (sets.NumChans > 1);
            RefreshChanControls();

            // [Orbit]タブのコントロールを設定
            comboBoxOrbitMode.Items.Clear();
            foreach (string name in Enum.GetNames(typeof(OrbitModes)))
            {
                comboBoxOrbitMode.Items.Add(Description.OrbitModeDesc[name]);
            }

            comboBoxOrbitMode.SelectedIndex = (int)sets.OrbitMode;
            textBoxOrbitColumns.Text = sets.OrbitNumColumns.ToString();
            textBoxOrbitTimeInterval.Text = sets.OrbitTimeInterval.ToString();
            textBoxOrbitTimeStart.Text = sets.OrbitTimeStart.ToString();
            textBoxOrbitTimeLength.Text = sets.OrbitTimeLength.ToString();

            // [Report]タブのコントロールを設定
            currentRepNo = 0;
            RefreshRepControls();

            // [フィルタ]タブのコントロールを設定
            checkBoxUsePeriod.Checked = sets.PlotsWithPeriod;

            // [出力]タブのコントロールを設定
            // [出力]タブ許容値と図表示部を設定
            comboBoxGraphTitle.Items.Clear();
            titleItem.Clear();
            foreach (string target in sets.GraphTitles.Keys)
            {
                comboBoxGraphTitle.Items.Add(Description.GraphDesc[target]);
                titleItem.Add(target);
            }

            // Raises ComboBoxGraphTitle_SelectedIndexChanged, which shows the first stored title
            // in textBoxGraphTitle.
            comboBoxGraphTitle.SelectedIndex = 0;
            checkBoxDrawTitle.Checked = sets.DrawsGraphTitle;
            textBoxInterval.Text = sets.WaveInterval.ToString();
            checkBoxFixInterval.Checked = sets.FixesWaveInterval;
            checkBoxClipGraph.Checked = sets.ClipsGraph;
            checkBoxUseEmfPlus.Checked = sets.UsesEmfPlus;
            checkBoxOverlay.Checked = sets.OverlaysWaves;
            textBoxWaveShiftRate.Text = sets.WaveShiftRate.ToString();
            checkBoxOneSide.Checked = sets.PlotsOneSideAutoCor;
            checkBoxPeriodsSaSd.Checked = sets.PlotsPeriodsOnSaSd;
            checkBoxCircle.Checked = sets.PlotsCircleOnOrbit;
            checkBoxSaveSetting.Checked = sets.SavesSettingsAtEnd;
            checkBoxMarkPeak.Checked = sets.MarksPeak;
            checkBoxForceLinearSaSd.Checked = sets.ForcesLinearSaSd;
            checkBoxUsesDayOfTime.Checked = sets.UsesTimeOfDay;

            // 拡張データ
            RefreshTreeView();

            ignoreUpdates--;
        }

        private void ListBoxAppTarget_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list holds the Attributes keys as they are, so the shown text is the key itself.
            appKey = ((ListBox)sender).SelectedItem.ToString();

            // Guards the control writes below so that the appearance handlers do not copy these
            // values back or repaint the sample.
            ignoreUpdates++;

            numericUpDownAppWidth.Value = (decimal)sets.Attributes[appKey].LineWidth;
            buttonAppForeColor.BackColor = sets.Attributes[appKey].LineColor;
            comboBoxAppStyle.SelectedIndex = (int)sets.Attributes[appKey].LineStyle;
            comboBoxMark.SelectedIndex = (int)sets.Attributes[appKey].MarkType;
            numericUpDownMarkSize.Value = (decimal)sets.Attributes[appKey].MarkSize;

            switch (appKey)
            {
                case "Frame":
                case "Legend":
                case "PeakMark":
                    // Only Frame, Legend and PeakMark offer a background. A Transparent fill means
                    // the option is off.
                    if (sets.Attributes[appKey].FillColor == Color.Transparent)
                    {
                        checkBoxAppBackColor.Checked = false;
                        checkBoxAppBackColor.Visible = true;
                        SwitchBackColorControlsVisible(false);
                    }
                    else
                    {
                        checkBoxAppBackColor.Checked = true;
                        checkBoxAppBackColor.Visible = true;
                        buttonAppBackColor.BackColor = sets.Attributes[appKey].FillColor;
                        // The up-down takes the alpha of the stored fill, so its value and the
                        // swatch stay consistent.
                        numericUpDownAppBackAlpha.Value = sets.Attributes[appKey].FillColor.A;
                        SwitchBackColorControlsVisible(true);
                    }

                    break;

                default:
                    checkBoxAppBackColor.Visible = false;
                    SwitchBackColorControlsVisible(false);
                    break;
            }

            // Only Frame, Axis, Grid and Legend have Typefaces entries. For other keys the font
            // group is disabled and no typeface is read.
            switch (appKey)
            {
                case "Frame":
                case "Axis":
                case "Grid":
                case "Legend":
                    RefreshAppSampleFont();
                    comboBoxAppFont.SelectedItem = sets.Typefaces[appKey].Name;
                    numericUpDownAppFontSize.Value = (decimal)sets.Typefaces[appKey].Point;
                    checkBoxAppFontBold.Checked = sets.Typefaces[appKey].Bold;
                    checkBoxAppFontItalic.Checked = sets.Typefaces[appKey].Italic;
                    groupBoxAppFont.Enabled = true;
                    break;

                default:
                    groupBoxAppFont.Enabled = false;
                    break;
            }

            // The mark settings are editable only for PeakMark.
            if (appKey == "PeakMark")
            {
                groupBoxMark.Enabled = true;
            }
            else
            {
                groupBoxMark.Enabled = false;
            }

            ignoreUpdates--;
        }

        private void ListBoxAxisTarget_SelectedIndexChanged(object sender, EventArgs e)
        {
            // axisItem maps the list index to the Axes key in the same order that InitControls
            // added them.
            axisKey = axisItem[((ListBox)sender).SelectedIndex];

            ignoreUpdates++;
            textBoxAxisMin.Text = sets.Axes[axisKey].Min.ToString();
            textBoxAxisMax.Text = sets.Axes[axisKey].Max.ToString();
            textBoxAxisMajorTick.Text = sets.Axes[axisKey].MajorTick.ToString();
            textBoxAxisMinorTick.Text = sets.Axes[axisKey].MinorTick.ToString();
            checkBoxAxisLog.Checked = sets.Axes[axisKey].ScalesInLog;
            checkBoxAxisFix.Checked = sets.Axes[axisKey].FixesScale;
            textBoxAxisLabel.Text = sets.Axes[axisKey].Label;
            textBoxAxisUnit.Text = sets.Axes[axisKey].Unit;
            ignoreUpdates--;

            // Runs after the guard is lowered so that the control states are worked out once, with
            // all of the axis values already in place.
            SwitchAxisControlsStatus();
        }

        private void ListViewChanRel_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // アイテムを選択した時にも幅が変わるのを防ぐ
            e.NewWidth = listViewChanRelWidth;
            // Cancelling the change keeps both columns at the width computed in OptionDialog_Load,
            // so the user cannot resize them.
            e.Cancel = true;
        }

        private void ListViewChanRel_DoubleClick(object sender, EventArgs e)
        {
            // Edits whichever pair is first in the current selection.
            EditChanRel();
        }

        private void ListViewChanWave_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Label is null when the edit is cancelled, and the stored name is then left as it
            // was.
            if (e.Label != null)
            {
                if (e.Label.Length == 0)
                {
                    e.CancelEdit = true;
                    MessageBox.Show(Resources.OptWarnLabelEmpty, Resources.MsgBoxTitleWarn,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // The focused item's index is taken as the channel index into ChanLabels.
                    int index = listViewChanWave.FocusedItem.Index;
                    sets.ChanLabels[index] = e.Label;
                    sets.RequiresUpdate |= Settings.UpdateTargets.Label;
                    RefreshChanControls();
                }
            }
        }

        private void ListViewChanWave_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (ignoreUpdates > 0)
            {
                return;
            }

            // Rescans every item instead of only the changed one, so DrawsChannels fully matches
            // the list after each click.
            for (int i = 0; i < listViewChanWave.Items.Count; i++)
            {
                if (listViewChanWave.Items[i] != null)
                {
                    sets.DrawsChannels[i] = listViewChanWave.Items[i].Checked;
                }
            }

            // Brings the check box for all channels in line with the item checks.
            UpdateCheckOfChanWave();
            sets.RequiresUpdate |= Settings.UpdateTargets.Channel;
        }

        private void ListViewChanWave_KeyUp(object sender, KeyEventArgs e)
        {
            var lview = (ListView)sender;
            // F2 starts editing only when label editing is on and an item has focus.
            if (e.KeyCode == Keys.F2 && lview.FocusedItem != null && lview.LabelEdit)
            {
                lview.FocusedItem.BeginEdit();
            }
        }

        private void LoadReportSettings()
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = Resources.OptLoadRepSetting;
                ofd.Filter = Resources.FilterXmlFiles;
                ofd.InitialDirectory = Properties.Settings.Default.SettingPath;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    string filename = ofd.FileName;
                    List<Report> newReports;

                    using (FileStream readXml = new FileStream(filename, FileMode.Open, FileAccess.Read))
                    {
                        XmlDictionaryReader reader =
                        XmlDictionaryReader.CreateTextReader(readXml, new XmlDictionaryReaderQuotas());
                        DataContractSerializer deserializer = new DataContractSerializer(typeof(List<Report>));

                        try
                        {
                            // With verifyObjectName true, the root element must match the data
                            // contract name of List<Report>, otherwise a SerializationException is
                            // raised.
                            newReports = (List<Report>)deserializer.ReadObject(reader, true);
                        }
                        catch (SerializationException se)
                        {
                            // On failure the method returns before anything is assigned, so
                            // sets.Reports and the stored folder stay as they were.
                            MessageBox.Show(string.Format(Resources.OptErrorInvalidReport, filename) + Environment.NewLine + se.Message,
                                 Resources.MsgBoxTitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    // The folder is remembered only after a successful load.
                    Properties.Settings.Default.SettingPath = Path.GetDirectoryName(filename);
                    sets.Reports = newReports;
                    RefreshRepControls();
                }
            }
        }

        private void LoadSettings()
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = Resources.OptLoadSetting;
                ofd.Filter = Resources.FilterXmlFiles;
                ofd.InitialDirectory = Properties.Settings.Default.SettingPath;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    string filename = ofd.FileName;
                    // A null result is treated as a failed load, and the current settings are
                    // kept.
                    Settings loadedSets = Settings.LoadFromXmlFile(filename);
                    if (loadedSets != null)
                    {
                        // Asks the main window to recalculate everything tied to data members,
                        // since every stored value may have changed.
                        loadedSets.RequiresUpdate = Settings.UpdateTargets.DataMember;
                        // Channel count, labels, drawing flags, pairs, targets and the current
                        // graph and report describe the loaded waveform, so they are copied from
                        // the current settings rather than taken from the file.
                        loadedSets.NumChans = sets.NumChans;
                        loadedSets.ChanLabels = sets.ChanLabels;
                        loadedSets.DrawsChannels = sets.DrawsChannels;
                        loadedSets.RelChanPairs = sets.RelChanPairs;
                        loadedSets.OrbitChanPair = sets.OrbitChanPair;
                        loadedSets.TargetChannel = sets.TargetChannel;
                        loadedSets.TargetSensor = sets.TargetSensor;
                        loadedSets.CurrentGraphType = sets.CurrentGraphType;
                        loadedSets.CurrentReportIndex = sets.CurrentReportIndex;

                        sets = loadedSets;
                        // InitControls refills every tab from the new object and resets the Report
                        // tab to the first report.
                        InitControls();

                        Properties.Settings.Default.SettingPath = Path.GetDirectoryName(filename);
                    }
                }
            }
        }

        private void NumericUpDownAppBackAlpha_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the stored RGB and replaces only the alpha; for example, a fill of 128,255,0,0
            // with 200 in the box becomes 200,255,0,0. When ListBoxAppTarget sets this box, it
            // writes back the stored alpha unchanged.
            Color newBackColor = Color.FromArgb((byte)numericUpDownAppBackAlpha.Value, sets.Attributes[appKey].FillColor);
            sets.Attributes[appKey].FillColor = newBackColor;
            buttonAppBackColor.BackColor = newBackColor;
        }

        private void NumericUpDownAppFontSize_ValueChanged(object sender, EventArgs e)
        {
            // Has no guard. When ListBoxAppTarget loads the size, the same value is written back
            // and the sample is redrawn.
            sets.Typefaces[appKey].Point = (float)numericUpDownAppFontSize.Value;
            RefreshAppSampleFont();
        }

        private void NumericUpDownAppWidth_ValueChanged(object sender, EventArgs e)
        {
            // Has no guard, so loading a key's width writes the same value back.
            sets.Attributes[appKey].LineWidth = (float)((NumericUpDown)sender).Value;
        }

        private void NumericUpDownMarkSize_ValueChanged(object sender, EventArgs e)
        {
            if (ignoreUpdates == 0)
            {
                sets.Attributes[appKey].MarkSize = (float)((NumericUpDown)sender).Value;
            }
        }

        private void NumericUpDownRepGraphNo_ValueChanged(object sender, EventArgs e)
        {
            // RefreshRepControls reads the panel number from the up-down itself.
            RefreshRepControls();
        }

        private void NumericUpDownRepNo_ValueChanged(object sender, EventArgs e)
        {
            // The up-down is one-based, so Value 1 selects report index 0.
            currentRepNo = (int)numericUpDownRepNo.Value - 1;
            RefreshRepControls();
        }

        private void OptionDialog_Load(object sender, EventArgs e)
        {
            // フォント設定のフォント候補を設定(Load は表示のたびに呼ばれるので作り直す)
            fonts.Clear();
            InstalledFontCollection installedFonts = new InstalledFontCollection();
            foreach (FontFamily item in installedFonts.Families)
            {
                // new Font(family, size) uses the Regular style and throws ArgumentException for a
                // family without it, so such families are skipped.
                if (item.IsStyleAvailable(FontStyle.Regular))
                {
                    using (Font f = new Font(item, 9))
                    {
                        fonts.Add(f.Name);
                    }
                }
            }

            // [チャンネル]タブのコントロールを設定
            listViewChanRelWidth = (listViewChanRel.Width - SystemInformation.VerticalScrollBarWidth) / 2 - 2;
            listViewChanRel.Columns[0].Width = listViewChanRelWidth;
            listViewChanRel.Columns[1].Width = listViewChanRelWidth;

            // [Report]タブのコントロールを設定
            toolStripMenuItemPresent.Text = Resources.RepTypePresent;
            toolStripMenuItemChannel.Text = Resources.RepTypeChannel;
            toolStripMenuItemSensor.Text = Resources.RepTypeSensor;

            // Runs after the font list is built, because InitControls fills comboBoxAppFont from
            // it.
            InitControls();
            // Clears the flags that unguarded handlers set while InitControls filled the controls,
            // so opening the dialog alone asks for no recalculation.
            sets.RequiresUpdate = Settings.UpdateTargets.None;
        }

        private void OptionDialog_Shown(object sender, EventArgs e)
        {
            StartPosition = FormStartPosition.Manual;
            // Raises ListBoxAxisTarget_SelectedIndexChanged, so axisKey and the axis fields follow
            // currentAxisIndex.
            listBoxAxisTarget.SelectedIndex = currentAxisIndex; // =listBoxAxisTarget_SelectedIndexChangedイベントが呼ばれてSwitchAxisControlsStatus(); 
        }

        private void ReadExtraFile(string filename)
        {
            ExtraData ext = new ExtraData();
            ext.ReadFile(filename);

            // A data type that is not in Settings.GraphListExtra is rejected: the file is not
            // added and its folder is not stored.
            if (Settings.GraphListExtra.IndexOf(ext.DataType) < 0)
            {
                MessageBox.Show(string.Format(Resources.ExtraErrorNotSupport, ext.DataType), Resources.MsgBoxTitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            sets.Extras.Add(ext);

            // パスを保存してセッティング
            Properties.Settings.Default.ExtraPath = Path.GetDirectoryName(filename);
            // Rebuilds the tree so that the new file appears as a root node.
            RefreshTreeView();
        }

        private void RefreshAppSampleFont()
        {
            // Shows the typeface's text form and then draws the same label in that face, size,
            // style and color.
            labelAppFont.Text = sets.Typefaces[appKey].ToString();
            FontStyle style = FontStyle.Regular;

            if (sets.Typefaces[appKey].Bold)
            {
                style |= FontStyle.Bold;
            }

            if (sets.Typefaces[appKey].Italic)
            {
                style |= FontStyle.Italic;
            }

            // The label keeps drawing with the font, so it is not disposed here.
            labelAppFont.Font = new Font(sets.Typefaces[appKey].Name, sets.Typefaces[appKey].Point, style);
            labelAppFont.ForeColor = sets.Typefaces[appKey].Color;
            // The sample's background uses the stored fill, including its alpha, so it previews
            // the background option too.
            labelAppFont.BackColor = sets.Attributes[appKey].FillColor;
            buttonAppFontColor.BackColor = sets.Typefaces[appKey].Color;
        }

        #endregion イベント処理メソッド
    }

}
