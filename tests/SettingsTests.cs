/*
 * Checks ViewWave's settings and helpers through their public and internal members. It covers
 * default Settings construction, channel pairing from a record, round trips through XML files,
 * reading of extra-data text files, and the resource strings and images that are looked up by
 * name. Each test instance gets a fresh temporary folder in the constructor, and Dispose deletes
 * that folder with everything in it, so files written by one test never reach another. Internal
 * types are reached by reflection through the assembly handle kept in a static field. The
 * PreprocessSetting test is the exception: it writes to the user's application data folder, so it
 * saves and restores whatever file was there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using GraphTool;
using StrongMotion;
using ViewWave;
using Xunit;
using Record = StrongMotion.Record;
using Settings = ViewWave.Settings;

namespace Tests
{
    /// <summary>
    /// ViewWave's Settings, PreprocessSetting, ExtraData, Description and Properties as MainForm and
    /// OptionDialog use them. Files go to a temporary folder of each test.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" format (32 hex digits, no hyphens) makes the folder name unique, and xUnit
        /// builds a new class instance for every test case, so each case gets its own folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "SettingsTests" + Guid.NewGuid().ToString("N"));

        public SettingsTests() { Directory.CreateDirectory(dir); }

        /// <summary>
        /// The recursive delete removes every file the test wrote, including nested folders.
        /// </summary>
        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// Any ViewWave type serves to find the assembly; GetType on it then reaches types by full
        /// name whether or not they are public.
        /// </summary>
        static readonly Assembly viewWave = typeof(Settings).Assembly;

        /// <summary>
        /// Reads a static property by name, public or not, with null as the target because no
        /// instance is needed; a wrong type or member name yields null from GetType or GetProperty,
        /// and the next call throws NullReferenceException, which fails the calling test.
        /// </summary>
        static object Internal(string type, string member) =>
            viewWave.GetType(type).GetProperty(member, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);

        /// <summary>
        /// Builds a record with channels labelled C0, C1, ... and one all-zero acceleration array
        /// of the given length per channel; the sample frequency is not set here.
        /// </summary>
        static Record MakeRecord(int channels, int steps)
        {
            var rec = new Record();
            // The Acc list must exist before the loop adds to it, so that channel i and array i
            // share an index.
            rec.DataList["Acc"] = new List<double[]>();
            for (int i = 0; i < channels; i++)
            {
                rec.Channels.Add(new Channel() { Label = "C" + i });
                rec.DataList["Acc"].Add(new double[steps]);
            }
            return rec;
        }

        /// <summary>
        /// Renders pairs as space-separated "a,b" items so theory data can compare them as strings:
        /// {[2,0],[2,1]} becomes "2,0 2,1", an empty list becomes "", and null becomes the text
        /// "null".
        /// </summary>
        static string Pairs(List<int[]> pairs) => pairs == null ? "null" : string.Join(" ", pairs.Select(p => p[0] + "," + p[1]));

        [Fact]
        public void InitSettingsFillsEveryAxisBeforeTheUnits()
        {
            var sets = new Settings();
            // 29 is the full count of axes a new Settings creates; adding or removing an axis
            // changes it.
            Assert.Equal(29, sets.Axes.Count);
            Assert.Equal("cm/s²", sets.Axes["Acc"].Unit);
            Assert.Equal("cm", sets.Axes["Disp"].Unit);
            Assert.Equal(Positions.TopRight, sets.LegPosition);
            Assert.Equal(MarkTypes.Circle, sets.Attributes["PeakMark"].MarkType);
            Assert.Equal(5, sets.Reports.Count);
            // Changing AccUnit rewrites the dependent units: Power, acceleration squared times
            // seconds, now reads g*g*s, and its multiplier is the square of the
            // single-acceleration factor.
            sets.AccUnit = Settings.AccUnits.g;
            Assert.Equal("g*g*s", sets.Axes["Power"].Unit);
            Assert.Equal(0.0010197162129779282 * 0.0010197162129779282, sets.Multiplier(Graph.Types.Power));
            // Husid is a 0-1 ratio, drawn as it is whatever the displacement unit.
            sets.DispUnit = Settings.DispUnits.Mm;
            Assert.Equal(1.0, sets.Multiplier(Graph.Types.Husid));
        }

        /// <summary>
        /// With one channel RelChanPairs is null and the 2D lists are empty. For three channels,
        /// index 2 is set against 0 and 1; for six, index i pairs with i+3. 2D pairs take the first
        /// two channels of each group of three (0,1 and 3,4), labelled by joining channel labels
        /// with &amp;.
        /// </summary>
        [Theory]
        [InlineData(1, "null", "", null)]
        [InlineData(2, "0,1", "0,1", "C0&C1")]
        [InlineData(3, "2,0 2,1", "0,1", "C0&C1")]
        [InlineData(6, "0,3 1,4 2,5", "0,1 3,4", "C0&C1 C3&C4")]
        public void InitStrongMotionParamsPairsChannels(int channels, string rel, string resp2d, string labels)
        {
            var sets = new Settings();
            sets.InitStrongMotionParams(MakeRecord(channels, 100));
            Assert.Equal(channels, sets.NumChans);
            Assert.Equal(rel, Pairs(sets.RelChanPairs));
            Assert.Equal(resp2d, Pairs(sets.Resp2dChanPairs));
            Assert.Equal(labels ?? "", string.Join(" ", sets.Resp2dChanLabels));
            // The orbit pair is {1,0} whenever there are at least two channels, and null for a
            // single channel.
            Assert.Equal(channels == 1 ? null : new[] { 1, 0 }, sets.OrbitChanPair);
            Assert.Equal(Settings.UpdateTargets.All, sets.RequiresUpdate);
        }

        [Fact]
        public void InitStrongMotionParamsReversesKiknetPairsAndMovesTheTimeWindow()
        {
            // Two steps at 100 Hz, typed as the KiK-net reader types its six channels.
            var rec = MakeRecord(6, 2);
            // Reflection sets FileType to K3 so that InitStrongMotionParams takes its K3 branch.
            typeof(Record).GetProperty("FileType").SetValue(rec, Record.FileTypes.K3);

            var sets = new Settings();
            // An 80 s time window that starts at 100 s, far past the end of the record.
            sets.Axes["Time"].Min = 100;
            sets.Axes["Time"].Max = 180;
            sets.FourierTimeMode = Settings.FourierTimeModes.All;
            sets.InitStrongMotionParams(rec);
            // Under K3 the relation pairs are swapped relative to the six-channel theory row: 3,0
            // 4,1 5,2 instead of 0,3 1,4 2,5.
            Assert.Equal("3,0 4,1 5,2", Pairs(sets.RelChanPairs));
            // The window starts beyond the 0.02 s record, so it moves to 0 and keeps its width.
            Assert.Equal(0.02, sets.TimeMax, 9);
            Assert.Equal(0, sets.Axes["Time"].Min);
            Assert.Equal(80, sets.Axes["Time"].Max);
            // FourierTimeMode keeps the value set before the call.
            Assert.Equal(Settings.FourierTimeModes.All, sets.FourierTimeMode);

            // A null record clears the channel state instead of throwing, leaving no channels and
            // no labels.
            sets.InitStrongMotionParams(null);
            Assert.Equal(0, sets.NumChans);
            Assert.Null(sets.ChanLabels);
        }

        [Fact]
        public void SettingsFileSavedAndLoadedBack()
        {
            var sets = new Settings();
            sets.LegPosition = Positions.BottomLeft;
            sets.DispUnit = Settings.DispUnits.Mm;
            sets.Axes["Acc"].Max = 123;
            sets.Reports[1].Type = Report.Types.Sensor;
            sets.Attributes["Wave1"].LineColor = System.Drawing.Color.FromArgb(10, 20, 30);
            sets.Resp.PeriodCount = 99;
            string path = Path.Combine(dir, "s.xml");
            Settings.SaveToXmlFile(sets, path);

            var back = Settings.LoadFromXmlFile(path);
            Assert.Equal(Positions.BottomLeft, back.LegPosition);
            // DispUnitFactor and the Disp axis unit come back derived from DispUnit: Mm gives
            // factor 10 and unit "mm".
            Assert.Equal(10, back.DispUnitFactor);
            Assert.Equal("mm", back.Axes["Disp"].Unit);
            Assert.Equal(123, back.Axes["Acc"].Max);
            Assert.Equal(Report.Types.Sensor, back.Reports[1].Type);
            Assert.Equal(sets.Reports[1].Graphs.Count, back.Reports[1].Graphs.Count);
            // Colours are compared by ARGB because Color equality also compares name state, so
            // equal values could otherwise differ.
            Assert.Equal(System.Drawing.Color.FromArgb(10, 20, 30).ToArgb(), back.Attributes["Wave1"].LineColor.ToArgb());
            Assert.Equal(99, back.Resp.PeriodCount);
            // Members that are not stored are made again.
            Assert.Empty(back.Resp2dChanPairs);
            Assert.Empty(back.Resp2dChanLabels);
            // A loaded Settings asks only for a DataMember update, not the All that
            // InitStrongMotionParams sets.
            Assert.Equal(Settings.UpdateTargets.DataMember, back.RequiresUpdate);
        }

        [Fact]
        public void PreprocessSettingSavedAndLoadedBack()
        {
            // The file lives in the user's application data folder: keep what was there.
            string path = Path.Combine(Application.UserAppDataPath, PreprocessSetting.DefaultSettingFile);
            // The bytes are held in memory so the finally block can write them back even when an
            // assertion fails.
            byte[] kept = File.Exists(path) ? File.ReadAllBytes(path) : null;
            try
            {
                if (kept != null) File.Delete(path);
                // With no file present, LoadFromXmlFile returns null rather than defaults.
                Assert.Null(PreprocessSetting.LoadFromXmlFile());
                PreprocessSetting.SaveToXmlFile(new PreprocessSetting() { ResamplingFreq = 50, Multiplier = new[] { 2.0, 3, 4 }, TrimsTime = true });
                var back = PreprocessSetting.LoadFromXmlFile();
                Assert.Equal(50, back.ResamplingFreq);
                Assert.Equal(new[] { 2.0, 3, 4 }, back.Multiplier);
                Assert.True(back.TrimsTime);
                // VelocityChannels, which the test never sets, comes back as 1, 2, 3.
                Assert.Equal(new[] { 1, 2, 3 }, back.VelocityChannels);
            }
            finally
            {
                // Puts the earlier file back, or removes the one this test created, so the folder
                // ends as it began.
                if (kept != null) File.WriteAllBytes(path, kept); else File.Delete(path);
            }
        }

        [Fact]
        public void ExtraDataSharesOneXColumn()
        {
            string path = Path.Combine(dir, "amp.txt");
            // The first line holds the data type and a description, of which only the part before
            // the hyphen is kept. The second line holds two counts (2 and 3 here, matching two
            // data columns and three rows), the third the headers, then one whitespace-separated
            // row per line.
            File.WriteAllLines(path, new[] { "FspAmp Observed-site", "2 3", "Freq A B", "0.1 1 10", "1.0 2 20", "10 3 30" });
            var ext = new ExtraData();
            ext.ReadFile(path);
            Assert.Equal("FspAmp", ext.DataType);
            Assert.Equal("Observed", ext.Description);
            Assert.Equal(new[] { "A", "B" }, ext.Label);
            // All Y columns share the first column as X, so X holds a single array while Y holds
            // one per data column.
            Assert.Single(ext.X);
            Assert.Equal(new[] { 0.1, 1, 10 }, ext.X[0]);
            Assert.Equal(new[] { 10.0, 20, 30 }, ext.Y[1]);
            Assert.Equal(new[] { true, true }, ext.Enables);
        }

        [Fact]
        public void ExtraDataSaSdHasXYPairsAndSplitsCsvOnCommasOnly()
        {
            string path = Path.Combine(dir, "sasd.csv");
            // SaSd gives each curve its own X column, so headers come in pairs and each label is
            // taken from the first header of its pair. "Level 1" keeps its space because only
            // commas separate CSV fields; X[0] is 1,3 and Y[1] is 200,400.
            File.WriteAllLines(path, new[] { "SaSd,design", "2,2", "Level 1,Sa,Level 2,Sa", "1,100,2,200", "3,300,4,400" });
            var ext = new ExtraData();
            ext.ReadFile(path);
            Assert.Equal(new[] { "Level 1", "Level 2" }, ext.Label);
            Assert.Equal(new[] { 1.0, 3 }, ext.X[0]);
            Assert.Equal(new[] { 200.0, 400 }, ext.Y[1]);
        }

        [Fact]
        public void EveryDescriptionAndResourceTextFitsItsCaller()
        {
            // Every text in every static dictionary field of Description must be non-blank; the
            // field name becomes the failure message.
            foreach (var field in viewWave.GetType("ViewWave.Description").GetFields(BindingFlags.Static | BindingFlags.Public))
                foreach (var text in ((Dictionary<string, string>)field.GetValue(null)).Values)
                    Assert.False(string.IsNullOrWhiteSpace(text), field.Name);
            // Assert.Equal compares sequences in order, so ReportTypeDesc must have one key per
            // Report.Types name, in declaration order.
            Assert.Equal(Enum.GetNames(typeof(Report.Types)), ((Dictionary<string, string>)viewWave.GetType("ViewWave.Description")
                .GetField("ReportTypeDesc").GetValue(null)).Keys);

            // The Properties.Resources class is reached by reflection through Internal, and its
            // ResourceManager serves every lookup below.
            var rm = (ResourceManager)Internal("ViewWave.Properties.Resources", "ResourceManager");
            // FileDialog.Filter takes pairs joined with "|", so each Filter text is one pair.
            foreach (var name in new[] { "Ac", "All", "Csv", "Evt", "Gns", "Jma", "Knet", "Smac", "StrongMotion", "Text", "Tosoku", "Tsv", "Us", "Xml" })
                Assert.Equal(2, rm.GetString("Filter" + name + "Files").Split('|').Length);
            Assert.Contains("*.UD2", rm.GetString("FilterStrongMotionFiles"));
            // string.Format ignores unused arguments, so finding the marker in the output proves
            // each message really has a {0} placeholder.
            foreach (var name in new[] { "ErrorFileNotExist", "ExtraErrorInvalid", "ExtraErrorNotSupport", "MsgPrevSet2", "OptErrorInvalidReport",
                "SetMsgConfirmDelete", "SetMsgInvalid", "SetMsgNoFile", "StatusReadingData" })
                Assert.Contains("<a>", string.Format(rm.GetString(name), "<a>"));
            // WarnNoSig takes two arguments, and the second must appear in the output.
            Assert.Contains("<b>", string.Format(rm.GetString("WarnNoSig"), "<a>", "<b>"));
            Assert.StartsWith("http://", rm.GetString("ViewWaveWebsite"));

            // Images looked up by name at run time; a missing zoom_<n> falls back to zoom.
            Assert.IsType<System.Drawing.Bitmap>(rm.GetObject("leg_" + Positions.BottomRight.ToString().ToLower()));
            Assert.IsType<System.Drawing.Bitmap>(rm.GetObject("grid_" + GridTypes.Full.ToString().ToLower()));
            // GetObject returns null for an absent name such as zoom_3, which is the case that
            // sends a caller to the plain zoom image.
            Assert.Null(rm.GetObject("zoom_3"));
        }
    }
}
