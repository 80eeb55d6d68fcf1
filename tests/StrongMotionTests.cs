/*
 * Runs the StrongMotion analyses on records built in memory from sines, seeded noise and exact
 * copies, so each result has a known answer. Those answers are a spectral peak at the sine
 * frequency, unit ratio and coherence for identical channels, a ratio of 2 for a doubled channel,
 * and root 2 for an identical pair. Records supplies the inputs. Each test runs the single-channel
 * Fourier or response analysis before the pairwise one, then reads results from DataList and
 * PeakList by key.
 */
using System;
using System.Collections.Generic;
using StrongMotion;
using Xunit;
using Record = StrongMotion.Record;

namespace Tests
{
    /// <summary>Records built in memory from known signals.</summary>
    internal static class Records
    {
        /// <summary>
        /// Each array becomes one channel, named ch1, ch2, ... with unit cm/s/s, in argument order.
        /// The arrays are stored by reference, so a caller that passes the same array twice gets
        /// two channels sharing storage; the tests clone to avoid that.
        /// </summary>
        internal static Record Make(double sf, params double[][] chans)
        {
            var rec = new Record();
            rec.SampleFreq = sf;
            rec.DataList["Acc"] = new List<double[]>();
            for (int i = 0; i < chans.Length; i++)
            {
                rec.Channels.Add(new Channel { Label = "ch" + (i + 1), Unit = "cm/s/s" });
                rec.DataList["Acc"].Add(chans[i]);
            }
            return rec;
        }

        internal static double[] Sine(int n, double sf, double f, double amp)
        {
            var x = new double[n];
            // Sample i falls at time i/sf; for example n=1024, sf=100 and f=5 span 10.24 s and
            // 51.2 cycles.
            for (int i = 0; i < n; i++) x[i] = amp * Math.Sin(2 * Math.PI * f * i / sf);
            return x;
        }

        internal static double[] Noise(int n, int seed)
        {
            // A fixed seed makes the noise repeat from run to run, with values uniform in -0.5 to
            // 0.5.
            var r = new Random(seed);
            var x = new double[n];
            for (int i = 0; i < n; i++) x[i] = r.NextDouble() - 0.5;
            return x;
        }
    }

    // Analysis.Wave keeps its FFT tables in static fields, so tests that reach it must not run in
    // parallel: they share this collection.
    [Collection("Wave")]
    public class StrongMotionTests
    {
        /// <summary>
        /// Defaults to 41 periods from 0.1 to 10 s, or another count when given.
        /// </summary>
        static RespSettings Resp(int count = 41)
        {
            return new RespSettings { PeriodCount = count, LowerPeriod = 0.1, UpperPeriod = 10 };
        }

        [Fact]
        public void FourierAmplitudeOfSinePeaksAtItsFrequency()
        {
            var rec = Records.Make(100, Records.Sine(1024, 100, 5, 100));
            // 1024 samples at 100 Hz fill the 10.24 s window exactly.
            Calc.FourierAnalysis(rec, new FourSettings { TimeStart = 0, TimeLength = 10.24, ParzenWidth = 0 }, 0);

            // A 1024-point window gives 512 frequencies spaced 100/1024 ≈ 0.098 Hz. Since 5 Hz is
            // 51.2 bins, the peak may land one bin away, which the tolerance allows.
            Assert.Equal(512, rec.Frequencies.Length);
            Assert.Equal(100.0 / 1024, rec.FrequencyInterval, 12);
            Assert.True(Math.Abs(rec.Frequencies[rec.PeakList["FspAmp"][0].At] - 5) <= rec.FrequencyInterval);
        }

        [Fact]
        public void ResponseSpectrumOfSinePeaksAtItsPeriod()
        {
            // 30 s of a 1 Hz sine gives the oscillator near 1 s time to build up its resonant
            // response.
            var rec = Records.Make(100, Records.Sine(3000, 100, 1, 100));
            Calc.ResponseAnalysis(rec, Resp(), 0);

            Peak p = rec.PeakList["Sa"][0];
            Assert.Equal(41, rec.Periods.Length);
            Assert.True(Math.Abs(rec.Periods[p.At] - 1.0) < 0.15);
            // At resonance the steady response is about amp / 2h = 1000.
            Assert.InRange(p.Value, 700, 1100);
            // pSv at any period is Sa times the period over 2π; index 5 is checked to 9 decimals.
            Assert.Equal(rec.DataList["Sa"][0][5] * rec.Periods[5] / (2 * Math.PI), rec.DataList["pSv"][0][5], 9);
        }

