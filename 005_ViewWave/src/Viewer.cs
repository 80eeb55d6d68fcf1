using GraphTool;
using StrongMotion;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Attribute = GraphTool.Attribute;

namespace ViewWave
{
    /// <summary>
    /// Draws the graph pages and the report pages of a record through GraphTool.Plot, in page
    /// millimetres. MainForm sets Settings, Record, Fset, Rset and DrawChannels before each draw,
    /// and reads StartStep, EndStep and DataLabels afterwards for the peak list. Plot's state is
    /// static, so every panel sets it before drawing; the caller's PageScale (the zoom) is left
    /// alone, and Settings is read afresh on every draw because MainForm replaces it.
    /// </summary>
    public class Viewer
    {
        /// <summary>
        /// Time window of the orbit graphs. All is the whole record, Fixed is OrbitTimeStart for
        /// OrbitTimeLength, Sync follows the time axis, and Multi splits the Fixed window into
        /// OrbitTimeInterval pieces, OrbitNumColumns of them in a row. The option dialog casts its
        /// combo index to this type, so the order is the combo order.
        /// </summary>
        public enum OrbitModes { All, Fixed, Sync, Multi }

        /// <summary>
        /// Pages are measured at 96 dpi (Plot.MmToPixel), the resolution of the bitmaps MainForm
        /// draws into, so the owner form is not consulted.
        /// </summary>
        public Viewer(Control owner)
        {
        }

        public Settings Settings { get; set; }
        public Record Record { get; set; }
        public FourSettings Fset { get; set; }
        public RespSettings Rset { get; set; }
        public List<int> DrawChannels { get; set; } = new List<int>();
        /// <summary>
        /// Inclusive index range of the data the last DrawGraph showed: samples for time
        /// histories and orbits, frequency indices for Fourier and relation graphs, period indices
        /// for response graphs and lag indices for correlations.
        /// </summary>
        public int StartStep { get; private set; }
        public int EndStep { get; private set; }
        /// <summary>
        /// One label per data series of the last DrawGraph, in DataList order.
        /// </summary>
        public List<string> DataLabels { get; private set; } = new List<string>();

        /// <summary>
        /// Draws Settings.CurrentGraphType: stacked time histories (one panel per channel) unless
        /// OverlaysWaves, a grid of small orbits in Multi mode, otherwise one panel.
        /// </summary>
        public void DrawGraph(Graphics g)
        {
            Graph.Types gt = Settings.CurrentGraphType;
            Kinds kind = KindOf(gt);
            DataLabels = new List<string>();
            StartStep = EndStep = 0;
            if (kind == Kinds.None)
            {
                return;
            }

            SmoothingMode sm = BeginDraw(g);
            float ml = Settings.MarginLeft;
            float mt = Settings.MarginTop;
            float gs = Settings.GraphSpace;
            string title = Settings.DrawsGraphTitle ? Title(gt, "") : null;
            Axis xax, yax;
            List<Series> list = Prepare(gt, DrawChannels, out xax, out yax);

            if (kind == Kinds.Wave && !Settings.OverlaysWaves)
            {
                float h = Settings.WaveHeight;
                for (int k = 0; k < list.Count; k++)
                {
                    RectangleF r = new RectangleF(ml, mt + k * (h + gs), Settings.WaveWidth, h);
                    DrawPanel(g, gt, list.GetRange(k, 1), xax, yax, r, k == 0 ? title : null,
                        true, k == list.Count - 1, true);
                }
            }
            else if (kind == Kinds.Orbit && Settings.OrbitMode == OrbitModes.Multi)
            {
                int start = StartStep, end = EndStep;
                int n = NumOrbits();
                int cols = NumOrbitColumns(n);
                float w = Settings.OrbitSmallWidth;
                if (title != null && DataLabels.Count > 0)
                {
                    title += " (" + DataLabels[0] + ")";
                }
                for (int i = 0; i < n; i++)
                {
                    // Each piece shows its own time span in the legend and its own peak.
                    double t0 = Settings.OrbitTimeStart + i * Settings.OrbitTimeInterval;
                    double t1 = Math.Min(t0 + Settings.OrbitTimeInterval,
                        Settings.OrbitTimeStart + Settings.OrbitTimeLength);
                    TimeSteps(t0, t1);
                    List<Series> piece = t0 < Record.StepCount * Record.TimeInterval ?
                        list.ConvertAll(s => s.Part(StartStep, EndStep, t0 + "-" + t1 + "s")) : new List<Series>();
                    RectangleF r = new RectangleF(ml + (i % cols) * (w + gs), mt + (i / cols) * (w + gs), w, w);
                    DrawPanel(g, gt, piece, xax, yax, r, i == 0 ? title : null, true, i + cols >= n, i % cols == 0);
                }
                StartStep = start;
                EndStep = end;
            }
            else
            {
                SizeF sz = PanelSize(gt);
                DrawPanel(g, gt, list, xax, yax, new RectangleF(ml, mt, sz.Width, sz.Height), title, true, true, true);
            }
            g.SmoothingMode = sm;
        }

