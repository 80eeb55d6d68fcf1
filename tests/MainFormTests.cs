/*
 * Runs the main window against a generated AC record in a temp folder. Private fields are read and
 * set by reflection through F and Set, and menu items are clicked with PerformClick. Message boxes
 * and file dialogs that a click opens are modal, so Answering polls the open forms on a timer and
 * hands the topmost other visible one to a callback. ClickAnswering makes sure each such form is
 * answered only once. The constructor resets settings and paths before every test, and Dispose
 * makes sure nothing the tests changed is saved.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using StrongMotion;
using ViewWave;
using Xunit;
using Record = StrongMotion.Record;
using Settings = ViewWave.Settings;

namespace Tests
{
    /// <summary>
    /// MainForm shown under Xvfb and driven through its menu items and handlers as a user drives it.
    /// The user's settings files are left as they were: the form is never closed through
    /// FormClosing (which saves them), and the user settings are reloaded afterwards.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Instance members of any access, so private fields and handlers of MainForm can be
        /// reached.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        readonly string dir = Path.Combine(Path.GetTempPath(), "MainFormTests" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Set in the constructor to rec.ac in the test's own folder. Every test reads this
        /// 3-channel, 400-step record.
        /// </summary>
        readonly string ac;
        readonly MainForm form = new MainForm();

        /// <summary>
        /// Order matters here. The file is written before any test reads it. The form is shown, and
        /// messages are pumped until the Shown handler has filled the zoom menu list. Only then are
        /// default settings and a new preprocessing setting applied.
        /// </summary>
        public MainFormTests()
        {
            Directory.CreateDirectory(dir);
            ac = Path.Combine(dir, "rec.ac");
            File.WriteAllLines(ac, AcFile(400));
            form.Show();
            // Shown builds the menu lists that the graph commands use.
            while (F<List<ToolStripMenuItem>>("menuItemsZoom").Count == 0) Application.DoEvents();
            // Default settings and preprocessing, whatever the user's files hold.
            form.ApplySettings(new Settings());
            Set("prep", new PreprocessSetting());
            // The file dialogs start in the folders last used.
            UserSettings["ExportPath"] = UserSettings["SavePath"] = dir;
        }

        static ApplicationSettingsBase UserSettings =>
            (ApplicationSettingsBase)typeof(MainForm).Assembly.GetType("ViewWave.Properties.Settings").GetProperty("Default").GetValue(null);

        public void Dispose()
        {
            // A delegate built on the same form and method equals the one registered, so -= really
            // detaches the closing handler before the form is disposed.
            form.FormClosing -= (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), form, "MainForm_FormClosing");
            form.Dispose();
            // Reload drops the export and save paths set in the constructor and anything else the
            // tests changed.
            UserSettings.Reload();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// An AC file: three channels at 100 Hz of an enveloped sine each, at station ABC01.
        /// </summary>
        static IEnumerable<string> AcFile(int steps)
        {
            // The header carries the date and time, 3 channels, 100 Hz, the step count padded to 5
            // characters, and the station.
            yield return "2021/02/13 23:08:05   3 100 " + steps.ToString().PadLeft(5) + " ABC01: Test Site";
            // Each channel block is one line holding the label, the sample of largest absolute
            // value and its index, then the samples in lines of eight values. For 400 steps that
            // is 1 + 50 lines per channel and 154 lines in all.
            foreach (var c in new[] { new { Label = "NS", F = 1.3, A = 120.0 }, new { Label = "EW", F = 2.1, A = 90.0 }, new { Label = "UD", F = 4.5, A = 40.0 } })
            {
                // A half-sine envelope times a sine at F Hz sampled at 100 Hz, rounded to 3
                // decimals so that Num writes each value without loss.
                double[] v = Enumerable.Range(0, steps).Select(i => Math.Round(c.A * Math.Sin(Math.PI * i / steps) * Math.Sin(2 * Math.PI * c.F * i / 100), 3)).ToArray();
                int at = Array.IndexOf(v, v.OrderByDescending(Math.Abs).First());
                yield return c.Label.PadRight(10) + Num(v[at]) + at.ToString().PadLeft(10) + Num(0) + Num(1);
                for (int k = 0; k < steps; k += 8) yield return string.Concat(v.Skip(k).Take(8).Select(Num));
            }
        }

        /// <summary>
        /// Invariant culture keeps the decimal point whatever the machine's locale. Every value is
        /// right-aligned in 10 characters.
        /// </summary>
        static string Num(double x) => x.ToString("0.000", CultureInfo.InvariantCulture).PadLeft(10);

        T F<T>(string name) => (T)typeof(MainForm).GetField(name, Any).GetValue(form);

        void Set(string name, object value) => typeof(MainForm).GetField(name, Any).SetValue(form, value);

        void Click(string item) => F<ToolStripItem>(item).PerformClick();

        Settings Sets => F<Settings>("sets");

        Record Rec => F<Record>("rec");

        /// <summary>
        /// The time axis window as [min, max] in seconds, read fresh from the form's settings each
        /// time.
        /// </summary>
        double[] Time => new[] { Sets.Axes["Time"].Min, Sets.Axes["Time"].Max };

        /// <summary>
        /// Runs act; every 50 ms the topmost other form shown (Mono's message boxes and file dialogs
        /// are forms too) is handed to answer.
        /// </summary>
        void Answering(Action act, Action<Form> answer)
        {
            // WinForms timers tick on the UI thread, so this one keeps firing inside any modal
            // loop that act opens. The last visible form in OpenForms, other than the main form,
            // is taken as the topmost. The same form is handed over again on later ticks until it
            // closes.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != form && f.Visible);
                if (top != null) answer(top);
            };
            timer.Start();
            act();
            timer.Dispose();
        }

        /// <summary>
        /// Clicks item; each dialog it opens is handed to answer once.
        /// </summary>
        void ClickAnswering(string item, Action<Form> answer)
        {
            // Guards against the repeated ticks, so each dialog gets one answer even while it is
            // still closing.
            var seen = new HashSet<Form>();
            Answering(() => Click(item), f => { if (seen.Add(f)) answer(f); });
        }

        static bool IsMessageBox(Form f) => f.GetType().Name == "MessageBoxForm";

        /// <summary>
        /// Depth-first over nested controls, with each parent before its children, so buttons
        /// inside panels are found too.
        /// </summary>
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));

        /// <summary>
        /// Ampersands are removed before comparing, so mnemonics do not matter. First throws if no
        /// button has that text.
        /// </summary>
        static void Press(Form f, string text) => All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();

        /// <summary>
        /// Answers an OK dialog (the export dialog with its first data as CSV), or a file dialog with path.
        /// </summary>
        static Action<Form> OkOrSaveAs(string path) => f =>
        {
            if (f is ExportDialog)
            {
                All(f).OfType<ComboBox>().First(c => c.Name == "ComboBoxTarget").SelectedIndex = 0;
                All(f).OfType<ComboBox>().First(c => c.Name == "ComboBoxType").SelectedIndex = (int)ExportDialog.ExportFileTypes.Csv;
            }
            // An editable combo of exactly type ComboBox marks a file dialog's name box, and
            // subclasses are left out. Without one the form is treated as an OK dialog.
            var name = All(f).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox));
            if (name == null)
            {
                Press(f, "OK");
                return;
            }
            name.Text = path;
            Press(f, "Save");
        };

        /// <summary>
        /// The status line shows the name, the channel count, the rate and the 400 steps, and the
        /// title bar shows the file name.
        /// </summary>
        [Fact]
        public void ReadFileShowsAccelerationAndChannelCount()
        {
            form.ReadFile(ac, false);
            Assert.Equal(Graph.Types.Acc, Sets.CurrentGraphType);
            Assert.True(F<PictureBox>("pictureBoxMain").Visible);
            Assert.True(F<ToolStripMenuItem>("toolStripMenuItemAcc").Checked);
            Assert.StartsWith("rec.ac: 3 ch, 100 Hz, 400 steps", F<ToolStripStatusLabel>("toolStripStatusLabelParam").Text);
            Assert.Equal("rec.ac - ViewWave", form.Text);
        }

        /// <summary>
        /// Each menu item is named after its graph type. Every switch must replace the picture
        /// box's image, and the relation graph holds one entry per channel pair.
        /// </summary>
        [Fact]
        public void FourierResponseAndRelationGraphsShown()
        {
            form.ReadFile(ac, false);
            var pic = F<PictureBox>("pictureBoxMain");
            foreach (var t in new[] { Graph.Types.FspAmp, Graph.Types.Sa, Graph.Types.FspRatioAmp })
            {
                var before = pic.Image;
                Click("toolStripMenuItem" + t);
                Assert.Equal(t, Sets.CurrentGraphType);
                Assert.True(F<ToolStripMenuItem>("toolStripMenuItem" + t).Checked);
                Assert.NotSame(before, pic.Image);
            }
            Assert.Equal(Sets.RelChanPairs.Count, Rec.DataList["FspRatioAmp"].Count);
        }

        /// <summary>
        /// Four magnifies halve 80 s down to 5 s. At first, forward is disabled because the 4 s
        /// record ends before 40 s, the middle of the 0 to 80 s window; in 0 to 5 s it reaches past
        /// 2.5 s. Forward moves 0–5 to 2–7, and a second forward, which would start at 4 s, is
        /// refused. Reduce doubles 5 s to 10 s.
        /// </summary>
        [Fact]
        public void TimeAxisCommandsMoveAndScaleTheWindow()
        {
            form.ReadFile(ac, false);
            Assert.Equal(new[] { 0.0, 80 }, Time);
            // A 4 s record: forward needs the record to reach past the middle of the window.
            Assert.False(F<ToolStripItem>("toolStripMenuItemTimeForward").Enabled);
            Click("toolStripMenuItemTimeMagnify");
            Click("toolStripMenuItemTimeMagnify");
            Click("toolStripMenuItemTimeMagnify");
            Click("toolStripMenuItemTimeMagnify");
            Assert.Equal(new[] { 0.0, 5 }, Time);
            Click("toolStripMenuItemTimeForward");
            Assert.Equal(new[] { 2.0, 7 }, Time);
            // Space moves forward, Shift+Space and Backspace back; a start past the record is refused.
            typeof(MainForm).GetMethod("MainForm_KeyDown", Any).Invoke(form, new object[] { form, new KeyEventArgs(Keys.Space) });
            Assert.Equal(new[] { 2.0, 7 }, Time);
            typeof(MainForm).GetMethod("MainForm_KeyDown", Any).Invoke(form, new object[] { form, new KeyEventArgs(Keys.Back) });
            Assert.Equal(new[] { 0.0, 5 }, Time);
            Click("toolStripMenuItemTimeForward");
            Click("toolStripMenuItemTimeZero");
            Assert.Equal(new[] { 0.0, 5 }, Time);
            Click("toolStripMenuItemTimeReduce");
            Assert.Equal(new[] { 0.0, 10 }, Time);
        }

        [Fact]
        public void ExportWritesCsvOfTheRecord()
        {
            form.ReadFile(ac, false);
            string csv = Path.Combine(dir, "acc.csv");
            ClickAnswering("toolStripMenuItemExport", OkOrSaveAs(csv));
            string[] lines = File.ReadAllLines(csv);
            // Three header lines (title, counts, column names) come before the 400 data rows,
            // giving 403 lines. Row 37 lies at 37 / 100 = 0.37 s and must match the record to
            // within 1e-3.
            Assert.Equal("Acc,rec.ac,2021/02/13 23:08:05 ABC01: Test Site", lines[0]);
            Assert.Equal(new[] { "3,400", "Time(s),NS,EW,UD" }, lines.Skip(1).Take(2));
            Assert.Equal(403, lines.Length);
            string[] row = lines[3 + 37].Split(',');
            Assert.Equal("0.3700", row[0]);
            for (int ch = 0; ch < 3; ch++)
                Assert.InRange(double.Parse(row[ch + 1], CultureInfo.InvariantCulture) - Rec.DataList["Acc"][ch][37], -1e-3, 1e-3);
        }

        [Fact]
        public void ExportOfAShorterListFallsBackToTheFirstTarget()
        {
            form.ReadFile(ac, false);
            // The first export picks the last target, which a 3-channel record offers through its
            // relation data. Forms other than the export dialog are answered by saving to
            // sasd.csv.
            ClickAnswering("toolStripMenuItemExport", f =>
            {
                if (!(f is ExportDialog))
                {
                    OkOrSaveAs(Path.Combine(dir, "sasd.csv"))(f);
                    return;
                }
                var target = All(f).OfType<ComboBox>().First(c => c.Name == "ComboBoxTarget");
                target.SelectedIndex = target.Items.Count - 1;
                Press(f, "OK");
            });
            // A one-channel record has no relation data, so the remembered index is past its list.
            string one = Path.Combine(dir, "one.ac");
            // 52 lines keep the header and the NS block (1 + 1 + 50), and the header's channel
            // count is changed to 1 to match.
            string[] lines = AcFile(400).Take(52).ToArray();
            lines[0] = lines[0].Replace("   3 100", "   1 100");
            File.WriteAllLines(one, lines);
            form.ReadFile(one, false);
            int shown = -1;
            ClickAnswering("toolStripMenuItemExport", f =>
            {
                shown = All(f).OfType<ComboBox>().First(c => c.Name == "ComboBoxTarget").SelectedIndex;
                Press(f, "Cancel");
            });
            Assert.Equal(0, shown);
        }

        [Fact]
        public void ExportAfterAFailedOpenGoesOn()
        {
            form.ReadFile(ac, false);
            string bad = Path.Combine(dir, "bad.ac");
            File.WriteAllText(bad, "not a record");
            int messages = 0;
            // The bad file must bring exactly one message, and it leaves a record with no data
            // instead of none.
            Answering(() => form.ReadFile(bad, false), f => { if (IsMessageBox(f)) { messages++; f.Close(); } });
            Assert.Equal(1, messages);
            Assert.False(Rec.HasData);
            string csv = Path.Combine(dir, "empty.csv");
            // The outer timer closes message boxes while the inner one answers the export and file
            // dialogs. The three lines written match the header rows of a valid CSV, so no data
            // rows follow.
            Answering(() => ClickAnswering("toolStripMenuItemExport", OkOrSaveAs(csv)), f => { if (IsMessageBox(f)) f.Close(); });
            Assert.Equal(3, File.ReadAllLines(csv).Length);
            Assert.True(form.Visible);
        }

        [Fact]
        public void AppendWithNoRecordReadsANewRecord()
        {
            // Appending with no record loaded reads the file as a new record with a plain title.
            form.ReadFile(ac, true);
            Assert.Equal(400, Rec.StepCount);
            Assert.Equal("rec.ac - ViewWave", form.Text);
        }

        [Fact]
        public void AddChannelDialogStaysOpenForACorrection()
        {
            form.ReadFile(ac, false);
            int warnings = 0, oks = 0;
            // Answering is used directly because the same dialog must be answered twice. The first
            // factor "x" brings one warning and leaves the dialog open, and the second, "2", is
            // accepted and adds a fourth channel labelled Sum.
            Answering(() => Click("toolStripMenuItemAddNewChannel"), f =>
            {
                if (IsMessageBox(f))
                {
                    warnings++;
                    f.Close();
                    return;
                }
                var boxes = All(f).OfType<TextBox>().ToDictionary(b => b.Name);
                boxes["TextBoxFactor1"].Text = oks == 0 ? "x" : "2";
                boxes["TextBoxLabel"].Text = "Sum";
                oks++;
                // Pressed after this tick, so that the timer answers the warning it may bring.
                f.BeginInvoke((Action)(() => Press(f, "OK")));
            });
            Assert.Equal(new[] { 1, 2 }, new[] { warnings, oks });
            Assert.Equal(4, Rec.ChannelCount);
            Assert.Equal("Sum", Rec.Channels[3].Label);
        }

        [Fact]
        public void RelationMenuMnemonicsDiffer()
        {
            // The character after '&', lowercased, is the mnemonic. An item with no '&' gives
            // IndexOf -1, so its first letter is taken.
            var letters = F<ToolStripMenuItem>("toolStripMenuItemRel").DropDownItems.OfType<ToolStripMenuItem>()
                .Select(i => char.ToLower(i.Text[i.Text.IndexOf('&') + 1])).ToList();
            Assert.Equal(letters.Count, letters.Distinct().Count());
        }

        [Fact]
        public void SaveAsAcWritesAFileThatReadsBack()
        {
            form.ReadFile(ac, false);
            string saved = Path.Combine(dir, "saved.ac");
            ClickAnswering("toolStripMenuItemSaveAsACFile", OkOrSaveAs(saved));
            // A separate Record reads the file back. Labels, start time and station code must
            // survive, and each sample must stay within 6e-4 of the value loaded.
            var back = new Record();
            back.ReadDataFile(saved);
            Assert.Equal(new[] { "NS", "EW", "UD" }, back.Channels.Select(c => c.Label));
            Assert.Equal(new DateTime(2021, 2, 13, 23, 8, 5), back.StartTime);
            Assert.Equal("ABC01", back.Station.Code);
            for (int ch = 0; ch < 3; ch++)
                for (int i = 0; i < 400; i++)
                    Assert.InRange(back.DataList["Acc"][ch][i] - Rec.DataList["Acc"][ch][i], -6e-4, 6e-4);
        }

        [Fact]
        public void CloseResetsTheWindow()
        {
            form.ReadFile(ac, false);
            // Closing drops the record, so the field is null, unlike after a failed open, where a
            // record without data remains.
            Click("toolStripMenuItemClose");
            Assert.Null(Rec);
            Assert.Equal("ViewWave", form.Text);
            Assert.Equal("no data", F<ToolStripStatusLabel>("toolStripStatusLabelParam").Text);
            Assert.False(F<PictureBox>("pictureBoxMain").Visible);
            Assert.False(F<ToolStripItem>("toolStripMenuItemClose").Enabled);
            Assert.False(F<ToolStripMenuItem>("toolStripMenuItemAcc").Checked);
        }

        [Fact]
        public void StationTakenFromTheDatabaseOnReading()
        {
            string book = Path.Combine(dir, "stations.xlsx");
            // A workbook with one station row is written. Its column headers are mapped to the
            // station fields, and database lookup is switched on both in the query and in
            // preprocessing. Reading the file then takes the name and latitude from the row whose
            // code matches ABC01 in the file's header.
            DatabaseTests.WriteWorkbook(book, new Dictionary<string, string[][]> {
                { "Stations", new[] { new[] { "StCode", "StName", "Lat", "Lon" }, new[] { "ABC01", "From the book", "35.5", "139.5" } } } });
            var db = Query.Define("Station");
            db.SourcePath = book;
            db.Table = "Stations";
            foreach (var kv in new Dictionary<string, string> { { "Code", "StCode" }, { "Name", "StName" }, { "Latitude", "Lat" }, { "Longitude", "Lon" } })
                db.QueryItems[kv.Key] = kv.Value;
            db.RefersDatabase = true;
            Set("dbStation", db);
            Set("dbEvent", Query.Define("Event"));
            Set("prep", new PreprocessSetting() { InquiresToDatabase = true });
            form.ReadFile(ac, false);
            Assert.Equal("From the book", Rec.Station.Name);
            Assert.Equal(35.5, Rec.Station.Latitude);
        }
    }
}
