/*
 * Keeps the option dialog's controls and the shared settings object `sets` in step. The refresh
 * methods copy values from `sets` into list views, combo boxes, text boxes and the extra-data
 * tree. While they fill controls they raise the `ignoreUpdates` counter, so code that tests it
 * skips writing back. The Validating handlers parse a text box and reject bad input through
 * WarnTextBoxInput. They write accepted values into `sets`, mostly by reflection using the box's
 * Tag as the property name, and many also OR a flag into `sets.RequiresUpdate` so the matching
 * calculation is redone. Other handlers save settings or report definitions to XML, track check
 * and label edits in the extra-data tree, and open helper dialogs for 2D channel pairs and label
 * conversion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using ViewWave.Properties;
using GraphTool;
using StrongMotion;

namespace ViewWave {
    /// <summary>オプション用ダイアログクラス</summary>
    public partial class OptionDialog : Form {

        // チャンネル用コントロールのリフレッシュ
        private void RefreshChanControls() {
            // All five channel lists are emptied before NumChans is tested, so with no channels
            // they stay empty and only the tab is disabled.
            listViewChanWave.Items.Clear();
            listViewChanRel.Items.Clear();
            comboBoxChanOrbitX.Items.Clear();
            comboBoxChanOrbitY.Items.Clear();
            comboBoxChanResp.Items.Clear();

            if (sets.NumChans > 0) {
                // While the counter is above zero, code that tests ignoreUpdates, such as
                // UpdateCheckOfChanWave, returns early, so the Checked assignments below are not
                // treated as user edits.
                ignoreUpdates++;
                // The loop is bounded by ChanLabels.Count but also indexes DrawsChannels by i, so
                // DrawsChannels needs at least as many entries as there are labels. Items[i] is
                // the item just added because the list was cleared first.
                for (int i = 0; i < sets.ChanLabels.Count; i++) {
                    listViewChanWave.Items.Add(sets.ChanLabels[i]);
                    listViewChanWave.Items[i].Checked = sets.DrawsChannels[i];
                    comboBoxChanOrbitX.Items.Add(sets.ChanLabels[i]);
                    comboBoxChanOrbitY.Items.Add(sets.ChanLabels[i]);
                    comboBoxChanResp.Items.Add(sets.ChanLabels[i]);
                }
                // MultiDampingChannel is used directly as a combo index, so it must lie between 0
                // and the label count minus one, or be -1 for no selection.
                comboBoxChanResp.SelectedIndex = sets.Resp.MultiDampingChannel;

                // A null OrbitChanPair means no orbit pair is defined and the group is disabled.
                // Otherwise element 0 is the X channel index and element 1 the Y channel index.
                if (sets.OrbitChanPair == null) {
                    groupBoxChanOrbit.Enabled = false;
                } else {
                    groupBoxChanOrbit.Enabled = true;
                    comboBoxChanOrbitX.SelectedIndex = sets.OrbitChanPair[0];
                    comboBoxChanOrbitY.SelectedIndex = sets.OrbitChanPair[1];
                }

                if (sets.RelChanPairs == null) {
                    groupBoxChanRel.Enabled = false;
                } else {
                    groupBoxChanRel.Enabled = true;
                    // Each relation pair holds two channel indexes that are turned into their
                    // labels, giving a two-column row (X label, Y label) per pair.
                    for (int i = 0; i < sets.RelChanPairs.Count; i++) {
                        string sx = sets.ChanLabels[sets.RelChanPairs[i][0]];
                        string sy = sets.ChanLabels[sets.RelChanPairs[i][1]];
                        string[] s = { sx, sy };
                        listViewChanRel.Items.Add(new ListViewItem(s));
                    }
                    // The first pair is selected so that a row is current when the remove button
                    // is used.
                    listViewChanRel.Items[0].Selected = true;
                    // Removal is disabled when only one pair is left, so the list can never be
                    // emptied from this dialog.
                    buttonChanRelRemove.Enabled = (sets.RelChanPairs.Count == 1) ? false : true;
                }
                tabPageChan.Enabled = true;
                // The decrement sits inside the NumChans > 0 branch, matching the increment, so
                // the counter is balanced on both paths.
                ignoreUpdates--;
            } else {
                tabPageChan.Enabled = false;
            }
        }

        // レポート用コントロールのリフレッシュ
        private void RefreshRepControls() {
            ignoreUpdates++;
            // Remove is disabled when the report being edited is the one currently displayed, that
            // is when the graph type is Report and CurrentReportIndex equals currentRepNo. For
            // example, with report 1 shown and currentRepNo 1 the button is off.
            buttonRepRemove.Enabled = !(sets.CurrentGraphType == Graph.Types.Report &&
                sets.CurrentReportIndex == currentRepNo);
            // The &= also disables removal when only one report exists, so at least one report
            // always remains.
            buttonRepRemove.Enabled &= sets.Reports.Count > 1;

            // レポート番号
            numericUpDownRepNo.Minimum = 1;
            // The spinner is 1-based while currentRepNo is 0-based: currentRepNo 0 is shown as 1,
            // and Maximum equals the report count.
            numericUpDownRepNo.Maximum = sets.Reports.Count;
            numericUpDownRepNo.Value = currentRepNo + 1;

            // Clamps currentRepNo to the last report. For example, after the list shrinks to 2
            // reports, a value of 2 becomes 1 before it is used as an index.
            if (currentRepNo >= sets.Reports.Count) currentRepNo = sets.Reports.Count - 1;
            Report report = sets.Reports[currentRepNo];

            // レポートタイプ
            textBoxRepType.Text = Description.ReportTypeDesc[report.Type.ToString()];

            // グラフ番号と設定
            comboBoxRepGraph.Items.Clear();
            // graphItem stores the graph type key for each combo entry at the same position. A
            // combo index therefore maps back to a type name, and IndexOf below maps a graph's
            // type to its combo index.
            graphItem.Clear();
            // The normal graphs always come first, and the add-to-report list always comes last.
            // The order in which the lists are appended fixes every combo index.
            foreach (string stype in Settings.GraphListNormal) {
                comboBoxRepGraph.Items.Add(Description.GraphDesc[stype]);
                graphItem.Add(stype);
            }
            // Orbit and relation graphs are offered only for Present reports.
            if (report.Type == Report.Types.Present) {
                foreach (string stype in Settings.GraphListOrbit) {
                    comboBoxRepGraph.Items.Add(Description.GraphDesc[stype]);
                    graphItem.Add(stype);
                }
                foreach (string stype in Settings.GraphListRelation) {
                    comboBoxRepGraph.Items.Add(Description.GraphDesc[stype]);
                    graphItem.Add(stype);
                }
            }
            foreach (string stype in Settings.GraphListAddToReport) {
                comboBoxRepGraph.Items.Add(Description.GraphDesc[stype]);
                graphItem.Add(stype);
            }
            // The label next to the spinner shows the total, for example "/3" for three reports.
            labelRepNo.Text = "/" + sets.Reports.Count.ToString();

            // グラフ情報 
            numericUpDownRepGraphNo.Maximum = report.Graphs.Count;
            buttonRepGraphRemove.Enabled = numericUpDownRepGraphNo.Maximum > 1 ? true : false;
            textBoxRepTitle.Text = report.Name;
            // When the selected report has fewer graphs than the spinner value, the value is
            // pulled down. For example, a value of 4 with a 2-graph report becomes 2, giving ino
            // 1.
            if (numericUpDownRepGraphNo.Value > numericUpDownRepGraphNo.Maximum)
                numericUpDownRepGraphNo.Value = numericUpDownRepGraphNo.Maximum;
            int ino = (int)numericUpDownRepGraphNo.Value - 1;

            // If the graph's type is not among the offered entries, for instance an orbit graph in
            // a non-Present report, IndexOf returns -1 and the combo is left with no selection.
            comboBoxRepGraph.SelectedIndex = graphItem.IndexOf(report.Graphs[ino].Type.ToString());
            textBoxRepGraphLeft.Text = report.Graphs[ino].Left.ToString();
            textBoxRepGraphTop.Text = report.Graphs[ino].Top.ToString();
            textBoxRepGraphWidth.Text = report.Graphs[ino].Width.ToString();
            textBoxRepGraphHeight.Text = report.Graphs[ino].Height.ToString();
            textBoxRepGraphText.Text = report.Graphs[ino].Text.ToString();
            buttonRepGraphRemove.Enabled = (report.Graphs.Count == 1) ? false : true;

            // グラフ番号
            labelRepGraphNo.Text = "/" + numericUpDownRepGraphNo.Maximum.ToString();

            // グラフの表示
            checkBoxRepTitle.Checked = report.Graphs[ino].DrawsTitle;
            checkBoxRepLegend.Checked = report.Graphs[ino].DrawsLegend;
            checkBoxRepXAxis.Checked = report.Graphs[ino].DrawsXAxis;
            checkBoxRepYAxis.Checked = report.Graphs[ino].DrawsYAxis;
            // Balances the increment at the top of the method, so later user edits are handled
            // normally.
            ignoreUpdates--;
        }

        // 応答スペクトル用コントロールのリフレッシュ
        // dispFlag:複数減衰定数入力欄を表示するかどうか
        private void RefreshRespControls(bool dispFlag) {
            // The multi-damping box and the single-damping fields are shown alternately. When
            // dispFlag is true only the comma-separated list box is visible.
            textBoxCalcRespMultiDamp.Visible = dispFlag;
            labelCalcRespRespDamp.Visible = !dispFlag;
            textBoxCalcRespRespDamp.Visible = !dispFlag;
            labelCalcRespVeDamp.Visible = !dispFlag;
            textBoxCalcRespVeDamp.Visible = !dispFlag;
        }

        // ツリービューの付加データ領域をリフレッシュ
        private void RefreshTreeView() {
            triStateTreeViewExtra.Nodes.Clear();
            // With no extra files the delete button is off and the method returns before selecting
            // Nodes[0], which would not exist.
            if (sets.Extras.Count == 0) {
                buttonDeleteExtra.Enabled = false;
                return;
            }

            for (int i = 0; i < sets.Extras.Count; i++) {
                // Each root shows the file name without its directory followed by the data type in
                // brackets. Its children are the labels in stored order, so tree index i matches
                // Extras[i] and child index j matches Label[j] and Enables[j].
                TreeNode root = new TreeNode(Path.GetFileName(sets.Extras[i].Filename) +
                    " [" + sets.Extras[i].DataType + "]");
                for (int j = 0; j < sets.Extras[i].Label.Count; j++) {
                    TreeNode node = new TreeNode(sets.Extras[i].Label[j]);
                    root.Nodes.Add(node);
                }
                triStateTreeViewExtra.Nodes.Add(root);
            }
            // Check states are set in a second pass after every root is added. ignoreUpdates is
            // not raised here, so AfterCheck writes each stored value back into Enables unchanged.
            for (int i = 0; i < triStateTreeViewExtra.Nodes.Count; i++) {
                for (int j = 0; j < triStateTreeViewExtra.Nodes[i].Nodes.Count; j++) {
                    // ↑過去に計算されてファイルに記録されているEnableを使う.
                    triStateTreeViewExtra.Nodes[i].Nodes[j].Checked = sets.Extras[i].Enables[j];
                }
            }
            // Once the tree is rebuilt the delete button is re-enabled, every node is expanded and
            // the first file is selected and focused.
            buttonDeleteExtra.Enabled = true;
            triStateTreeViewExtra.ExpandAll();
            triStateTreeViewExtra.SelectedNode = triStateTreeViewExtra.Nodes[0];
            triStateTreeViewExtra.Focus();
        }

        // レポート定義ファイルの保存
        private void SaveReportSettings() {
            // The dialog opens in the directory last used for settings files.
            using (SaveFileDialog sfd = new SaveFileDialog()) {
                sfd.Title = Resources.OptSaveRepSetting;
                sfd.Filter = Resources.FilterXmlFiles;
                sfd.InitialDirectory = Properties.Settings.Default.SettingPath;
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    string savepath = sfd.FileName;

                    // ファイル書き込み
                    using (FileStream stream = new FileStream(savepath, FileMode.Create)) {
                        // The whole Reports list is written as XML with DataContractSerializer.
                        // FileMode.Create overwrites an existing file of the same name.
                        DataContractSerializer dcs = new DataContractSerializer(typeof(List<Report>));
                        dcs.WriteObject(stream, sets.Reports);
                    }

                    // 最後に開いたファイルのパスの記憶
                    Properties.Settings.Default.SettingPath = Path.GetDirectoryName(savepath);
                }
            }
        }

        // セッティングをxmlファイルへシリアライズして保存する.
        private void SaveSettings() {
            using (SaveFileDialog sfd = new SaveFileDialog()) {
                sfd.Title = Resources.OptSaveSetting;
                sfd.Filter = Resources.FilterXmlFiles;
                sfd.InitialDirectory = Properties.Settings.Default.SettingPath;
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    string savepath = sfd.FileName;
                    // The directory is remembered after this call returns, so a failed save leaves
                    // the stored path unchanged.
                    Settings.SaveToXmlFile(sets, savepath);

                    // 最後に開いたファイルのパスの記憶
                    Properties.Settings.Default.SettingPath = Path.GetDirectoryName(savepath);
                }
            }
        }

        // 軸ごとの設定データでコントロールのEnabledなどを制御する
        private void SwitchAxisControlsStatus() {
            // 対数表示
            checkBoxAxisLog.Visible = sets.Axes[axisKey].CanBeLog;

            // 編集コントロールの使用制限
            switch (axisKey) {
                // For the four keys Time, TimeLag, Frequency and Period the fix-scale check box is
                // disabled, and any other axis key enables it.
                case "Time":
                case "TimeLag":
                case "Frequency":
                case "Period":
                    // 各オプションの表示
                    checkBoxAxisFix.Enabled = false;
                    break;
                default:
                    checkBoxAxisFix.Enabled = true;
                    break;
            }
            // A log-scaled axis shows the minimum field and hides both tick fields. A linear axis
            // always shows the tick fields and shows the minimum only for the four keys listed
            // above.
            if (sets.Axes[axisKey].ScalesInLog) {
                labelAxisMin.Visible = true;
                textBoxAxisMin.Visible = true;
                labelAxisMajorTick.Visible = false;
                textBoxAxisMajorTick.Visible = false;
                labelAxisMinorTick.Visible = false;
                textBoxAxisMinorTick.Visible = false;
            } else {
                switch (axisKey) {
                    case "Time":
                    case "TimeLag":
                    case "Frequency":
                    case "Period":
                        labelAxisMin.Visible = true;
                        textBoxAxisMin.Visible = true;
                        break;
                    default:
                        labelAxisMin.Visible = false;
                        textBoxAxisMin.Visible = false;
                        break;
                }
                labelAxisMajorTick.Visible = true;
                textBoxAxisMajorTick.Visible = true;
                labelAxisMinorTick.Visible = true;
                textBoxAxisMinorTick.Visible = true;
            }
            // An editable axis enables its range and tick fields only while FixesScale is set. A
            // non-editable axis disables them all and also the fix check box, overriding the
            // choice made in the first switch.
            if (sets.Axes[axisKey].CanEdit) {
                if (sets.Axes[axisKey].FixesScale) {
                    labelAxisMin.Enabled = true;
                    textBoxAxisMin.Enabled = true;
                    labelAxisMax.Enabled = true;
                    textBoxAxisMax.Enabled = true;
                    labelAxisMajorTick.Enabled = true;
                    textBoxAxisMajorTick.Enabled = true;
                    labelAxisMinorTick.Enabled = true;
                    textBoxAxisMinorTick.Enabled = true;
                } else {
                    labelAxisMin.Enabled = false;
                    textBoxAxisMin.Enabled = false;
                    labelAxisMax.Enabled = false;
                    textBoxAxisMax.Enabled = false;
                    labelAxisMajorTick.Enabled = false;
                    textBoxAxisMajorTick.Enabled = false;
                    labelAxisMinorTick.Enabled = false;
                    textBoxAxisMinorTick.Enabled = false;
                }
            } else {
                labelAxisMin.Enabled = false;
                textBoxAxisMin.Enabled = false;
                labelAxisMax.Enabled = false;
                textBoxAxisMax.Enabled = false;
                labelAxisMajorTick.Enabled = false;
                textBoxAxisMajorTick.Enabled = false;
                labelAxisMinorTick.Enabled = false;
                textBoxAxisMinorTick.Enabled = false;
                checkBoxAxisFix.Enabled = false;
            }
        }

        // 背景の塗りつぶしの有無でコントロールの表示制御を行う
        private void SwitchBackColorControlsVisible(bool drawsBack) {
            labelAppFillColor.Visible = drawsBack;
            labelAppBackAlpha.Visible = drawsBack;
            buttonAppBackColor.Visible = drawsBack;
            numericUpDownAppBackAlpha.Visible = drawsBack;
        }

        // 軸情報文字列の入力チェック
        private void TextBoxAxis_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            //診断情報を取得
            TextBox textbox = sender as TextBox;
            // The text is stored without any check. The box's Tag must name a string property of
            // the selected axis object exactly.
            if (textbox != null) {
                string s = textbox.Text;
                string name = textbox.Tag.ToString();
                sets.Axes[axisKey].GetType().GetProperty(name).SetValue(sets.Axes[axisKey], s);
            }
        }

        // 軸情報数値の入力チェック
        private void TextBoxAxisNum_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // 診断情報を取得
            TextBox textBox = sender as TextBox;
            if (textBox != null) {
                double v;
                // double.TryParse uses the current culture, so the accepted decimal separator
                // follows the system settings.
                if (double.TryParse(textBox.Text, out v)) {
                    string name = textBox.Tag.ToString();
                    // Min and Max are compared against the values already stored, not against the
                    // other box's unsaved text. For example, with Max 10, a Min of 5 is accepted
                    // and a Min of 10 is rejected.
                    switch (name) {
                        case "Min":
                            if (v >= sets.Axes[axisKey].Max) {
                                WarnTextBoxInput(sender, e, Resources.OptWarnGreater);
                                return;
                            }
                            break;
                        case "Max":
                            if (v <= sets.Axes[axisKey].Min) {
                                WarnTextBoxInput(sender, e, Resources.OptWarnSmaller);
                                return;
                            }
                            break;
                    }
                    // A log-scaled axis cannot take zero or negative limits or ticks, so any such
                    // value is rejected whatever the Tag names.
                    if (sets.Axes[axisKey].ScalesInLog && v <= 0.0) {
                        WarnTextBoxInput(sender, e, Resources.OptWarnZeroNegative);
                        return;
                    }
                    // The Time minimum must be below TimeMax, but only when TimeMax is positive. A
                    // TimeMax of zero or less skips this check.
                    if (axisKey == "Time" && name == "Min" && sets.TimeMax > 0.0 && v >= sets.TimeMax) {
                        WarnTextBoxInput(sender, e, Resources.OptWarnExceedTime);
                        return;
                    }
                    // The Tag names a double property of the axis. Only Time changes raise an
                    // update flag, which makes the wave width be recalculated.
                    sets.Axes[axisKey].GetType().GetProperty(name).SetValue(sets.Axes[axisKey], v);
                    if (axisKey == "Time") sets.RequiresUpdate |= Settings.UpdateTargets.Time; // 波形幅を再計算
                }
                else {
                    WarnTextBoxInput(sender, e, Resources.OptWarnNotNumeric);
                }
            }
        }

        // 包絡, FFT設定数値コントロールの検証
        private void TextBoxCalcFour_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // 診断情報を取得
            TextBox textBox = sender as TextBox;
            if (textBox != null) {
                double v;
                if (double.TryParse(textBox.Text, out v)) {
                    // Negative values are rejected but zero is allowed. The value goes to the
                    // double property of sets.Four named by the Tag.
                    if (v < 0.0) {
                        WarnTextBoxInput(sender, e, Resources.OptWarnNegative);
                        return;
                    }
                    string name = textBox.Tag.ToString();
                    sets.Four.GetType().GetProperty(name).SetValue(sets.Four, v);
                    sets.RequiresUpdate |= Settings.UpdateTargets.Four;
                }
                else {
                    WarnTextBoxInput(sender, e, Resources.OptWarnNotNumeric);
                }
            }
        }

        // 加速度ー速度ー変位計算設定数値コントロールの検証
        // (計算結果が逐次変わる値)
        private void TextBoxCalcInteg_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // 診断情報を取得
            TextBox textBox = sender as TextBox;
            if (textBox != null) {
                double v;
                if (double.TryParse(textBox.Text, out v)) {
                    // This handler rejects zero as well as negative values, unlike the Four and
                    // Resp handlers, which accept zero.
                    if (v <= 0.0) {
                        WarnTextBoxInput(sender, e, Resources.OptWarnZeroNegative);
                        return;
                    }
                    string name = textBox.Tag.ToString();
                    sets.Integ.GetType().GetProperty(name).SetValue(sets.Integ, v);
                    sets.RequiresUpdate |= Settings.UpdateTargets.Integ;
                }
                else {
                    WarnTextBoxInput(sender, e, Resources.OptWarnNotNumeric);
                }
            }
        }

        // 加速度ー速度ー変位計算設定数値コントロールの検証(整数で受け取る)
        // (計算結果が逐次変わる値)
        private void TextBoxCalcIntegInt_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // 診断情報を取得
            TextBox textBox = sender as TextBox;
            if (textBox != null) {
                int v;
                // This handler parses an int, so the Tag must name an int property of sets.Integ.
                // Zero is accepted here.
                if (int.TryParse(textBox.Text, out v)) {
                    if (v < 0) {
                        WarnTextBoxInput(sender, e, Resources.OptWarnNegative);
                        return;
                    }
                    string name = textBox.Tag.ToString();
                    sets.Integ.GetType().GetProperty(name).SetValue(sets.Integ, v);
                    sets.RequiresUpdate |= Settings.UpdateTargets.Integ;
                }
                else {
                    WarnTextBoxInput(sender, e, Resources.OptWarnNotNumeric);
                }
            }
        }

        // 応答計算設定数値コントロールの検証
        // 計算結果が逐次変わる値
        private void TextBoxCalcResp_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // 診断情報を取得
            TextBox textBox = sender as TextBox;
            if (textBox != null) {
                double v;
                if (double.TryParse(textBox.Text, out v)) {
                    // Negative values are rejected and zero is accepted, and every accepted change
                    // flags the response spectrum for recalculation.
                    if (v < 0.0) {
                        WarnTextBoxInput(sender, e, Resources.OptWarnNegative);
                        return;
                    }
                    string name = textBox.Tag.ToString();
                    sets.Resp.GetType().GetProperty(name).SetValue(sets.Resp, v);
                    sets.RequiresUpdate |= Settings.UpdateTargets.Resp;
                }
                else {
                    WarnTextBoxInput(sender, e, Resources.OptWarnNotNumeric);
                }
            }
        }

        // 応答計算設定(複数減衰定数計算)の検証
        // 計算結果が逐次変わる値
        private void TextBoxCalcRespMultiDamp_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // The text is split on commas and semicolons, so "0.02,0.05;0.1" gives three ratios.
            // An empty item, such as one left by a trailing comma, fails to parse and cancels the
            // focus change.
            string[] s = textBoxCalcRespMultiDamp.Text.Split(new char[] { ',', ';' });
            double[] d = new double[s.Length];
            for (int i = 0; i < s.Length; i++) {
                if (!double.TryParse(s[i], out d[i])) {
                    MessageBox.Show(Resources.OptWarnNotNumeric, Resources.MsgBoxTitleWarn,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    e.Cancel = true;
                    ((TextBox)sender).SelectAll();
                }
            }
            sets.Resp.MultiDampingRatios = d;
            sets.RequiresUpdate |= Settings.UpdateTargets.Resp;
        }

        // 応答計算設定数値コントロールの検証
        // 計算結果が逐次変わる値(整数に制限)
        private void TextBoxCalcRespNumPeriod_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            //診断情報を取得
            int v;
            // Reads textBoxCalcRespNumPeriod directly instead of the sender. The count must be an
            // integer of at least 10, so 9 is rejected and 10 is accepted.
            if (int.TryParse(textBoxCalcRespNumPeriod.Text, out v)) {
                if (v < 10) {
                    WarnTextBoxInput(sender, e, Resources.OptWarnLess10);
                    return;
                }
                string name = textBoxCalcRespNumPeriod.Tag.ToString();
                sets.Resp.GetType().GetProperty(name).SetValue(sets.Resp, v);
                sets.RequiresUpdate |= Settings.UpdateTargets.Resp;
            }
            else {
                WarnTextBoxInput(sender, e, Resources.OptWarnNotNumeric);
            }
        }

        // 上のグラフタイトルのテキストボックスの値の検証
        private void TextBoxGraphTitle_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // titleItem maps the selected combo index to the key of the graph whose title is being
            // edited. The text is stored for that key without any check.
            string key = titleItem[comboBoxGraphTitle.SelectedIndex];
            sets.GraphTitles[key] = textBoxGraphTitle.Text;
        }

        // 同期オプションのコントロールの値の検証
        private void TextBoxInterval_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            int v;
            // The interval must be a positive integer and is stored in WaveInterval with no update
            // flag raised.
            if (int.TryParse(textBoxInterval.Text, out v)) {
                if (v <= 0) {
                    WarnTextBoxInput(sender, e, Resources.OptWarnZeroNegative);
                    return;
                }
                sets.WaveInterval = v;
            }
            else {
                WarnTextBoxInput(sender, e, Resources.OptWarnNotNumeric);
            }
        }

        // 軌跡設定数値コントロールの検証
        private void TextBoxOrbit_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // テキストボックスから変更値を取り出す
            TextBox textBox = sender as TextBox;
            if (textBox != null) {
                int v;
                if (int.TryParse(textBox.Text, out v)) {

                    // 各妥当性チェック
                    string name = textBox.Tag.ToString();
                    // OrbitTimeStart may be 0, while every other orbit value named by a Tag must
                    // be at least 1. The value goes to an int property of sets itself.
                    if (name == "OrbitTimeStart") {
                        if (v < 0) {
                            WarnTextBoxInput(sender, e, Resources.OptWarnNegative);
                            return;
                        }
                    }
                    else {
                        if (v < 1) {
                            WarnTextBoxInput(sender, e, Resources.OptWarnZeroNegative);
                            return;
                        }
                    }
                    sets.GetType().GetProperty(name).SetValue(sets, v);
                    sets.RequiresUpdate |= Settings.UpdateTargets.Orbit;
                }
                else {
                    WarnTextBoxInput(sender, e, Resources.OptWarnNotNumeric);
                }
            }
        }

        // SA/SD計算の周期の文字列からリストにセット
        private void TextBoxPeriodsSaSd_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // Uses the same comma or semicolon splitting as the multi-damping list. The periods
            // are stored without setting any RequiresUpdate flag.
            string[] s = textBoxPeriodsSaSd.Text.Split(new char[] { ',', ';' });
            double[] d = new double[s.Length];
            for (int i = 0; i < s.Length; i++) {
                if (!double.TryParse(s[i], out d[i])) {
                    MessageBox.Show(Resources.OptWarnNotNumeric, Resources.MsgBoxTitleWarn,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    e.Cancel = true;
                    ((TextBox)sender).SelectAll();
                }
            }
            sets.PeriodsSaSd = d;
        }

        // レポート定義用グラフコントロールの検証
        private void TextBoxRepGraph_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // 診断情報を取得
            TextBox textBox = sender as TextBox;
            if (textBox != null) {
                float v;
                // Values must be positive floats. They go to the graph chosen by the graph
                // spinner, with the 1-based value minus one, inside the report at currentRepNo.
                if (float.TryParse(textBox.Text, out v)) {
                    if (v <= 0) {
                        WarnTextBoxInput(sender, e, Resources.OptWarnZeroNegative);
                        return;
                    }
                    string name = textBox.Tag.ToString();
                    int ino = (int)numericUpDownRepGraphNo.Value - 1;
                    sets.Reports[currentRepNo].Graphs[ino].GetType().GetProperty(name).
                        SetValue(sets.Reports[currentRepNo].Graphs[ino], v);
                }
                else {
                    WarnTextBoxInput(sender, e, Resources.OptWarnNotNumeric);
                }
            }
        }

        // 震度テキストのテキストボックスの値の検証
        private void TextBoxRepSensText_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // 診断情報を取得
            TextBox textBox = sender as TextBox;
            if (textBox != null) {
                // The text is stored into the Text property of the selected graph of the current
                // report without any check.
                int ino = (int)numericUpDownRepGraphNo.Value - 1;
                sets.Reports[currentRepNo].Graphs[ino].Text = textBox.Text;
            }
        }

        // レポートタイトルテキストボックスの値の検証
        private void TextBoxRepTitle_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // 診断情報を取得
            TextBox textBox = sender as TextBox;
            if (textBox != null) {
                // The report name is taken from the box as typed, including an empty string.
                sets.Reports[currentRepNo].Name = textBox.Text;
            }
        }

        // グラフの各コントロールの検証
        private void TextBoxSizeNum_Validating(object sender, CancelEventArgs e) {
            // 診断情報を取得
            TextBox textBox = sender as TextBox;
            if (textBox != null) {
                float v;
                // The Tag names a float property of sets. Zero and negative sizes are rejected
                // before the value is written.
                if (float.TryParse(textBox.Text, out v)) {
                    if (v <= 0) {
                        WarnTextBoxInput(sender, e, Resources.OptWarnZeroNegative);
                        return;
                    }
                    string name = textBox.Tag.ToString();
                    sets.GetType().GetProperty(name).SetValue(sets, v);
                }
                else {
                    WarnTextBoxInput(sender, e, Resources.OptWarnNotNumeric);
                }
            }
        }

        // 波形表示移動倍率設定の検証
        private void TextBoxWaveShiftRate_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            double d;
            if (double.TryParse(textBoxWaveShiftRate.Text, out d)) {
                // The accepted range is 0 to 2 inclusive, so 2 is stored while 2.5 and -0.1 are
                // rejected.
                if (d < 0) {
                    WarnTextBoxInput(sender, e, Resources.OptWarnNegative);
                    return;
                }
                if (d > 2) {
                    WarnTextBoxInput(sender, e, Resources.OptWarnGreaterTwo);
                    return;
                }
                sets.WaveShiftRate = d;
            }
            else {
                WarnTextBoxInput(sender, e, Resources.OptWarnNotNumeric);
            }
        }

        // デフォルトにする
        private void ToolStripMenuItemDefault_Click(object sender, EventArgs e) {
            // Uses the same SaveToXmlFile call as SaveSettings but passes null instead of a chosen
            // path, and shows no dialog.
            Settings.SaveToXmlFile(sets, null);
        }

        // デフォルトを削除
        private void ToolStripMenuItemDeleteDefault_Click(object sender, EventArgs e) {
            // Delegates entirely to Settings.DeleteDefaultFile, without asking for confirmation.
            Settings.DeleteDefaultFile();
        }

        // セッティングファイルのロード
        private void ToolStripMenuItemLoad_Click(object sender, EventArgs e) {
            LoadSettings();
        }

        //設定をファイルに保存
        private void ToolStripMenuItemSave_Click(object sender, EventArgs e) {
            SaveSettings();
        }

        // Extraデータ用ツリービューのチェック状態が変わった時
        private void TriStateTreeViewExtra_AfterCheck(object sender, TreeViewEventArgs e) {
            // ルートノードの場合は素通り
            if (ignoreUpdates > 0) return;
            // Root nodes at level 0 stand for files and are skipped. For a child, the parent's
            // index selects the Extras entry and the node's own index selects the Enables slot,
            // matching the order RefreshTreeView builds.
            if (e.Node.Level > 0) {
                int iFile = e.Node.Parent.Index;
                int iLabel = e.Node.Index;
                sets.Extras[iFile].Enables[iLabel] = e.Node.Checked;
            }
        }

        // ラベルを編集したら記録
        private void TriStateTreeViewExtra_AfterLabelEdit(object sender, NodeLabelEditEventArgs e) {
            // Same index mapping as in the check handler: parent index is the file, node index the
            // label. A cancelled or unchanged edit has no label and keeps the stored one.
            if (e.Node.Level > 0 && e.Label != null) {
                int iFile = e.Node.Parent.Index;
                int iLabel = e.Node.Index;
                sets.Extras[iFile].Label[iLabel] = e.Label;
            }
        }

        // 再編集できないことを保証
        private void TriStateTreeViewExtra_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e) {
            // Root labels are built from the file name and data type and are not stored anywhere,
            // so only channel labels may be edited.
            if (e.Node.Level == 0) e.CancelEdit = true;
        }

        // 選択アイテムで編集状態が成立していなくてF2キーを押したら編集開始
        private void TriStateTreeViewExtra_KeyUp(object sender, KeyEventArgs e) {
            TreeView tv = (TreeView)sender;
            // F2 starts editing only when label editing is enabled and a node is selected.
            // BeforeLabelEdit still cancels the edit on roots.
            if (e.KeyCode == Keys.F2 && tv.SelectedNode != null && tv.LabelEdit) {
                tv.SelectedNode.BeginEdit();
            }
        }

        // ChanWaveのチェック状況からCheckBoxのチェック状況を変えるメソッド
        private void UpdateCheckOfChanWave() {
            // Skipped while a refresh is filling the list, so the summary box is only recomputed
            // after user changes.
            if (ignoreUpdates > 0) return;

            int numChecked = 0;
            int numUnchecked = 0;
            // Null items are counted in neither total, and a mix of checked and unchecked items
            // falls through to the indeterminate state below.
            for (int i = 0; i < listViewChanWave.Items.Count; i++) {
                if (listViewChanWave.Items[i] != null) {
                    if (listViewChanWave.Items[i].Checked) {
                        numChecked++;
                    }
                    else {
                        numUnchecked++;
                    }
                }
            }

            // The counter is raised around the CheckState assignment, so handlers that test
            // ignoreUpdates do not respond to this programmatic change.
            ignoreUpdates++;
            // With an empty list both counts are 0 and equal Items.Count, so the first branch wins
            // and the box is shown as checked.
            if (numChecked == listViewChanWave.Items.Count) {
                checkBoxChanWave.CheckState = System.Windows.Forms.CheckState.Checked;
            }
            else if (numUnchecked == listViewChanWave.Items.Count) {
                checkBoxChanWave.CheckState = System.Windows.Forms.CheckState.Unchecked;
            }
            else {
                checkBoxChanWave.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            }
            ignoreUpdates--;
        }

        // 不正なTextBox値の入力があった時にメッセージを表示する
        private void WarnTextBoxInput(
            object sender, CancelEventArgs e, string msg) {
            // Setting e.Cancel keeps focus in the box and selecting its text lets the user retype
            // it. Each caller returns right after this call, so nothing is written to sets.
            MessageBox.Show(msg, Resources.MsgBoxTitleWarn, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            e.Cancel = true;
            ((TextBox)sender).SelectAll();
        }

        // 配置値をインデックスへ
        private int PositionToIndex(Positions pos) {
            // The corners map to the legend combo's order; None and any other position map to 0.
            int i = (int)Legends.None;
            switch (pos) {
                case Positions.TopLeft:
                    i = (int)Legends.UpperLeft;
                    break;
                case Positions.BottomLeft:
                    i = (int)Legends.LowerLeft;
                    break;
                case Positions.TopRight:
                    i = (int)Legends.UpperRight;
                    break;
                case Positions.BottomRight:
                    i = (int)Legends.LowerRight;
                    break;
            }
            return i;
        }

        // 3次元応答加速度スペクトル用の地震計選択ボタンのクリック
        private void ButtonChan3d_Click(object sender, EventArgs e) {
            // The dialog receives the current labels and pairs. Only on OK are its pair and label
            // values read back and the 2D response flagged for update.
            using (Channel2dDialog dlg = new Channel2dDialog()) {
                dlg.ChannelLabels = sets.ChanLabels;
                dlg.Resp2dChanPairs = sets.Resp2dChanPairs;
                dlg.Resp2dChanLabels = sets.Resp2dChanLabels;
                if (dlg.ShowDialog(this) == DialogResult.OK) {
                    sets.Resp2dChanPairs = dlg.Resp2dChanPairs;
                    sets.Resp2dChanLabels = dlg.Resp2dChanLabels;
                    sets.RequiresUpdate |= Settings.UpdateTargets.Resp2d;
                }
            }
        }

        // 地震計付加情報ファイルのドラッグを受け付ける
        private void TriStateTreeViewExtra_DragEnter(object sender, DragEventArgs e) {
            // Copy is offered only if every dropped path exists as a file. One missing path
            // returns before Effect is set, so the drop is not accepted.
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                // すべて存在するファイルであればOKとする
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string file in files) {
                    if (!File.Exists(file)) return;
                }
                e.Effect = DragDropEffects.Copy;
            }
        }

        // 地震計付加情報をツリービューに追加する
        private void TriStateTreeViewExtra_DragDrop(object sender, DragEventArgs e) {
            // ファイルリストを取得
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Each path that still exists at drop time is passed to ReadExtraFile in drop order,
            // and any missing path is skipped.
            if (files.Length > 0) {
                // 存在するファイルを読み込む
                foreach (string file in files) {
                    if (File.Exists(file)) ReadExtraFile(file);
                }
            }
        }

        // ＯＫを押しか時の処理
        private void ButtonOK_Click(object sender, EventArgs e) {
            // 選択中の軸を記憶
            currentAxisIndex = listBoxAxisTarget.SelectedIndex;
        }

        // 速度・変位のDCオフセット除去のチェックが変わった時の動作
        private void CheckBoxCalcRemoveDCOffset_CheckedChanged(object sender, EventArgs e) {
            // Changing this option affects integrated velocity and displacement, so the
            // integration results are flagged for recalculation.
            sets.RemoveDCOffsetFromVelDisp = checkBoxCalcRemoveDCOffset.Checked;
            sets.RequiresUpdate |= Settings.UpdateTargets.Integ;
        }

        // 地震計ラベル変換ボタンを押した時の処理
        private void ButtonConvertLabel_Click(object sender, EventArgs e) {
            // Only on OK are the converted labels stored. The channel controls are then rebuilt so
            // that every list shows the new names.
            using (LabelConverterDialog dlg = new LabelConverterDialog()) {
                dlg.Labels = sets.ChanLabels;
                if (dlg.ShowDialog() == DialogResult.OK) {
                    sets.ChanLabels = dlg.Labels;
                    sets.RequiresUpdate |= Settings.UpdateTargets.Label;
                    RefreshChanControls();
                }
            }
        }

        // 積分基準の目標を決めるコンボボックスが変更された時の動作
        private void ComboBoxCalcIntegBaselineTarget_SelectedIndexChanged(object sender, EventArgs e) {
            // The combo's SelectedIndex is cast straight to IntegBaselineTarget, so the item order
            // must match the enum's numeric values.
            sets.Integ.BaselineTarget = (IntegBaselineTarget)((ComboBox)sender).SelectedIndex;
            sets.RequiresUpdate |= Settings.UpdateTargets.Integ;
        }

        // Disposes resources used by this form.
        protected override void Dispose(bool disposing) {
            // Disposes the designer's components container when called from Dispose, then lets
            // Form release the rest.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
