/*
 * Tests the processing steps of Record on records built in memory by the Records helpers:
 * integration, intensity, resampling, trimming, rotation, offset removal, filtering and channel
 * edits. Each test feeds in a wave whose result is known in closed form. It then checks the values
 * that the steps leave in DataList and PeakList. The class belongs to the Wave collection, so
 * xUnit does not run it in parallel with other tests of that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StrongMotion;
using Xunit;
using Record = StrongMotion.Record;

namespace Tests
{
    [Collection("Wave")]
    public class RecordTests
    {
        const double W = 2 * Math.PI;   // 1 Hz

        [Theory]
        [InlineData(IntegMethods.Fft)]
        [InlineData(IntegMethods.Sdof)]
        [InlineData(IntegMethods.Latice)]
        [InlineData(IntegMethods.Trapezoid)]
        public void IntegrationOfCosineByEachMethod(IntegMethods method)
        {
            // 100 cos(wt), 80 whole cycles in 8192 steps, integrates to the amplitudes 100/w
            // (velocity) and 100/w^2 (displacement), once the start-up of Latice has died out.
            double w = W * 100 * 80 / 8192.0;
            var rec = Records.Make(100, Enumerable.Range(0, 8192).Select(i => 100 * Math.Cos(w * i / 100)).ToArray());
            // Baseline correction of order 1 on displacement, the same for all four methods.
            rec.Integ = new IntegSettings { IntegMethod = method, BaselineTarget = IntegBaselineTarget.Disp, BaselineOrder = 1 };
            rec.IntegrateAcc(0);

            // Peaks are read from steps 6000 to 8000. The expected amplitudes are about 16.30 for
            // velocity and 2.656 for displacement, each within 5%.
            Assert.InRange(Math.Abs(Calc.PeakValue(rec.DataList["Vel"][0], 6000, 8000).Value), 0.95 * 100 / w, 1.05 * 100 / w);
            Assert.InRange(Math.Abs(Calc.PeakValue(rec.DataList["Disp"][0], 6000, 8000).Value), 0.95 * 100 / w / w, 1.05 * 100 / w / w);
            // The peak IntegrateAcc stored for channel 0 must equal Calc.PeakValue over the whole
            // velocity list.
            Assert.Equal(rec.PeakList["Vel"][0].Value, Calc.PeakValue(rec.DataList["Vel"])[0].Value);
        }

        [Fact]
        public void VelocityChannelIsDifferentiatedOnce()
        {
            var rec = Records.Make(100, Records.Sine(2000, 100, 1, 10));
            // With IsVelocity set, the channel is read as velocity and the acceleration is derived
            // from it. The second call must not differentiate it again.
            rec.Channels[0].IsVelocity = true;
            rec.IntegrateAcc(0);
            rec.IntegrateAcc(0);

            // 10 sin(wt) in cm/s is the acceleration 10 w cos(wt).
            Assert.Equal(10 * W, rec.DataList["Acc"][0][1000], 1);
            Assert.Equal(10 * W, rec.PeakValue["Acc"], 1);
        }

        [Fact]
        public void HusidEndsAtOne()
        {
            var rec = Records.Make(100, Records.Noise(500, 4));
            rec.IntegrateAcc(0);
            // Husid is expected to grow as a running share of the energy, so it must end at 1 and
            // never fall.
            var h = rec.DataList["Husid"][0];
            Assert.Equal(1.0, h[h.Length - 1], 12);
            for (int i = 1; i < h.Length; i++) Assert.True(h[i] >= h[i - 1]);
        }

        [Fact]
        public void IntensityOfOneHertzSine()
        {
            // At 1 Hz the JMA filter passes the wave unchanged, so I = 2 log10(100) + 0.94.
            var rec = Records.Make(100, Records.Sine(4000, 100, 1, 100), new double[4000], new double[4000]);
            rec.CalcIntensity();
            Assert.Single(rec.Intensity);
            // One intensity for the single sensor: 2·2 + 0.94 = 4.94, with ±0.1 allowed.
            Assert.InRange(rec.Intensity[0], 4.84, 5.04);
            Assert.Contains("Intensity (sensor 1): " + rec.Intensity[0].ToString("F2"), rec.LongInformation());
        }

        [Fact]
        public void ResampleDoublesTheSteps()
        {
            var rec = Records.Make(100, Records.Sine(1000, 100, 1, 1));
            // Going from 100 to 200 samples/s doubles the steps and halves the interval to 0.005
            // s; step 1010 is t = 5.05 s.
            rec.ResampleWave(200);
            Assert.Equal(2000, rec.StepCount);
            Assert.Equal(0.005, rec.TimeInterval, 12);
            Assert.Equal(Math.Sin(W * 0.505 * 10), rec.DataList["Acc"][0][1010], 2);
        }

        [Fact]
        public void TrimKeepsTheWindow()
        {
            var ramp = Enumerable.Range(0, 1000).Select(i => (double)i).ToArray();
            var rec = Records.Make(100, ramp);
            rec.StartTime = new DateTime(2020, 1, 1);
            // From 1 s for 2 s at 100 samples/s keeps 200 steps, starting at the ramp value 100,
            // and the start time moves on by 1 s.
            rec.TrimTime(1, 2);
            Assert.Equal(200, rec.StepCount);
            Assert.Equal(100, rec.DataList["Acc"][0][0]);
            Assert.Equal(new DateTime(2020, 1, 1, 0, 0, 1), rec.StartTime);
            // A length of 0 keeps the rest.
            rec.TrimTime(0.5, 0);
            // Starting 0.5 s into the trimmed record drops 50 steps, leaving 150 that start at the
            // value 150.
            Assert.Equal(150, rec.StepCount);
            Assert.Equal(150, rec.DataList["Acc"][0][0]);
        }

        [Fact]
        public void RotateBy90SwapsTheHorizontals()
        {
            double[] ns = { 1, 2 }, ew = { 3, 4 }, ud = { 5, 6 };
            var rec = Records.Make(100, ns, ew, ud);
            // After a 90 degree rotation the first channel is the old EW and the second is the
            // negated old NS, while the vertical is left untouched. The values are rounded because
            // cos 90° is not exactly 0 in floating point.
            rec.RotateWave(90);
            Assert.Equal(new double[] { 3, 4 }, rec.DataList["Acc"][0].Select(v => Math.Round(v, 9)));
            Assert.Equal(new double[] { -1, -2 }, rec.DataList["Acc"][1].Select(v => Math.Round(v, 9)));
            Assert.Equal(new double[] { 5, 6 }, rec.DataList["Acc"][2]);
        }

        [Fact]
        public void RemoveOffsetZeroesTheMean()
        {
            var x = Records.Sine(1000, 100, 1, 10).Select(v => v + 3).ToArray();
            // The second channel holds 2 for its first 100 steps, the first second.
            var rec = Records.Make(100, x, x.Select((v, i) => i < 100 ? 2.0 : v).ToArray());
            rec.RemoveOffset(0);
            Assert.Equal(0, rec.DataList["Acc"][0].Average(), 9);
            // A window takes the mean of its first seconds only.
            rec.RemoveOffset(1);
            Assert.Equal(0, rec.DataList["Acc"][1][50], 9);
        }

        [Fact]
        public void FilterRemovesOutOfBandSine()
        {
            // Both on FFT bins (20 and 600 of 2048), so the record is periodic.
            var low = Records.Sine(2048, 100, 100 * 20 / 2048.0, 10);
            var high = Records.Sine(2048, 100, 100 * 600 / 2048.0, 10);
            var rec = Records.Make(100, low.Zip(high, (a, b) => a + b).ToArray());
            // The 0.1 to 10 Hz band must keep the wave at about 0.98 Hz and remove the one at
            // about 29.3 Hz, leaving every step within 0.01 of the low wave.
            rec.ApplyFilter(0.1, 10, 8);
            for (int i = 0; i < 2048; i++) Assert.True(Math.Abs(low[i] - rec.DataList["Acc"][0][i]) < 0.01);
        }

        [Fact]
        public void NoSignalChannelIsRemoved()
        {
            // The constant second channel has no signal and is removed; the number of removed
            // channels is returned.
            var rec = Records.Make(100, Records.Noise(100, 5), Enumerable.Repeat(7.0, 100).ToArray(), Records.Noise(100, 6));
            Assert.Equal(1, rec.AvoidNoSignalChannel());
            Assert.Equal(new[] { "ch2" }, rec.AvoidedChannels);
            Assert.Equal(new List<string> { "ch1", "ch3" }, rec.ChannelLabels);
        }

        [Fact]
        public void PickAndMultiply()
        {
            var rec = Records.Make(100, new double[] { 1 }, new double[] { 2 }, new double[] { 3 }, new double[] { 4 });
            // Keeps channels 3, 0 and 1 in that order, and the labels follow.
            rec.PickChannel(new[] { 3, 0, 1 });
            Assert.Equal(new List<string> { "ch4", "ch1", "ch2" }, rec.ChannelLabels);
            // Two factors for three channels: 4·10 and 1·100, while the third channel keeps 2, so
            // only the first two are scaled.
            rec.MultiplyFactor(new[] { 10.0, 100.0 });
            Assert.Equal(new[] { 40.0, 100.0, 20.0 }, rec.DataList["Acc"].Select(a => a[0]));
        }

        [Fact]
        public void AppendAndAddChannel()
        {
            var rec = Records.Make(100, Records.Sine(1024, 100, 2, 10), Records.Sine(1024, 100, 3, 20));
            rec.Integ = new IntegSettings();
            rec.IntegrateAcc(0);
            var fs = new FourSettings { TimeLength = 10.24 };
            Calc.FourierAnalysis(rec, fs, 0);
            Calc.ResponseAnalysis(rec, new RespSettings { PeriodCount = 11 }, 0);

            // As MainForm adds a channel: the sum is the last channel, then only it is analysed.
            rec.AddChannelByOperation(new[] { 0, 1 }, new[] { 1.0, -1.0 }, "NewChannel");
            rec.IntegrateAcc(rec.ChannelCount - 1);
            Calc.FourierAnalysis(rec, fs, rec.ChannelCount - 1);
            Calc.ResponseAnalysis(rec, new RespSettings { PeriodCount = 11 }, rec.ChannelCount - 1);

            Assert.Equal("NewChannel", rec.Channels[2].Label);
            // Channel 2 is channel 0 minus channel 1 at each step, from the factors 1 and -1.
            Assert.Equal(rec.DataList["Acc"][0][7] - rec.DataList["Acc"][1][7], rec.DataList["Acc"][2][7]);
            foreach (string key in new[] { "Vel", "Disp", "Husid", "FspAmp", "Sa" }) Assert.Equal(3, rec.DataList[key].Count);
            Assert.Equal(3, rec.PeakList["Acc"].Count);
            // 10.24 s at 100 samples/s is 1024 points, which give 512 frequencies.
            Assert.Equal(512, rec.Frequencies.Length);

            var other = Records.Make(100, Records.Sine(2000, 100, 1, 5));
            other.FindPeak();
            // Appending a one-channel record of 2000 steps adds a fourth channel of this record's
            // 1024 steps and a second sensor. Its peak, found beforehand, is appended to PeakList
            // as well.
            rec.AppendData(other);
            Assert.Equal(4, rec.ChannelCount);
            Assert.Equal(1024, rec.DataList["Acc"][3].Length);
            Assert.Equal(2, rec.SensorCount);
            Assert.Equal(4, rec.PeakList["Acc"].Count);
        }
    }
}
