using System;
using System.Collections.Generic;

namespace StrongMotion
{
    /// <summary>
    /// The name MainForm uses for Analyzer's routines. MainForm holds only the settings, so each
    /// call wraps them in a FourierSpectrum or ResponseSpectrum and keeps the axes on the Record.
    /// </summary>
    public static class Calc
    {
        /// <summary>
        /// Analyzer builds the frequency axis only when startCh is 0, so an added channel keeps the
        /// record's axis.
        /// </summary>
        public static void FourierAnalysis(Record rec, FourSettings fs, int startCh)
        {
            FourierSpectrum fsp = new FourierSpectrum(fs);
            Analyzer.CalcFourSpectrum(rec, fsp, startCh);
            if (fsp.Frequencies != null)
            {
                rec.Frequencies = fsp.Frequencies;
                rec.FrequencyInterval = fsp.FrequencyInterval;
            }
        }

        public static void ResponseAnalysis(Record rec, RespSettings rs, int startCh)
        {
            // In multi-damping mode only MultiDampingChannel is analysed, so an added channel
            // changes nothing (and Analyzer would append a second set of ratios).
            if (rs.IsMultiDamping && startCh > 0) return;
            ResponseSpectrum rsp = new ResponseSpectrum(rs);
            Analyzer.CalcRespSpectrum(rec, rsp, startCh);
            rec.Periods = rsp.Periods;
        }

        public static void ResponseAnalysis2D(Record rec, RespSettings rs, List<int[]> pairs)
        {
            Analyzer.CalcRespSpectrum2D(rec, new ResponseSpectrum(rs), pairs);
        }

        /// <summary>
        /// Uses the Fourier spectra already on the record; with no Fourier settings or no spectra
        /// yet, Analyzer does nothing.
        /// </summary>
        public static void RelationAnalysis(Record rec, FourSettings fs, List<int[]> pairs)
        {
            FourierSpectrum fsp = null;
            if (fs != null && rec.Frequencies != null)
            {
                fsp = new FourierSpectrum(fs);
                fsp.Frequencies = rec.Frequencies;
                fsp.FrequencyInterval = rec.FrequencyInterval;
                fsp.FrequencyCount = rec.Frequencies.Length;
            }
            Analyzer.CalcRelation(rec, fsp, pairs);
        }

        public static void ResponseRatio(Record rec, RespSettings rs, List<int[]> pairs)
        {
            // Without response settings there are no Sa spectra either, and Analyzer does nothing.
            Analyzer.CalcRespRatio(rec, rs == null ? null : new ResponseSpectrum(rs), pairs);
        }

        /// <summary>
        /// Signed peak by absolute value of each array.
        /// </summary>
        public static List<Peak> PeakValue(List<double[]> data)
        {
            return Analyzer.PeakInList(data);
        }

        /// <summary>
        /// Signed peak by absolute value in the inclusive range [start, end].
        /// </summary>
        public static Peak PeakValue(double[] data, int start, int end)
        {
            return Analyzer.FindPeakInRange(data, start, end);
        }

        /// <summary>
        /// Peak of the vector magnitude of x and y in the inclusive range [start, end].
        /// </summary>
        public static Peak2d PeakValue(double[] x, double[] y, int start, int end)
        {
            return Analyzer.FindPeakInRange2D(x, y, start, end);
        }
    }
}
