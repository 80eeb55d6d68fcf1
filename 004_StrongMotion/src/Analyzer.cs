/*
 * Wraps the Analysis.Wave routines behind ref-parameter methods that copy Wave's result arrays
 * into caller arrays and report 0 for no result. On top of these, the Calc methods read the "Acc"
 * channels of a Record, allocate output arrays in DataList under fixed keys, run the wrappers per
 * channel, per damping ratio or per channel pair, and then store each array's peak in PeakList and
 * the overall peak in PeakValue. CalcRelation reads the FspReal and FspImag arrays and the
 * frequency axis left by CalcFourSpectrum, and CalcRespRatio reads the "Sa" arrays left by
 * CalcRespSpectrum, so those must run first. FourierSpectrum and ResponseSpectrum carry the
 * settings and the frequency or period axis that the Calc methods read and fill. EpicDist turns
 * two latitude and longitude pairs into a great-circle distance in km.
 */
using System;
using System.Collections.Generic;
using Analysis;

namespace StrongMotion
{
    /// <summary>
    /// Thin layer over the analysis routines of Analysis.Wave, plus peak, spectrum and
    /// distance helpers. Results go into Record.DataList under fixed string keys, with one double[]
    /// per channel or per channel pair, and the peaks go into PeakList and PeakValue.
    /// </summary>
    public static class Analyzer
    {
        /// <summary>
        /// EpicDist multiplies the central angle in radians by this radius, so its distances come
        /// out in km.
        /// </summary>
        public const double EARTH_RADIUS = 6371.2;	//[km]
        public const double GRAVITY = 980.665;	//[cm/s^2]

        /// <summary>
        /// The analysis routines, under the names of the native library they once called. Each one
        /// hands the work to the matching Analysis.Wave routine and copies the results into the
        /// caller's arrays, which must already hold at least nn or nf elements. Scalars stay ref
        /// so the call sites keep their form. The callers here treat a return of 0 as failure,
        /// which is what these return where Wave gives null.
        /// </summary>
        public static int integfft(ref int nn, ref double dt, ref int nbut, ref double fcut, double[] acc, double[] vel, double[] dis)
        {
            // CopyResults pairs Wave's arrays with the outputs in order, so Wave's first array
            // lands in vel and its second in dis. At most nn values go into each, and nbut and
            // fcut are passed on unchanged.
            return CopyResults(Wave.IntegrationFft(dt, nbut, fcut, acc), nn, vel, dis);
        }

        public static int integsdf(ref int nn, ref double dt, ref double fv, ref double hv, ref double fd, ref double hd, double[] acc, double[] vel, double[] dis)
        {
            // Same copy pattern as integfft: the velocity pair fv, hv and the displacement pair
            // fd, hd go to Wave unchanged, and nn only caps the copy.
            return CopyResults(Wave.IntegrationSdof(dt, acc, fv, hv, fd, hd), nn, vel, dis);
        }

        public static int integlat(ref int nn, ref double dt, ref double f0, double[] acc, double[] vel, double[] dis)
        {
            // nn is not given to Wave; Wave sees the whole acc array, and nn only limits how many
            // values reach vel and dis.
            return CopyResults(Wave.IntegrationLatice(dt, acc, f0), nn, vel, dis);
        }

        /// <summary>
        /// The baseline polynomial of the given order is fitted to the velocity (target 0) or to
        /// the displacement (otherwise).
        /// </summary>
        public static int integtra(ref int nn, ref double dt, ref int target, ref int order, double[] acc, double[] vel, double[] dis)
        {
            // The first result array goes to vel and the second to dis, each cut to nn values.
            return CopyResults(Wave.IntegrationTrapezoid(dt, acc, target, order), nn, vel, dis);
        }

        /// <summary>
        /// Normalised, so hsd rises from 0 to 1.
        /// </summary>
        public static int husid(ref int nn, ref double dt, double[] acc, double[] hsd)
        {
            // The single Husid array is wrapped in a one-element list so the shared copy routine
            // can fill hsd with up to nn values.
            return CopyResults(new List<double[]> { Wave.HusidFunction(dt, acc) }, nn, hsd);
        }

        public static int differentiate(ref int nn, ref double dt, double[] vel, double[] acc)
        {
            // Wrapped the same way as husid; the derivative of vel goes into acc, up to nn values.
            return CopyResults(new List<double[]> { Wave.Differentiation(dt, vel) }, nn, acc);
        }

        /// <summary>
        /// a holds nn samples (nn a power of two, already zero padded); each output holds nf = nn/2
        /// points. Phase is in degrees and cor has lag 0 at index nf/2.
        /// </summary>
        public static int fourier(ref int nn, ref int nf, ref double dt, ref double parz, double[] a,
            double[] fr, double[] fi, double[] amp, double[] phs, double[] pwr, double[] cor)
        {
            // The copy count is nf, not nn. Wave's six arrays map in order onto fr, fi, amp, phs,
            // pwr and cor, so the argument order here must match Wave's result order.
            return CopyResults(Wave.FourierSpectrum(dt, parz, a), nf, fr, fi, amp, phs, pwr, cor);
        }