        /// <summary>
        /// Draws Settings.Reports[CurrentReportIndex]. Each panel is placed by its Left, Top, Width
        /// and Height; time histories stack the report's channels, each panel Height tall.
        /// </summary>
        public void DrawReport(Graphics g)
        {
            Report rep = Settings.Reports[Settings.CurrentReportIndex];
            List<int> chans = ReportChannels(rep);
            SmoothingMode sm = BeginDraw(g);
            foreach (Graph gr in rep.Graphs)
            {
                RectangleF r = new RectangleF(gr.Left, gr.Top, gr.Width, gr.Height);
                if (gr.Type == Graph.Types.Text)
                {
                    Plot.PlotMessage(g, r, ExpandMessage(gr.Text));
                    continue;
                }
                if (KindOf(gr.Type) == Kinds.None)
                {
                    continue;
                }

                // A text on a plot panel replaces its title.
                string title = gr.DrawsTitle ? Title(gr.Type, gr.Text) : null;
                Axis xax, yax;
                List<Series> list = Prepare(gr.Type, chans, out xax, out yax);
                if (IsStacked(gr.Type))
                {
                    for (int k = 0; k < list.Count; k++)
                    {
                        r.Y = gr.Top + k * (gr.Height + Settings.GraphSpace);
                        DrawPanel(g, gr.Type, list.GetRange(k, 1), xax, yax, r, k == 0 ? title : null,
                            gr.DrawsLegend, gr.DrawsXAxis && k == list.Count - 1, gr.DrawsYAxis);
                    }
                }
                else
                {
                    DrawPanel(g, gr.Type, list, xax, yax, r, title, gr.DrawsLegend, gr.DrawsXAxis, gr.DrawsYAxis);
                }
            }
            g.SmoothingMode = sm;
        }

        /// <summary>
        /// Page size in millimetres: the panels plus the margins, or for a report the bounding box
        /// of its panels plus the right and bottom margins.
        /// </summary>
        public SizeF PageSizeInMm(Graph.Types gt)
        {
            float w = 0, h = 0;
            if (gt == Graph.Types.Report)
            {
                Report rep = Settings.Reports[Settings.CurrentReportIndex];
                int n = ReportChannels(rep).Count;
                foreach (Graph gr in rep.Graphs)
                {
                    float gh = IsStacked(gr.Type) && n > 1 ? n * gr.Height + (n - 1) * Settings.GraphSpace : gr.Height;
                    w = Math.Max(w, gr.Left + gr.Width);
                    h = Math.Max(h, gr.Top + gh);
                }
                return new SizeF(w + Settings.MarginRight, h + Settings.MarginBottom);
            }

            Kinds kind = KindOf(gt);
            if (kind == Kinds.Wave && !Settings.OverlaysWaves)
            {
                int n = DrawChannels == null ? 1 : Math.Max(1, DrawChannels.Count);
                w = Settings.WaveWidth;
                h = n * Settings.WaveHeight + (n - 1) * Settings.GraphSpace;
            }
            else if (kind == Kinds.Orbit && Settings.OrbitMode == OrbitModes.Multi)
            {
                int n = NumOrbits();
                int cols = NumOrbitColumns(n);
                int rows = (n + cols - 1) / cols;
                w = cols * Settings.OrbitSmallWidth + (cols - 1) * Settings.GraphSpace;
                h = rows * Settings.OrbitSmallWidth + (rows - 1) * Settings.GraphSpace;
            }
            else if (kind != Kinds.None)
            {
                SizeF sz = PanelSize(gt);
                w = sz.Width;
                h = sz.Height;
            }
            return new SizeF(Settings.MarginLeft + w + Settings.MarginRight, Settings.MarginTop + h + Settings.MarginBottom);
        }

        /// <summary>
        /// Page size in pixels at 96 dpi, without the zoom (MainForm multiplies it).
        /// </summary>
        public Size PageSizeInPixel(Graph.Types gt)
        {
            SizeF s = PageSizeInMm(gt);
            return new Size(
                Math.Max(1, (int)Math.Ceiling(s.Width * Plot.MmToPixel)),
                Math.Max(1, (int)Math.Ceiling(s.Height * Plot.MmToPixel)));
        }

