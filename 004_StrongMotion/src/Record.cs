using System;
using System.Collections.Generic;
using System.IO;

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

        public double[] Frequencies { get; set; }
        public double FrequencyInterval { get; set; }
        public double[] Periods { get; set; }
        public IntegSettings Integ { get; set; } = new IntegSettings();
        /// <summary>
        /// JMA seismic intensity of each sensor, set by CalcIntensity.
        /// </summary>
        public double[] Intensity { get; private set; } = new double[0];
        /// <summary>
        /// Labels of the channels AvoidNoSignalChannel removed.
        /// </summary>
        public List<string> AvoidedChannels { get; private set; } = new List<string>();

        public List<string> ChannelLabels
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public int AvoidNoSignalChannel() { throw new NotImplementedException(); }
        public void PickChannel(int[] chans) { throw new NotImplementedException(); }
        public void ResampleWave(int freq) { throw new NotImplementedException(); }
        public void RemoveOffset(double seconds) { throw new NotImplementedException(); }
        public void ApplyFilter(double lowcut, double highcut, int order) { throw new NotImplementedException(); }
        public void RotateWave(double angle) { throw new NotImplementedException(); }
        public void MultiplyFactor(double[] factors) { throw new NotImplementedException(); }
        public void TrimTime(double start, double length) { throw new NotImplementedException(); }
        public void AppendData(Record other) { throw new NotImplementedException(); }
        public void AddChannelByOperation(int[] chans, double[] factors, string label) { throw new NotImplementedException(); }
        public void IntegrateAcc(int startCh) { throw new NotImplementedException(); }
        public void CalcIntensity() { throw new NotImplementedException(); }
        public void FindPeak() { throw new NotImplementedException(); }
        public string LongInformation() { throw new NotImplementedException(); }
        public override string ToString() { throw new NotImplementedException(); }
    }
}