        /// <summary>
        /// Takes two complex spectra of nf points and writes the ratio amplitude, the ratio phase
        /// (degrees), the cross spectrum, the coherence and the cross-correlation, each of nf
        /// points. nf must be a power of two and at least 8.
        /// </summary>
        public static int relation(ref int nf, ref double df, ref double parz,
            double[] xr, double[] xi, double[] yr, double[] yi,
            double[] rat, double[] phs, double[] crs, double[] coh, double[] cor)
        {
            // A null result is passed through so the copy routine returns 0. Otherwise Wave's
            // arrays 0, 1, 4, 5 and 6 are taken, in that order, for rat, phs, crs, coh and cor.
            List<double[]> r = Wave.RelationSpectrum(df, parz, xr, xi, yr, yi);
            // Wave's arrays 2 and 3 (the ratio split into cosine and sine parts) are not wanted.
            return CopyResults(r == null ? null : new List<double[]> { r[0], r[1], r[4], r[5], r[6] }, nf, rat, phs, crs, coh, cor);
        }

        public static int respec(ref int nn, ref int np, ref double dt, ref double h, double[] prd, double[] acc,
            double[] sd, double[] sv, double[] sa)
        {
            // The three result arrays map onto sd, sv and sa in that order, np values each. nn is
            // not passed on, so the full length of acc sets the record length Wave works on.
            return CopyResults(Wave.ResponseSpectrum(dt, h, prd, acc), np, sd, sv, sa);
        }

        public static int respec2d(ref int nn, ref int np, ref double dt, ref double h, double[] prd, double[] x, double[] y,
            double[] sd, double[] sv, double[] sa)
        {
            // Like respec, but Wave gets both horizontal components and returns one set of sd, sv
            // and sa for the pair.
            return CopyResults(Wave.ResponseSpectrum2d(dt, h, prd, x, y), np, sd, sv, sa);
        }

        public static int enspec(ref int nn, ref int np, ref double dt, ref double h, double[] prd, double[] acc, double[] ve)
        {
            // The null check comes before wrapping, because a list that holds one null array would
            // not count as failure in the copy routine.
            double[] r = Wave.EnergySpectrum(dt, h, prd, acc);
            return CopyResults(r == null ? null : new List<double[]> { r }, np, ve);
        }

        /// <summary>
        /// JMA seismic intensity of up to three components; y and z may be null for a sensor with
        /// fewer channels.
        /// </summary>
        public static double sijma(ref int nn, ref double dt, double[] x, double[] y, double[] z)
        {
            // Components are added in x, y, z order and null ones are skipped. A null y with a
            // non-null z therefore gives the two-element list [x, z].
            List<double[]> acc = new List<double[]> { x };
            if (y != null) acc.Add(y);
            if (z != null) acc.Add(z);
            // Wave's value is returned as is; unlike the int wrappers there is no failure code.
            return Wave.JMASeismicIntensity(dt, acc);
        }

        /// <summary>
        /// flc is the low-cut (high-pass) corner and fhc the high-cut (low-pass) corner; a value of
        /// 0 or less leaves that side open. x is filtered in place.
        /// </summary>
        public static int bandpassfilter(ref int nn, ref double dt, ref int nbut, ref double flc, ref double fhc, double[] x)
        {
            // Wave's routine returns nothing here, so this wrapper reports success every time and
            // callers cannot detect a failed filter through the return value.
            Wave.BandPassFilter(dt, nbut, flc, fhc, x);
            return 1;
        }

        /// <summary>
        /// Rotates by angle degrees in place; x is the 90 degree (EW) and y the 0 degree (NS) axis.
        /// </summary>
        public static void turnwave(ref int nn, ref double angle, double[] x, double[] y)
        {
            // nn is not used; Wave rotates the whole of both arrays.
            Wave.WaveRotation(angle, x, y);
        }

        /// <summary>
        /// x_new must hold nn_org * nfrq_new / nfrq_org samples (integer Hz).
        /// </summary>
        public static int resample(ref int nn_org, ref int nfrq_org, ref int nfrq_new, double[] x_org, double[] x_new)
        {
            // nn_org is not used; Wave resamples the whole of x_org.
            double[] r = Wave.ReSampling(nfrq_org, nfrq_new, x_org);
            // The copy count is x_new.Length rather than a sample count. Example: 6000 samples at
            // 100 Hz resampled to 200 Hz need x_new of 12000.
            return CopyResults(r == null ? null : new List<double[]> { r }, x_new.Length, x_new);
        }

        /// <summary>
        /// Copies n values of each result into the matching output array. Returns 0 when Wave gave
        /// no result, 1 otherwise.
        /// </summary>
        private static int CopyResults(List<double[]> results, int n, params double[][] outputs)
        {
            if (results == null) return 0;
            // The loop runs over the outputs, so results must hold at least as many arrays as
            // there are outputs; extra result arrays are ignored.
            for (int i = 0; i < outputs.Length; ++i)
            {
                // Output elements past the copied count keep whatever they held before.
                Array.Copy(results[i], outputs[i], Math.Min(n, results[i].Length));
            }
            return 1;
        }

