/*
 * Drives OptionDialog end to end: each test hands a Settings object to Edit, which shows the
 * dialog modally and, from two WinForms timers started by the Shown event, runs the test's edit
 * step and then clicks OK. The dialog's controls and handlers are private, so Get and Call reach
 * them by reflection. On every watch tick, Answer handles the child forms the edits open. A
 * message box has its text recorded in messages and is closed. Any other form gets the next action
 * queued in answers, one tick after it was first seen. messages, answers and seen are instance
 * fields, and xUnit builds a new instance for each test, so they last for one test only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ViewWave;
using Xunit;

namespace Tests
{
    /// <summary>
    /// OptionDialog as MainForm uses it: Settings in, ShowDialog, edits through the form's
    /// controls and handlers, OK, Settings out. A timer answers the message boxes and dialogs the
    /// edits open (Mono's MessageBoxForm, file dialog form, ChannelSelectorDialog), so nothing blocks.
    /// </summary>
    public class OptionDialogTests
    {
        /// <summary>
        /// Reaches private as well as public instance members, since the tests read the dialog's
        /// designer fields and call its event handlers directly.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// Texts of every message box Answer closed, in the order they appeared;
        /// BadNumbersRefusedWithWarning compares the whole list.
        /// </summary>
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// Actions for the child forms the next edits open, used first in first out. A test
        /// enqueues one before the click that opens the form, because the click does not return
        /// until that form closes.
        /// </summary>
        private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        /// <summary>
        /// Forms Answer has met at least once; a form is answered only on a later tick, when Add
        /// returns false for it.
        /// </summary>
        private readonly HashSet<Form> seen = new HashSet<Form>();

        /// <summary>
        /// The three-channel settings every test starts from: labels NS, EW, UD, all drawn, two
        /// relation pairs and an orbit pair, given by channel index.
        /// </summary>
        private static Settings ThreeChannels()
        {
            var sets = new Settings();
            sets.NumChans = 3;
            sets.ChanLabels = new List<string> { "NS", "EW", "UD" };
            sets.DrawsChannels = new List<bool> { true, true, true };
            sets.RelChanPairs = new List<int[]> { new[] { 2, 0 }, new[] { 2, 1 } };
            sets.OrbitChanPair = new[] { 1, 0 };
            return sets;
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelled name fails with
        /// NullReferenceException, and a wrong T fails with InvalidCastException.
        /// </summary>
        private static T Get<T>(object form, string name) => (T)form.GetType().GetField(name, Any).GetValue(form);

        /// <summary>
        /// An exception thrown by the handler arrives wrapped in TargetInvocationException.
        /// </summary>
        private static void Call(object form, string handler, params object[] args) =>
            form.GetType().GetMethod(handler, Any).Invoke(form, args);

        /// <summary>
        /// Puts text in a text box and runs its Validating handler as the form would on leaving it;
        /// the returned args tell through Cancel whether the value was refused.
        /// </summary>
        private static CancelEventArgs Validate(OptionDialog dlg, string textBox, string text, string handler)
        {
            var box = Get<TextBox>(dlg, textBox);
            box.Text = text;
            var e = new CancelEventArgs();
            Call(dlg, handler, box, e);
            return e;
        }

        /// <summary>
        /// Selects the named page as a user would, before the test works the controls on it.
        /// </summary>
        private static void Select(OptionDialog dlg, string tabPage) =>
            Get<TabControl>(dlg, "TabControlOpt").SelectedTab = Get<TabPage>(dlg, tabPage);

        // Shows the dialog with settings, runs edit once it is up, then presses OK; returns what
        // MainForm reads. A dialog given is shown again, as MainForm reuses its one.
        private Settings Edit(Settings sets, Action<OptionDialog> edit, OptionDialog shownBefore = null)
        {
            // Holds the first failure from either timer tick. It is rethrown once ShowDialog
            // returns, wrapped so the report says it happened while the dialog was up.
            Exception error = null;
            OptionDialog dlg = shownBefore ?? new OptionDialog();
            // start fires once to run the edit. watch keeps ticking every 100 ms to answer child
            // forms and to enforce the 30 s limit. Both are WinForms timers, so they tick on the
            // UI thread inside the modal message loop.
            var start = new Timer { Interval = 100 };
            var watch = new Timer { Interval = 100 };
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // Stops itself first so the edit runs only once, even while the edit pumps messages
            // through a nested modal dialog.
            start.Tick += (s, e) =>
            {
                start.Stop();
                // Clicking OK ends ShowDialog with DialogResult.OK. On failure the dialog is
                // closed instead, which gives Cancel, and the stored error is thrown afterwards.
                try { edit(dlg); Get<Button>(dlg, "buttonOK").PerformClick(); }
                catch (Exception ex) { error = ex; dlg.Close(); }
            };
            watch.Tick += (s, e) =>
            {
                try
                {
                    // A tick more than 30 s after the clock started counts as a hang and takes the
                    // same close-everything path.
                    if (clock.Elapsed.TotalSeconds > 30) throw new TimeoutException();
                    Answer(dlg);
                }
                catch (Exception ex)
                {
                    // Nothing may stay up: close every form, the dialog last.
                    error = error ?? ex;
                    watch.Stop();
                    // OpenForms is copied first because closing a form changes the collection
                    // during the loop.
                    foreach (Form f in new ArrayList(Application.OpenForms)) if (f != dlg) f.Close();
                    dlg.Close();
                }
            };
            // The timers start only once the dialog is shown, so the edit never runs before the
            // form and its controls exist.
            EventHandler shown = (s, e) => { start.Start(); watch.Start(); };
            dlg.Shown += shown;
            try
            {
                // Settings is assigned before every ShowDialog and read back after OK.
                // EditedValuesComeBackWithTheirFlags checks that the object given in is left
                // unchanged.
                dlg.Settings = sets;
                DialogResult result = dlg.ShowDialog();
                // A failure inside the edit is reported before the result check. After a failure
                // the result is Cancel, and the Assert would hide the cause.
                if (error != null) throw new Exception("while the dialog was up", error);
                Assert.Equal(DialogResult.OK, result);
                return dlg.Settings;
            }
            finally
            {
                // Unhooks the handler so that a dialog shown again starts only the timers of that
                // later call.
                dlg.Shown -= shown;
                start.Dispose();
                watch.Dispose();
                // A dialog passed in belongs to the caller, who shows it again and disposes of it.
                if (shownBefore == null) dlg.Dispose();
            }
        }

        [Fact]
        public void ConvertedLabelsAreFlagged()
        {
            Settings result = Edit(ThreeChannels(), dlg =>
            {
                Select(dlg, "tabPageChan");
                // The label editor that buttonEditLabel opens gets the new first label X in the
                // third cell of row 0 and is confirmed. The channel list in the dialog must show X
                // before OK.
                answers.Enqueue(f =>
                {
                    Get<DataGridView>(f, "DataGridViewLabel").Rows[0].Cells[2].Value = "X";
                    Get<Button>(f, "ButtonOK").PerformClick();
                });
                Get<Button>(dlg, "buttonEditLabel").PerformClick();
                Assert.Equal("X", Get<ListView>(dlg, "listViewChanWave").Items[0].Text);
            });

            Assert.Equal(new[] { "X", "EW", "UD" }, result.ChanLabels);
            // Besides the new label text, the Label update flag must be set.
            Assert.True(result.RequiresUpdate.HasFlag(Settings.UpdateTargets.Label));
        }

        [Fact]
        public void FontsListedOnceWhenShownAgain()
        {
            using (var dlg = new OptionDialog())
            {
                // The first count is taken after one full show; showing the same dialog a second
                // time must leave the number of font entries the same.
                Edit(ThreeChannels(), d => { }, dlg);
                int count = Get<ComboBox>(dlg, "comboBoxAppFont").Items.Count;
                Edit(ThreeChannels(), d => { }, dlg);
                Assert.Equal(count, Get<ComboBox>(dlg, "comboBoxAppFont").Items.Count);
            }
        }

        /// <summary>
        /// Called on each watch tick. A visible form with a msgbox_text field is treated as a
        /// message box, so its text is saved and it is closed. Any other visible form gets the next
        /// queued action on its second tick, and only while the queue is not empty.
        /// </summary>
        private void Answer(OptionDialog dlg)
        {
            foreach (Form f in new ArrayList(Application.OpenForms))
            {
                // Skips the dialog itself and any hidden form.
                if (f == dlg || !f.Visible) continue;
                // Looking the field up by name identifies a message box form without needing its
                // type.
                FieldInfo text = f.GetType().GetField("msgbox_text", Any);
                if (text != null)
                {
                    messages.Add((string)text.GetValue(f));
                    f.Close();
                }
                else if (answers.Count > 0 && !seen.Add(f))
                {
                    // Answered a tick after it showed up, when it has settled.
                    answers.Dequeue()(f);
                }
            }
        }

        // Mono's file dialog: the file name box is the editable combo box, the button says Save or Open.
        private static Action<Form> FileName(string path) => f =>
        {
            // Takes the combo box whose type is exactly ComboBox, not a derived type, with the
            // editable DropDown style.
            f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            // The confirm button is found by its text, which is Save or Open depending on the
            // dialog.
            f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        };

        /// <summary>
        /// Reads a string resource of the program by property name, so the expected warnings are
        /// the same texts the dialog shows.
        /// </summary>
        private static string Resource(string name) => (string)typeof(OptionDialog).Assembly
            .GetType("ViewWave.Properties.Resources").GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);

        [Fact]
        public void EditedValuesComeBackWithTheirFlags()
        {
            Settings sets = ThreeChannels();
            Settings result = Edit(sets, dlg =>
            {
                // The Time axis is the first target; its minimum is stored with the Time flag.
                Assert.False(Validate(dlg, "textBoxAxisMin", "5", "TextBoxAxisNum_Validating").Cancel);
                // The Acc axis (fifth target) can have its scale fixed.
                Get<ListBox>(dlg, "listBoxAxisTarget").SelectedIndex = 4;
                Get<CheckBox>(dlg, "checkBoxAxisFix").Checked = true;
                Select(dlg, "tabPageApp");
                // The combo box items follow DashStyle order, so the enum value serves as the
                // index; the style ends up on the Frame attribute, as checked below.
                Get<ComboBox>(dlg, "comboBoxAppStyle").SelectedIndex = (int)DashStyle.Dot;
                // The font sample is drawn again with the Frame font.
                Get<Label>(dlg, "labelAppFont").Refresh();
                Select(dlg, "tabPageSize");
                Validate(dlg, "textBoxSizeWaveWidth", "150", "TextBoxSizeNum_Validating");
                Select(dlg, "tabPageCalc");
                Get<CheckBox>(dlg, "checkBoxCalcRespMultiDamp").Checked = true;
                Get<ComboBox>(dlg, "comboBoxCalcFourScope").SelectedIndex = (int)Settings.FourierTimeModes.Fixed;
                // Choosing the Fixed mode must enable the start time box at once, before OK.
                Assert.True(Get<TextBox>(dlg, "textBoxCalcFourTimeStart").Enabled);
                Select(dlg, "tabPageMisc");
                Get<CheckBox>(dlg, "checkBoxMarkPeak").Checked = true;
            });

            // 5 was typed into the Time minimum and 150 into the wave width.
            Assert.Equal(5, result.Axes["Time"].Min);
            Assert.True(result.Axes["Acc"].FixesScale);
            Assert.Equal(DashStyle.Dot, result.Attributes["Frame"].LineStyle);
            Assert.Equal(150f, result.WaveWidth);
            Assert.True(result.Resp.IsMultiDamping);
            Assert.Equal(Settings.FourierTimeModes.Fixed, result.FourierTimeMode);
            Assert.True(result.MarksPeak);
            // The flags must be exactly these three; fixing the Acc scale, the Frame style, the
            // wave width and MarksPeak may add none of their own.
            Assert.Equal(Settings.UpdateTargets.Time | Settings.UpdateTargets.Resp | Settings.UpdateTargets.Four, result.RequiresUpdate);
            // The dialog worked on a copy: the caller's settings are as they were.
            Assert.Equal(0, sets.Axes["Time"].Min);
            // 144 is the wave width of a new Settings, since ThreeChannels leaves it as it is.
            Assert.Equal(144f, sets.WaveWidth);
            Assert.Equal(Settings.UpdateTargets.None, sets.RequiresUpdate);
        }

        [Fact]
        public void ReportRemovedAddedAndPanelAdded()
        {
            Settings sets = ThreeChannels();
            sets.CurrentGraphType = Graph.Types.Report;
            // Report 2 is the one shown. Removing the first report moves it to index 1, as checked
            // below.
            sets.CurrentReportIndex = 2;
            int count = sets.Reports.Count;
            Settings result = Edit(sets, dlg =>
            {
                Select(dlg, "tabPageReport");
                // The first report is not the one shown, so it can go; the shown one moves up.
                Get<Button>(dlg, "buttonRepRemove").PerformClick();
                // Adds a channel report at the end. One report was removed and one added, so the
                // number box shows count, the one-based number of the last report.
                Get<ToolStripMenuItem>(dlg, "toolStripMenuItemChannel").PerformClick();
                Assert.Equal(count.ToString(), Get<NumericUpDown>(dlg, "numericUpDownRepNo").Value.ToString());
                // Adds a second graph to the new report; the label gives the total after the
                // slash.
                Get<Button>(dlg, "buttonRepGraphAdd").PerformClick();
                Assert.Equal("/2", Get<Label>(dlg, "labelRepGraphNo").Text);
            });

            Assert.Equal(count, result.Reports.Count);
            Assert.Equal(1, result.CurrentReportIndex);
            Report added = result.Reports[count - 1];
            Assert.Equal(Report.Types.Channel, added.Type);
            Assert.Equal(2, added.Graphs.Count);
            // The two graphs of the added report come out with equal heights.
            Assert.Equal(added.Graphs[0].Height, added.Graphs[1].Height);
            // Only the Report flag is set by removing and adding reports.
            Assert.Equal(Settings.UpdateTargets.Report, result.RequiresUpdate);
        }

        [Fact]
        public void RelationPairEdited()
        {
            Settings sets = ThreeChannels();
            Settings result = Edit(sets, dlg =>
            {
                Select(dlg, "tabPageChan");
                ListView pairs = Get<ListView>(dlg, "listViewChanRel");
                // Selects the second pair, {2, 1}, for editing.
                pairs.Items[1].Selected = true;
                answers.Enqueue(f =>
                {
                    // The pair dialog gets channels 0 and 1, NS and EW, and the list row must show
                    // the new labels before OK.
                    Get<ComboBox>(f, "ComboBoxChannel1").SelectedIndex = 0;
                    Get<ComboBox>(f, "ComboBoxChannel2").SelectedIndex = 1;
                    Get<Button>(f, "ButtonOK").PerformClick();
                });
                Get<Button>(dlg, "buttonChanRelEdit").PerformClick();
                Assert.Equal("NS", pairs.Items[1].SubItems[0].Text);
                Assert.Equal("EW", pairs.Items[1].SubItems[1].Text);
            });

            Assert.Equal(new[] { 0, 1 }, result.RelChanPairs[1]);
            // The caller's pair array is still {2, 1}, so the dialog changed its own copy of the
            // arrays as well as of the list.
            Assert.Equal(new[] { 2, 1 }, sets.RelChanPairs[1]);
            Assert.True(result.RequiresUpdate.HasFlag(Settings.UpdateTargets.Rel));
        }

        [Fact]
        public void ResponsePairAddedWithItsName()
        {
            Settings result = Edit(ThreeChannels(), dlg =>
            {
                Select(dlg, "tabPageChan");
                answers.Enqueue(f =>
                {
                    // With channel 2 for Y and X at channel 0, as the result shows, the name is
                    // filled in as the two labels joined by &. Add stores the pair and OK closes
                    // the dialog.
                    Get<ComboBox>(f, "ComboBoxY").SelectedIndex = 2;
                    Assert.Equal("NS&UD", Get<TextBox>(f, "TextBoxName").Text);
                    Get<Button>(f, "ButtonAdd").PerformClick();
                    Get<Button>(f, "ButtonOK").PerformClick();
                });
                Get<Button>(dlg, "buttonChan3d").PerformClick();
            });

            // Single fails unless exactly one pair and one label came back.
            Assert.Equal(new[] { 0, 2 }, result.Resp2dChanPairs.Single());
            Assert.Equal("NS&UD", result.Resp2dChanLabels.Single());
            Assert.True(result.RequiresUpdate.HasFlag(Settings.UpdateTargets.Resp2d));
        }

        [Fact]
        public void SettingsSavedAndLoadedBack()
        {
            // The file dialogs open in a folder of their own (Mono's file view makes thumbnails of
            // the pictures it finds).
            string dir = Path.Combine(Path.GetTempPath(), "optiondialog-" + Guid.NewGuid().ToString("N"));
            string path = Path.Combine(dir, "settings.xml");
            string reports = Path.Combine(dir, "reports.xml");
            Directory.CreateDirectory(dir);
            // Points the program's SettingPath at the test folder, so the file dialogs open there.
            object userSettings = typeof(OptionDialog).Assembly.GetType("ViewWave.Properties.Settings")
                .GetProperty("Default", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
            userSettings.GetType().GetProperty("SettingPath").SetValue(userSettings, dir);
            try
            {
                Settings result = Edit(ThreeChannels(), dlg =>
                {
                    answers.Enqueue(FileName(path));
                    // Saving writes the file at once. The wave width is changed only after saving,
                    // so the load below must bring back 144.
                    Get<ToolStripMenuItem>(dlg, "toolStripMenuItemSave").PerformClick();
                    Assert.True(File.Exists(path));
                    Select(dlg, "tabPageSize");
                    Validate(dlg, "textBoxSizeWaveWidth", "150", "TextBoxSizeNum_Validating");
                    // Settings and reports come back from files that another program has open
                    // for reading.
                    using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        // While this stream holds the file, the load succeeds only if it asks for
                        // read access and lets others read.
                        answers.Enqueue(FileName(path));
                        Get<ToolStripMenuItem>(dlg, "toolStripMenuItemLoad").PerformClick();
                    }
                    // The loaded settings are shown again.
                    Assert.Equal("144", Get<TextBox>(dlg, "textBoxSizeWaveWidth").Text);
                    Select(dlg, "tabPageReport");
                    answers.Enqueue(FileName(reports));
                    // The reports are saved before one is removed, so loading brings back the full
                    // list, as many reports as a new Settings has.
                    Get<Button>(dlg, "buttonRepSave").PerformClick();
                    Get<Button>(dlg, "buttonRepRemove").PerformClick();
                    using (new FileStream(reports, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        // The reports file is held open read-only in the same way while it is
                        // loaded.
                        answers.Enqueue(FileName(reports));
                        Get<Button>(dlg, "buttonRepLoad").PerformClick();
                    }
                });

                Assert.Equal(144f, result.WaveWidth);
                Assert.Equal(new Settings().Reports.Count, result.Reports.Count);
                // The channel data of the open record stay.
                Assert.Equal(new[] { "NS", "EW", "UD" }, result.ChanLabels);
                Assert.Equal(2, result.RelChanPairs.Count);
                // Loading must set the DataMember flag.
                Assert.True(result.RequiresUpdate.HasFlag(Settings.UpdateTargets.DataMember));
            }
            finally
            {
                // Deletes the folder and the saved files in it, even when the test fails.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ExtraLabelKeptWhenItsEditEndsUnchanged()
        {
            Settings sets = ThreeChannels();
            // One extra data set with two labels, both enabled. The test edits the second child of
            // the first tree node.
            var ext = new ExtraData { DataType = "FspAmp", Filename = "amp.txt" };
            ext.Label.AddRange(new[] { "A", "B" });
            ext.Enables.AddRange(new[] { true, true });
            sets.Extras.Add(ext);
            Settings result = Edit(sets, dlg =>
            {
                Select(dlg, "tabPageExtra");
                TreeNode node = Get<TreeView>(dlg, "triStateTreeViewExtra").Nodes[0].Nodes[1];
                // Starting a label edit and ending it without cancelling or changing anything must
                // leave both labels as they were.
                node.BeginEdit();
                node.EndEdit(false);
            });

            Assert.Equal(new[] { "A", "B" }, result.Extras[0].Label);
        }

        [Fact]
        public void BadNumbersRefusedWithWarning()
        {
            Settings result = Edit(ThreeChannels(), dlg =>
            {
                Select(dlg, "tabPageSize");
                // A word and zero are both refused, each with its own warning.
                Assert.True(Validate(dlg, "textBoxSizeWaveWidth", "wide", "TextBoxSizeNum_Validating").Cancel);
                Assert.True(Validate(dlg, "textBoxSizeWaveWidth", "0", "TextBoxSizeNum_Validating").Cancel);
                Select(dlg, "tabPageAxis");
                // The minimum must stay below the maximum (80 s).
                Assert.True(Validate(dlg, "textBoxAxisMin", "80", "TextBoxAxisNum_Validating").Cancel);
                // Valid values are typed back in. Accepted values add no message, so messages
                // holds exactly the three warnings.
                Validate(dlg, "textBoxSizeWaveWidth", "144", "TextBoxSizeNum_Validating");
                Validate(dlg, "textBoxAxisMin", "0", "TextBoxAxisNum_Validating");
            });

            // The warnings come in order: not a number, zero or negative, then greater.
            Assert.Equal(new[] { Resource("OptWarnNotNumeric"), Resource("OptWarnZeroNegative"), Resource("OptWarnGreater") }, messages);
            Assert.Equal(144f, result.WaveWidth);
            Assert.Equal(0, result.Axes["Time"].Min);
        }
    }
}
