/*
 * xUnit checks of the Analysis.Wave routines against closed-form answers. Each test builds a
 * synthetic record, runs one routine, and compares the result with the analytic value: baseline
 * removal, the FFT round trip, the Fourier amplitude of a sine, the response at resonance, lattice
 * and trapezoid integration, and duration. The FFT test depends on call order, because its comment
 * has the real-array overload reuse a table cache that the complex pass filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Analysis;
using Xunit;

namespace Tests
{
    public class AnalysisTests
    {
        [Fact]
        public void BaselineCorrectionPolynomialRemovesQuadraticTrend()
        {
            int n = 200;
            double[] y = new double[n];
            // A quadratic lies exactly in the span of a degree-2 fit, so the in-place correction
            // must leave only rounding, below 1e-6.
            for (int i = 0; i < n; i++) y[i] = 3.0 + 0.5 * i - 0.01 * i * i;
            Wave.BaselineCorrectionPolynomial(2, y);
            foreach (double v in y) Assert.True(Math.Abs(v) < 1e-6);
        }

        [Fact]
        public void FftForwardThenInverseReturnsInputAndBothOverloadsAgree()
        {
            int nn = 64;
            Complex[] cx = new Complex[nn];
            double[] x = new double[nn], y = new double[nn];
            for (int i = 0; i < nn; i++)
            {
                cx[i] = new Complex(Math.Sin(0.3 * i) + 0.1 * i, Math.Cos(0.7 * i));
                x[i] = cx[i].Real;
                y[i] = cx[i].Imaginary;
            }
            Complex[] c0 = (Complex[])cx.Clone();
            // Sign −1 is the forward pass and 0 is the success code. The mean check below shows
            // that the forward pass divides by nn, so the +1 pass needs no scaling to return the
            // input.
            Assert.Equal(0, Wave.Fft(nn, cx, -1));
            // The complex pass fills the shared table cache; the real overload reuses it.
            Assert.Equal(0, Wave.Fft(nn, x, y, -1));
            for (int i = 0; i < nn; i++)
            {
                // Both overloads must agree to 9 decimal places, bin by bin.
                Assert.Equal(cx[i].Real, x[i], 9);
                Assert.Equal(cx[i].Imaginary, y[i], 9);
            }
            // Bin 0 is the mean.
            Assert.Equal(c0.Aggregate(Complex.Zero, (s, c) => s + c).Real / nn, cx[0].Real, 9);
            Wave.Fft(nn, cx, 1);
            for (int i = 0; i < nn; i++) Assert.True(Complex.Abs(cx[i] - c0[i]) < 1e-9);
        }

        [Fact]
        public void FourierSpectrumOfSinePeaksAtItsFrequencyWithItsAmplitude()
        {
            double dt = 0.01, amp = 3.0;
            int n = 1024, k = 50;
            // With n = 1024 and dt = 0.01, the record is 10.24 s long and f = 50/10.24 ≈ 4.883 Hz,
            // which falls exactly on bin 50, so no energy leaks into neighbouring bins.
            double f = k / (n * dt);
            double[] a = new double[n];
            for (int i = 0; i < n; i++) a[i] = amp * Math.Sin(2 * Math.PI * f * i * dt);
            List<double[]> fs = Wave.FourierSpectrum(dt, 0.0, a);
            // The third array is taken as the Fourier amplitude; its peak must be bin 50, with
            // value 3 × 10.24 / 2 = 15.36.
            double[] fa = fs[2];
            Assert.Equal(k, Array.IndexOf(fa, fa.Max()));
            // The Fourier integral of a sine over the record length T is amp·T/2 at its frequency.
            Assert.Equal(amp * n * dt / 2, fa[k], 6);
        }

        [Fact]
        public void ResponseSpectrumOfHarmonicPeaksNearResonance()
        {
            double dt = 0.01, h = 0.05, amp = 10.0, t0 = 1.0;
            double[] acc = new double[4000];
            for (int i = 0; i < acc.Length; i++) acc[i] = amp * Math.Sin(2 * Math.PI / t0 * i * dt);
            // Periods 0, 0.5, 1 and 2 s, so index 2 is the resonant period. The 4000 samples give
            // 40 s, or 40 cycles, long enough for the 5% damped transient to die down to within
            // the 3% tolerance.
            List<double[]> rs = Wave.ResponseSpectrum(dt, h, new double[] { 0.0, 0.5, t0, 2.0 }, acc);
            double omg = 2 * Math.PI / t0;
            // Period 0 gives the peak ground acceleration; at resonance the steady state has
            // displacement amp/(2hω²) and absolute acceleration amp·√(1+4h²)/(2h).
            Assert.Equal(amp, rs[2][0], 6);
            Assert.Equal(2, Array.IndexOf(rs[2], rs[2].Max()));
            // With ω = 2π, the expected displacement is 10 / (0.1 × 39.48) ≈ 2.53, and the
            // acceleration checked below is about 10 × 1.005 / 0.1 ≈ 100.5.
            Assert.InRange(rs[0][2] / (amp / (2 * h * omg * omg)), 0.97, 1.03);
            Assert.InRange(rs[2][2] / (amp * Math.Sqrt(1 + 4 * h * h) / (2 * h)), 0.97, 1.03);
        }

        [Fact]
        public void IntegrationLaticeOfCosineFromNonZeroStartGivesSine()
        {
            double dt = 0.01, amp = 100.0, omg = 2 * Math.PI * 2.0;
            double[] acc = new double[100];
            // The cosine starts at its peak, so the input is nonzero at t = 0: 2 Hz over 100
            // samples, or one second.
            for (int i = 0; i < acc.Length; i++) acc[i] = amp * Math.Cos(omg * i * dt);
            double[] v = Wave.IntegrationLatice(dt, acc)[0];
            // Well above the 0.1 Hz low cut the filter integrates: v = amp·sin(ωt)/ω.
            for (int i = 0; i < acc.Length; i++)
                Assert.True(Math.Abs(v[i] - amp * Math.Sin(omg * i * dt) / omg) < 0.1 * amp / omg);
        }

        [Fact]
        public void IntegrationTrapezoidOldBilinearBaselineLevelsTheQuietTailOfALongRecord()
        {
            // 500 s at 100 Hz: a half-sine pulse near the end leaves a drift in the tail.
            int n = 50000, p0 = 49600, np = 50;
            double dt = 0.01;
            double[] acc = new double[n];
            // The pulse covers samples 49600 to 49650, half a second of one positive lobe, leaving
            // about 3.5 s of zeros after it.
            for (int i = p0; i <= p0 + np; i++) acc[i] = 100.0 * Math.Sin(Math.PI * (i - p0) / np);
            List<double[]> vd = Wave.IntegrationTrapezoidOld(dt, acc, 3);
            // The tail after the last strong sample is fitted by a line and removed.
            for (int i = p0 + np + 1; i < n - 1; i++)
            {
                Assert.True(Math.Abs(vd[1][i]) < 1e-6);
                Assert.True(Math.Abs(vd[0][i]) < 1e-6);
            }
        }

        [Fact]
        public void DurationOfIdenticalChannelsEqualsOneChannelDuration()
        {
            double dt = 0.01;
            double[] a = new double[1000];
            // A sine under a Gaussian envelope centred at sample 400 (4 s), with a width of 100
            // samples, so its duration is expected to lie between 1 and 3 s.
            for (int i = 0; i < a.Length; i++) a[i] = Math.Exp(-Math.Pow((i - 400) / 100.0, 2)) * Math.Sin(0.5 * i);
            double d1 = Wave.Duration(dt, a);
            Assert.InRange(d1, 1.0, 3.0);
            // Three identical copies must give the same duration as one, so the multi-channel
            // overload must not be affected by repeating the same signal.
            Assert.Equal(d1, Wave.Duration(dt, new List<double[]> { a, a, a }), 9);
        }

        [Fact]
        public void BaselineCorrectionParabolaRemovesParabolaFromLongRecord()
        {
            int n = 2000;
            double[] vel = new double[n];
            // Values reach 0.3 × 2000 + 1e-4 × 2000² = 1000, so the 1e-6 bound asks for removal to
            // about one part in 1e9.
            for (int i = 0; i < n; i++) vel[i] = 0.3 * i + 1e-4 * i * i;
            Wave.BaselineCorrectionParabola(vel);
            foreach (double v in vel) Assert.True(Math.Abs(v) < 1e-6);
        }
    }
}