        /// <summary>
        /// Fills the tokens of titles and report texts: %t the Fourier window, %w the Parzen width,
        /// %h the damping ratio (the list of them in multi-damping), %e the damping ratio of the
        /// energy spectrum, %r the start time of the record (its file name when unknown), %C and
        /// %S the station code and name, %i the seismic intensity of the target sensor.
        /// </summary>
        public string ExpandMessage(string text)
        {
            if (text == null)
            {
                return "";
            }
            if (Fset != null)
            {
                text = text.Replace("%t", Fset.TimeStart.ToString("0.##") + "-" +
                    (Fset.TimeStart + Fset.TimeLength).ToString("0.##") + "s");
                text = text.Replace("%w", Fset.ParzenWidth + "Hz");
            }
            if (Rset != null)
            {
                text = text.Replace("%h", Rset.IsMultiDamping ?
                    string.Join(",", Rset.MultiDampingRatios) : Rset.RespDampingRatio.ToString());
                text = text.Replace("%e", Rset.VeDampingRatio.ToString());
            }
            if (Record != null)
            {
                text = text.Replace("%r", Record.StartTime == DateTime.MinValue ?
                    Record.DisplayName : Record.StartTime.ToString("yyyy/MM/dd HH:mm:ss"));
                text = text.Replace("%C", Record.Station.Code);
                text = text.Replace("%S", Record.Station.Name);
                int s = Settings.TargetSensor;
                text = text.Replace("%i", s < Record.Intensity.Length ? Record.Intensity[s].ToString("0.0") : "-");
            }
            return text;
        }

        /// <summary>
        /// Rounds up to two significant digits, so 1100 stays 1100 and 0.0123 becomes 0.013. The
        /// small tolerance keeps products such as 0.01 * 1.1 at 0.011.
        /// </summary>
        public double RoundUp(double v)
        {
            return Round(v, true);
        }

        /// <summary>
        /// Rounds down to two significant digits, so 900 stays 900 and 1.87 becomes 1.8.
        /// </summary>
        public double RoundDown(double v)
        {
            return Round(v, false);
        }

        /// <summary>
        /// A peak value with its unit, e.g. "123.5 cm/s²".
        /// </summary>
        public static string PeakAndUnit(double value, string unit)
        {
            string s = Math.Abs(value) >= 10000 ? value.ToString("0") : value.ToString("G4");
            return string.IsNullOrEmpty(unit) ? s : s + " " + unit;
        }

        /// <summary>
        /// Labels of channel pairs. The relation of a pair {x, y} is y over x (the spectral ratio
        /// is sqrt(Py/Px), the response ratio Sa[y]/Sa[x]), so the second channel comes first.
        /// </summary>
        public static List<string> JoinedLabels(List<string> labels, List<int[]> pairs, string sep)
        {
            List<string> list = new List<string>();
            if (pairs != null)
            {
                foreach (int[] p in pairs)
                {
                    list.Add(labels[p[1]] + sep + labels[p[0]]);
                }
            }
            return list;
        }

        /* PRIVATE -----------------------------------------------------------------*/

        /// <summary>
        /// Graph families by the data on their horizontal axis.
        /// </summary>
        private enum Kinds { None, Wave, Husid, Freq, Lag, Resp, SaSd, Orbit }

        /// <summary>
        /// One line of a panel. X is null for time histories; First..Last is the index range drawn.
        /// Shift moves an overlaid wave up, in axis units.
        /// </summary>
        private class Series
        {
            public double[] X;
            public double[] Y;
            public double XMult = 1;
            public double YMult = 1;
            public double Shift;
            public int First;
            public int Last;
            public string Label;
            public Attribute Attr;
            public bool IsData;

            public Series Part(int first, int last, string label)
            {
                Series s = (Series)MemberwiseClone();
                s.First = first;
                s.Last = last;
                s.Label = label;
                return s;
            }
        }

        private static Kinds KindOf(Graph.Types gt)
        {
            switch (gt)
            {
                case Graph.Types.Acc:
                case Graph.Types.Vel:
                case Graph.Types.Disp:
                    return Kinds.Wave;
                case Graph.Types.Husid:
                    return Kinds.Husid;
                case Graph.Types.FspAmp:
                case Graph.Types.FspPhase:
                case Graph.Types.FspReal:
                case Graph.Types.FspImag:
                case Graph.Types.Power:
                case Graph.Types.FspRatioAmp:
                case Graph.Types.FspRatioPhase:
                case Graph.Types.FspRatioReal:
                case Graph.Types.FspRatioImag:
                case Graph.Types.Cross:
                case Graph.Types.Coherence:
                case Graph.Types.GroupDelay:
                    return Kinds.Freq;
                case Graph.Types.AutoCor:
                case Graph.Types.CrossCor:
                    return Kinds.Lag;
                case Graph.Types.Sa:
                case Graph.Types.Sv:
                case Graph.Types.Sd:
                case Graph.Types.pSv:
                case Graph.Types.Sa2D:
                case Graph.Types.Sv2D:
                case Graph.Types.Sd2D:
                case Graph.Types.pSv2D:
                case Graph.Types.Ve:
                case Graph.Types.VepSv:
                case Graph.Types.RespRatio:
                    return Kinds.Resp;
                case Graph.Types.SaSd:
                    return Kinds.SaSd;
                case Graph.Types.OrbitAcc:
                case Graph.Types.OrbitVel:
                case Graph.Types.OrbitDisp:
                    return Kinds.Orbit;
                default:
                    return Kinds.None;
            }
        }

        private bool IsStacked(Graph.Types gt)
        {
            return KindOf(gt) == Kinds.Wave && !Settings.OverlaysWaves;
        }