        /// <summary>
        /// Arithmetic mean of all elements. An empty array gives 0.0 / 0, which is NaN for doubles.
        /// </summary>
        public static double Average(double[] arr)
        {
            double sum = 0.0;
            int i, n = arr.Length;

            for (i = 0; i < n; ++i)
            {
                sum += arr[i];
            }
            return sum / n;
        }

        /// <summary>
        /// Computes the Fourier spectra of the window [TimeStart, TimeStart + TimeLength) of each
        /// "Acc" channel from startCh on, zero padded to a power-of-two length. With startCh 0 the
        /// six result keys and the frequency axis are rebuilt. With a larger startCh, new arrays
        /// are appended, and because they are later read by channel number the lists must already
        /// hold one entry for each channel below startCh. Any failing channel throws.
        /// </summary>
        public static void CalcFourSpectrum(Record rec, FourierSpectrum fsp, int startCh = 0)
        {
            List<string> keys = new List<string> { "FspAmp", "FspPhase", "FspReal", "FspImag", "Power", "AutoCor" };
            // The 0.001 keeps a product that lands just below a whole number from being cut down
            // by one sample when cast to int.
            int ts = (int)(fsp.Settings.TimeStart * rec.SampleFreq + 0.001);
            int len = (int)(fsp.Settings.TimeLength * rec.SampleFreq + 0.001);
            int end = len + ts;
            // end is clipped to the record so the copy never reads past the last sample; the
            // shortfall is covered by the zero padding below.
            if (end > rec.StepCount) end = rec.StepCount;
            // The FFT length is the smallest power of two that is at least len, and never below 8.
            // Example: len 3000 gives nn 4096 and nf 2048. With dt 0.01 that is ef 40.96 s and df
            // about 0.0244 Hz.
            int nn = 8;
            while (nn < len)
            {
                nn *= 2;
            }
            // The spectra have half as many points as the padded series, matching the nf outputs
            // of fourier.
            int nf = nn / 2;
            double dt = rec.TimeInterval;
            // ef is the duration of the padded window, and its inverse is the frequency step.
            double ef = nn * rec.TimeInterval;
            double df = 1.0 / ef;
            double parz = fsp.Settings.ParzenWidth;
            // These values and the Frequencies axis are what CalcRelation later reads for nf and
            // df.
            fsp.FrequencyInterval = df;
            fsp.FrequencyCount = nf;

            // Only a call starting at channel 0 clears the result lists and rebuilds the frequency
            // axis; other calls append to what is there.
            if (startCh == 0)
            {
                foreach (string key in keys)
                {
                    rec.DataList[key] = new List<double[]>();
                }

                fsp.Frequencies = new double[nf];
                for (int k = 0; k < nf; ++k)
                {
                    fsp.Frequencies[k] = k * df;
                }
            }

            // One array per key is added for each channel processed, in channel order, so list
            // index equals channel number when the lists start with startCh entries.
            for (int ch = startCh; ch < rec.ChannelCount; ++ch)
            {
                foreach (string key in keys)
                {
                    rec.DataList[key].Add(new double[nf]);
                }
            }

            // A single buffer of nn samples serves all channels.
            double[] a = new double[nn];

            for (int ch = startCh; ch < rec.ChannelCount; ++ch)
            {
                int j = 0;
                for (int i = ts; i < end; ++i)
                {
                    a[j++] = rec.DataList["Acc"][ch][i];
                }
                // Zero padding up to nn. The buffer is reused across channels, so without this
                // step stale samples from the previous channel would remain in the tail.
                while (j < nn)
                {
                    a[j++] = 0.0;
                }
                // The DataList arrays are passed in fourier's parameter order (real, imaginary,
                // amplitude, phase, power, correlation), which differs from the order of the keys
                // list.
                if (fourier(ref nn, ref nf, ref dt, ref parz, a,
                    rec.DataList["FspReal"][ch], rec.DataList["FspImag"][ch],
                    rec.DataList["FspAmp"][ch], rec.DataList["FspPhase"][ch],
                    rec.DataList["Power"][ch], rec.DataList["AutoCor"][ch]) == 0)
                {
                    throw new Exception("CalcFourSpectrum: Error in fourier.");
                }
            }

            // Phase and autocorrelation arrays are already filled; removing them from keys only
            // keeps them out of PeakList and PeakValue.
            keys.Remove("FspPhase");
            keys.Remove("AutoCor");

            foreach (string key in keys)
            {
                // PeakInList keeps the sign of the value with the largest magnitude, one Peak per
                // channel array in the list.
                rec.PeakList[key] = Analyzer.PeakInList(rec.DataList[key]);
            }

            foreach (string key in keys)
            {
                // The overall peak for each key is taken across the per-channel peaks just stored.
                rec.PeakValue[key] = Analyzer.PeakInList(rec.PeakList[key]);
            }
        }

