using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace StrongMotion
{
    /// <summary>
    /// One strong-motion record: its channels, the waveforms and every analysis result.
    /// Reading and writing files is in Record.File.cs; this file holds the data and the processing.
    /// State kept here (the readers fill it):
    ///   Channels              one Channel (Label, Unit, IsVelocity) per channel
    ///   DataList["Acc"]       one double[] per channel, in the same order as Channels, all StepCount
    ///                         long, in cm/s^2 (a velocity channel holds its velocity in cm/s here)
    ///   DataList[other keys]  results: Vel, Disp, Husid (IntegrateAcc) and Analyzer's keys
    ///   PeakList, PeakValue   peaks per channel and overall peak, by the same keys
    ///   SampleFreq            [Hz]; TimeInterval is its inverse
    ///   StartTime, Station, Event, FileName, FileType
    /// ChannelCount is Channels.Count, StepCount the length of DataList["Acc"][0], and HasData is
    /// true when both are non-zero, so a reader that fails leaves an empty record behind.
    /// </summary>
    public partial class Record
    {
        public Record() { }

        public Dictionary<string, List<double[]>> DataList { get; private set; } = new Dictionary<string, List<double[]>>();
        public Dictionary<string, List<Peak>> PeakList { get; private set; } = new Dictionary<string, List<Peak>>();
        public Dictionary<string, double> PeakValue { get; private set; } = new Dictionary<string, double>();
        public List<Channel> Channels { get; private set; } = new List<Channel>();

        public int ChannelCount { get { return Channels.Count; } }
        public int StepCount { get { return DataList.ContainsKey("Acc") && DataList["Acc"].Count > 0 ? DataList["Acc"][0].Length : 0; } }
        /// <summary>
        /// Sampling frequency [Hz].
        /// </summary>
        public double SampleFreq { get; internal set; } = 100.0;
        /// <summary>
        /// Sampling interval [s].
        /// </summary>
        public double TimeInterval { get { return 1.0 / SampleFreq; } }
        /// <summary>
        /// Number of sensors, three channels each; a last sensor may have fewer.
        /// </summary>
        public int SensorCount { get { return (ChannelCount + 2) / 3; } }
        public bool HasData { get { return ChannelCount > 0 && StepCount > 0; } }

        public string FileName { get; private set; } = "";
        public string DisplayName { get { return Path.GetFileName(FileName ?? ""); } }
        public FileTypes FileType { get; private set; } = FileTypes.Unknown;
        /// <summary>
        /// Time of the first sample; DateTime.MinValue means unknown.
        /// </summary>
        public DateTime StartTime { get; set; } = DateTime.MinValue;
        public Station Station { get; set; } = new Station();
        public Event Event { get; set; } = new Event();

        public double[] Frequencies { get; set; } = new double[0];
        public double FrequencyInterval { get; set; }
        public double[] Periods { get; set; } = new double[0];
        public IntegSettings Integ { get; set; } = new IntegSettings();
        /// <summary>
        /// JMA seismic intensity of each sensor, set by CalcIntensity.
        /// </summary>
        public double[] Intensity { get; private set; } = new double[0];
        /// <summary>
        /// Labels of the channels AvoidNoSignalChannel removed.
        /// </summary>
        public List<string> AvoidedChannels { get; private set; } = new List<string>();

        /// <summary>
        /// Get returns a new list, so adding to it leaves the channels alone; set writes the
        /// labels into the channels.
        /// </summary>
        public List<string> ChannelLabels
        {
            get { return Channels.ConvertAll(c => c.Label); }
            set
            {
                for (int i = 0; i < value.Count && i < Channels.Count; ++i)
                {
                    Channels[i].Label = value[i];
                }
            }
        }

        /// <summary>
        /// Removes the channels whose samples are all equal (no signal), lists their labels in
        /// AvoidedChannels and returns how many were removed.
        /// </summary>
        public int AvoidNoSignalChannel()
        {
            List<int> keeps = new List<int>();
            AvoidedChannels = new List<string>();
            for (int ch = 0; ch < ChannelCount; ++ch)
            {
                double[] x = DataList["Acc"][ch];
                int i = 1;
                while (i < x.Length && x[i] == x[0]) ++i;
                if (i < x.Length) keeps.Add(ch);
                else AvoidedChannels.Add(Channels[ch].Label);
            }
            if (AvoidedChannels.Count > 0) KeepChannels(keeps);
            return AvoidedChannels.Count;
        }

        /// <summary>
        /// Keeps only the given channels (0-based), in the given order.
        /// </summary>
        public void PickChannel(int[] chans)
        {
            KeepChannels(new List<int>(chans));
        }

        /// <summary>
        /// Resamples every channel to freq [Hz] (integer frequencies).
        /// </summary>
        public void ResampleWave(int freq)
        {
            int nn = StepCount;
            int nfrq = (int)Math.Round(SampleFreq);
            List<double[]> acc = new List<double[]>();
            foreach (double[] x in DataList["Acc"])
            {
                double[] y = new double[(int)((long)nn * freq / nfrq)];
                if (Analyzer.resample(ref nn, ref nfrq, ref freq, x, y) == 0)
                {
                    throw new Exception("ResampleWave: Error in resample.");
                }
                acc.Add(y);
            }
            DataList["Acc"] = acc;
            SampleFreq = freq;
            ClearResults();
        }

        /// <summary>
        /// Subtracts from each channel the mean of its first seconds; 0 takes the whole record.
        /// </summary>
        public void RemoveOffset(double seconds)
        {
            int n = (int)(seconds * SampleFreq + 0.001);
            if (n <= 0 || n > StepCount) n = StepCount;
            foreach (double[] x in DataList["Acc"])
            {
                double[] head = new double[n];
                Array.Copy(x, head, n);
                double avg = Analyzer.Average(head);
                for (int i = 0; i < x.Length; ++i)
                {
                    x[i] -= avg;
                }
            }
        }

        /// <summary>
        /// Butterworth band-pass of every channel; a corner of 0 or less leaves that side open.
        /// </summary>
        public void ApplyFilter(double lowcut, double highcut, int order)
        {
            int nn = StepCount;
            double dt = TimeInterval;
            foreach (double[] x in DataList["Acc"])
            {
                Analyzer.bandpassfilter(ref nn, ref dt, ref order, ref lowcut, ref highcut, x);
            }
        }

        /// <summary>
        /// Rotates the two horizontals of each sensor by angle degrees: the first channel of a
        /// sensor is the 0 degree (NS) axis and the second the 90 degree (EW) axis.
        /// </summary>
        public void RotateWave(double angle)
        {
            int nn = StepCount;
            for (int ch = 0; ch + 1 < ChannelCount; ch += 3)
            {
                Analyzer.turnwave(ref nn, ref angle, DataList["Acc"][ch + 1], DataList["Acc"][ch]);
            }
        }

        /// <summary>
        /// Multiplies channel ch by factors[ch % factors.Length], so the factors repeat for each
        /// sensor.
        /// </summary>
        public void MultiplyFactor(double[] factors)
        {
            for (int ch = 0; ch < ChannelCount; ++ch)
            {
                double[] x = DataList["Acc"][ch];
                for (int i = 0; i < x.Length; ++i)
                {
                    x[i] *= factors[ch % factors.Length];
                }
            }
        }

        /// <summary>
        /// Keeps length seconds from start [s]; a length of 0 keeps everything to the end.
        /// </summary>
        public void TrimTime(double start, double length)
        {
            // The +0.001 stops a product such as 19.9999999 being truncated to 19.
            int ts = Math.Min((int)(start * SampleFreq + 0.001), StepCount);
            int n = StepCount - ts;
            if (length > 0) n = Math.Min(n, (int)(length * SampleFreq + 0.001));
            for (int ch = 0; ch < ChannelCount; ++ch)
            {
                double[] x = new double[n];
                Array.Copy(DataList["Acc"][ch], ts, x, 0, n);
                DataList["Acc"][ch] = x;
            }
            if (StartTime != DateTime.MinValue) StartTime = StartTime.AddSeconds(ts * TimeInterval);
            ClearResults();
        }

        /// <summary>
        /// Adds the channels of another record of the same sampling. Its channels are cut or
        /// padded with zeros to StepCount.
        /// </summary>
        public void AppendData(Record other)
        {
            int n = StepCount;
            for (int ch = 0; ch < other.ChannelCount; ++ch)
            {
                double[] x = new double[n];
                Array.Copy(other.DataList["Acc"][ch], x, Math.Min(n, other.StepCount));
                DataList["Acc"].Add(x);
                Channels.Add(other.Channels[ch]);
            }
            ClearResults();
            FindPeak();
        }

        /// <summary>
        /// Adds a last channel, the sum of factors[k] times channel chans[k]. It is of the same
        /// kind (unit, velocity) as chans[0].
        /// </summary>
        public void AddChannelByOperation(int[] chans, double[] factors, string label)
        {
            double[] x = new double[StepCount];
            for (int k = 0; k < chans.Length; ++k)
            {
                double[] src = DataList["Acc"][chans[k]];
                for (int i = 0; i < x.Length; ++i)
                {
                    x[i] += factors[k] * src[i];
                }
            }
            Channel c = Channels[chans[0]];
            Channels.Add(new Channel { Label = label, Unit = c.Unit, IsVelocity = c.IsVelocity, IsDifferentiated = c.IsDifferentiated });
            DataList["Acc"].Add(x);
            FindPeak();
        }

        /// <summary>
        /// Vel, Disp and the normalised Husid function for channels startCh and above, by
        /// Integ.IntegMethod. With startCh 0 the lists are recreated, otherwise appended to. A
        /// velocity channel is first differentiated, once, into acceleration.
        /// </summary>
        public void IntegrateAcc(int startCh)
        {
            List<string> keys = new List<string> { "Vel", "Disp", "Husid" };
            int nn = StepCount;
            double dt = TimeInterval;
            int nbut = Integ.ButOrder, target = (int)Integ.BaselineTarget, order = Integ.BaselineOrder;
            double fc = Integ.LowCutFreq, fv = Integ.VelFreq, hv = Integ.VelDamp, fd = Integ.DispFreq, hd = Integ.DispDamp;
            bool differentiated = false;

            foreach (string key in keys)
            {
                if (startCh == 0 || !DataList.ContainsKey(key)) DataList[key] = new List<double[]>();
            }

            for (int ch = startCh; ch < ChannelCount; ++ch)
            {
                double[] acc = DataList["Acc"][ch];
                if (Channels[ch].IsVelocity && !Channels[ch].IsDifferentiated)
                {
                    double[] a = new double[nn];
                    if (Analyzer.differentiate(ref nn, ref dt, acc, a) == 0)
                    {
                        throw new Exception("IntegrateAcc: Error in differentiate.");
                    }
                    DataList["Acc"][ch] = acc = a;
                    Channels[ch].IsDifferentiated = differentiated = true;
                }

                double[] vel = new double[nn];
                double[] dis = new double[nn];
                double[] hsd = new double[nn];
                int ret = 0;
                switch (Integ.IntegMethod)
                {
                    case IntegMethods.Fft:
                        ret = Analyzer.integfft(ref nn, ref dt, ref nbut, ref fc, acc, vel, dis);
                        break;
                    case IntegMethods.Sdof:
                        ret = Analyzer.integsdf(ref nn, ref dt, ref fv, ref hv, ref fd, ref hd, acc, vel, dis);
                        break;
                    case IntegMethods.Latice:
                        ret = Analyzer.integlat(ref nn, ref dt, ref fc, acc, vel, dis);
                        break;
                    case IntegMethods.Trapezoid:
                        ret = Analyzer.integtra(ref nn, ref dt, ref target, ref order, acc, vel, dis);
                        break;
                }
                if (ret == 0 || Analyzer.husid(ref nn, ref dt, acc, hsd) == 0)
                {
                    throw new Exception("IntegrateAcc: Error in integration.");
                }
                DataList["Vel"].Add(vel);
                DataList["Disp"].Add(dis);
                DataList["Husid"].Add(hsd);
            }

            if (differentiated) FindPeak();
            keys.Remove("Husid");
            foreach (string key in keys)
            {
                PeakList[key] = Analyzer.PeakInList(DataList[key]);
                PeakValue[key] = Analyzer.PeakInList(PeakList[key]);
            }
        }

        /// <summary>
        /// JMA seismic intensity of each sensor (up to three channels each).
        /// </summary>
        public void CalcIntensity()
        {
            List<double[]> acc = DataList["Acc"];
            int nn = StepCount;
            double dt = TimeInterval;
            Intensity = new double[SensorCount];
            for (int s = 0; s < SensorCount; ++s)
            {
                int ch = 3 * s;
                Intensity[s] = Analyzer.sijma(ref nn, ref dt, acc[ch],
                    ch + 1 < ChannelCount ? acc[ch + 1] : null, ch + 2 < ChannelCount ? acc[ch + 2] : null);
            }
        }

        /// <summary>
        /// Signed peaks of the acceleration by absolute value.
        /// </summary>
        public void FindPeak()
        {
            PeakList["Acc"] = Analyzer.PeakInList(DataList["Acc"]);
            PeakValue["Acc"] = Analyzer.PeakInList(PeakList["Acc"]);
        }

        /// <summary>
        /// Multi-line description for the Properties window.
        /// </summary>
        public string LongInformation()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("File: " + FileName + " (" + FileType + ")");
            sb.AppendLine("Station: " + Station.Code + " " + Station.Name + " (" + Station.Latitude + ", " + Station.Longitude + ")");
            if (Event.OriginTime != DateTime.MinValue)
            {
                sb.AppendLine("Event: " + Event.OriginTime.ToString("yyyy/MM/dd HH:mm:ss") + " " + Event.Epicenter +
                    " (" + Event.Latitude + ", " + Event.Longitude + "), Depth " + Event.Depth + " km, M" + Event.Magnitude);
                sb.AppendLine("Epicentral distance: " + Analyzer.EpicDist(Station, Event).ToString("F1") + " km");
            }
            sb.AppendLine("Start time: " + (StartTime == DateTime.MinValue ? "unknown" : StartTime.ToString("yyyy/MM/dd HH:mm:ss")));
            sb.AppendLine("Sampling: " + SampleFreq + " Hz, " + StepCount + " steps, " + (StepCount * TimeInterval) + " s");
            sb.AppendLine("Channels: " + ChannelCount);
            for (int ch = 0; ch < ChannelCount; ++ch)
            {
                sb.Append("  " + (ch + 1) + ": " + Channels[ch].Label + " [" + Channels[ch].Unit + "]");
                foreach (string key in new string[] { "Acc", "Vel", "Disp" })
                {
                    if (PeakList.ContainsKey(key) && ch < PeakList[key].Count)
                    {
                        Peak p = PeakList[key][ch];
                        sb.Append(", max " + key + " " + p.Value.ToString("G6") + " at " + (p.At * TimeInterval).ToString("F2") + " s");
                    }
                }
                sb.AppendLine();
            }
            for (int s = 0; s < Intensity.Length; ++s)
            {
                sb.AppendLine("Intensity (sensor " + (s + 1) + "): " + Intensity[s].ToString("F2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// One-line summary for the status bar.
        /// </summary>
        public override string ToString()
        {
            return DisplayName + ": " + ChannelCount + " ch, " + SampleFreq + " Hz, " + StepCount + " steps (" +
                (StepCount * TimeInterval) + " s)" + (StartTime == DateTime.MinValue ? "" : ", " + StartTime.ToString("yyyy/MM/dd HH:mm:ss"));
        }

        /// <summary>
        /// Keeps the given channels of Channels and DataList["Acc"].
        /// </summary>
        private void KeepChannels(List<int> chans)
        {
            DataList["Acc"] = chans.ConvertAll(ch => DataList["Acc"][ch]);
            Channels = chans.ConvertAll(ch => Channels[ch]);
            ClearResults();
        }

        /// <summary>
        /// Drops every result but the acceleration, once the channels or the steps have changed.
        /// </summary>
        private void ClearResults()
        {
            List<double[]> acc = DataList["Acc"];
            DataList.Clear();
            DataList["Acc"] = acc;
            PeakList.Clear();
            PeakValue.Clear();
        }
    }
}