        [Fact]
        public void RelationOfChannelWithItselfIsUnity()
        {
            var x = Records.Noise(2048, 1);
            // The clone gives the second channel its own array with equal values.
            var rec = Records.Make(100, x, (double[])x.Clone());
            var fs = new FourSettings { TimeStart = 0, TimeLength = 20.48, ParzenWidth = 0.5 };
            Calc.FourierAnalysis(rec, fs, 0);
            Calc.RelationAnalysis(rec, fs, new List<int[]> { new[] { 0, 1 } });

            // The loop starts at 1, leaving the zero-frequency bin unchecked.
            for (int i = 1; i < rec.Frequencies.Length; i++)
            {
                Assert.Equal(1.0, rec.DataList["FspRatioAmp"][0][i], 9);
                Assert.Equal(1.0, rec.DataList["Coherence"][0][i], 9);
                Assert.Equal(0.0, rec.DataList["FspRatioPhase"][0][i], 9);
            }
        }

        [Fact]
        public void TwoDimensionalResponseOfEqualPairIsRoot2Times()
        {
            var x = Records.Sine(1000, 100, 2, 50);
            var rec = Records.Make(100, x, (double[])x.Clone());
            var rs = Resp(11);
            Calc.ResponseAnalysis(rec, rs, 0);
            Calc.ResponseAnalysis2D(rec, rs, new List<int[]> { new[] { 0, 1 } });

            for (int k = 0; k < 11; k++)
                Assert.Equal(Math.Sqrt(2) * rec.DataList["Sa"][0][k], rec.DataList["Sa2D"][0][k], 6);
        }

        [Fact]
        public void ResponseRatioOfScaledChannelIsTheScale()
        {
            var x = Records.Noise(1000, 2);
            var y = new double[x.Length];
            for (int i = 0; i < x.Length; i++) y[i] = 2 * x[i];
            var rec = Records.Make(100, x, y);
            var rs = Resp(11);
            Calc.ResponseAnalysis(rec, rs, 0);
            Calc.ResponseRatio(rec, rs, new List<int[]> { new[] { 0, 1 } });

            // The response is linear in the input, so doubling the channel makes every period's
            // ratio exactly 2.
            foreach (double r in rec.DataList["RespRatio"][0]) Assert.Equal(2.0, r, 9);
        }

        [Fact]
        public void MultiDampingGivesOneSpectrumPerRatio()
        {
            var rec = Records.Make(100, Records.Sine(2000, 100, 1, 100), Records.Noise(2000, 3));
            var rs = Resp(21);
            // Three damping ratios produce three Sa spectra, one per ratio, in DataList.
            rs.IsMultiDamping = true;
            rs.MultiDampingRatios = new[] { 0.02, 0.05, 0.1 };
            Calc.ResponseAnalysis(rec, rs, 0);
            // An added channel does not change the spectra of MultiDampingChannel.
            Calc.ResponseAnalysis(rec, rs, 1);
            Calc.ResponseRatio(rec, rs, new List<int[]> { new[] { 0, 1 } });

            Assert.Equal(3, rec.DataList["Sa"].Count);
            // More damping lowers the peak: the 0.02 spectrum peaks above 0.05, and 0.05 above
            // 0.1.
            Assert.True(rec.PeakList["Sa"][0].Value > rec.PeakList["Sa"][1].Value);
            Assert.True(rec.PeakList["Sa"][1].Value > rec.PeakList["Sa"][2].Value);
            // With multi-damping on, ResponseRatio adds no RespRatio entry.
            Assert.False(rec.DataList.ContainsKey("RespRatio"));
        }

        [Fact]
        public void PeaksInRange()
        {
            // Indices 1 to 4 hold 1, -4, 3 and 2; the largest absolute value wins with its sign
            // kept, -4 at index 2, while 9 and -9 outside the range are ignored.
            var x = new double[] { 9, 1, -4, 3, 2, -9 };
            Peak p = Calc.PeakValue(x, 1, 4);
            Assert.Equal(-4, p.Value);
            Assert.Equal(2, p.At);

            // The 2D peak is the longest vector: at index 1 the point (3,-4) has length 5, and its
            // Y part is reported too. A range past both ends of the arrays is accepted.
            Peak2d p2 = Calc.PeakValue(new double[] { 0, 3, 1 }, new double[] { 0, -4, 2 }, -1, 10);
            Assert.Equal(5, p2.Value);
            Assert.Equal(-4, p2.YValue);
            Assert.Equal(1, p2.At);
        }
    }
}