        /// <summary>
        /// Fills Sa, Sv, Sd, the pseudo-velocity pSv, the energy spectrum Ve and the ratio Ve/pSv.
        /// In multi-damping mode one channel is analysed for each damping ratio and the lists are
        /// indexed by ratio. Otherwise each channel from startCh on is analysed with a single
        /// damping ratio and the lists are indexed by channel. The period axis comes from
        /// rsp.Periods.
        /// </summary>
        public static void CalcRespSpectrum(Record rec, ResponseSpectrum rsp, int startCh = 0)
        {
            int nn = rec.StepCount;
            // len is taken from the settings while the periods come from rsp.Periods, so Periods
            // must have been generated for the current PeriodCount.
            int len = rsp.Settings.PeriodCount;
            double dt = rec.TimeInterval;
            List<string> keys = new List<string> { "Sa", "Sv", "Sd", "pSv", "Ve", "VepSv" };

            if (startCh == 0)
            {
                foreach (string key in keys)
                {
                    rec.DataList[key] = new List<double[]>();
                }
            }

            // In multi-damping mode the list index is the damping ratio, not the channel.
            if (rsp.Settings.IsMultiDamping)
            {
                double h;
                for (int j = 0; j < rsp.Settings.MultiDampingRatios.Length; ++j)
                {
                    foreach (string key in keys)
                    {
                        rec.DataList[key].Add(new double[len]);
                    }
                }

                {
                    // All ratios use this single channel.
                    int ch = rsp.Settings.MultiDampingChannel;
                    for (int j = 0; j < rsp.Settings.MultiDampingRatios.Length; ++j)
                    {
                        h = rsp.Settings.MultiDampingRatios[j];

                        // respec fills its outputs in Sd, Sv, Sa order.
                        if (respec(ref nn, ref len, ref dt, ref h, rsp.Periods, rec.DataList["Acc"][ch],
                            rec.DataList["Sd"][j], rec.DataList["Sv"][j], rec.DataList["Sa"][j]) == 0)
                        {
                            throw new Exception("CalcRespSpectrum: Error in respec.");
                        }

                        for (int k = 0; k < len; ++k)
                        {
                            // f is the circular frequency 2π/T, and Sa/f is the pseudo-velocity.
                            // Example: T 1 s gives f about 6.283, so Sa 628.3 gives pSv 100.
                            double f = 2 * Math.PI / rsp.Periods[k];
                            rec.DataList["pSv"][j][k] = rec.DataList["Sa"][j][k] / f;
                        }

                        // In this mode the energy spectrum uses the same damping ratio as the
                        // response spectrum.
                        if (enspec(ref nn, ref len, ref dt, ref h, rsp.Periods, rec.DataList["Acc"][ch],
                            rec.DataList["Ve"][j]) == 0)
                        {
                            throw new Exception("CalcRespSpectrum: Error in enspec.");
                        }

                        for (int k = 0; k < len; ++k)
                        {
                            // A pSv of zero makes this double division give infinity or NaN rather
                            // than throw.
                            rec.DataList["VepSv"][j][k] = rec.DataList["Ve"][j][k] / rec.DataList["pSv"][j][k];
                        }
                    }
                }
            }
            else
            {
                for (int ch = startCh; ch < rec.ChannelCount; ++ch)
                {
                    foreach (string key in keys)
                    {
                        rec.DataList[key].Add(new double[len]);
                    }
                }

                double h, hv;
                {
                    // The response spectrum uses RespDampingRatio, while the energy spectrum below
                    // uses the separate VeDampingRatio.
                    h = rsp.Settings.RespDampingRatio;
                    for (int ch = startCh; ch < rec.ChannelCount; ++ch)
                    {
                        if (respec(ref nn, ref len, ref dt, ref h, rsp.Periods, rec.DataList["Acc"][ch],
                            rec.DataList["Sd"][ch], rec.DataList["Sv"][ch], rec.DataList["Sa"][ch]) == 0)
                        {
                            throw new Exception("CalcRespSpectrum: Error in respec.");
                        }
                    }

                    // Periods are the outer loop and channels the inner one; each element is
                    // computed independently, so the order does not change the result.
                    for (int j = 0; j < len; ++j)
                    {
                        double f = 2 * Math.PI / rsp.Periods[j];
                        for (int ch = startCh; ch < rec.ChannelCount; ++ch)
                        {
                            rec.DataList["pSv"][ch][j] = rec.DataList["Sa"][ch][j] / f;
                        }
                    }

                    hv = rsp.Settings.VeDampingRatio;
                    for (int ch = startCh; ch < rec.ChannelCount; ++ch)
                    {
                        if (enspec(ref nn, ref len, ref dt, ref hv, rsp.Periods, rec.DataList["Acc"][ch],
                        rec.DataList["Ve"][ch]) == 0)
                        {
                            throw new Exception("CalcRespSpectrum: Error in enspec.");
                        }
                    }

                    for (int ch = startCh; ch < rec.ChannelCount; ++ch)
                    {
                        for (int j = 0; j < len; ++j)
                        {
                            // Needs pSv from the step above, so this loop must stay after the pSv
                            // loop.
                            rec.DataList["VepSv"][ch][j] = rec.DataList["Ve"][ch][j] / rec.DataList["pSv"][ch][j];
                        }
                    }
                }
            }

            foreach (string key in keys)
            {
                // MaxInList takes the largest signed value, unlike the magnitude-based PeakInList
                // used for the Fourier results.
                rec.PeakList[key] = Analyzer.MaxInList(rec.DataList[key]);
                rec.PeakValue[key] = Analyzer.MaxInList(rec.PeakList[key]);
            }
        }

