using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace StrongMotion
{
    /// <summary>
    /// Reading and writing record files. The format is found from the file itself (CheckFileType),
    /// every reader gives acceleration in cm/s^2, and the channels of a sensor come in the order
    /// first horizontal, second horizontal, vertical.
    /// </summary>
    public partial class Record
    {
        /// <summary>
        /// AC: the program's own text format. Knet: K-NET ASCII, one file per component (.NS .EW .UD).
        /// K3: KiK-net, the same layout in six files (.NS1 .EW1 .UD1 borehole, .NS2 .EW2 .UD2 surface).
        /// JmaCsv: JMA strong-motion CSV. Csv and Text: other comma-separated and plain text files,
        /// read as FileOption says.
        /// </summary>
        public enum FileTypes { Unknown, AC, Knet, K3, JmaCsv, Csv, Text }

        /// <summary>
        /// Matrix: one line holds every channel. Table: one block per channel.
        /// </summary>
        public enum DataForms { Matrix = 0, Table = 1 }

        /// <summary>
        /// Read options of CSV and text files, edited in FilePreviewDialog.
        /// </summary>
        [Serializable]
        public class DataFileOption
        {
            public DataFileOption() { }
            public FileTypes FileType { get; set; } = FileTypes.Csv;
            public DataForms DataForm { get; set; } = DataForms.Matrix;
            /// <summary>
            /// Lines before the label row (Matrix) or the first channel block (Table).
            /// </summary>
            public int HeaderLineCount { get; set; }
            /// <summary>
            /// Lines at the head of each channel block (Table).
            /// </summary>
            public int ChannelHeaderLineCount { get; set; }
            public int StepCount { get; set; } = 1;
            /// <summary>
            /// Channels read, not counting an ignored first column.
            /// </summary>
            public int ChannelCount { get; set; } = 1;
            public bool HasLabel { get; set; }
            public bool IgnoresFirstColumn { get; set; }
            /// <summary>
            /// Table lines of text files are cut into ColumnCount fixed columns of ColumnWidth,
            /// the first starting at StartPosition (1-based).
            /// </summary>
            public bool SpecifiesDetail { get; set; }
            public int ColumnCount { get; set; } = 8;
            public int ColumnWidth { get; set; } = 10;
            public int StartPosition { get; set; } = 1;
            public double SampleFreq { get; set; } = 100;
            /// <summary>
            /// Multiplier from the file's values to cm/s^2.
            /// </summary>
            public double Factor { get; set; } = 1;
        }

        /// <summary>
        /// CSV/text read options kept across reads (MainForm sets them).
        /// </summary>
        public static DataFileOption FileOption { get; set; }

        /// <summary>
        /// Maximum number of consecutive files one read may combine.
        /// </summary>
        public int MaxContFiles { get; set; } = 3;

        static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        /// <summary>
        /// K-NET and KiK-net records start this long before their Record Time (the trigger) [s].
        /// </summary>
        const double KnetTriggerDelay = 15.0;

        /// <summary>
        /// First line of an AC file: date, time, channels, sampling frequency [Hz], steps and
        /// "CODE: name", in columns 1-10, 12-19, 21-23, 25-27, 29-33 and 35 on. Blanks separate
        /// the fields, so a value wider than its columns still reads.
        /// </summary>
        static readonly Regex acHeader = new Regex(@"^(\d{4}/\d\d/\d\d \d\d:\d\d:\d\d) +(\d+) +(\d+) +(\d+) ?(.*)$");

        /// <summary>
        /// The format, from the first lines of the file. Unknown for a binary file or one with no
        /// line of numbers.
        /// </summary>
        public static FileTypes CheckFileType(string filename)
        {
            var head = File.ReadLines(filename).Take(100).ToList();
            // Control characters other than tabs mean a binary file.
            if (head.Count == 0 || head.Any(l => l.Any(c => c < ' ' && c != '\t')))
                return FileTypes.Unknown;
            if (head[0].StartsWith("Origin Time"))
                return char.IsDigit(filename[filename.Length - 1]) ? FileTypes.K3 : FileTypes.Knet;
            if (head[0].StartsWith("SITE CODE"))
                return FileTypes.JmaCsv;
            if (acHeader.IsMatch(head[0]))
                return FileTypes.AC;
            if (head.Any(l => l.Contains(',') && IsNumberRow(l.Split(','))))
                return FileTypes.Csv;
            if (head.Any(l => IsNumberRow(SplitBlank(l))))
                return FileTypes.Text;
            return FileTypes.Unknown;
        }

        /// <summary>
        /// Reads a file of any type CheckFileType knows, and the files that continue it (up to
        /// MaxContFiles in all). Csv and Text files are read as FileOption says. A bad or unknown
        /// file throws InvalidDataException with a message for the user, and the record stays empty.
        /// </summary>
        public void ReadDataFile(string filename)
        {
            FileTypes type = CheckFileType(filename);
            try
            {
                switch (type)
                {
                    case FileTypes.AC:
                        ReadAcFile(filename);
                        break;
                    case FileTypes.Knet:
                    case FileTypes.K3:
                        ReadKnetFiles(filename, type);
                        break;
                    case FileTypes.JmaCsv:
                        ReadJmaCsvFile(filename);
                        break;
                    case FileTypes.Csv:
                    case FileTypes.Text:
                        ReadTextFile(filename, FileOption ?? new DataFileOption() { FileType = type });
                        break;
                    default:
                        throw new InvalidDataException("the format of the file is not known.");
                }
            }
            catch (Exception ex)
            {
                throw new InvalidDataException(string.Format("Cannot read {0}: {1}", filename, ex.Message), ex);
            }
            FileName = filename;
            FileType = type;
            if (StartTime > DateTime.MinValue && MaxContFiles > 1)
                JoinContinuousFiles();
        }

        /// <summary>
        /// Writes the record as an AC file, which ReadDataFile reads back.
        /// </summary>
        public void WriteAcFile(string filename)
        {
            using (var sw = new StreamWriter(filename))
            {
                sw.WriteLine(string.Format(inv, "{0:yyyy/MM/dd HH:mm:ss} {1,3} {2,3} {3,5} {4}: {5}",
                    StartTime, ChannelCount, (int)Math.Round(SampleFreq), StepCount, Station.Code, Station.Name));
                for (int ch = 0; ch < ChannelCount; ch++)
                {
                    double[] acc = DataList["Acc"][ch];
                    Peak peak = Analyzer.PeakInList(acc);
                    string label = Channels[ch].Label;
                    // Offset 0 and coefficient 1: the samples are already in cm/s^2.
                    sw.WriteLine(string.Format(inv, "{0,-10}{1,10:F3}{2,10}{3,10:F3}{4,10:F3}",
                        label.Length > 10 ? label.Substring(0, 10) : label, peak.Value, peak.At, 0.0, 1.0));
                    var sb = new StringBuilder();
                    for (int i = 0; i < acc.Length; i++)
                    {
                        sb.AppendFormat(inv, "{0,10:F3}", acc[i]);
                        if (i % 8 == 7 || i == acc.Length - 1)
                        {
                            sw.WriteLine(sb.ToString());
                            sb.Clear();
                        }
                    }
                }
            }
        }

        void ReadAcFile(string filename)
        {
            string[] lines = File.ReadAllLines(filename);
            Match m = acHeader.Match(lines[0]);
            int chans = int.Parse(m.Groups[2].Value), steps = int.Parse(m.Groups[4].Value);
            var labels = new List<string>();
            var acc = new List<double[]>();
            int row = 1;
            for (int ch = 0; ch < chans; ch++)
            {
                string line = Line(lines, row++);
                labels.Add(line.Substring(0, Math.Min(10, line.Length)).Trim());
                var data = new double[steps];
                for (int i = 0; i < steps; row++)
                {
                    // Samples take ten columns each, eight to a line.
                    line = Line(lines, row);
                    for (int pos = 0; pos < line.Length && i < steps; pos += 10)
                        data[i++] = ParseValue(line.Substring(pos, Math.Min(10, line.Length - pos)), row);
                }
                acc.Add(data);
            }
            Station = ParseStation(m.Groups[5].Value);
            SetData(labels, acc, int.Parse(m.Groups[3].Value), DateTime.ParseExact(m.Groups[1].Value, "yyyy/MM/dd HH:mm:ss", inv));
        }

        /// <summary>
        /// "CODE: name", or a code alone.
        /// </summary>
        static Station ParseStation(string text)
        {
            int colon = text.IndexOf(':');
            if (colon < 0)
                return new Station() { Code = text.Trim() };
            return new Station() { Code = text.Substring(0, colon).Trim(), Name = text.Substring(colon + 1).Trim() };
        }

        /// <summary>
        /// Reads the three K-NET files (NS, EW, UD) or the six KiK-net files of the record the
        /// given file belongs to. KiK-net surface channels (.NS2 .EW2 .UD2) come first, then the
        /// borehole ones, so that the K3 relation pairs of Settings give surface over borehole.
        /// Each file holds counts, which the scale factor turns into gal; the mean is removed.
        /// </summary>
        void ReadKnetFiles(string filename, FileTypes type)
        {
            string ext = Path.GetExtension(filename);
            string stem = filename.Substring(0, filename.Length - ext.Length + 1);
            string[] comps = type == FileTypes.K3 ? new string[] { "NS2", "EW2", "UD2", "NS1", "EW1", "UD1" } : new string[] { "NS", "EW", "UD" };
            var acc = new List<double[]>();
            Dictionary<string, string> head = null;
            foreach (string comp in comps)
            {
                string file = stem + (char.IsLower(ext[1]) ? comp.ToLower() : comp);
                if (!File.Exists(file))
                    throw new FileNotFoundException(Path.GetFileName(file) + " of the same record is missing.");
                string[] lines = File.ReadAllLines(file);
                head = ReadKnetHeader(lines);
                // For example "7845(gal)/8223790".
                string[] scale = head["Scale Factor"].Split(new string[] { "(gal)/" }, StringSplitOptions.None);
                double factor = double.Parse(scale[0], inv) / double.Parse(scale[1], inv);
                double[] data = lines.Skip(17).SelectMany(SplitBlank).Select(s => double.Parse(s, inv) * factor).ToArray();
                double mean = Analyzer.Average(data);
                acc.Add(data.Select(v => v - mean).ToArray());
            }
            Station = new Station()
            {
                Code = head["Station Code"],
                Latitude = double.Parse(head["Station Lat."], inv),
                Longitude = double.Parse(head["Station Long."], inv)
            };
            Event = new Event()
            {
                OriginTime = DateTime.ParseExact(head["Origin Time"], "yyyy/MM/dd HH:mm:ss", inv),
                Latitude = double.Parse(head["Lat."], inv),
                Longitude = double.Parse(head["Long."], inv),
                Depth = double.Parse(head["Depth. (km)"], inv),
                Magnitude = double.Parse(head["Mag."], inv)
            };
            SetData(comps.ToList(), acc, ParseHz(head["Sampling Freq(Hz)"]), KnetStartTime(head));
        }

        /// <summary>
        /// The 17 header lines of a K-NET file: the name in columns 1-18, the value from 19 on.
        /// </summary>
        static Dictionary<string, string> ReadKnetHeader(IEnumerable<string> lines)
        {
            return lines.Take(17).ToDictionary(
                l => (l.Length > 18 ? l.Substring(0, 18) : l).Trim(),
                l => l.Length > 18 ? l.Substring(18).Trim() : "");
        }

        static DateTime KnetStartTime(Dictionary<string, string> head)
        {
            return DateTime.ParseExact(head["Record Time"], "yyyy/MM/dd HH:mm:ss", inv).AddSeconds(-KnetTriggerDelay);
        }

        /// <summary>
        /// Header lines "NAME= value" (site code, latitude, longitude, sampling rate, unit, initial
        /// time), then the column labels, then a row per step in gal.
        /// </summary>
        void ReadJmaCsvFile(string filename)
        {
            string[] lines = File.ReadAllLines(filename);
            Dictionary<string, string> head = ReadJmaHeader(lines);
            int row = head.Count;
            List<string> labels = Line(lines, row++).Split(',').Select(s => s.Trim()).ToList();
            var acc = labels.Select(l => new double[lines.Length - row]).ToList();
            for (int i = 0; row < lines.Length; i++, row++)
            {
                string[] vals = lines[row].Split(',');
                for (int ch = 0; ch < acc.Count; ch++)
                    acc[ch][i] = ParseValue(vals[ch], row);
            }
            Station = new Station()
            {
                Code = head["SITE CODE"],
                Latitude = double.Parse(head["LAT."], inv),
                Longitude = double.Parse(head["LON."], inv)
            };
            SetData(labels, acc, ParseHz(head["SAMPLING RATE"]), JmaStartTime(head));
        }

        static Dictionary<string, string> ReadJmaHeader(IEnumerable<string> lines)
        {
            return lines.TakeWhile(l => l.Contains('=')).ToDictionary(
                l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());
        }

        static DateTime JmaStartTime(Dictionary<string, string> head)
        {
            // For example "2011 03 11 14 46 00".
            return DateTime.ParseExact(head["INITIAL TIME"], "yyyy MM dd HH mm ss", inv);
        }

        /// <summary>
        /// A CSV or plain text file in the Matrix or Table form, as the options say.
        /// </summary>
        void ReadTextFile(string filename, DataFileOption opt)
        {
            string[] lines = File.ReadAllLines(filename);
            var labels = new List<string>();
            var acc = new List<double[]>();
            int row = opt.HeaderLineCount;
            if (opt.DataForm == DataForms.Matrix)
            {
                int skip = opt.IgnoresFirstColumn ? 1 : 0;
                if (opt.HasLabel)
                    labels.AddRange(SplitRow(Line(lines, row++), opt).Skip(skip).Take(opt.ChannelCount).Select(s => s.Trim('"')));
                for (int ch = 0; ch < opt.ChannelCount; ch++)
                    acc.Add(new double[opt.StepCount]);
                for (int i = 0; i < opt.StepCount; i++, row++)
                {
                    string[] vals = SplitRow(Line(lines, row), opt);
                    if (vals.Length < opt.ChannelCount + skip)
                        throw new InvalidDataException(string.Format("line {0} has fewer than {1} values.", row + 1, opt.ChannelCount + skip));
                    for (int ch = 0; ch < opt.ChannelCount; ch++)
                        acc[ch][i] = ParseValue(vals[ch + skip], row) * opt.Factor;
                }
            }
            else
            {
                for (int ch = 0; ch < opt.ChannelCount; ch++)
                {
                    row += opt.ChannelHeaderLineCount;
                    var data = new double[opt.StepCount];
                    // A block takes whole lines; values after the last step of a line are not read.
                    for (int i = 0; i < opt.StepCount; row++)
                        foreach (string s in SplitRow(Line(lines, row), opt).Take(opt.StepCount - i))
                            data[i++] = ParseValue(s, row) * opt.Factor;
                    acc.Add(data);
                }
            }
            while (labels.Count < acc.Count)
                labels.Add("CH" + (labels.Count + 1));
            SetData(labels, acc, opt.SampleFreq, DateTime.MinValue);
        }

        /// <summary>
        /// Fields of a data line: comma-separated for Csv, fixed columns for a Table that specifies
        /// them, otherwise separated by blanks.
        /// </summary>
        static string[] SplitRow(string line, DataFileOption opt)
        {
            if (opt.FileType == FileTypes.Csv)
                return line.Split(',').Select(s => s.Trim()).ToArray();
            if (opt.DataForm == DataForms.Table && opt.SpecifiesDetail)
            {
                var vals = new List<string>();
                for (int k = 0, pos = opt.StartPosition - 1; k < opt.ColumnCount && pos < line.Length; k++, pos += opt.ColumnWidth)
                    vals.Add(line.Substring(pos, Math.Min(opt.ColumnWidth, line.Length - pos)).Trim());
                return vals.Where(s => s.Length > 0).ToArray();
            }
            return SplitBlank(line);
        }

        static string[] SplitBlank(string line)
        {
            return line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        static bool IsNumberRow(string[] fields)
        {
            double val;
            return fields.Length > 0 && fields.All(s => double.TryParse(s, NumberStyles.Float, inv, out val));
        }

        /// <summary>
        /// "100Hz" gives 100.
        /// </summary>
        static double ParseHz(string text)
        {
            return double.Parse(text.Replace("Hz", ""), inv);
        }

        static string Line(string[] lines, int row)
        {
            if (row >= lines.Length)
                throw new InvalidDataException("the file ends before all its data.");
            return lines[row];
        }

        static double ParseValue(string text, int row)
        {
            double val;
            if (!double.TryParse(text, NumberStyles.Float, inv, out val))
                throw new InvalidDataException(string.Format("\"{0}\" in line {1} is not a number.", text.Trim(), row + 1));
            return val;
        }

        /// <summary>
        /// Sets the channels and samples last, so that a reader that fails leaves HasData false.
        /// </summary>
        void SetData(List<string> labels, List<double[]> acc, double freq, DateTime start)
        {
            if (acc.Count == 0 || acc.Any(a => a.Length == 0 || a.Length != acc[0].Length))
                throw new InvalidDataException("the channels hold no data or differ in length.");
            SampleFreq = freq;
            StartTime = start;
            DataList["Acc"] = acc;
            Channels = labels.Select(l => new Channel() { Label = l, Unit = "cm/s/s" }).ToList();
        }

        /// <summary>
        /// Start time from the header alone, so that candidates for continuation need not be read
        /// whole. DateTime.MinValue when the file has none.
        /// </summary>
        static DateTime PeekStartTime(string filename, FileTypes type)
        {
            try
            {
                var head = File.ReadLines(filename).Take(17).ToList();
                switch (type)
                {
                    case FileTypes.AC:
                        return DateTime.ParseExact(acHeader.Match(head[0]).Groups[1].Value, "yyyy/MM/dd HH:mm:ss", inv);
                    case FileTypes.Knet:
                    case FileTypes.K3:
                        return KnetStartTime(ReadKnetHeader(head));
                    case FileTypes.JmaCsv:
                        return JmaStartTime(ReadJmaHeader(head));
                }
            }
            catch (Exception)
            {
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Joins the files that continue this record: in the same folder, with the same extension,
        /// format, station, channels and sampling, each starting where the last one ends (within half
        /// a step), MaxContFiles files in all.
        /// </summary>
        void JoinContinuousFiles()
        {
            string ext = Path.GetExtension(FileName);
            var candidates = Directory.GetFiles(Path.GetDirectoryName(Path.GetFullPath(FileName)))
                .Where(f => string.Equals(Path.GetExtension(f), ext, StringComparison.OrdinalIgnoreCase)
                    && Path.GetFullPath(f) != Path.GetFullPath(FileName)).ToList();
            for (int n = 1; n < MaxContFiles; n++)
            {
                DateTime end = StartTime.AddSeconds(StepCount * TimeInterval);
                Record rec = null;
                foreach (string f in candidates.Where(f => Math.Abs((PeekStartTime(f, FileType) - end).TotalSeconds) < TimeInterval / 2).ToList())
                {
                    candidates.Remove(f);
                    rec = new Record() { MaxContFiles = 1 };
                    try
                    {
                        rec.ReadDataFile(f);
                    }
                    catch (Exception)
                    {
                    }
                    if (rec.HasData && rec.FileType == FileType && rec.Station.Code == Station.Code && rec.SampleFreq == SampleFreq
                        && rec.Channels.Select(c => c.Label).SequenceEqual(Channels.Select(c => c.Label)))
                        break;
                    rec = null;
                }
                if (rec == null)
                    return;
                for (int ch = 0; ch < ChannelCount; ch++)
                    DataList["Acc"][ch] = DataList["Acc"][ch].Concat(rec.DataList["Acc"][ch]).ToArray();
            }
        }
    }
}
