/*
 * Tests the Query lookups and the two database dialogs against a small spreadsheet that the
 * constructor writes to a fresh temporary file for each test and Dispose deletes. Define maps a
 * Query.Define kind's keys, in their order, onto the given columns and points the definition at
 * that file. The dialog tests show each dialog modally through Drive, which performs the user's
 * steps from the Shown event. Ctl reads the dialogs' private control fields by name through
 * reflection, so the tests are tied to those field names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using StrongMotion;
using Utility;
using ViewWave;
using Xunit;
using Form = System.Windows.Forms.Form;
using WF = System.Windows.Forms;

namespace Tests
{
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for every test, and the GUID gives each one its own workbook,
        /// so tests never share a file.
        /// </summary>
        readonly string path = Path.Combine(Path.GetTempPath(), "dbtest" + Guid.NewGuid().ToString("N") + ".xlsx");

        public DatabaseTests()
        {
            // The event times: text, and an Excel serial date (2011-03-11 14:44:00).
            WriteWorkbook(path, new Dictionary<string, string[][]> {
                { "Stations", new[] {
                    new[] { "StCode", "StName", "Lat", "Lon" },
                    new[] { "TKY001", "Shinjuku", "35.6895", "139.6917" },
                    new[] { "O'X", "Quoted", "1", "2" } } },
                { "Events", new[] {
                    new[] { "Time", "Place", "Lat", "Lon", "Dep", "Mag" },
                    new[] { "2011-03-11 14:46:18", "Off Miyagi", "38.1", "142.9", "24", "9" },
                    new[] { "40613.6138888889", "Earlier", "38", "143", "10", "7.3" },
                    new[] { "2011-03-11 14:48:00", "After", "36", "141", "30", "6" },
                    new[] { "2011-03-11 13:46:00", "Hour before", "36", "141", "30", "5" } } },
            });
        }

        public void Dispose()
        {
            // File.Delete does not throw when the file is already gone.
            File.Delete(path);
        }

        Database Define(string kind, string table, params string[] columns)
        {
            var db = Query.Define(kind);
            db.SourcePath = path;
            db.Table = table;
            var keys = new List<string>(db.QueryItems.Keys);
            // Columns are matched to keys by position, so the arguments must follow the QueryItems
            // order and cover every key, or the indexer throws.
            for (int i = 0; i < keys.Count; i++) db.QueryItems[keys[i]] = columns[i];
            db.RefersDatabase = true;
            return db;
        }

        // The where clause as MainForm and StationEventDialog build it.
        static string CodeIs(Database db, string code)
        {
            // Quotes are doubled, so the code O'X yields the clause StCode='O''X'; the Station
            // definition must have a Code key.
            return db.QueryItems["Code"] + "='" + code.Replace("'", "''") + "'";
        }

        [Fact]
        public void StationFoundByCode()
        {
            var db = Define("Station", "Stations", "StCode", "StName", "Lat", "Lon");
            // The lower-case code finds TKY001, so the lookup must ignore case.
            var st = Query.InquireStations(db, CodeIs(db, "tky001"));
            Assert.Single(st);
            Assert.Equal("TKY001", st[0].Code);
            Assert.Equal("Shinjuku", st[0].Name);
            Assert.Equal(35.6895, st[0].Latitude, 6);
            Assert.Equal(139.6917, st[0].Longitude, 6);
            Assert.Equal("Quoted", Query.InquireStations(db, CodeIs(db, "O'X"))[0].Name);
        }

        [Fact]
        public void UnknownCodeGivesEmptyList()
        {
            var db = Define("Station", "Stations", "StCode", "StName", "Lat", "Lon");
            Assert.Empty(Query.InquireStations(db, CodeIs(db, "NONE")));
        }

        [Fact]
        public void EventsBeforeTimeWithinWindowNearestFirst()
        {
            var db = Define("Event", "Events", "Time", "Place", "Lat", "Lon", "Dep", "Mag");
            var ev = Query.InquireEvents(db, new DateTime(2011, 3, 11, 14, 47, 0));
            // At a query time of 14:47, the 14:46:18 event comes first and the earlier one second;
            // 14:48 is later than the query time, and 13:46 is outside the window.
            Assert.Equal(new[] { "Off Miyagi", "Earlier" }, ev.ConvertAll(e => e.Epicenter));
            Assert.Equal(new DateTime(2011, 3, 11, 14, 46, 18), ev[0].OriginTime);
            Assert.Equal(9.0, ev[0].Magnitude);
            Assert.Equal(24.0, ev[0].Depth);
        }

        [Fact]
        public void NoEventGivesEmptyList()
        {
            var db = Define("Event", "Events", "Time", "Place", "Lat", "Lon", "Dep", "Mag");
            // Midnight on the 12th is too far after every event. The second call uses a Define
            // result with no file set and must return an empty list rather than throw.
            Assert.Empty(Query.InquireEvents(db, new DateTime(2011, 3, 12)));
            Assert.Empty(Query.InquireEvents(Query.Define("Event"), new DateTime(2011, 3, 11, 14, 47, 0)));
        }

        [Fact]
        public void DialogChoosesTableAndColumns()
        {
            var db = Query.Define("Station");
            db.SourcePath = path;
            using (var dd = new DatabaseDialog())
            {
                // The setter clones the definition, which lets the asserts at the end check that
                // db itself is unchanged.
                dd.Database = db;
                Assert.Equal(WF.DialogResult.OK, Drive(dd, () =>
                {
                    var table = Ctl<WF.ComboBox>(dd, "comboBoxTable");
                    // The tables come in the order the sheets were written.
                    Assert.Equal(new object[] { "Stations", "Events" }, table.Items.Cast<object>());
                    // Setting the selection raises SelectedIndexChanged, which loads the Stations
                    // columns into every item box.
                    table.SelectedItem = "Stations";
                    var boxes = Ctl<List<WF.ComboBox>>(dd, "itemBoxes");
                    Assert.Equal(new object[] { "StCode", "StName", "Lat", "Lon" }, boxes[0].Items.Cast<object>());
                    string[] columns = { "StCode", "StName", "Lat", "Lon" };
                    // The boxes follow the QueryItems order, so the columns here are listed in key
                    // order.
                    for (int i = 0; i < boxes.Count; i++) boxes[i].SelectedItem = columns[i];
                    Ctl<WF.TextBox>(dd, "textBoxIdentifier").Text = "K-NET";
                    Ctl<WF.CheckBox>(dd, "checkBoxRefers").Checked = true;
                    // PerformClick runs ButtonOK_Click, which copies the boxes, identifier and
                    // check box into the dialog's copy, and ShowDialog then returns OK.
                    Ctl<WF.Button>(dd, "buttonOK").PerformClick();
                }));
                var chosen = dd.Database;
                Assert.Equal("Stations", chosen.Table);
                Assert.Equal("K-NET", chosen.Identifier);
                Assert.True(chosen.RefersDatabase);
                Assert.Equal("Shinjuku", Query.InquireStations(chosen, CodeIs(chosen, "TKY001"))[0].Name);
                // The caller's definition is untouched until it takes the dialog's.
                Assert.Equal("", db.Table);
                Assert.Equal("Code", db.QueryItems["Code"]);
                Assert.False(db.RefersDatabase);
            }
        }

        [Fact]
        public void StationEventDialogQueriesFindStationAndEvent()
        {
            using (var dlg = new StationEventDialog())
            {
                dlg.Station = new Station();
                dlg.Event = new Event();
                dlg.StationDatabase = Define("Station", "Stations", "StCode", "StName", "Lat", "Lon");
                dlg.EventDatabase = Define("Event", "Events", "Time", "Place", "Lat", "Lon", "Dep", "Mag");
                dlg.StartTime = new DateTime(2011, 3, 11, 14, 47, 0);
                Assert.Equal(WF.DialogResult.OK, Drive(dlg, () =>
                {
                    Ctl<WF.TextBox>(dlg, "textBoxStationCode").Text = "TKY001";
                    // The station query uses the typed code; the event query uses StartTime,
                    // 14:47, so it should pick the 14:46:18 event.
                    Ctl<WF.Button>(dlg, "buttonStationQuery").PerformClick();
                    Ctl<WF.Button>(dlg, "buttonEventQuery").PerformClick();
                    Ctl<WF.Button>(dlg, "buttonOK").PerformClick();
                }));
                Assert.Equal("Shinjuku", dlg.Station.Name);
                Assert.Equal("Off Miyagi", dlg.Event.Epicenter);
                Assert.Equal(9.0, dlg.Event.Magnitude);
            }
        }

        /// <summary>
        /// GetField gives null for a renamed field, so a renamed control surfaces as a
        /// NullReferenceException here.
        /// </summary>
        static T Ctl<T>(Form f, string name) => (T)f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);

        /// <summary>
        /// Shows dlg modally and runs act once it is shown, as a user would; a failure in act closes the
        /// dialog and is thrown here.
        /// </summary>
        static WF.DialogResult Drive(Form dlg, Action act)
        {
            Exception error = null;
            // Shown fires inside the modal loop after Load has run, so act sees fully built
            // controls, as a user would.
            dlg.Shown += (s, e) =>
            {
                try { act(); }
                catch (Exception ex) { error = ex; dlg.DialogResult = WF.DialogResult.Abort; }
            };
            var result = dlg.ShowDialog();
            // The original exception is wrapped as the inner exception, so its stack trace is
            // kept.
            if (error != null) throw new TargetInvocationException(error);
            return result;
        }

        /// <summary>
        /// A minimal .xlsx: one worksheet per sheet, numbers as numeric cells, the rest inline strings.
        /// </summary>
        internal static void WriteWorkbook(string file, Dictionary<string, string[][]> sheets)
        {
            const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            using (var zip = ZipFile.Open(file, ZipArchiveMode.Create))
            {
                // Sheet n gets sheetId n and relationship rIdn, pointing to worksheets/sheetn.xml;
                // for example, Events, the second sheet, is rId2 and sheet2.xml.
                var book = new StringBuilder("<workbook xmlns=\"" + main + "\" xmlns:r=\"" + rel + "\"><sheets>");
                var rels = new StringBuilder("<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">");
                int n = 0;
                foreach (var sheet in sheets)
                {
                    n++;
                    book.Append("<sheet name=\"" + sheet.Key + "\" sheetId=\"" + n + "\" r:id=\"rId" + n + "\"/>");
                    rels.Append("<Relationship Id=\"rId" + n + "\" Type=\"" + rel + "/worksheet\" Target=\"worksheets/sheet" + n + ".xml\"/>");
                    var xml = new StringBuilder("<worksheet xmlns=\"" + main + "\"><sheetData>");
                    for (int r = 0; r < sheet.Value.Length; r++)
                    {
                        xml.Append("<row r=\"" + (r + 1) + "\">");
                        for (int c = 0; c < sheet.Value[r].Length; c++)
                        {
                            // The address letter is 'A' + c, so a row can hold at most 26 cells (A
                            // to Z); for example, c = 2 in the first row gives C1.
                            string v = System.Security.SecurityElement.Escape(sheet.Value[r][c]), at = (char)('A' + c) + "" + (r + 1);
                            // 35.6895 and the serial time become numeric cells, while TKY001 and
                            // the dash-separated times fail the parse and become inline strings.
                            xml.Append(double.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _)
                                ? "<c r=\"" + at + "\"><v>" + v + "</v></c>"
                                : "<c r=\"" + at + "\" t=\"inlineStr\"><is><t>" + v + "</t></is></c>");
                        }
                        xml.Append("</row>");
                    }
                    Write(zip, "xl/worksheets/sheet" + n + ".xml", xml + "</sheetData></worksheet>");
                }
                // The workbook and relationship parts are written last, because the loop builds
                // them while it adds each sheet.
                Write(zip, "xl/workbook.xml", book + "</sheets></workbook>");
                Write(zip, "xl/_rels/workbook.xml.rels", rels + "</Relationships>");
            }
        }

        static void Write(ZipArchive zip, string name, string text)
        {
            // Disposing the writer flushes the text and closes the entry stream before the next
            // entry is created.
            using (var w = new StreamWriter(zip.CreateEntry(name).Open())) w.Write(text);
        }
    }
}