        /// <summary>
        /// Computes two-component response spectra for pairs of "Acc" channels, with each pair's
        /// two channel indices given as elements 0 and 1 of its array. The four result keys are
        /// rebuilt on every call. In multi-damping mode only the first pair is used and the lists
        /// are indexed by damping ratio; otherwise they are indexed by pair.
        /// </summary>
        public static void CalcRespSpectrum2D(Record rec, ResponseSpectrum rsp,
            List<int[]> chanPairs)
        {
            // With no pairs, DataList and the peaks are left untouched.
            if (chanPairs == null || chanPairs.Count < 1) return;

            int nn = rec.StepCount;
            int len = rsp.Settings.PeriodCount;
            double dt = rec.TimeInterval;
            List<string> keys = new List<string> { "Sa2D", "Sv2D", "Sd2D", "pSv2D" };

            foreach (string key in keys)
            {
                rec.DataList[key] = new List<double[]>();
            }

            if (rsp.Settings.IsMultiDamping)
            {
                double h;
                for (int j = 0; j < rsp.Settings.MultiDampingRatios.Length; ++j)
                {
                    foreach (string key in keys)
                    {
                        rec.DataList[key].Add(new double[len]);
                    }
                }

                {
                    // Only the first pair is analysed in multi-damping mode; any further pairs are
                    // ignored.
                    int chX = chanPairs[0][0];
                    int chY = chanPairs[0][1];
                    for (int j = 0; j < rsp.Settings.MultiDampingRatios.Length; ++j)
                    {
                        h = rsp.Settings.MultiDampingRatios[j];

                        // respec2d fills Sd2D, Sv2D and Sa2D in that order.
                        if (respec2d(ref nn, ref len, ref dt, ref h, rsp.Periods, rec.DataList["Acc"][chX],
                            rec.DataList["Acc"][chY], rec.DataList["Sd2D"][j], rec.DataList["Sv2D"][j],
                            rec.DataList["Sa2D"][j]) == 0)
                        {
                            throw new Exception("CalcRespSpectrum2D: Error in respec2d.");
                        }

                        for (int k = 0; k < len; ++k)
                        {
                            // Same pseudo-velocity step as in the one-component case: Sa2D divided
                            // by 2π/T.
                            double f = 2 * Math.PI / rsp.Periods[k];
                            rec.DataList["pSv2D"][j][k] = rec.DataList["Sa2D"][j][k] / f;
                        }

                    }
                }
            }
            else
            {
                // Here the index ch is the pair number, not a channel number.
                for (int ch = 0; ch < chanPairs.Count; ++ch)
                {
                    foreach (string key in keys)
                    {
                        rec.DataList[key].Add(new double[len]);
                    }
                }

                double h;
                {
                    h = rsp.Settings.RespDampingRatio;
                    for (int ch = 0; ch < chanPairs.Count; ++ch)
                    {
                        int chX = chanPairs[ch][0];
                        int chY = chanPairs[ch][1];
                        if (respec2d(ref nn, ref len, ref dt, ref h, rsp.Periods, rec.DataList["Acc"][chX],
                            rec.DataList["Acc"][chY], rec.DataList["Sd2D"][ch], rec.DataList["Sv2D"][ch],
                            rec.DataList["Sa2D"][ch]) == 0)
                        {
                            throw new Exception("CalcRespSpectrum2D: Error in respec2d.");
                        }
                    }

                    for (int j = 0; j < len; ++j)
                    {
                        double f = 2 * Math.PI / rsp.Periods[j];
                        for (int ch = 0; ch < chanPairs.Count; ++ch)
                        {
                            rec.DataList["pSv2D"][ch][j] = rec.DataList["Sa2D"][ch][j] / f;
                        }
                    }

                }
            }

            foreach (string key in keys)
            {
                // Largest signed value for each pair or ratio, then the largest of those.
                rec.PeakList[key] = Analyzer.MaxInList(rec.DataList[key]);
            }

            foreach (string key in keys)
            {
                rec.PeakValue[key] = Analyzer.MaxInList(rec.PeakList[key]);
            }
        }

