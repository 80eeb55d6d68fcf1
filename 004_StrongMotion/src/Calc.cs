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
        public static void FourierAnalysis(Record rec, FourSettings fs, int startCh) { throw new NotImplementedException(); }
        public static void ResponseAnalysis(Record rec, RespSettings rs, int startCh) { throw new NotImplementedException(); }
        public static void ResponseAnalysis2D(Record rec, RespSettings rs, List<int[]> pairs) { throw new NotImplementedException(); }
        public static void RelationAnalysis(Record rec, FourSettings fs, List<int[]> pairs) { throw new NotImplementedException(); }
        public static void ResponseRatio(Record rec, RespSettings rs, List<int[]> pairs) { throw new NotImplementedException(); }
        public static List<Peak> PeakValue(List<double[]> data) { return Analyzer.PeakInList(data); }
        public static Peak PeakValue(double[] data, int start, int end) { return Analyzer.FindPeakInRange(data, start, end); }
        public static Peak2d PeakValue(double[] x, double[] y, int start, int end) { return Analyzer.FindPeakInRange2D(x, y, start, end); }
    }
}