        private static bool IsPhase(Graph.Types gt)
        {
            return gt == Graph.Types.FspPhase || gt == Graph.Types.FspRatioPhase;
        }

        /// <summary>
        /// Types whose peak menu is disabled get no peak mark either.
        /// </summary>
        private static bool MarksPeakOf(Graph.Types gt)
        {
            return !IsPhase(gt) && gt != Graph.Types.Husid && gt != Graph.Types.SaSd && gt != Graph.Types.GroupDelay;
        }

        /// <summary>
        /// Size of the plot area of a single-panel page.
        /// </summary>
        private SizeF PanelSize(Graph.Types gt)
        {
            switch (KindOf(gt))
            {
                case Kinds.Wave:
                case Kinds.Husid:
                    return new SizeF(Settings.WaveWidth, Settings.WaveHeight);
                case Kinds.Orbit:
                    return new SizeF(Settings.OrbitLargeWidth, Settings.OrbitLargeWidth);
                default:
                    return new SizeF(Settings.SpecWidth, Settings.SpecHeight);
            }
        }

        private int NumOrbits()
        {
            return Math.Max(1, (int)Math.Ceiling((double)Settings.OrbitTimeLength / Math.Max(1, Settings.OrbitTimeInterval)));
        }

        private int NumOrbitColumns(int n)
        {
            return Math.Max(1, Math.Min(Settings.OrbitNumColumns, n));
        }

        /// <summary>
        /// Channels of a report: the target channel, the three channels of the target sensor, or
        /// the drawn channels for a Present report.
        /// </summary>
        private List<int> ReportChannels(Report rep)
        {
            List<int> chans = new List<int>();
            switch (rep.Type)
            {
                case Report.Types.Channel:
                    chans.Add(Settings.TargetChannel);
                    break;
                case Report.Types.Sensor:
                    for (int ch = 3 * Settings.TargetSensor; ch < 3 * Settings.TargetSensor + 3 && ch < Record.ChannelCount; ch++)
                    {
                        chans.Add(ch);
                    }
                    break;
                default:
                    chans.AddRange(DrawChannels);
                    break;
            }
            return chans;
        }

        /// <summary>
        /// The caller's PageScale at the last BeginDraw.
        /// </summary>
        private float zoom = 1;

        private string Title(Graph.Types gt, string text)
        {
            string title;
            if (!string.IsNullOrEmpty(text))
            {
                title = text;
            }
            else if (!Settings.GraphTitles.TryGetValue(gt.ToString(), out title))
            {
                return null;
            }
            return ExpandMessage(title);
        }