        /// <summary>
        /// Computes transfer-function quantities for channel pairs from the stored Fourier spectra:
        /// each pair's ratio of the second channel to the first in amplitude and phase, its cross
        /// spectrum, coherence and cross-correlation, then the ratio's real and imaginary parts and
        /// a group delay from the phase. Nothing happens unless fsp is given and FspReal exists.
        /// </summary>
        public static void CalcRelation(Record rec, FourierSpectrum fsp, List<int[]> chanPairs)
        {
            if (chanPairs == null) return;
            int pairCount = chanPairs.Count;

            // Without a Fourier result the method returns silently, leaving any earlier relation
            // results in place.
            if (fsp != null && rec.DataList.ContainsKey("FspReal"))
            {
                List<string> keys = new List<string> { "FspRatioAmp", "FspRatioPhase", "FspRatioReal",
                    "FspRatioImag", "Cross", "Coherence", "CrossCor", "GroupDelay" };
                // nf comes from the frequency axis that CalcFourSpectrum builds only on a call
                // with startCh 0.
                int nf = fsp.Frequencies.Length;
                double df = fsp.FrequencyInterval;
                double parz = fsp.Settings.ParzenWidth;
                double factor;

                foreach (string key in keys)
                {
                    rec.DataList[key] = new List<double[]>();
                }

                for (int i = 0; i < pairCount; ++i)
                {
                    foreach (string key in keys)
                    {
                        rec.DataList[key].Add(new double[nf]);
                    }
                }

                for (int i = 0; i < pairCount; ++i)
                {
                    int chX = chanPairs[i][0];
                    int chY = chanPairs[i][1];

                    // relation does not fill FspRatioReal, FspRatioImag or GroupDelay; those are
                    // derived from the amplitude and phase below.
                    if (relation(ref nf, ref df, ref parz, 
                        rec.DataList["FspReal"][chX], rec.DataList["FspImag"][chX],
                        rec.DataList["FspReal"][chY], rec.DataList["FspImag"][chY],
                        rec.DataList["FspRatioAmp"][i], rec.DataList["FspRatioPhase"][i],
                        rec.DataList["Cross"][i], rec.DataList["Coherence"][i],
                        rec.DataList["CrossCor"][i]
                        ) == 0)
                    {
                        throw new Exception("CalcRelation: Error in relation.");
                    }
                }

                // Converts the phase from degrees to radians for Cos and Sin.
                factor = Math.PI / 180.0;

                for (int j = 0; j < pairCount; ++j)
                {
                    for (int i = 0; i < nf; ++i)
                    {
                        // Polar to rectangular form. Example: amplitude 2 and phase 90 degrees
                        // give real about 0 and imaginary 2.
                        rec.DataList["FspRatioReal"][j][i] = rec.DataList["FspRatioAmp"][j][i] *
                            Math.Cos(rec.DataList["FspRatioPhase"][j][i] * factor);
                        rec.DataList["FspRatioImag"][j][i] = rec.DataList["FspRatioAmp"][j][i] *
                            Math.Sin(rec.DataList["FspRatioPhase"][j][i] * factor);
                    }
                }

                // A phase step in degrees divided by 360 is a step in cycles, and dividing that by
                // df gives seconds. Example: 36 degrees over df 0.0244 Hz is 0.1 / 0.0244, about
                // 4.1 s.
                factor = 1.0 / (360 * fsp.FrequencyInterval);
                for (int j = 0; j < pairCount; ++j)
                {
                    // The first bin has no previous bin to difference against, so it is set to 0.
                    rec.DataList["GroupDelay"][j][0] = 0.0;
                    for (int i = 1; i < nf; ++i)
                    {
                        double step = rec.DataList["FspRatioPhase"][j][i] - rec.DataList["FspRatioPhase"][j][i - 1];

                        // Wraps the step into the range -180 to 180 degrees. Example: going from
                        // 170 to -170 gives a raw step of -340, which becomes +20.
                        if (step > 180.0) step -= 360.0;
                        if (step < -180.0) step += 360.0;
                        rec.DataList["GroupDelay"][j][i] = step * factor;
                    }
                }

                // No peaks are stored for phase or coherence; the other six keys, including
                // GroupDelay, get entries.
                keys.Remove("FspRatioPhase");
                keys.Remove("Coherence");

                foreach (string key in keys)
                {
                    rec.PeakList[key] = Analyzer.PeakInList(rec.DataList[key]);
                }

                foreach (string key in keys)
                {
                    rec.PeakValue[key] = Analyzer.PeakInList(rec.PeakList[key]);
                }
            }
        }

        /// <summary>
        /// Divides the "Sa" spectrum of each pair's second channel by that of its first channel,
        /// period by period, and stores the result under "RespRatio" with its signed maxima.
        /// </summary>
        public static void CalcRespRatio(Record rec, ResponseSpectrum rsp,
            List<int[]> chanPairs)
        {
            if (chanPairs == null) return;
            int pairCount = chanPairs.Count;

            if (rec.DataList.ContainsKey("Sa"))
            {
                // In multi-damping mode the "Sa" lists are indexed by damping ratio, not by
                // channel, so no ratio is formed and any earlier one is removed from DataList.
                if (rsp.Settings.IsMultiDamping)
                {
                    if (rec.DataList.ContainsKey("RespRatio"))
                    {
                        rec.DataList.Remove("RespRatio");
                    }
                }
                else
                {
                    // Uses the length of rsp.Periods, which must match the length of the stored
                    // "Sa" arrays.
                    int len = rsp.Periods.Length;

                    rec.DataList["RespRatio"] = new List<double[]>();
                    for (int i = 0; i < pairCount; ++i)
                    {
                        rec.DataList["RespRatio"].Add(new double[len]);
                        int chX = chanPairs[i][0];
                        int chY = chanPairs[i][1];

                        for (int k = 0; k < len; ++k)
                        {
                            // Example: Sa 300 for chY over 150 for chX gives a ratio of 2. A zero
                            // denominator gives infinity or NaN rather than an exception.
                            rec.DataList["RespRatio"][i][k] = rec.DataList["Sa"][chY][k] / rec.DataList["Sa"][chX][k];
                        }
                    }

                    rec.PeakList["RespRatio"] = Analyzer.MaxInList(rec.DataList["RespRatio"]);
                    rec.PeakValue["RespRatio"] = Analyzer.MaxInList(rec.PeakList["RespRatio"]);
                }
            }
        }

