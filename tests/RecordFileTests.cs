/*
 * Tests the reading of record files. Each test writes text files into a new temporary folder,
 * checks the format that Record.CheckFileType detects, then reads the files with ReadDataFile. It
 * compares channels, header values and scaled samples against expected values. The Csv and Text
 * formats are described through the static Record.FileOption, so those tests set it before
 * reading. Formats that span several files are opened from one file, and the others are found in
 * the same folder.
 */
using System;
using System.IO;
using System.Linq;
using StrongMotion;
using Xunit;
using Record = StrongMotion.Record;

namespace Tests
{
    /// <summary>
    /// Record files read as MainForm reads them: CheckFileType, then ReadDataFile. Each test makes its
    /// files in its own temporary folder.
    /// </summary>
    public class RecordFileTests : IDisposable
    {
        /// <summary>
        /// Unique for each test instance. xUnit builds the class anew for every test and calls
        /// Dispose after it, which deletes the folder and everything in it.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "RecordFileTests" + Guid.NewGuid().ToString("N"));

        public RecordFileTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// Writes the lines into the test folder and returns the full path.
        /// </summary>
        string Make(string name, params string[] lines)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>
        /// Asserts the detected type before reading, so a wrong detection fails here rather than as
        /// an odd read. MaxContFiles limits how many files are joined into one record.
        /// </summary>
        static Record Read(string path, Record.FileTypes expected, int maxContFiles = 3)
        {
            Assert.Equal(expected, Record.CheckFileType(path));
            var rec = new Record() { MaxContFiles = maxContFiles };
            rec.ReadDataFile(path);
            return rec;
        }

