/*
 * Draws every graph type and report page from one analysed three-channel record into bitmaps and
 * checks what lands on them. The checks cover coloured data in the plot area, the index range the
 * viewer chose from the axis window, page sizes, orbit windows, axis fitting, title tokens and
 * two-digit rounding. Make runs the analyses and hands the viewer its settings and record. Draw
 * sets the graph type, sizes a white bitmap with PageSizeInPixel and has the viewer paint it,
 * after which StartStep, EndStep and DataLabels describe that drawing. HasColour converts
 * millimetres to pixels and looks for any pixel whose red, green and blue differ, which grey and
 * black ink never do.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using GraphTool;
using StrongMotion;
using ViewWave;
using Xunit;
using Record = StrongMotion.Record;

namespace Tests
{
    // The analyses reach Analysis.Wave's static tables.
    [Collection("Wave")]
    public class ViewerTests
    {
        /// <summary>
        /// A three-channel record analysed as MainForm.AnalyzeData does it, and a viewer set up as
        /// ShowGraph does. The legend is off, so the only coloured ink is the data.
        /// </summary>
        static Viewer Make()
        {
            // Each channel is a sine at 1.5, 2.5 or 3.5 Hz plus 50 times noise in -0.5 to 0.5, so
            // the channels differ from one another and their spectra are not single spikes.
            var acc = new double[3][];
            for (int c = 0; c < 3; c++)
            {
                acc[c] = Records.Sine(1000, 100, 1.5 + c, 100);
                var noise = Records.Noise(1000, c + 1);
                for (int i = 0; i < 1000; i++) acc[c][i] += 50 * noise[i];
            }
            Record rec = Records.Make(100, acc);
            var sets = new Settings { LegPosition = Positions.None };
            // This also fills RelChanPairs and Resp2dChanPairs, which the pairwise analyses below
            // take.
            sets.InitStrongMotionParams(rec);
            // The record takes the integration options from the settings before IntegrateAcc runs.
            rec.Integ = sets.Integ;
            rec.IntegrateAcc(0);
            // Fills Intensity, which the %i token reads later.
            rec.CalcIntensity();
            // A Parzen window of several bins, so the coherence falls below 1.
            var fset = new FourSettings(sets.Four) { TimeStart = 0, TimeLength = 10, ParzenWidth = 0.5 };
            Calc.FourierAnalysis(rec, fset, 0);
            var rset = new RespSettings(sets.Resp) { PeriodCount = 41 };
            Calc.ResponseAnalysis(rec, rset, 0);
            Calc.ResponseAnalysis2D(rec, rset, sets.Resp2dChanPairs);
            Calc.RelationAnalysis(rec, fset, sets.RelChanPairs);
            Calc.ResponseRatio(rec, rset, sets.RelChanPairs);
            // The viewer draws all three channels.
            return new Viewer(null) { Settings = sets, Record = rec, Fset = fset, Rset = rset, DrawChannels = new List<int> { 0, 1, 2 } };
        }

        static Bitmap Draw(Viewer view, Graph.Types gt)
        {
            // DrawGraph takes the type from CurrentGraphType, while the page size takes it as an
            // argument.
            view.Settings.CurrentGraphType = gt;
            Size size = view.PageSizeInPixel(gt);
            var bmp = new Bitmap(size.Width, size.Height);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.PageScale = 1;
                if (gt == Graph.Types.Report) view.DrawReport(g); else view.DrawGraph(g);
            }
            return bmp;
        }

        /// <summary>Whether a coloured (not grey) pixel lies inside the rectangle, given in mm.</summary>
        static bool HasColour(Bitmap bmp, float left, float top, float right, float bottom)
        {
            float k = Plot.MmToPixel;
            // The scan stays two pixels inside each side of the rectangle and stops at the bitmap
            // edge, so ink on the border itself is not counted.
            for (int y = (int)(top * k) + 2; y < Math.Min(bottom * k - 2, bmp.Height); y++)
                for (int x = (int)(left * k) + 2; x < Math.Min(right * k - 2, bmp.Width); x++)
                {
                    Color c = bmp.GetPixel(x, y);
                    if (c.R != c.G || c.G != c.B) return true;
                }
            return false;
        }

        /// <summary>
        /// Every graph type except Report, which is drawn by DrawReport and checked in its own
        /// test.
        /// </summary>
        public static IEnumerable<object[]> GraphTypes()
        {
            foreach (Graph.Types gt in Enum.GetValues(typeof(Graph.Types)))
                if (gt != Graph.Types.Report) yield return new object[] { gt };
        }

        [Theory, MemberData(nameof(GraphTypes))]
        public void EachGraphTypeDrawsItsDataAndTheRangeShowPeaksReads(Graph.Types gt)
        {
            Viewer view = Make();
            Settings sets = view.Settings;
            Record rec = view.Record;
            using (Bitmap bmp = Draw(view, gt))
            {
                SizeF page = view.PageSizeInMm(gt);
                bool drawn = HasColour(bmp, sets.MarginLeft, sets.MarginTop, page.Width - sets.MarginRight, page.Height - sets.MarginBottom);
                // Text and None draw no data, so their plot area must stay grey; every other type
                // must colour it.
                Assert.Equal(gt != Graph.Types.Text && gt != Graph.Types.None, drawn);
            }

            // The index range in view: every index inside the axis window, and none left out.
            string name = gt.ToString();
            double[] x = null;
            Axis ax = null;
            // Orbits, and the time-history types that come at or before Disp in Graph.Types, use
            // one time value per step.
            if (name.StartsWith("Orbit") || gt <= Graph.Types.Disp)
            {
                x = new double[rec.StepCount];
                for (int i = 0; i < x.Length; i++) x[i] = i * rec.TimeInterval;
                ax = sets.Axes["Time"];
                // An orbit draws one label, and each time history one per channel, three here.
                Assert.Equal(name.StartsWith("Orbit") ? 1 : 3, view.DataLabels.Count);
            }
            else if (gt == Graph.Types.AutoCor || gt == Graph.Types.CrossCor)
            {
                x = new double[rec.Frequencies.Length];
                // Lags are in sample steps, with zero lag at index Length/2.
                for (int i = 0; i < x.Length; i++) x[i] = (i - x.Length / 2) * rec.TimeInterval;
                // The expected auto-correlation axis starts at lag 0, while cross-correlation
                // keeps the TimeLag minimum.
                ax = new Axis(sets.Axes["TimeLag"]) { Min = gt == Graph.Types.AutoCor ? 0 : sets.Axes["TimeLag"].Min };
            }
            else if (Array.IndexOf(new[] { "Sa", "Sv", "Sd", "pSv", "Ve", "VepSv", "RespRatio" }, name.Replace("2D", "")) >= 0)
            {
                x = rec.Periods;
                ax = sets.Axes["Period"];
            }
            else if (gt != Graph.Types.Husid && gt != Graph.Types.SaSd && gt < Graph.Types.Report)
            {
                x = rec.Frequencies;
                ax = sets.Axes["Frequency"];
            }
            if (x != null)
            {
                double tol = 1e-9;
                // The range must be tight: both ends lie inside the axis window within 1e-9, and
                // each neighbour lies outside it unless the range reaches an end of the array.
                Assert.InRange(view.StartStep, 0, view.EndStep);
                Assert.InRange(x[view.StartStep], ax.Min - tol, ax.Max + tol);
                Assert.InRange(x[view.EndStep], ax.Min - tol, ax.Max + tol);
                Assert.True(view.StartStep == 0 || x[view.StartStep - 1] < ax.Min);
                Assert.True(view.EndStep == x.Length - 1 || x[view.EndStep + 1] > ax.Max);
                // ShowPeaks reads DataList[type][i] for each label.
                if (!name.StartsWith("Orbit")) Assert.Equal(rec.DataList[name].Count, view.DataLabels.Count);
            }
        }

        [Fact]
        public void PeriodAxisTakesTheFrequenciesOfItsPeriods()
        {
            Viewer view = Make();
            // With PlotsWithPeriod, the 0.5 to 2 s window is matched against 1/f. Frequencies rise
            // with index, so StartStep holds the longest period within 2 s and EndStep the
            // shortest at or above 0.5 s. For three channels the relation pairs are {2,0} and
            // {2,1}.
            view.Settings.PlotsWithPeriod = true;
            view.Settings.Axes["Period"].Min = 0.5;
            view.Settings.Axes["Period"].Max = 2;
            Draw(view, Graph.Types.FspRatioAmp).Dispose();
            double[] f = view.Record.Frequencies;
            Assert.InRange(1 / f[view.StartStep], 1.0, 2.0);
            Assert.True(1 / f[view.StartStep - 1] > 2);
            Assert.InRange(1 / f[view.EndStep], 0.5, 1.0);
            Assert.True(1 / f[view.EndStep + 1] < 0.5);
            // The spectral ratio of {x, y} is y over x, so y is named first.
            Assert.Equal(new[] { "ch1/ch3", "ch2/ch3" }, view.DataLabels);
        }

        /// <summary>
        /// At 100 Hz, All spans the whole 1000-step record, and Sync follows the Time axis, 2 to 6
        /// s giving steps 200 to 600. Fixed and Multi use OrbitTimeStart and OrbitTimeLength, 1 s
        /// for 4 s giving steps 100 to 500.
        /// </summary>
        [Theory]
        [InlineData(Viewer.OrbitModes.All, 0, 999)]
        [InlineData(Viewer.OrbitModes.Sync, 200, 600)]
        [InlineData(Viewer.OrbitModes.Fixed, 100, 500)]
        [InlineData(Viewer.OrbitModes.Multi, 100, 500)]
        public void OrbitModesChooseTheirTimeWindow(Viewer.OrbitModes mode, int start, int end)
        {
            Viewer view = Make();
            Settings sets = view.Settings;
            sets.OrbitMode = mode;
            sets.Axes["Time"].Min = 2;
            sets.Axes["Time"].Max = 6;
            sets.OrbitTimeStart = 1;
            sets.OrbitTimeLength = 4;
            sets.OrbitTimeInterval = 1;
            using (Bitmap bmp = Draw(view, Graph.Types.OrbitVel))
            {
                Assert.Equal(start, view.StartStep);
                Assert.Equal(end, view.EndStep);
                // Multi draws one small orbit a second, four in a row; the first holds data.
                float w = mode == Viewer.OrbitModes.Multi ? 4 * sets.OrbitSmallWidth + 3 * sets.GraphSpace : sets.OrbitLargeWidth;
                // The page is the margins plus the drawing width, rounded up to whole pixels.
                Assert.Equal((int)Math.Ceiling((sets.MarginLeft + w + sets.MarginRight) * Plot.MmToPixel), bmp.Width);
                float small = mode == Viewer.OrbitModes.Multi ? sets.OrbitSmallWidth : w;
                // Only the top-left orbit is checked for coloured data.
                Assert.True(HasColour(bmp, sets.MarginLeft, sets.MarginTop, sets.MarginLeft + small, sets.MarginTop + small));
            }
        }

        [Fact]
        public void PageHeightFollowsTheDrawnChannels()
        {
            Viewer view = Make();
            Settings sets = view.Settings;
            // The spectrum page is measured before DrawChannels changes and again afterwards,
            // showing its size does not follow the channel count.
            Size three = view.PageSizeInPixel(Graph.Types.Acc);
            Size spec = view.PageSizeInPixel(Graph.Types.FspAmp);
            view.DrawChannels = new List<int> { 1 };
            Size one = view.PageSizeInPixel(Graph.Types.Acc);

            Assert.Equal(three.Width, one.Width);
            // Each dropped channel removes one wave height and one gap, so dropping two removes
            // 2*(WaveHeight+GraphSpace) mm, within one pixel of rounding.
            Assert.InRange(three.Height - one.Height - 2 * (sets.WaveHeight + sets.GraphSpace) * Plot.MmToPixel, -1, 1);
            // A one-panel page is the top and bottom margins plus one wave height, rounded up.
            Assert.Equal((int)Math.Ceiling((sets.MarginTop + sets.WaveHeight + sets.MarginBottom) * Plot.MmToPixel), one.Height);
            Assert.Equal(spec, view.PageSizeInPixel(Graph.Types.FspAmp));
            // Overlaid waves share one panel.
            sets.OverlaysWaves = true;
            view.DrawChannels = new List<int> { 0, 1, 2 };
            // Three overlaid channels take the same height as one.
            Assert.Equal(one, view.PageSizeInPixel(Graph.Types.Acc));
        }

        [Fact]
        public void UnfixedAxesFitTheDataAndFixedOnesStay()
        {
            Viewer view = Make();
            Settings sets = view.Settings;
            Draw(view, Graph.Types.Acc).Dispose();
            double peak = 0;
            foreach (double[] a in view.Record.DataList["Acc"]) foreach (double v in a) peak = Math.Max(peak, Math.Abs(v));
            // An unfixed Acc axis is fitted to RoundUp of the largest absolute sample and made
            // symmetric about zero.
            Assert.Equal(view.RoundUp(peak), sets.Axes["Acc"].Max);
            Assert.Equal(-sets.Axes["Acc"].Max, sets.Axes["Acc"].Min);

            // A log axis keeps its three decades.
            Draw(view, Graph.Types.FspAmp).Dispose();
            // The fitted log axis spans a factor of 1000 from minimum to maximum.
            Assert.Equal(1000, sets.Axes["FspAmp"].Max / sets.Axes["FspAmp"].Min, 6);

            // FixesScale stops the fitting, so the 50 set here survives the next draw.
            sets.Axes["Acc"].FixesScale = true;
            sets.Axes["Acc"].Max = 50;
            sets.Axes["Acc"].Min = -50;
            Draw(view, Graph.Types.Acc).Dispose();
            Assert.Equal(50, sets.Axes["Acc"].Max);
        }

        [Theory]
        [InlineData(0, "Sensor")]
        [InlineData(2, "Channel")]
        [InlineData(3, "Present")]
        public void ReportPageDrawsItsPanels(int index, string type)
        {
            Viewer view = Make();
            Settings sets = view.Settings;
            sets.CurrentReportIndex = index;
            Report rep = sets.Reports[index];
            Assert.Equal(type, rep.Type.ToString());
            using (Bitmap bmp = Draw(view, Graph.Types.Report))
            {
                foreach (Graph gr in rep.Graphs)
                {
                    // Every panel except Text must show coloured pixels within its own rectangle,
                    // given in mm.
                    if (gr.Type != Graph.Types.Text)
                        Assert.True(HasColour(bmp, gr.Left, gr.Top, gr.Left + gr.Width, gr.Top + gr.Height), gr.Type.ToString());
                }
                // The three channels of a sensor stack in each time-history panel.
                if (index == 0)
                {
                    // The third channel's panel starts two panel heights and two gaps below the
                    // first, using panels 18 mm high from 5 mm down and 15 to 155 mm across.
                    Assert.True(HasColour(bmp, 15, 5 + 2 * (18 + sets.GraphSpace), 155, 5 + 3 * 18 + 2 * sets.GraphSpace));
                    // The sensor page ends at the furthest panel edges, 155 and 238 mm, plus the
                    // right and bottom margins.
                    Assert.Equal(new SizeF(155 + sets.MarginRight, 238 + sets.MarginBottom), view.PageSizeInMm(Graph.Types.Report));
                }
            }
        }

        [Fact]
        public void ExpandMessageFillsItsTokens()
        {
            Viewer view = Make();
            Record rec = view.Record;
            rec.Station = new Station { Code = "ABC", Name = "Hill" };
            rec.StartTime = new DateTime(2024, 1, 2, 3, 4, 5);

            // %r is the start time as yyyy/MM/dd HH:mm:ss, %C the station code, %S its name, and
            // %i the first channel's intensity to one decimal.
            Assert.Equal("2024/01/02 03:04:05 at ABC: Hill, Intensity: " + rec.Intensity[0].ToString("0.0"),
                view.ExpandMessage("%r at %C: %S, Intensity: %i"));
            // Default titles carry tokens too: the Fourier title fills in the 0 to 10 s window and
            // the 0.5 Hz Parzen width, and the VepSv title fills in 0.1 and 0.05.
            Assert.Equal("Fourier Amplitude (t=0-10s, parz.=" + 0.5 + "Hz)", view.ExpandMessage(view.Settings.GraphTitles["FspAmp"]));
            Assert.Equal("Ve(" + 0.1 + ")/pSv(" + 0.05 + ")", view.ExpandMessage(view.Settings.GraphTitles["VepSv"]));
            view.Rset.IsMultiDamping = true;
            // Once multi-damping is on, %h lists the damping ratios joined by commas.
            Assert.Equal("(h=" + string.Join(",", view.Rset.MultiDampingRatios) + ")", view.ExpandMessage("(h=%h)"));
        }

        [Theory]
        // ScaleAmpAxis narrows 0.01..10 toward 0.011..9, and widens 1000 to 1100.
        [InlineData(10 * 0.9, false, 9)]
        [InlineData(0.01 * 1.1, true, 0.011)]
        [InlineData(1000 * 1.1, true, 1100)]
        [InlineData(1000 * 0.9, false, 900)]
        [InlineData(1234, true, 1300)]
        [InlineData(1.87, false, 1.8)]
        [InlineData(0.0123, true, 0.013)]
        public void RoundsToTwoSignificantDigits(double v, bool up, double expected)
        {
            // RoundUp and RoundDown keep two significant digits: 1234 rounds up to 1300, 1.87 down
            // to 1.8, and 0.0123 up to 0.013.
            Viewer view = new Viewer(null);
            Assert.Equal(expected, up ? view.RoundUp(v) : view.RoundDown(v));
        }
    }
}