        /// <summary>
        /// Finds the value with the largest magnitude between start and end inclusive, keeping its
        /// sign. start is clamped only from below and end only from above; a tie keeps the earlier
        /// index.
        /// </summary>
        public static Peak FindPeakInRange(double[] arr, int start, int end)
        {
            if (start < 0) start = 0;
            if (end >= arr.Length) end = arr.Length - 1;
            int pos = start;
            double val = arr[start];

            for (int i = start + 1; i <= end; ++i)
            {
                if (Math.Abs(arr[i]) > Math.Abs(val))
                {
                    val = arr[i];
                    pos = i;
                }
            }
            return new Peak(val, pos);
        }

        /// <summary>
        /// Finds the sample with the largest horizontal resultant sqrt(x^2 + y^2) in the inclusive
        /// range and returns that resultant together with both components there. end is clamped
        /// against arrX alone, so arrY must be at least as long.
        /// </summary>
        public static Peak2d FindPeakInRange2D(double[] arrX, double[] arrY, int start, int end)
        {
            if (start < 0) start = 0;
            if (end >= arrX.Length) end = arrX.Length - 1;
            int pos = start;
            double resultant = Math.Sqrt(arrX[start] * arrX[start] + arrY[start] * arrY[start]);
            double valX = arrX[start];
            double valY = arrY[start];
            double val = resultant;

            for (int i = start + 1; i <= end; ++i)
            {
                resultant = Math.Sqrt(arrX[i] * arrX[i] + arrY[i] * arrY[i]);
                if (resultant > val)
                {
                    val = resultant;
                    valX = arrX[i];
                    valY = arrY[i];
                    pos = i;
                }
            }
            return new Peak2d(val, valX, valY, pos);
        }
        /// <summary>
        /// One Peak for each array, in list order.
        /// </summary>
        public static List<Peak> MaxInList(List<double[]> arr)
        {
            List<Peak> list = new List<Peak>();

            for (int i = 0; i < arr.Count; ++i)
            {
                list.Add(Analyzer.MaxInList(arr[i]));
            }
            return list;
        }

        /// <summary>
        /// Largest signed value and its index. The strict comparison keeps the first of equal
        /// values, and the array needs at least one element because arr[0] is read unconditionally.
        /// </summary>
        public static Peak MaxInList(double[] arr)
        {
            int pos = 0;
            double val = arr[0];

            for (int i = 1; i < arr.Length; ++i)
            {
                if (arr[i] > val)
                {
                    val = arr[i];
                    pos = i;
                }
            }
            return new Peak(val, pos);
        }

        /// <summary>
        /// Only the value is returned; the index of the winning Peak is not kept. The list must not
        /// be empty.
        /// </summary>
        public static double MaxInList(List<Peak> arr)
        {
            double val = arr[0].Value;

            for (int i = 1; i < arr.Count; ++i)
            {
                if (arr[i].Value > val)
                {
                    val = arr[i].Value;
                }
            }

            return val;
        }

        /// <summary>
        /// One minimum Peak for each array, in list order.
        /// </summary>
        public static List<Peak> MinInList(List<double[]> arr)
        {
            List<Peak> list = new List<Peak>();

            for (int i = 0; i < arr.Count; ++i)
            {
                list.Add(Analyzer.MinInList(arr[i]));
            }
            return list;
        }

        /// <summary>
        /// Smallest signed value and its index; equal values keep the first.
        /// </summary>
        public static Peak MinInList(double[] arr)
        {
            int pos = 0;
            double val = arr[0];

            for (int i = 1; i < arr.Length; ++i)
            {
                if (arr[i] < val)
                {
                    val = arr[i];
                    pos = i;
                }
            }
            return new Peak(val, pos);
        }

        /// <summary>
        /// Smallest Value among the Peaks; the list must not be empty.
        /// </summary>
        public static double MinInList(List<Peak> arr)
        {
            double val = arr[0].Value;

            for (int i = 1; i < arr.Count; ++i)
            {
                if (arr[i].Value < val)
                {
                    val = arr[i].Value;
                }
            }

            return val;
        }

        /// <summary>
        /// One magnitude-based Peak for each array, in list order.
        /// </summary>
        public static List<Peak> PeakInList(List<double[]> arr)
        {
            List<Peak> list = new List<Peak>();

            for (int i = 0; i < arr.Count; ++i)
            {
                list.Add(Analyzer.PeakInList(arr[i]));
            }
            return list;
        }