        /// <summary>
        /// Compares lengths first, then each sample to 9 decimal places.
        /// </summary>
        static void AssertValues(double[] expected, double[] actual)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++) Assert.Equal(expected[i], actual[i], 9);
        }

        [Fact]
        public void AcFileWrittenReadsBackTheSame()
        {
            // ns and ud are the nine samples each channel block below holds, eight to a line and
            // the ninth on a line of its own.
            double[] ns = { 1.5, -2.25, 3, 4, 5, 6, 7, 8, -1234.125 }, ud = { 0, 0.001, 0, 0, 0, 0, 0, 0, 9 };
            // A header line with the start time, channel count 2, sampling frequency 100, step
            // count 9 and station, then for each channel a label line and its samples.
            string src = Make("src.ac", "2020/01/02 03:04:05   2 100     9 ABC01: Test Site",
                "NS         -1234.125         8     0.000     1.000",
                "     1.500    -2.250     3.000     4.000     5.000     6.000     7.000     8.000", " -1234.125",
                "UD             9.000         8     0.000     1.000",
                "     0.000     0.001     0.000     0.000     0.000     0.000     0.000     0.000", "     9.000");
            var rec = Read(src, Record.FileTypes.AC);
            string copy = Path.Combine(dir, "copy.ac");
            rec.WriteAcFile(copy);
            // WriteAcFile must reproduce the source line for line, so every field keeps its
            // layout.
            Assert.Equal(File.ReadAllLines(src), File.ReadAllLines(copy));

            rec = Read(copy, Record.FileTypes.AC);
            Assert.Equal(new[] { "NS", "UD" }, rec.Channels.Select(c => c.Label));
            Assert.Equal(9, rec.StepCount);
            Assert.Equal(100, rec.SampleFreq);
            Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), rec.StartTime);
            Assert.Equal("ABC01", rec.Station.Code);
            Assert.Equal("Test Site", rec.Station.Name);
            AssertValues(ns, rec.DataList["Acc"][0]);
            AssertValues(ud, rec.DataList["Acc"][1]);
        }

        [Fact]
        public void CsvMatrixWithLabelRowAndIgnoredTimeColumn()
        {
            string path = Make("a.csv", "title", "time,NS,EW", "0.00,1.5,-2", "0.02,2.5,3e-1", "0.04,0,1");
            // The title line is the one header line and the time column is ignored. Factor 2
            // doubles every value, so 1.5 becomes 3 and 3e-1 becomes 0.6.
            Record.FileOption = new Record.DataFileOption()
            {
                FileType = Record.FileTypes.Csv, HeaderLineCount = 1, HasLabel = true, IgnoresFirstColumn = true,
                ChannelCount = 2, StepCount = 3, SampleFreq = 50, Factor = 2
            };
            var rec = Read(path, Record.FileTypes.Csv);
            Assert.Equal(new[] { "NS", "EW" }, rec.Channels.Select(c => c.Label));
            Assert.Equal(50, rec.SampleFreq);
            // The CSV gives no start time, so it stays DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, rec.StartTime);
            AssertValues(new[] { 3, 5, 0.0 }, rec.DataList["Acc"][0]);
            AssertValues(new[] { -4, 0.6, 2 }, rec.DataList["Acc"][1]);
        }

        [Fact]
        public void TextTableWithFixedColumns()
        {
            // Values touch each other, so only the fixed columns (from column 3, 8 wide, 2 to a
            // line) separate them; the third value of a line is not read.
            string path = Make("a.txt", "3 100", "channel A", "#  100.000-200.000 999.000", "#  300.000",
                "channel B", "#    1.000   2.000", "#   -3.000");
            // Channel header lines are skipped and the labels are generated as CH1 and CH2. Factor
            // 0.5 halves 100, -200 and 300 to 50, -100 and 150.
            Record.FileOption = new Record.DataFileOption()
            {
                FileType = Record.FileTypes.Text, DataForm = Record.DataForms.Table, HeaderLineCount = 1,
                ChannelHeaderLineCount = 1, ChannelCount = 2, StepCount = 3, SpecifiesDetail = true,
                StartPosition = 3, ColumnWidth = 8, ColumnCount = 2, SampleFreq = 100, Factor = 0.5
            };
            var rec = Read(path, Record.FileTypes.Text);
            Assert.Equal(new[] { "CH1", "CH2" }, rec.Channels.Select(c => c.Label));
            AssertValues(new[] { 50, -100, 150.0 }, rec.DataList["Acc"][0]);
            AssertValues(new[] { 0.5, 1, -1.5 }, rec.DataList["Acc"][1]);
        }

        /// <summary>
        /// Writes a Knet header of 17 lines with the given station and record time, then all counts
        /// on one line, each padded to 7 characters.
        /// </summary>
        void MakeKnet(string name, string station, string recordTime, params int[] counts)
        {
            Make(name, "Origin Time       2021/02/13 23:07:00", "Lat.              37.728", "Long.             141.698",
                "Depth. (km)       44", "Mag.              7.3", "Station Code      " + station,
                "Station Lat.      37.7167", "Station Long.     140.8867", "Station Height(m) 30",
                "Record Time       " + recordTime, "Sampling Freq(Hz) 100Hz", "Duration Time(s)  0.04",
                "Dir.              N-S", "Scale Factor      100(gal)/1000", "Max. Acc. (gal)   0.4",
                "Last Correction   2021/02/13 23:07:50", "Memo.", string.Join(" ", counts.Select(c => c.ToString().PadLeft(7))));
        }

        [Fact]
        public void KnetTripleFromOneOfItsFiles()
        {
            MakeKnet("FKS0012102132307.NS", "FKS001", "2021/02/13 23:08:05", 1, 2, 3, 6);
            MakeKnet("FKS0012102132307.EW", "FKS001", "2021/02/13 23:08:05", 0, 0, 0, 4);
            MakeKnet("FKS0012102132307.UD", "FKS001", "2021/02/13 23:08:05", 5, 5, 5, 5);
            // Opened from the EW file, the reader finds the NS and UD files with the same name and
            // orders the channels NS, EW, UD.
            var rec = Read(Path.Combine(dir, "FKS0012102132307.EW"), Record.FileTypes.Knet);
            Assert.Equal(new[] { "NS", "EW", "UD" }, rec.Channels.Select(c => c.Label));
            Assert.Equal(4, rec.StepCount);
            Assert.Equal(100, rec.SampleFreq);
            // The start time is 23:07:50, 15 s before the Record Time of 23:08:05.
            Assert.Equal(new DateTime(2021, 2, 13, 23, 7, 50), rec.StartTime);
            Assert.Equal("FKS001", rec.Station.Code);
            Assert.Equal(140.8867, rec.Station.Longitude);
            Assert.Equal(new DateTime(2021, 2, 13, 23, 7, 0), rec.Event.OriginTime);
            Assert.Equal(7.3, rec.Event.Magnitude);
            Assert.Equal(44, rec.Event.Depth);
            // Counts times 0.1 gal, less the mean.
            AssertValues(new[] { -0.2, -0.1, 0, 0.3 }, rec.DataList["Acc"][0]);
            // EW counts 0, 0, 0, 4 give 0, 0, 0, 0.4, whose mean is 0.1, so the result is -0.1,
            // -0.1, -0.1, 0.3. The constant UD counts give all zeros.
            AssertValues(new[] { -0.1, -0.1, -0.1, 0.3 }, rec.DataList["Acc"][1]);
            AssertValues(new double[4], rec.DataList["Acc"][2]);
        }

        [Fact]
        public void KiknetSixGivesSurfaceBeforeBorehole()
        {
            string[] exts = { "NS1", "EW1", "UD1", "NS2", "EW2", "UD2" };
            // File k holds counts 0 and 10(k+1), which scale to 0 and k+1 and, less their mean, to
            // ∓(k+1)/2.
            for (int k = 0; k < 6; k++)
                MakeKnet("IWTH252106200000." + exts[k], "IWTH25", "2021/06/20 00:00:15", 0, 10 * (k + 1));
            var rec = Read(Path.Combine(dir, "IWTH252106200000.UD1"), Record.FileTypes.K3);
            Assert.Equal(Record.FileTypes.K3, rec.FileType);
            // Files ending in 2 come first: NS2 (k = 3) is channel 0 with ∓2, and NS1 (k = 0) is
            // channel 3 with ∓0.5.
            Assert.Equal(new[] { "NS2", "EW2", "UD2", "NS1", "EW1", "UD1" }, rec.Channels.Select(c => c.Label));
            // Settings pairs K3 channels as {3,0}: channel 0 (surface NS) over channel 3 (borehole NS).
            AssertValues(new[] { -2.0, 2 }, rec.DataList["Acc"][0]);
            AssertValues(new[] { -0.5, 0.5 }, rec.DataList["Acc"][3]);
            // The start time is midnight, again 15 s before the Record Time.
            Assert.Equal(new DateTime(2021, 6, 20), rec.StartTime);
        }

        [Fact]
        public void JmaCsv()
        {
            // Header lines of the form key = value, then a label row, then the samples by row with
            // one column per channel.
            string path = Make("jma.csv", "SITE CODE= 4F9", "LAT.= 35.5", "LON.= 139.25", "SAMPLING RATE= 100Hz",
                "UNIT  = gal", "INITIAL TIME = 2011 03 11 14 46 10", " NS, EW, UD", "  0.1,-0.2, 0.3", "  1.5, 2.5,-3.5");
            var rec = Read(path, Record.FileTypes.JmaCsv);
            Assert.Equal(new[] { "NS", "EW", "UD" }, rec.Channels.Select(c => c.Label));
            Assert.Equal(2, rec.StepCount);
            Assert.Equal(100, rec.SampleFreq);
            Assert.Equal(new DateTime(2011, 3, 11, 14, 46, 10), rec.StartTime);
            Assert.Equal("4F9", rec.Station.Code);
            Assert.Equal(35.5, rec.Station.Latitude);
            // Channel 1 is the EW column.
            AssertValues(new[] { -0.2, 2.5 }, rec.DataList["Acc"][1]);
        }

        [Fact]
        public void ContinuousFilesJoinedUpToMaxContFiles()
        {
            // Three 1 Hz files of 3 steps each follow one another; another station's file starts at
            // the same time as the second.
            Make("a.ac", "2020/01/01 00:00:00   1   1     3 ST1: ", "X", "     1.000     2.000     3.000");
            Make("b.ac", "2020/01/01 00:00:03   1   1     3 ST2: ", "X", "     9.000     9.000     9.000");
            Make("c.ac", "2020/01/01 00:00:03   1   1     3 ST1: ", "X", "     4.000     5.000     6.000");
            Make("d.ac", "2020/01/01 00:00:06   1   1     3 ST1: ", "X", "     7.000     8.000     9.000");
            // With a limit of 3, a.ac, c.ac and d.ac join in time order to give 1 to 9. b.ac
            // belongs to station ST2, so it is passed over even though it starts at 3 s, where
            // a.ac ends.
            var rec = Read(Path.Combine(dir, "a.ac"), Record.FileTypes.AC, 3);
            AssertValues(Enumerable.Range(1, 9).Select(i => (double)i).ToArray(), rec.DataList["Acc"][0]);
            // A limit of 2 joins only a.ac and c.ac, six steps.
            rec = Read(Path.Combine(dir, "a.ac"), Record.FileTypes.AC, 2);
            Assert.Equal(6, rec.StepCount);
        }

        [Fact]
        public void UnknownFileRefusedWithMessage()
        {
            string path = Make("notes.dat", "hello", "this is no record");
            // ReadDataFile throws for an unknown file, naming the file, and leaves the record
            // without data.
            Assert.Equal(Record.FileTypes.Unknown, Record.CheckFileType(path));
            var rec = new Record();
            var ex = Assert.Throws<InvalidDataException>(() => rec.ReadDataFile(path));
            Assert.Contains("notes.dat", ex.Message);
            Assert.False(rec.HasData);
        }

        [Fact]
        public void KnetWithMissingComponentRefused()
        {
            // The EW file of the set is missing, and the message must name the file it looked for.
            MakeKnet("X.NS", "ST", "2021/02/13 23:08:05", 1, 2);
            MakeKnet("X.UD", "ST", "2021/02/13 23:08:05", 1, 2);
            var rec = new Record();
            var ex = Assert.Throws<InvalidDataException>(() => rec.ReadDataFile(Path.Combine(dir, "X.NS")));
            Assert.Contains("X.EW", ex.Message);
            Assert.False(rec.HasData);
        }
    }
}
