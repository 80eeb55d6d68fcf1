/*
 * Menu and toolbar handlers for the main form, most of which forward straight to form methods such
 * as ShowGraph, OpenFile, ShiftTimeAxis and ScaleAmpAxis. They share the form's state: the open
 * record rec, the view settings sets, the response settings rset, the preprocessing setup prep and
 * the station and event databases. SwitchMenuEnable sets which controls are usable from whether a
 * record is open, how many channels it has and which graph is shown. WriteDataFile turns one
 * DataList entry of rec into a delimited or fixed-width text file. The View, Status bar and Tool
 * bar items keep state in their Tag values.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using GraphTool;
using StrongMotion;
using Utility;

using PointPair = System.Collections.Generic.KeyValuePair<double, double>;

namespace ViewWave {
	public partial class MainForm: Form {
		/// <summary>
		/// Pass b as true when a record is open. Every control in the list simply follows b. When b
		/// is true, the branches below then narrow it down. Relative and orbit views need more than
		/// one channel, and peaks need a graph type outside the listed set. Response ratio needs
		/// single-damping response settings. All of this reads sets, so sets must already describe
		/// the record.
		/// </summary>
		private void SwitchMenuEnable(bool b) {
			toolStripMenuItemAppend.Enabled = b;
			toolStripMenuItemSaveAsACFile.Enabled = b;
			toolStripMenuItemExport.Enabled = b;
			toolStripMenuItemClose.Enabled = b;
			toolStripMenuItemPrint.Enabled = b;
			toolStripMenuItemEdit.Enabled = b;
			toolStripMenuItemView.Enabled = b;
			toolStripMenuItemStation.Enabled = b;
			toolStripButtonAppend.Enabled = b;
			toolStripButtonPrint.Enabled = b;
			toolStripButtonCopy.Enabled = b;
			toolStripButtonAcc.Enabled = b;
			toolStripButtonVel.Enabled = b;
			toolStripButtonDisp.Enabled = b;
			toolStripButtonHusid.Enabled = b;
			toolStripSplitButtonFour.Enabled = b;
			toolStripSplitButtonResp.Enabled = b;
			toolStripSplitButtonReport.Enabled = b;
			toolStripMenuItemTimeZero.Enabled = b;
			toolStripButtonTimeZero.Enabled = b;
			toolStripButtonBackward.Enabled = b;
			toolStripButtonForward.Enabled = b;
			toolStripButtonMagnify.Enabled = b;
			toolStripButtonReduce.Enabled = b;
			toolStripButtonMagnifyY.Enabled = b;
			toolStripButtonReduceY.Enabled = b;
			toolStripButtonUp.Enabled = b;
			toolStripButtonDown.Enabled = b;
			toolStripButtonPeak.Enabled = b;
			toolStripButtonProp.Enabled = b;
			toolStripDropDownButtonZoom.Enabled = b;
			toolStripMenuItemProperties.Enabled = b;
			toolStripMenuItemPeak.Enabled = b;
			if (b) {
				if (sets.NumChans > 1) {
					toolStripMenuItemRel.Enabled = true;
					toolStripMenuItemOrbit.Enabled = true;
					toolStripSplitButtonRel.Enabled = true;
					toolStripSplitButtonOrbit.Enabled = true;
				} else {
					toolStripMenuItemRel.Enabled = false;
					toolStripMenuItemOrbit.Enabled = false;
					toolStripSplitButtonRel.Enabled = false;
					toolStripSplitButtonOrbit.Enabled = false;
				}
				// This sets both peak controls a second time, so it overrides the plain b value
				// they got above.
				switch (sets.CurrentGraphType) {
					case Graph.Types.Husid:
					case Graph.Types.FspPhase:
					case Graph.Types.SaSd:
					case Graph.Types.FspRatioPhase:
					case Graph.Types.GroupDelay:
					case Graph.Types.Report:
						toolStripMenuItemPeak.Enabled = false;
						toolStripButtonPeak.Enabled = false;
						break;
					default:
						toolStripMenuItemPeak.Enabled = true;
						toolStripButtonPeak.Enabled = true;
						break;
				}
				toolStripMenuItemRespRatio.Enabled = !sets.Resp.IsMultiDamping;
				toolStripMenuItemRespRatio2.Enabled = !sets.Resp.IsMultiDamping;
				RefreshTimeControls();
				RefreshAmpControls();
			} else {
				toolStripMenuItemRel.Enabled = false;
				toolStripMenuItemOrbit.Enabled = false;
				toolStripSplitButtonRel.Enabled = false;
				toolStripSplitButtonOrbit.Enabled = false;
				toolStripMenuItemResp2d.Enabled = false;
				toolStripButtonMagnify.Enabled = false; // To prevent an error
				toolStripMenuItemTimeMagnify.Enabled = false;
				comboBoxChanSelector.Visible = false;
				toolStripMenuItemPeak.Enabled = false;
				toolStripButtonPeak.Enabled = false;
			}
			// This runs for both values of b, after everything above.
			Switch2dMenuEnable();
		}

		/// <summary>
		/// The Tag holds the opposite of the current state, and the click handler at 650 passes
		/// that Tag back in. So after showing, Tag is false and the next click hides the bar.
		/// </summary>
		private void SwitchStatusbarStatus(bool visible) {
			statusStripMain.Visible = visible;
			if (visible) {
				toolStripMenuItemStatusbar.Text = Properties.Resources.MenuStatusBarHide;
				toolStripMenuItemStatusbar.Tag = false;
			}
			else {
				toolStripMenuItemStatusbar.Text = Properties.Resources.MenuStatusBarShow;
				toolStripMenuItemStatusbar.Tag = true;
			}
			// Mono's ToolStripContainer does not always lay its panels out again when a strip is
			// shown, which leaves the status bar below the window.
			toolStripContainer1.PerformLayout();
			CenterPictureBox();
		}

		/// <summary>
		/// This toggles the same way as the status bar. Tag always holds the state the next click
		/// will apply.
		/// </summary>
		private void SwitchToolbarStatus(bool visible) {
			toolStripMain.Visible = visible;
			if (visible) {
				toolStripMenuItemToolbar.Text = Properties.Resources.MenuToolBarHide;
				toolStripMenuItemToolbar.Tag = false;
			}
			else {
				toolStripMenuItemToolbar.Text = Properties.Resources.MenuToolBarShow;
				toolStripMenuItemToolbar.Tag = true;
			}
			toolStripContainer1.PerformLayout();
			CenterPictureBox();
		}

		private void ToolStripButtonPeak_Click(object sender, EventArgs e) {
			ShowPeaks();
		}

		/// <summary>
		/// The button's Tag holds a Graph.Types name. Enum.Parse throws if the Tag is not a valid
		/// name.
		/// </summary>
		private void ToolStripButtonView_Click(object sender, EventArgs e) {
			ToolStripButton item = sender as ToolStripButton;
			if (item != null) {
				string type = item.Tag.ToString();
				ShowGraph((Graph.Types)Enum.Parse(typeof(Graph.Types), type));
			}
		}

		/// <summary>
		/// In channel reports the selector index is a channel, and its sensor is index / 3. For
		/// example, channel 7 gives sensor 2. Report types other than Channel and Sensor ignore the
		/// selection.
		/// </summary>
		private void ToolStripComboBoxChanSelector_SelectedIndexChanged(object sender, EventArgs e) {
			switch (currentReportType) {
				case Report.Types.Channel:
					sets.TargetChannel = comboBoxChanSelector.SelectedIndex;
					sets.TargetSensor = sets.TargetChannel / 3;
					ShowGraph();
					break;
				case Report.Types.Sensor:
					sets.TargetSensor = comboBoxChanSelector.SelectedIndex;
					ShowGraph();
					break;
			}
		}

		private void ToolStripMenuItemAbout_Click(object sender, EventArgs e) {
			using (AboutBox ad = new AboutBox()) {
				ad.ShowDialog(this);
			}
		}

		private void ToolStripMenuItemAddNewChannel_Click(object sender, EventArgs e) {
			GetAddingChannel();
		}

		private void ToolStripMenuItemAppend_Click(object sender, EventArgs e) {
			OpenFile(true);
		}

		private void ToolStripMenuItemBack_Click(object sender, EventArgs e) {
			ShiftTimeAxis(-1);
		}

		/// <summary>
		/// This does nothing when no record is open. rec is cleared before InitStrongMotionParams
		/// is called, so the parameters are rebuilt from null. Then the menus are disabled and the
		/// graph check marks are cleared.
		/// </summary>
		private void ToolStripMenuItemClose_Click(object sender, EventArgs e) {
			if (rec != null) {
				rec = null;
				sets.InitStrongMotionParams(rec);
				pictureBoxMain.Visible = false;
				SwitchMenuEnable(false);
				SwitchGraphMenuChecked(Graph.Types.None);
				Text = "ViewWave";
				ShowParam();
			}
		}

		private void ToolStripMenuItemCopy_Click(object sender, EventArgs e) {
			CopyGraphToClipboard();
		}

		private void ToolStripMenuItemCopyAsImage_Click(object sender, EventArgs e) {
			// This copies the displayed bitmap. Passing true keeps it on the clipboard after the
			// application exits.
			Clipboard.SetDataObject(pictureBoxMain.Image, true);
		}

		private void ToolStripMenuItemExit_Click(object sender, EventArgs e) {
			Application.Exit();
		}

		/// <summary>
		/// The choices are every DataList key plus "SaSd". "SaSd" is not a DataList entry:
		/// WriteDataFile builds it from the "Sa" and "Sd" entries. This needs rec to be set, and
		/// Export is enabled only by SwitchMenuEnable(true).
		/// </summary>
		private void ToolStripMenuItemExport_Click(object sender, EventArgs e) {
			using (ExportDialog ed = new ExportDialog()) {
				var dataKeys = new List<string>();
				foreach (string key in rec.DataList.Keys) {
					dataKeys.Add(key);
				}
				dataKeys.Add("SaSd");
				ed.ExportableData = dataKeys;
				if (ed.ShowDialog(this) == DialogResult.OK) {
					ExportData(ed.TargetData, ed.FileType, ed.TrimsToPlottingRange);
				}
			}
		}

		private void ToolStripMenuItemForward_Click(object sender, EventArgs e) {
			ShiftTimeAxis(1);
		}

		/// <summary>
		/// A Tag that names a GridTypes value selects that grid. Any other Tag calls the
		/// parameterless overload.
		/// </summary>
		private void ToolStripMenuItemGrid_Click(object sender, EventArgs e) {
			GridTypes gt;
			if (Enum.TryParse<GridTypes>(((ToolStripMenuItem)sender).Tag.ToString(), out gt)) {
				ChangeGridType(gt);
			} else {
				ChangeGridType();
			}
		}

		/// <summary>
		/// This follows the same Tag rule as the grid items, with Positions values for the legend.
		/// </summary>
		private void ToolStripMenuItemLegend_Click(object sender, EventArgs e) {
			Positions lp;
			if (Enum.TryParse<Positions>(((ToolStripMenuItem)sender).Tag.ToString(), out lp)) {
				ChangeLegendPosition(lp);
			} else {
				ChangeLegendPosition();
			}
		}

		/// <summary>
		/// Magnify passes 0.5 and Reduce (626) passes 2, so one step of each cancels out.
		/// </summary>
		private void ToolStripMenuItemMagnify_Click(object sender, EventArgs e) {
			ScaleTimeAxis(0.5);
		}

		/// <summary>
		/// This flips the flag, refreshes the item's check mark and text, and then redraws so the
		/// marks appear or go.
		/// </summary>
		private void ToolStripMenuItemMarkPeaks_Click(object sender, EventArgs e) {
			sets.MarksPeak = !sets.MarksPeak;
			RefreshMenuMarkPeak();
			ShowGraph();
		}

		private void RefreshMenuMarkPeak() {
			toolStripMenuItemMarkPeaks.Checked = sets.MarksPeak;
			toolStripMenuItemMarkPeaks.Text = sets.MarksPeak ? Properties.Resources.MenuPeakUnmark : Properties.Resources.MenuPeakMark;
		}

		/// <summary>
		/// This follows the same Tag toggle pattern as the status bar and tool bar.
		/// </summary>
		private void ToolStripMenuItemMenu_Click(object sender, EventArgs e) {
			SwitchMenubarStatus((bool)toolStripMenuItemMenu.Tag);
		}

		private void ToolStripMenuItemOpen_Click(object sender, EventArgs e) {
			OpenFile(false);
		}

		/// <summary>
		/// One OptionDialog is created on first use and kept in optdlg. It gets the current sets
		/// each time it opens. After OK, the current* fields record the channel count and station
		/// code (only when rec holds data), and the drawn channels and channel pairs.
		/// </summary>
		private void ToolStripMenuItemOption_Click(object sender, EventArgs e) {
			if (optdlg == null) {
				optdlg = new OptionDialog();
			}
			optdlg.Settings = sets;
			if (optdlg.ShowDialog(this) == DialogResult.OK) {
				ApplySettings(optdlg.Settings);
				if (rec != null && rec.HasData) {
					currentChannelCount = rec.ChannelCount;
					currentStationCode = rec.Station.Code;
				}
				currentDrawsChannels = sets.DrawsChannels;
				currentRelChanPairs = sets.RelChanPairs;
			}
		}

		/// <summary>
		/// The file extension picks the layout. .csv uses commas and .tsv uses tabs, one row per
		/// sample. Any other extension gives fixed-width 13-character fields, six per line, one
		/// block per series. The first switch sets the series count and labels by key. The second
		/// sets the abscissa and the written index range [t0, tlast) by baseKey. An unknown key
		/// shows a message and writes nothing. Errors during writing are shown in a message box,
		/// not thrown.
		/// </summary>
		public void WriteDataFile(string savefile, string key, bool trim) {
			string separator = null;
			string header = rec.StartTime.ToString("yyyy/MM/dd HH:mm:ss") + " " + rec.Station.Code + ": " + rec.Station.Name;
			// The extension is lowered first, so ".CSV" counts as csv.
			string ext = Path.GetExtension(savefile).ToLower();
			switch (ext) {
				case ".csv":
					separator = ",";
					break;
				case ".tsv":
					separator = "\t";
					break;
			}
			bool writesInterval = false;
			string baseKey, abscissaLabel;
			int chanCount;
			string[] chanLabel;
			// baseKey is key with "2D" removed, so the 2D response spectra share the period abscissa
			// of their 1D counterparts in the second switch. key still picks the labels and the
			// DataList entry that is written.
			baseKey = key.Replace("2D", "");
			// chanCount must equal the number of series in rec.DataList[key], because every later
			// loop indexes that entry by r below chanCount.
			switch (key) {
				case "Acc":
				case "Vel":
				case "Disp":
				case "Husid":
				case "FspAmp":
				case "FspPhase":
				case "FspReal":
				case "FspImag":
				case "Power":
				case "AutoCor":
					chanCount = sets.NumChans;
					chanLabel = new string[chanCount];
					for (int i = 0; i < chanCount; i++) {
						chanLabel[i] = sets.ChanLabels[i];
					}
					break;
				case "Sa":
				case "Sv":
				case "Sd":
				case "pSv":
				case "Ve": // VE
				case "VepSv": // VepSv
				case "SaSd":
					// With multiple damping ratios, each series is one ratio applied to the single
					// channel rset.MultiDampingChannel. A ratio of 0.05 gives that channel's label
					// followed by "(5%)".
					if (rset.IsMultiDamping) {
						chanCount = rset.MultiDampingRatios.Length;
						chanLabel = new string[chanCount];
						for (int i = 0; i < chanCount; i++) {
							chanLabel[i] = sets.ChanLabels[rset.MultiDampingChannel] + "(" + (rset.MultiDampingRatios[i] * 100).ToString() + "%)";
						}
					} else {
						chanCount = sets.NumChans;
						chanLabel = new string[chanCount];
						for (int i = 0; i < chanCount; i++) {
							chanLabel[i] = sets.ChanLabels[i];
						}
					}
					break;
				case "Sa2D":
				case "Sv2D":
				case "Sd2D":
				case "pSv2D":
					// The 2D spectra take their labels from Resp2dChanLabels instead of
					// ChanLabels. In the multi-damping case only the first 2D label is used.
					if (rset.IsMultiDamping) {
						chanCount = rset.MultiDampingRatios.Length;
						chanLabel = new string[chanCount];
						for (int i = 0; i < chanCount; i++) {
							chanLabel[i] = sets.Resp2dChanLabels[0] + "(" + (rset.MultiDampingRatios[i] * 100).ToString() + "%)";
						}
					} else {
						chanCount = sets.Resp2dChanLabels.Count;
						chanLabel = new string[chanCount];
						for (int i = 0; i < chanCount; i++) {
							chanLabel[i] = sets.Resp2dChanLabels[i];
						}
					}
					break;
				case "FspRatioAmp":
				case "FspRatioReal":
				case "FspRatioImag":
				case "RespRatio":
				case "GroupDelay":
					// These keys hold one series per channel pair in RelChanPairs. The separator
					// in each label shows how the pair was combined: "/" for ratios, "-" for phase
					// differences, "*" for cross products.
					chanCount = sets.RelChanPairs.Count;
					chanLabel = Viewer.JoinedLabels(sets.ChanLabels, sets.RelChanPairs, "/").ToArray();
					break;
				case "FspRatioPhase":
					chanCount = sets.RelChanPairs.Count;
					chanLabel = Viewer.JoinedLabels(sets.ChanLabels, sets.RelChanPairs, "-").ToArray();
					break;
				case "Cross":
				case "Coherence":
				case "CrossCor":
					chanCount = sets.RelChanPairs.Count;
					chanLabel = Viewer.JoinedLabels(sets.ChanLabels, sets.RelChanPairs, "*").ToArray();
					break;
				default:
					MessageBox.Show("WriteDataFile: " + key + " cannot be processed.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
			}
			int dataCount, t0, tlast;
			double[] timeData;
			// Because this switches on baseKey, "Sa2D" and the other 2D keys land in the period
			// case with their 1D counterparts.
			switch (baseKey) {
				case "Acc":
				case "Vel":
				case "Disp":
				case "Husid":
					dataCount = rec.StepCount;
					if (trim) {
						// Trim converts axis seconds to sample indexes, truncated. For example, an
						// axis of 10 to 20 s at 100 Hz gives t0 1000 and tlast 2000. tlast is
						// clamped to StepCount.
						t0 = (int)(sets.Axes["Time"].Min * rec.SampleFreq);
						tlast = (int)(sets.Axes["Time"].Max * rec.SampleFreq);
						if (tlast > dataCount) {
							tlast = dataCount;
						}
					} else {
						t0 = 0;
						tlast = dataCount;
					}
					// Times are index × TimeInterval, so row t keeps its time from the record
					// start even when trimmed.
					timeData = new double[dataCount];
					for (int i = 0; i < dataCount; i++) {
						timeData[i] = i * rec.TimeInterval;
					}
					abscissaLabel = "Time(s)";
					writesInterval = true;
					break;
				case "FspAmp":
				case "FspPhase":
				case "FspReal":
				case "FspImag":
				case "Power":
				case "FspRatioAmp":
				case "FspRatioPhase":
				case "FspRatioReal":
				case "FspRatioImag":
				case "Cross":
				case "Coherence":
				case "GroupDelay":
					dataCount = rec.Frequencies.Length;
					if (trim) {
						// Trim converts axis hertz to frequency indexes, plus one. For example,
						// 0.5 to 10 Hz with an interval of 0.25 gives t0 3 and tlast 41.
						t0 = (int)(sets.Axes["Frequency"].Min / rec.FrequencyInterval) + 1;
						tlast = (int)(sets.Axes["Frequency"].Max / rec.FrequencyInterval) + 1;
						if (tlast > dataCount) {
							tlast = dataCount;
						}
					} else {
						t0 = 0;
						tlast = dataCount;
					}
					timeData = rec.Frequencies;
					abscissaLabel = "Frequency(Hz)";
					break;
				case "Sa":
				case "Sv":
				case "Sd":
				case "pSv":
				case "Ve":
				case "VepSv":
				case "SaSd":
				case "RespRatio":
					// Response spectra ignore trim and always write every period.
					dataCount = rec.Periods.Length;
					t0 = 0;
					tlast = dataCount;
					timeData = rec.Periods;
					abscissaLabel = "Period(s)";
					break;
				case "AutoCor":
				case "CrossCor":
					dataCount = rec.Frequencies.Length;
					if (trim) {
						// Lag 0 lies at index dataCount / 2.
						t0 = (int)(sets.Axes["TimeLag"].Min * rec.SampleFreq) + dataCount / 2;
						tlast = (int)(sets.Axes["TimeLag"].Max * rec.SampleFreq) + dataCount / 2;
						if (tlast > dataCount) {
							tlast = dataCount;
						}
					} else {
						t0 = 0;
						tlast = dataCount;
					}
					timeData = new double[dataCount];
					// dataCount / 2 is integer division before the multiply. With 1024 points at
					// 0.01 s, tmax is 5.12, so index 0 is −5.12 s and index 512 is lag 0.
					double tmax = (dataCount / 2 * rec.TimeInterval);
					for (int i = 0; i < dataCount; i++) {
						timeData[i] = i * rec.TimeInterval - tmax;
					}
					abscissaLabel = "Time lag(s)";
					writesInterval = true;
					break;
				default:
					MessageBox.Show("WriteDataFile: " + key + " cannot be processed.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
			}
			// SaSd writes the Sa and Sd series of each channel side by side. Both entries must
			// exist with the same shape.
			if (key == "SaSd") {
				try {
					using (StreamWriter writer = new StreamWriter(savefile, false, Encoding.ASCII)) {
						if (separator != null) {
							string line = key + separator + rec.DisplayName + separator + header;
							writer.WriteLine(line);
							// The second line holds the series count and the number of rows
							// written, tlast − t0.
							line = chanCount + separator + (tlast - t0);
							writer.WriteLine(line);
							line = "";
							// There is no abscissa column here. Each channel adds a "[Sa]" and a
							// "[Sd]" column.
							for (int r = 0; r < chanCount; r++) {
								if (r > 0) { line += separator; }
								line += (chanLabel[r] + "[Sa]");
								line += (separator + chanLabel[r] + "[Sd]");
							}
							writer.WriteLine(line);
							for (int t = t0; t < tlast; t++) {
								line = "";
								for (int r = 0; r < chanCount; r++) {
									if (r > 0) { line += separator; }
									line += rec.DataList["Sa"][r][t].ToString("0.00000e+00");
									line += (separator + rec.DataList["Sd"][r][t].ToString("0.00000e+00"));
								}
								writer.WriteLine(line);
							}
						} else {
							string line = key + " - " + rec.DisplayName + " " + header;
							writer.WriteLine(line);
							string format = "{0,13}";
							line = string.Format(format, chanCount) + string.Format(format, (tlast - t0));
							writer.WriteLine(line);
							// lineCount is the ceiling of (tlast − t0) / 6. For example, 14 values
							// give 13 / 6 + 1 = 3 lines of 6, 6 and 2. The break at tlast ends the
							// short last line.
							int lineCount = (tlast - t0 - 1) / 6 + 1;
							int index = t0;
							format = "{0,13:0.00000e+00}";
							for (int r = 0; r < chanCount; r++) {
								writer.WriteLine(chanLabel[r] + "[Sa]");
								// index restarts at t0 for every block, because each block reads
								// the same range of a different series.
								index = t0;
								for (int l = 0; l < lineCount; l++) {
									line = "";
									for (int n = 0; n < 6; n++) {
										line += string.Format(format, rec.DataList["Sa"][r][index]);
										if (++index == tlast) {
											break;
										}
									}
									writer.WriteLine(line);
								}
								writer.WriteLine(chanLabel[r] + "[Sd]");
								index = t0;
								for (int l = 0; l < lineCount; l++) {
									line = "";
									for (int n = 0; n < 6; n++) {
										line += string.Format(format, rec.DataList["Sd"][r][index]);
										if (++index == tlast) {
											break;
										}
									}
									writer.WriteLine(line);
								}
							}
						}
					}
				} catch (Exception ex) {
					MessageBox.Show("WriteDataFile: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			} else {
				try {
					using (StreamWriter writer = new StreamWriter(savefile, false, Encoding.ASCII)) {
						if (separator != null) {
							// The delimited title uses baseKey, so "Sa2D" is titled "Sa". The
							// fixed-width title at 548 keeps the full key.
							string line = baseKey + separator + rec.DisplayName + separator + header;
							writer.WriteLine(line);
							line = chanCount + separator + (tlast - t0);
							writer.WriteLine(line);
							line = abscissaLabel;
							for (int r = 0; r < chanCount; r++) {
								line += (separator + chanLabel[r]);
							}
							writer.WriteLine(line);
							for (int t = t0; t < tlast; t++) {
								// The abscissa has four decimals and the values use five-digit
								// scientific notation, in the current culture's number format.
								line = timeData[t].ToString("0.0000"); // time
								for (int r = 0; r < chanCount; r++) {
									line += (separator + rec.DataList[key][r][t].ToString("0.00000e+00"));
								}
								writer.WriteLine(line);
							}
						} else {
							string line = key + " - " + rec.DisplayName + " " + header;
							writer.WriteLine(line);
							string format = "{0,13}";
							line = string.Format(format, chanCount) + string.Format(format, (tlast - t0));
							// Time-based data put TimeInterval on the count line and write no
							// abscissa block. Frequency and period data write their abscissa as a
							// block before the series.
							if (writesInterval) {
								format = "{0,13:0.0000}";
								line += string.Format(format, rec.TimeInterval);
							}
							writer.WriteLine(line);
							int lineCount = (tlast - t0 - 1) / 6 + 1;
							int index = t0;
							if (!writesInterval) {
								writer.WriteLine(abscissaLabel);
								format = "{0,13:0.0000}";
								for (int l = 0; l < lineCount; l++) {
									line = "";
									for (int n = 0; n < 6; n++) {
										line += string.Format(format, timeData[index]);
										if (++index == tlast) {
											break;
										}
									}
									writer.WriteLine(line);
								}
							}
							format = "{0,13:0.00000e+00}";
							for (int r = 0; r < chanCount; r++) {
								writer.WriteLine(chanLabel[r]);
								index = t0;
								for (int l = 0; l < lineCount; l++) {
									line = "";
									for (int n = 0; n < 6; n++) {
										line += string.Format(format, rec.DataList[key][r][index]);
										if (++index == tlast) {
											break;
										}
									}
									writer.WriteLine(line);
								}
							}
						}
					}
				} catch (Exception ex) {
					MessageBox.Show("WriteDataFile: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void ToolStripMenuItemPeak_Click(object sender, EventArgs e) {
			ShowPeaks();
		}

		/// <summary>
		/// The dialog edits the current setup, and prep takes the edited value only on OK.
		/// </summary>
		private void ToolStripMenuItemPreproc_Click(object sender, EventArgs e) {
			using (PreprocessDialog pd = new PreprocessDialog()) {
				pd.Preprocess = prep;
				if (pd.ShowDialog(this) == DialogResult.OK) {
					prep = pd.Preprocess;
				}
			}
		}

		/// <summary>
		/// PrintGraph draws each page. UseEXDialog asks for the newer print dialog style on
		/// Windows.
		/// </summary>
		private void ToolStripMenuItemPrint_Click(object sender, EventArgs e) {
			PrintDocument pd = new PrintDocument();
			pd.DocumentName = Text;
			pd.PrintPage += new PrintPageEventHandler(PrintGraph);
			using (PrintDialog pdlg = new PrintDialog()) {
				pdlg.Document = pd;
				pdlg.UseEXDialog = true;
				if (pdlg.ShowDialog(this) == DialogResult.OK) {
					pd.Print();
				}
			}
		}

		private void ToolStripMenuItemProperties_Click(object sender, EventArgs e) {
			ShowInfo();
		}

		private void ToolStripMenuItemReduce_Click(object sender, EventArgs e) {
			ScaleTimeAxis(2);
		}

		private void ToolStripMenuItemSaveAsACFile_Click(object sender, EventArgs e) {
			SaveAcFile();
		}

		/// <summary>
		/// The dialog is filled from rec and both databases. The record is changed, and the
		/// parameter display refreshed, only on OK.
		/// </summary>
		private void ToolStripMenuItemStation_Click(object sender, EventArgs e) {
			using (StationEventDialog dlg = new StationEventDialog()) {
				dlg.StartTime = rec.StartTime;
				dlg.Event = rec.Event;
				dlg.Station = rec.Station;
				dlg.StationDatabase = dbStation;
				dlg.EventDatabase = dbEvent;
				if (dlg.ShowDialog(this) == DialogResult.OK) {
					rec.StartTime = dlg.StartTime;
					rec.Event = dlg.Event;
					rec.Station = dlg.Station;
					ShowParam();
				}
			}
		}

		private void ToolStripMenuItemStatusbar_Click(object sender, EventArgs e) {
			SwitchStatusbarStatus((bool)toolStripMenuItemStatusbar.Tag);
		}

		private void ToolStripMenuItemToolbar_Click(object sender, EventArgs e) {
			SwitchToolbarStatus((bool)toolStripMenuItemToolbar.Tag);
		}

		private void ToolStripMenuItemView_Click(object sender, EventArgs e) {
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item != null) {
				string type = item.Tag.ToString();
				ShowGraph((Graph.Types)Enum.Parse(typeof(Graph.Types), type));
			}
		}

		private void ToolStripMenuItemWebsite_Click(object sender, EventArgs e) {
			Process.Start(Properties.Resources.ViewWaveWebsite);
		}

		/// <summary>
		/// This resets the sensor and channel to 0, then opens the first report whose menu item is
		/// enabled. Report items sit after the first graphItemCount entries of menuItemsGraph. If
		/// none is enabled, nothing happens.
		/// </summary>
		private void ToolStripSplitButtonReport_ButtonClick(object sender, EventArgs e) {
			sets.TargetSensor = 0;
			sets.TargetChannel = 0;
			for (int i = 0; i < sets.Reports.Count; i++) {
				if (menuItemsGraph[graphItemCount + i].Enabled) {
					sets.CurrentReportIndex = i;
					ShowGraph(Graph.Types.Report);
					return;
				}
			}
		}

		private void ToolStripSplitButtonView_Click(object sender, EventArgs e) {
			var item = sender as ToolStripSplitButton;
			if (item != null) {
				string type = item.Tag.ToString();
				ShowGraph((Graph.Types)Enum.Parse(typeof(Graph.Types), type));
			}
		}

		private void ToolStripMenuItemDatabaseStation_Click(object sender, EventArgs e) {
			using (DatabaseDialog dd = new DatabaseDialog()) {
				dd.Database = dbStation;
				dd.Text = Properties.Resources.TitleStationDb;
				if (dd.ShowDialog(this) == DialogResult.OK) {
					dbStation = dd.Database;
				}
			}
		}

		private void ToolStripMenuItemDatabaseEvent_Click(object sender, EventArgs e) {
			using (DatabaseDialog dd = new DatabaseDialog()) {
				dd.Database = dbEvent;
				dd.Text = Properties.Resources.TitleEventDb;
				if (dd.ShowDialog(this) == DialogResult.OK) {
					dbEvent = dd.Database;
				}
			}
		}

		/// <summary>
		/// The button and the menu item (714) both call ShiftTimeAxis(0). Forward passes 1 and Back
		/// passes −1.
		/// </summary>
		private void ToolStripButtonTimeZero_Click(object sender, EventArgs e) {
			ShiftTimeAxis(0);
		}

		private void ToolStripMenuItemTimeZero_Click(object sender, EventArgs e) {
			ShiftTimeAxis(0);
		}

		/// <summary>
		/// Magnify passes 1 and Reduce passes −1. The buttons at 726 and 730 do the same.
		/// </summary>
		private void ToolStripMenuItemAmpMagnify_Click(object sender, EventArgs e) {
			ScaleAmpAxis(1);
		}

		private void ToolStripMenuItemAmpReduce_Click(object sender, EventArgs e) {
			ScaleAmpAxis(-1);
		}

		private void ToolStripButtonMagnifyY_Click(object sender, EventArgs e) {
			ScaleAmpAxis(1);
		}

		private void ToolStripButtonReduceY_Click(object sender, EventArgs e) {
			ScaleAmpAxis(-1);
		}

		/// <summary>
		/// Up passes 1 and Down passes −1. The menu items at 742 and 746 do the same.
		/// </summary>
		private void ToolStripButtonUp_Click(object sender, EventArgs e) {
			ShiftAmpAxis(1);
		}

		private void ToolStripButtonDown_Click(object sender, EventArgs e) {
			ShiftAmpAxis(-1);
		}

		private void ToolStripMenuItemAmpUp_Click(object sender, EventArgs e) {
			ShiftAmpAxis(1);
		}

		private void ToolStripMenuItemAmpDown_Click(object sender, EventArgs e) {
			ShiftAmpAxis(-1);
		}

		private void PanelMain_Paint(object sender, PaintEventArgs e) {
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			// The container of designer components is released only on an explicit Dispose, not
			// during finalization.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