        /// <summary>
        /// Picks by absolute value but returns the signed value. Example: [3, -5, 4] gives -5 at
        /// index 1.
        /// </summary>
        public static Peak PeakInList(double[] arr)
        {
            int pos = 0;
            double val = arr[0];

            for (int i = 1; i < arr.Length; ++i)
            {
                if (Math.Abs(arr[i]) > Math.Abs(val))
                {
                    val = arr[i];
                    pos = i;
                }
            }
            return new Peak(val, pos);
        }

        /// <summary>
        /// Same magnitude rule applied across Peaks, returning the signed value.
        /// </summary>
        public static double PeakInList(List<Peak> arr)
        {
            double val = arr[0].Value;

            for (int i = 1; i < arr.Count; ++i)
            {
                if (Math.Abs(arr[i].Value) > Math.Abs(val))
                {
                    val = arr[i].Value;
                }
            }

            return val;
        }

        /// <summary>
        /// Uses the station and event coordinates in degrees.
        /// </summary>
        public static double EpicDist(Station st, Event ev)
        {
            return EpicDist(st.Latitude, st.Longitude, ev.Latitude, ev.Longitude);
        }

        public static double EpicDist(double slat, double slon, double elat, double elon)
        {
            // Identical points return 0 directly, because rounding could push cosAngle slightly above
            // 1 and make Asin return NaN.
            if (slat == elat && slon == elon) return 0.0;

            // Latitudes become colatitudes in radians, so the spherical law of cosines below gives
            // the cosine of the central angle.
            double rad = Math.PI / 180.0;
            double phi1 = (90.0 - slat) * rad;
            double phi2 = (90.0 - elat) * rad;
            double theta = (elon - slon) * rad;
            double cosAngle = Math.Cos(phi1) * Math.Cos(phi2) + Math.Sin(phi1) * Math.Sin(phi2) * Math.Cos(theta);

            // pi/2 minus asin(c) equals acos(c), the central angle, which the radius turns into
            // km. Example: two equator points 1 degree apart give about 0.01745 rad, or about
            // 111.2 km.
            return (Math.PI / 2.0 - Math.Asin(cosAngle)) * Analyzer.EARTH_RADIUS;
        }
    }

    /// <summary>
    /// Holds the Fourier settings and the frequency axis that CalcFourSpectrum fills and
    /// CalcRelation reads.
    /// </summary>
    public class FourierSpectrum
    {
        public FourSettings Settings = new FourSettings();
        public FourierSpectrum() { }

        public FourierSpectrum(FourSettings fset)
        {
            Settings = new FourSettings(fset);
        }
        /// <summary>
        /// Set by CalcFourSpectrum to 1 / (nn * dt).
        /// </summary>
        public double FrequencyInterval { get; set; }
        public int FrequencyCount { get; set; }
        /// <summary>
        /// Allocated only when CalcFourSpectrum runs with startCh 0; until then it is null.
        /// </summary>
        public double[] Frequencies { get; set; }
    }

    /// <summary>
    /// Holds the response-spectrum settings and the period axis built from them.
    /// </summary>
    public class ResponseSpectrum
    {
        public RespSettings Settings { get; set; } = new RespSettings();

        public ResponseSpectrum()
        {
            // Periods are built once here, so after the settings change GeneratePeriod must be
            // called again to keep Periods in step with PeriodCount.
            GeneratePeriod();
        }

        public ResponseSpectrum(RespSettings rset)
        {
            Settings = new RespSettings(rset);
            GeneratePeriod();
        }
        public double[] Periods { get; set; }
        /// <summary>
        /// Fills Periods from LowerPeriod to UpperPeriod with PeriodCount points, spaced either
        /// geometrically or evenly. PeriodCount must be at least 2, because both branches divide by
        /// PeriodCount - 1.
        /// </summary>
        public void GeneratePeriod()
        {
            Periods = new double[Settings.PeriodCount];
            double ratio;
            int i;

            if (Settings.DividesPeriodInGeo)
            {
                // Geometric spacing: each period is the previous one times a fixed ratio. Example:
                // 0.1 to 10 s with 3 points gives ratio 10 and periods 0.1, 1 and 10.
                ratio = Math.Pow(10.0, Math.Log10(Settings.UpperPeriod / Settings.LowerPeriod) / (Settings.PeriodCount - 1));
                Periods[0] = Settings.LowerPeriod;
                for (i = 1; i < Settings.PeriodCount; ++i)
                {
                    Periods[i] = Periods[i - 1] * ratio;
                }
            }
            else
            {
                // Even spacing. Example: 0.1 to 10 s with 3 points gives a step of 4.95 and
                // periods 0.1, 5.05 and 10.
                double diff = (Settings.UpperPeriod - Settings.LowerPeriod) / (Settings.PeriodCount - 1);
                for (i = 0; i < Settings.PeriodCount; ++i)
                {
                    Periods[i] = Settings.LowerPeriod + diff * i;
                }
            }
        }

    }
}
