/*
 * Tests the program's modal dialogs and its text viewer the way a user would work them. Each test
 * opens a dialog with ShowDialog, and Drive starts a WinForms timer once the dialog is shown. The
 * timer runs the test's action inside the dialog's modal loop, and that action must end by closing
 * the dialog. Ctl and Call reach private controls and handlers by reflection. Validate raises a
 * Validating handler directly while a second timer catches any message box it opens. Results are
 * checked against the dialog's public properties after ShowDialog returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using StrongMotion;
using ViewWave;
using Xunit;
using Record = StrongMotion.Record;

namespace Tests
{
    /// <summary>
    /// The dialogs opened as their callers in MainForm and OptionDialog open them (modal, with an
    /// owner window); a timer acts on the shown dialog as a user would and closes it. Run under Xvfb.
    /// </summary>
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// Instance members of any access, so the helpers find controls held in private fields and
        /// handlers declared private.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        /// <summary>
        /// Shown in the constructor, so every modal dialog opened with it as owner has a visible
        /// owner window.
        /// </summary>
        readonly Form owner = new Form();
        /// <summary>
        /// The "N" format gives the GUID as 32 hex digits with no hyphens, so each test instance
        /// writes into a folder of its own.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "DialogTests" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// xUnit builds a new instance for every test and disposes it afterwards, so the owner form
        /// and the temp folder live for one test only.
        /// </summary>
        public DialogTests()
        {
            owner.Show();
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            owner.Dispose();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// A string of ViewWave.Properties.Resources, which is internal.
        /// </summary>
        static string Res(string name) => (string)typeof(ExportDialog).Assembly.GetType("ViewWave.Properties.Resources")
            .GetProperty(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).GetValue(null);

        /// <summary>
        /// A wrong field name makes GetField return null, so the test fails with a null reference,
        /// not with an assertion message.
        /// </summary>
        static T Ctl<T>(Form f, string name) => (T)f.GetType().GetField(name, Any).GetValue(f);

        static void Call(Form f, string handler, params object[] args) => f.GetType().GetMethod(handler, Any).Invoke(f, args);

        /// <summary>
        /// Shows a modal dialog through show, runs act once it is shown, and returns the dialog's result.
        /// </summary>
        static DialogResult Drive(Form dlg, Func<DialogResult> show, Action act)
        {
            // An exception thrown in the tick would surface in the dialog's message loop instead
            // of the test. It is kept here, and setting DialogResult to Abort closes the modal
            // dialog so that show returns rather than hanging.
            Exception error = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Stopping first makes act run exactly once, even when it pumps messages or opens
                // message boxes that outlast the 50 ms interval.
                timer.Stop();
                try { act(); }
                catch (Exception ex) { error = ex; dlg.DialogResult = DialogResult.Abort; }
            };
            // Starting on Shown instead of before show means act never touches a dialog that has
            // not been displayed yet.
            dlg.Shown += (s, e) => timer.Start();
            DialogResult result = show();
            // Reached only after the dialog closes, so act must close it itself, for example by
            // clicking OK; otherwise show never returns.
            timer.Dispose();
            // Rethrown after the dialog has closed, so an assertion failed inside act fails the
            // test with that failure as the inner exception.
            if (error != null) throw new TargetInvocationException(error);
            return result;
        }

        /// <summary>
        /// Runs a Validating handler of dlg on box with text. A warning the handler shows (Mono's modal
        /// MessageBoxForm) is closed and returned as caption and message; null if none came.
        /// </summary>
        static string[] Validate(Form dlg, string handler, TextBox box, string text, out bool cancel)
        {
            // A handler that warns blocks inside its modal message box until the box closes. This
            // timer runs in that box's loop, copies the caption and the message, and closes the
            // box so that Call returns. If no box appears, the timer keeps polling until it is
            // disposed and warning stays null.
            string[] warning = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    // The box's type is not reachable by name from here, so it is matched by its
                    // type name, and its text is read from the private field msgbox_text.
                    if (f.GetType().Name != "MessageBoxForm") continue;
                    timer.Stop();
                    warning = new[] { f.Text, (string)f.GetType().GetField("msgbox_text", Any).GetValue(f) };
                    f.Close();
                    break;
                }
            };
            // Started before the handler is called, because a warning would block that call until
            // something closes the box.
            timer.Start();
            // The handler reads the box's text, so it is set first. A fresh CancelEventArgs stands
            // in for the one a focus change would pass, and its Cancel tells whether focus would
            // be held in the box.
            box.Text = text;
            var args = new CancelEventArgs();
            Call(dlg, handler, box, args);
            timer.Dispose();
            cancel = args.Cancel;
            return warning;
        }

        string Make(string name, params string[] lines)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>
        /// The file type comes from Record.CheckFileType on the path, so a .csv and a .txt file
        /// reach the dialog with different types, as the two preview tests below need.
        /// </summary>
        static FilePreviewDialog Preview(string path) => new FilePreviewDialog
        {
            FileOption = new Record.DataFileOption { FileType = Record.CheckFileType(path) },
            Filename = path
        };

        /// <summary>
        /// Four lines: one title, one row of names, two numeric rows. With the label box ticked,
        /// the names row is counted as labels and no longer as data, so the step count is 2. The
        /// structure combo stays disabled for this file.
        /// </summary>
        [Fact]
        public void PreviewAnalysesCsvAndLabelRowLowersSteps()
        {
            string path = Make("a.csv", "title", "a,b,c", "1,2,3", "4,5,6");
            using (var dlg = Preview(path))
            {
                Assert.Equal(DialogResult.OK, Drive(dlg, () => dlg.ShowDialog(owner), () =>
                {
                    Assert.False(Ctl<ComboBox>(dlg, "comboBoxStructure").Enabled);
                    Ctl<CheckBox>(dlg, "checkBoxLabel").Checked = true;
                    Assert.Equal("2", Ctl<TextBox>(dlg, "textBoxStep").Text);
                    Ctl<Button>(dlg, "buttonOK").PerformClick();
                }));
                var opt = dlg.FileOption;
                Assert.Equal(Record.DataForms.Matrix, opt.DataForm);
                // The title line is the one header line, the three columns give three channels,
                // and the two numeric rows give two steps.
                Assert.Equal(new[] { 1, 3, 2 }, new[] { opt.HeaderLineCount, opt.ChannelCount, opt.StepCount });
                Assert.True(opt.HasLabel);
            }
        }

        /// <summary>
        /// Choosing Table shows the channel-header box. A sample frequency of -50 is refused with a
        /// warning and keeps focus, while 200 passes without a warning and is the value returned.
        /// </summary>
        [Fact]
        public void PreviewAnalysesTextAndRefusesNegativeFrequency()
        {
            string path = Make("a.txt", "STATION ABC", " 3 channels 0.01 s 1000 steps",
                "   1.250   3.500  -0.125", "   1.500   3.750  -0.250", "   1.750   4.000  -0.375");
            using (var dlg = Preview(path))
            {
                Assert.Equal(DialogResult.OK, Drive(dlg, () => dlg.ShowDialog(owner), () =>
                {
                    Ctl<ComboBox>(dlg, "comboBoxStructure").SelectedIndex = (int)Record.DataForms.Table;
                    Assert.True(Ctl<TextBox>(dlg, "textBoxChanHeader").Visible);
                    var freq = Ctl<TextBox>(dlg, "textBoxFreq");
                    Assert.Equal(new[] { Res("MsgBoxTitleWarn"), Res("OptWarnZeroNegative") },
                        Validate(dlg, "TextBoxFreq_Validating", freq, "-50", out bool cancel));
                    Assert.True(cancel);
                    Assert.Null(Validate(dlg, "TextBoxFreq_Validating", freq, "200", out cancel));
                    Ctl<Button>(dlg, "buttonOK").PerformClick();
                }));
                var opt = dlg.FileOption;
                Assert.Equal(Record.FileTypes.Text, opt.FileType);
                Assert.Equal(Record.DataForms.Table, opt.DataForm);
                // Two header lines precede the data. Each value such as "   1.250" fills 8
                // characters, which gives three columns of width 8. The 1000 steps expected match
                // the count written in the second header line, not the three rows present.
                Assert.Equal(new[] { 2, 3, 1000, 3, 8 },
                    new[] { opt.HeaderLineCount, opt.ChannelCount, opt.StepCount, opt.ColumnCount, opt.ColumnWidth });
                Assert.Equal(200, opt.SampleFreq);
            }
        }

        /// <summary>
        /// The dialog gets prep but returns a different object, so edits reach the caller only
        /// through pd.Preprocess after OK, and prep keeps UsesFilter false.
        /// </summary>
        [Fact]
        public void PreprocessReturnsEditedCopyAndRefusesBadNumbers()
        {
            var prep = new PreprocessSetting();
            using (var pd = new PreprocessDialog())
            {
                pd.Preprocess = prep;
                Assert.Equal(DialogResult.OK, Drive(pd, () => pd.ShowDialog(owner), () =>
                {
                    var low = Ctl<TextBox>(pd, "textBoxFilterLow");
                    Assert.False(low.Enabled);
                    Ctl<CheckBox>(pd, "checkBoxFilter").Checked = true;
                    Assert.True(low.Enabled);
                    Assert.Null(Validate(pd, "TextBox_Validating", low, "0.2", out bool cancel));
                    // A negative value is warned about and not kept, but focus may leave the box.
                    Assert.Equal(Res("OptWarnNegative"), Validate(pd, "TextBox_Validating", low, "-1", out cancel)[1]);
                    Assert.False(cancel);
                    var high = Ctl<TextBox>(pd, "textBoxFilterHigh");
                    Assert.Equal(new[] { Res("MsgBoxTitleWarn"), Res("OptWarnNotNumeric") },
                        Validate(pd, "TextBox_Validating", high, "abc", out cancel));
                    Assert.True(cancel);
                    Validate(pd, "TextBoxMulti_Validating", Ctl<TextBox>(pd, "textBoxMulti"), "2; 0.5", out cancel);
                    Ctl<Button>(pd, "buttonOK").PerformClick();
                }));
                PreprocessSetting edited = pd.Preprocess;
                Assert.True(edited.UsesFilter);
                // The low cut keeps 0.2 because the later -1 was not stored. The 20 expected for
                // the high cut is never typed in this test, so it is the value the box held before
                // "abc" was refused. "2; 0.5" becomes two multipliers.
                Assert.Equal(new[] { 0.2, 20, 2, 0.5 }, new[] { edited.LowcutFreq, edited.HighcutFreq, edited.Multiplier[0], edited.Multiplier[1] });
                Assert.False(prep.UsesFilter);
            }
        }

        /// <summary>
        /// The target combo lists descriptions looked up from the resource strings, so "SaSd"
        /// appears as DescSaSd. Index 1 of the type combo is Tsv.
        /// </summary>
        [Fact]
        public void ExportReturnsChoiceAndRemembersIt()
        {
            var data = new List<string> { "Acc", "Vel", "SaSd" };
            using (var ed = new ExportDialog { ExportableData = data })
            {
                Assert.Equal(DialogResult.OK, Drive(ed, () => ed.ShowDialog(owner), () =>
                {
                    Assert.Equal(Res("DescSaSd"), Ctl<ComboBox>(ed, "ComboBoxTarget").Items[2]);
                    Ctl<ComboBox>(ed, "ComboBoxTarget").SelectedIndex = 2;
                    Ctl<ComboBox>(ed, "ComboBoxType").SelectedIndex = 1;
                    Ctl<CheckBox>(ed, "checkBoxTrim").Checked = false;
                    Ctl<Button>(ed, "ButtonOK").PerformClick();
                }));
                Assert.Equal(("SaSd", ExportDialog.ExportFileTypes.Tsv, false), (ed.TargetData, ed.FileType, ed.TrimsToPlottingRange));
            }
            // The next dialog opens on the same choice.
            using (var ed = new ExportDialog { ExportableData = data })
            {
                // A new dialog with no edits returns the earlier target, type and unticked trim
                // box, so the choice is held outside any one dialog instance.
                Drive(ed, () => ed.ShowDialog(owner), () => Ctl<Button>(ed, "ButtonOK").PerformClick());
                Assert.Equal(("SaSd", ExportDialog.ExportFileTypes.Tsv), (ed.TargetData, ed.FileType));
                Assert.False(Ctl<CheckBox>(ed, "checkBoxTrim").Checked);
            }
        }

        /// <summary>
        /// Each row picks a format by combo index. Convert rewrites the labels, and OK hands them
        /// back through Labels. In every format the "045-" prefix is gone from the result.
        /// </summary>
        [Theory]
        [InlineData(4, "E-A", "S-B", "U-C")]
        [InlineData(7, "A(NE)", "B(SE)", "C(U)")]
        [InlineData(8, "EW-A", "SN-B", "UD-C")]
        public void LabelConverterConvertsStationNumberedLabels(int format, string x, string y, string z)
        {
            using (var dlg = new LabelConverterDialog { Labels = new List<string> { "045-A", "045-B", "045-C" } })
            {
                Assert.Equal(DialogResult.OK, Drive(dlg, () => dlg.ShowDialog(), () =>
                {
                    Ctl<ComboBox>(dlg, "ComboBoxFormat").SelectedIndex = format;
                    Ctl<Button>(dlg, "ButtonConvert").PerformClick();
                    Ctl<Button>(dlg, "ButtonOK").PerformClick();
                }));
                Assert.Equal(new[] { x, y, z }, dlg.Labels);
            }
        }

        /// <summary>
        /// All channels start ticked. UsingChannels returns the indices of the ticked items, not
        /// their names, so unticking EW leaves 0 and 2.
        /// </summary>
        [Fact]
        public void PickerReturnsTickedChannels()
        {
            using (var cpdlg = new ChannelPickerDialog())
            {
                Assert.Equal(DialogResult.OK, Drive(cpdlg, () => cpdlg.ShowDialog(owner, new[] { "NS", "EW", "UD" }), () =>
                {
                    var list = Ctl<CheckedListBox>(cpdlg, "CheckedListBoxChannel");
                    Assert.Equal(3, list.CheckedItems.Count);
                    list.SetItemChecked(1, false);
                    Ctl<Button>(cpdlg, "ButtonOK").PerformClick();
                }));
                Assert.Equal(new[] { 0, 2 }, cpdlg.UsingChannels);
            }
        }

        /// <summary>
        /// The viewer is shown without being modal, so no timer is needed. Text given to Show is
        /// split into the box's lines. Closing a form shown this way disposes it.
        /// </summary>
        [Fact]
        public void TextViewerShowsTextAndGoesWhenClosed()
        {
            var tv = new TextViewer { Text = "Peak" };
            tv.Show(owner, "Acc" + Environment.NewLine + " NS: 1.0 gal");
            var box = Ctl<TextBox>(tv, "TextBoxText");
            Assert.True(tv.Visible);
            Assert.Same(owner, tv.Owner);
            Assert.Equal(new[] { "Acc", " NS: 1.0 gal" }, box.Lines);
            Assert.True(box.ReadOnly);
            tv.Close();
            Assert.True(tv.IsDisposed);
        }
    }
}