        /// <summary>
        /// Sets the page unit and copies the drawing settings into Plot.
        /// </summary>
        private SmoothingMode BeginDraw(Graphics g)
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                // libgdiplus (Mono) applies no PageScale and puts text at pixel positions whatever
                // PageUnit says, so there millimetres go through the world transform instead, and
                // PageScale, which it does not apply, only scales the fonts Plot makes
                // (Point * PageScale) back to their size. Zoom keeps the caller's PageScale.
                zoom = g.PageUnit == GraphicsUnit.Pixel && !g.Transform.IsIdentity ? zoom : g.PageScale;
                g.PageUnit = GraphicsUnit.Pixel;
                g.ResetTransform();
                g.ScaleTransform(g.DpiX / 25.4f * zoom, g.DpiY / 25.4f * zoom);
                g.PageScale = 25.4f / g.DpiX;
            }
            else
            {
                g.PageUnit = GraphicsUnit.Millimeter;
                zoom = g.PageScale;
            }
            SmoothingMode sm = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Plot.FrameAttribute = Settings.Attributes["Frame"];
            Plot.AxisAttribute = Settings.Attributes["Axis"];
            Plot.GridAttribute = Settings.Attributes["Grid"];
            Plot.LegendAttribute = Settings.Attributes["Legend"];
            Plot.MarkAttribute = Settings.Attributes["PeakMark"];
            Plot.BackColor = Settings.Attributes["Frame"].FillColor;
            Plot.TitleFont = Settings.Typefaces["Frame"];
            Plot.AxisFont = Settings.Typefaces["Axis"];
            Plot.DiagFont = Settings.Typefaces["Grid"];
            Plot.LegendFont = Settings.Typefaces["Legend"];
            Plot.GridType = Settings.GridType;
            Plot.MajorTickHeight = Settings.MajorTickHeight;
            Plot.MinorTickHeight = Settings.MinorTickHeight;
            Plot.ClipsGraph = Settings.ClipsGraph;
            Plot.HasBoundary = true;
            Plot.PeriodsSaSd = Settings.PeriodsSaSd;
            Plot.DisplayUnits = new string[] { Settings.Axes["Acc"].Unit, Settings.Axes["Vel"].Unit, Settings.Axes["Disp"].Unit };
            Plot.UsesTimeOfDay = Settings.UsesTimeOfDay && Record.StartTime != DateTime.MinValue;
            Plot.StartTime = Record.StartTime;
            Plot.Interval = 1;
            Plot.Offset = 0;
            return sm;
        }

        /// <summary>
        /// Builds the series of a graph, sets StartStep, EndStep and DataLabels, and scales the
        /// axes whose scale is not fixed to the data in view, writing the range back to Settings.
        /// </summary>
        private List<Series> Prepare(Graph.Types gt, List<int> chans, out Axis xax, out Axis yax)
        {
            Kinds kind = KindOf(gt);
            string key = gt.ToString();
            xax = Settings.Axes["Time"];
            yax = Settings.Axes[key.Replace("Orbit", "").Replace("2D", "").Replace("SaSd", "Sa")];
            switch (kind)
            {
                case Kinds.Freq:
                    xax = Settings.Axes[Settings.PlotsWithPeriod ? "Period" : "Frequency"];
                    break;
                case Kinds.Resp:
                    xax = Settings.Axes["Period"];
                    break;
                case Kinds.Lag:
                    xax = Settings.Axes["TimeLag"];
                    // The autocorrelation is symmetric, so one side may be enough.
                    if (gt == Graph.Types.AutoCor && Settings.PlotsOneSideAutoCor && xax.Min < 0)
                    {
                        xax = new Axis(xax) { Min = 0 };
                    }
                    break;
                case Kinds.SaSd:
                    xax = Settings.Axes["Sd"];
                    if (Settings.ForcesLinearSaSd)
                    {
                        // Linear copies from 0; they are scaled here and not written back.
                        xax = new Axis(xax) { ScalesInLog = false, Min = 0 };
                        yax = new Axis(yax) { ScalesInLog = false, Min = 0 };
                    }
                    break;
                case Kinds.Orbit:
                    xax = yax;
                    break;
            }

            // Horizontal values of the spectra: frequencies (or periods), lags or periods.
            double[] x = null;
            double dt = Record.TimeInterval;
            if ((kind == Kinds.Freq || kind == Kinds.Lag) && Record.Frequencies != null)
            {
                int nf = Record.Frequencies.Length;
                x = new double[nf];
                for (int i = 0; i < nf; i++)
                {
                    // Zero lag sits at index nf/2.
                    x[i] = kind == Kinds.Lag ? i * dt - nf * dt / 2 :
                        Settings.PlotsWithPeriod ? 1 / Record.Frequencies[i] : Record.Frequencies[i];
                }
            }
            else if (kind == Kinds.Resp || kind == Kinds.SaSd)
            {
                x = Record.Periods;
            }

            List<Series> list = SeriesOf(gt, chans, x);

            // Index range in view
            switch (kind)
            {
                case Kinds.Wave:
                case Kinds.Husid:
                    TimeSteps(xax.Min, xax.Max);
                    break;
                case Kinds.Orbit:
                    switch (Settings.OrbitMode)
                    {
                        case OrbitModes.All:
                            TimeSteps(0, Record.StepCount * dt);
                            break;
                        case OrbitModes.Sync:
                            TimeSteps(Settings.Axes["Time"].Min, Settings.Axes["Time"].Max);
                            break;
                        default:
                            TimeSteps(Settings.OrbitTimeStart, Settings.OrbitTimeStart + Settings.OrbitTimeLength);
                            break;
                    }
                    break;
                case Kinds.SaSd:
                    StartStep = 0;
                    EndStep = x == null ? 0 : x.Length - 1;
                    break;
                default:
                    // On a log axis f = 0 (or its infinite period) is never in range.
                    int s = -1, e = -1;
                    double tol = (xax.Max - xax.Min) * 1e-9;
                    for (int i = 0; x != null && i < x.Length; i++)
                    {
                        if (x[i] >= xax.Min - tol && x[i] <= xax.Max + tol)
                        {
                            if (s < 0)
                            {
                                s = i;
                            }
                            e = i;
                        }
                    }
                    StartStep = Math.Max(s, 0);
                    EndStep = Math.Max(e, 0);
                    break;
            }
            foreach (Series sr in list)
            {
                int last = Math.Min(sr.Y.Length, sr.X == null ? sr.Y.Length : sr.X.Length) - 1;
                if (!sr.IsData || kind == Kinds.SaSd)
                {
                    sr.First = 0;
                    sr.Last = last;
                }
                else if (kind == Kinds.Wave || kind == Kinds.Husid || kind == Kinds.Orbit)
                {
                    sr.First = StartStep;
                    sr.Last = Math.Min(EndStep, last);
                }
                else
                {
                    // One point beyond each end, so the line runs on to the frame.
                    sr.First = Math.Max(StartStep - 1, 0);
                    sr.Last = Math.Min(EndStep + 1, last);
                }
            }

            // Scales
            double amax = 0, pmax = 0;
            if (kind == Kinds.Orbit)
            {
                Extent(list, true, null, yax.ScalesInLog, ref amax, ref pmax);
                Extent(list, false, null, yax.ScalesInLog, ref amax, ref pmax);
                Fit(yax, amax, pmax);
                return list;
            }
            if (kind == Kinds.SaSd)
            {
                Extent(list, true, null, xax.ScalesInLog, ref amax, ref pmax);
                Fit(xax, amax, pmax);
                amax = pmax = 0;
            }
            if (!IsPhase(gt))
            {
                Extent(list, false, kind == Kinds.Wave || kind == Kinds.Husid ? null : xax, yax.ScalesInLog, ref amax, ref pmax);
                Fit(yax, amax, pmax);
            }
            return list;
        }

        /// <summary>
        /// The data series of a graph (per channel, channel pair or damping ratio) followed by the
        /// enabled extra data of the same type. Sets DataLabels.
        /// </summary>
        private List<Series> SeriesOf(Graph.Types gt, List<int> chans, double[] x)
        {
            List<Series> list = new List<Series>();
            List<string> labels = new List<string>();
            List<int> idx = new List<int>();
            Kinds kind = KindOf(gt);
            string name = gt.ToString();
            string key = kind == Kinds.Orbit ? name.Substring(5) : kind == Kinds.SaSd ? "Sa" : name;
            bool is2D = name.EndsWith("2D");
            DataLabels = labels;

            if (!Record.DataList.ContainsKey(key) || (x == null && kind != Kinds.Wave && kind != Kinds.Husid && kind != Kinds.Orbit))
            {
                return list;
            }
            List<double[]> data = Record.DataList[key];
            double m = Settings.Multiplier((Graph.Types)Enum.Parse(typeof(Graph.Types), name.Replace("2D", "")));

            if (kind == Kinds.Orbit)
            {
                int[] p = Settings.OrbitChanPair;
                if (p != null)
                {
                    labels.Add(Settings.ChanLabels[p[0]] + "&" + Settings.ChanLabels[p[1]]);
                    list.Add(new Series { X = data[p[0]], Y = data[p[1]], XMult = m, YMult = m, Label = labels[0], Attr = Attr("Wave", 0), IsData = true });
                }
                return list;
            }
            if (Rset != null && Rset.IsMultiDamping && (kind == Kinds.Resp || kind == Kinds.SaSd) && gt != Graph.Types.RespRatio)
            {
                // Only one channel (or pair) is analysed, with one array per damping ratio.
                string label = is2D ? Settings.Resp2dChanLabels[0] : Settings.ChanLabels[Rset.MultiDampingChannel];
                for (int j = 0; j < data.Count; j++)
                {
                    idx.Add(j);
                    labels.Add(label + "(" + (Rset.MultiDampingRatios[j] * 100).ToString() + "%)");
                }
            }
            else if (is2D)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    idx.Add(i);
                    labels.Add(Settings.Resp2dChanLabels[i]);
                }
            }
            else if (Settings.GraphListRelation.Contains(name))
            {
                string sep = IsPhase(gt) ? "-" : gt == Graph.Types.Cross || gt == Graph.Types.Coherence || gt == Graph.Types.CrossCor ? "*" : "/";
                labels.AddRange(JoinedLabels(Settings.ChanLabels, Settings.RelChanPairs, sep));
                for (int i = 0; i < labels.Count && i < data.Count; i++)
                {
                    idx.Add(i);
                }
            }
            else
            {
                foreach (int ch in chans ?? new List<int>())
                {
                    if (ch < data.Count)
                    {
                        idx.Add(ch);
                        labels.Add(Settings.ChanLabels[ch]);
                    }
                }
            }

            string attr = kind == Kinds.Wave || kind == Kinds.Husid ? "Wave" : "Spec";
            for (int k = 0; k < idx.Count; k++)
            {
                Series s = new Series { X = x, Y = data[idx[k]], YMult = m, Label = labels[k], Attr = Attr(attr, k), IsData = true };
                if (kind == Kinds.SaSd)
                {
                    s.X = Record.DataList["Sd"][idx[k]];
                    s.XMult = Settings.Multiplier(Graph.Types.Sd);
                    s.YMult = Settings.Multiplier(Graph.Types.Sa);
                }
                list.Add(s);
            }

            if (Settings.Extras != null)
            {
                int e = 0;
                foreach (ExtraData ex in Settings.Extras)
                {
                    for (int j = 0; ex.DataType == name && j < ex.Y.Count; j++)
                    {
                        if (ex.Enables[j])
                        {
                            list.Add(new Series { X = ex.X[kind == Kinds.SaSd ? j : 0], Y = ex.Y[j], Label = ex.Label[j], Attr = Attr("Extra", e++) });
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Wave1.., Spec1.. and Extra1.. were made for MaxDrawWaves at InitSettings; past them the
        /// attributes repeat.
        /// </summary>
        private Attribute Attr(string kind, int k)
        {
            Attribute a;
            if (Settings.Attributes.TryGetValue(kind + (k + 1), out a))
            {
                return a;
            }
            int n = 0;
            while (Settings.Attributes.ContainsKey(kind + (n + 1)))
            {
                n++;
            }
            return n > 0 ? Settings.Attributes[kind + (k % n + 1)] : new Attribute();
        }

        /// <summary>
        /// Samples inside the time window t0..t1, clamped to the record.
        /// </summary>
        private void TimeSteps(double t0, double t1)
        {
            double dt = Record.TimeInterval;
            EndStep = Math.Max(Math.Min((int)Math.Floor(t1 / dt + 1e-6), Record.StepCount - 1), 0);
            StartStep = Math.Min(Math.Max((int)Math.Ceiling(t0 / dt - 1e-6), 0), EndStep);
        }

        /// <summary>
        /// Largest absolute and largest value of the series, of X or Y, where X lies on the
        /// filter axis.
        /// </summary>
        private static void Extent(List<Series> list, bool ofX, Axis filter, bool log, ref double amax, ref double pmax)
        {
            foreach (Series s in list)
            {
                for (int i = s.First; i <= s.Last; i++)
                {
                    if (filter != null && s.X != null && !(s.X[i] * s.XMult >= filter.Min && s.X[i] * s.XMult <= filter.Max))
                    {
                        continue;
                    }
                    double v = ofX ? s.X[i] * s.XMult : s.Y[i] * s.YMult;
                    if (double.IsNaN(v) || double.IsInfinity(v) || (log && v <= 0))
                    {
                        continue;
                    }
                    amax = Math.Max(amax, Math.Abs(v));
                    pmax = Math.Max(pmax, v);
                }
            }
        }

        /// <summary>
        /// Autoscale of an axis that is not fixed: a log axis keeps its number of decades below
        /// the rounded maximum, a signed axis becomes symmetric, any other starts at zero.
        /// </summary>
        private void Fit(Axis ax, double amax, double pmax)
        {
            if (ax.FixesScale)
            {
                return;
            }
            if (ax.ScalesInLog)
            {
                if (pmax > 0)
                {
                    double dec = Math.Round(Math.Log10(ax.Max / ax.Min));
                    if (!(dec >= 1))
                    {
                        dec = 1;
                    }
                    ax.Max = RoundUp(pmax);
                    ax.Min = ax.Max / Math.Pow(10, dec);
                }
            }
            else if (ax.Min < 0)
            {
                if (amax > 0)
                {
                    ax.Max = RoundUp(amax);
                    ax.Min = -ax.Max;
                }
            }
            else if (pmax > 0)
            {
                ax.Max = RoundUp(pmax);
                ax.Min = 0;
            }
        }

        /// <summary>
        /// One panel: frame, guide lines, series, peak marks, legend and title. The plot area is r;
        /// the labels are drawn outside it.
        /// </summary>
        private void DrawPanel(Graphics g, Graph.Types gt, List<Series> list, Axis xax, Axis yax,
            RectangleF r, string title, bool legend, bool xlabel, bool ylabel)
        {
            Kinds kind = KindOf(gt);
            bool timeHistory = kind == Kinds.Wave || kind == Kinds.Husid;
            Plot.Left = r.Left;
            Plot.Top = r.Top;
            Plot.Width = r.Width;
            Plot.Height = r.Height;
            Plot.HasXLabel = xlabel;
            Plot.HasYLabel = ylabel;
            Plot.XAxis = xax;
            Plot.YAxis = yax;

            Plot.PlotFrame(g, timeHistory);
            if ((gt == Graph.Types.pSv || gt == Graph.Types.pSv2D) && xax.ScalesInLog && yax.ScalesInLog)
            {
                Plot.PlotDiagonalAxis(g);
            }
            if (gt == Graph.Types.SaSd && Settings.PlotsPeriodsOnSaSd)
            {
                Plot.PlotSaSdPeriods(g);
            }
            if (kind == Kinds.Orbit && Settings.PlotsCircleOnOrbit)
            {
                Plot.PlotEllipse(g);
            }

            // PlotTimeHistory places sample j of the data at j * dt from the left edge, so the
            // traces go on a copy of the time axis that starts at 0 and hold the samples in view.
            if (timeHistory)
            {
                Plot.XAxis = new Axis(xax) { Min = 0, Max = xax.Max - xax.Min };
            }
            int nd = list.FindAll(s => s.IsData).Count;
            double step = kind == Kinds.Wave ? Settings.WaveShiftRate * (yax.Max - yax.Min) / (2 * nd) : 0;
            Legend leg = new Legend
            {
                LineLength = Settings.LegLineLength,
                Space = Settings.LegSpace,
                Position = legend ? Settings.LegPosition : Positions.None,
            };
            for (int k = 0; k < list.Count; k++)
            {
                Series s = list[k];
                // Overlaid waves are spread over the panel by WaveShiftRate: 0 overlays them, 2
                // spaces them evenly over the height.
                s.Shift = s.IsData ? ((nd - 1) / 2.0 - k) * step : 0;
                Plot.Attribute = s.Attr;
                if (s.X == null)
                {
                    DrawWave(g, s);
                }
                else
                {
                    DrawXY(g, s, IsPhase(gt));
                }
                string label = s.Label;
                if (s.IsData && Settings.MarksPeak && MarksPeakOf(gt))
                {
                    label += ": " + PeakAndUnit(MarkPeak(g, s, kind), yax.Unit);
                }
                leg.Labels.Add(label);
                leg.Attributes.Add(s.Attr);
            }
            Plot.XAxis = xax;

            if (list.Count > 0)
            {
                Plot.Legend = leg;
                Plot.PlotLegend(g);
            }
            if (title != null)
            {
                Plot.PlotTitle(g, title);
            }
            Plot.HasXLabel = true;
            Plot.HasYLabel = true;
        }

        /// <summary>
        /// A time history from sample First, thinned to about two samples a device pixel unless
        /// the interval is fixed.
        /// </summary>
        private void DrawWave(Graphics g, Series s)
        {
            int n = s.Last - s.First + 1;
            if (n < 2)
            {
                return;
            }
            double[] y = new double[n];
            for (int i = 0; i < n; i++)
            {
                y[i] = Clamp(s.Y[s.First + i] * s.YMult + s.Shift, Plot.YAxis);
            }
            double px = Plot.Width / 25.4 * g.DpiX * zoom;
            Plot.Interval = Settings.FixesWaveInterval ? Math.Max(1, Settings.WaveInterval) : Math.Max(1, (int)(n / (2 * px)));
            Plot.YData = y;
            Plot.Steps = n;
            Plot.Offset = 0;
            if (n / Plot.Interval >= 2)
            {
                Plot.PlotTimeHistory(g, Record.TimeInterval);
            }
            Plot.Interval = 1;
        }

        /// <summary>
        /// A line through the valid points: finite, positive on a log axis, and with phases wrapped
        /// into the 360 degree window of the axis.
        /// </summary>
        private void DrawXY(Graphics g, Series s, bool phase)
        {
            List<double> xs = new List<double>();
            List<double> ys = new List<double>();
            for (int i = s.First; i <= s.Last; i++)
            {
                double x = s.X[i] * s.XMult;
                double y = s.Y[i] * s.YMult;
                if (phase)
                {
                    y -= 360 * Math.Floor((y - Plot.YAxis.Min) / 360);
                }
                if (IsValid(x, Plot.XAxis) && IsValid(y, Plot.YAxis))
                {
                    xs.Add(Clamp(x, Plot.XAxis));
                    ys.Add(Clamp(y, Plot.YAxis));
                }
            }
            if (xs.Count < 2)
            {
                return;
            }
            Plot.XData = xs.ToArray();
            Plot.YData = ys.ToArray();
            Plot.Steps = xs.Count;
            if (phase)
            {
                Plot.PlotPhase(g);
            }
            else
            {
                Plot.PlotXY(g);
            }
        }

        /// <summary>
        /// Marks the peak of a series inside StartStep..EndStep (of the vector for orbits) and
        /// returns its value in display units.
        /// </summary>
        private double MarkPeak(Graphics g, Series s, Kinds kind)
        {
            double x, y, v;
            if (kind == Kinds.Orbit)
            {
                Peak2d p = Calc.PeakValue(s.X, s.Y, StartStep, EndStep);
                x = p.XValue * s.XMult;
                y = p.YValue * s.YMult;
                v = p.Value * s.YMult;
            }
            else
            {
                Peak p = Calc.PeakValue(s.Y, StartStep, EndStep);
                v = p.Value * s.YMult;
                y = v + s.Shift;
                x = s.X == null ? (p.At - s.First) * Record.TimeInterval : s.X[p.At] * s.XMult;
            }
            if (IsValid(x, Plot.XAxis) && IsValid(y, Plot.YAxis))
            {
                Plot.PlotMark(g, x, y);
            }
            return v;
        }

        private static bool IsValid(double v, Axis ax)
        {
            return !double.IsNaN(v) && !double.IsInfinity(v) && (!ax.ScalesInLog || v > 0);
        }

        /// <summary>
        /// Keeps far outliers within a hundred ranges (or six decades) of the axis, so the drawing
        /// surface never sees huge coordinates; the clip cuts them at the frame anyway.
        /// </summary>
        private static double Clamp(double v, Axis ax)
        {
            if (ax.ScalesInLog)
            {
                return Math.Min(Math.Max(v, ax.Min * 1e-6), ax.Max * 1e6);
            }
            double d = (ax.Max - ax.Min) * 100;
            return Math.Min(Math.Max(v, ax.Min - d), ax.Max + d);
        }

        private static double Round(double v, bool up)
        {
            if (v == 0 || double.IsNaN(v) || double.IsInfinity(v))
            {
                return v;
            }
            // Scales v to two digits before the point with exact powers of ten.
            int e = (int)Math.Floor(Math.Log10(Math.Abs(v))) - 1;
            double p = Math.Pow(10, Math.Abs(e));
            double d = e >= 0 ? v / p : v * p;
            d = up ? Math.Ceiling(d - 1e-9) : Math.Floor(d + 1e-9);
            return e >= 0 ? d * p : d / p;
        }
    }
}
