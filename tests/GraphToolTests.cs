/*
 * Draws GraphTool's Plot and Figure routines on white bitmaps and checks chosen pixel regions for
 * ink, which tests the layout without comparing whole images. Plot and Figure are set up through
 * static properties, so each test sets everything it draws with, and Offset is put back to 0 after
 * use. Draw gives the canvas, Ink tests one rectangle for a pixel of a given colour, and InkBox
 * finds the bounding box of all non-white pixels.
 */
using System;
using System.Drawing;
using GraphTool;
using Xunit;
using Attribute = GraphTool.Attribute;

namespace Tests
{
    public class GraphToolTests
    {
        /// <summary>
        /// A new Bitmap starts fully transparent with zero colour channels, which Inked would count
        /// as ink, so it is cleared to white before drawing.
        /// </summary>
        static Bitmap Draw(int w, int h, Action<Graphics> draw)
        {
            Bitmap bmp = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                draw(g);
            }
            return bmp;
        }

        // Whether any pixel of the rectangle (x0..x1, y0..y1) has ink of the colour test.
        static bool Ink(Bitmap bmp, int x0, int y0, int x1, int y1, Func<Color, bool> test)
        {
            // Both ends are inclusive, so (49, 60, 51, 60) checks three pixels on one row.
            for (int x = x0; x <= x1; x++)
                for (int y = y0; y <= y1; y++)
                    if (test(bmp.GetPixel(x, y))) return true;
            return false;
        }

        /// <summary>
        /// Loose bounds let antialiased edges of a red line still count as red. Inked ignores faint
        /// pixels with every channel at 200 or above.
        /// </summary>
        static bool Red(Color c) => c.R > 200 && c.G < 80 && c.B < 80;
        static bool Inked(Color c) => c.R < 200 || c.G < 200 || c.B < 200;

        static Rectangle InkBox(Bitmap bmp)
        {
            // Starts from inverted extremes that any ink narrows. Right and Bottom are one past
            // the last ink pixel, as Rectangle expects. With no ink the result has negative width
            // and height.
            int x0 = bmp.Width, y0 = bmp.Height, x1 = -1, y1 = -1;
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (Inked(bmp.GetPixel(x, y)))
                    {
                        x0 = Math.Min(x0, x); x1 = Math.Max(x1, x);
                        y0 = Math.Min(y0, y); y1 = Math.Max(y1, y);
                    }
            return Rectangle.FromLTRB(x0, y0, x1 + 1, y1 + 1);
        }

        /// <summary>
        /// The plot area spans x 50 to 250 and y 10 to 110. 101 samples at 0.1 s cover 0 to 10 s
        /// over the full width, and y = 0.5 of -1 to 1 maps to 10 + 0.25 × 100 = 35.
        /// </summary>
        [Fact]
        public void PlotDrawsTimeHistoryAndXYInsideTheirAxes()
        {
            Plot.Origin = new PointF(50, 10);
            Plot.Size = new SizeF(200, 100);
            Plot.XAxis = new Axis(0, 10, 0, 0, "Time", "s", false, false, true, false);
            Plot.YAxis = new Axis(-1, 1, 0, 0, "Acc", "gal", false, false, true, false);
            Plot.Attribute = new Attribute(1f, System.Drawing.Drawing2D.DashStyle.Solid, Color.Red, Color.Transparent);
            Plot.Steps = 101;
            Plot.YData = new double[101];
            for (int i = 0; i < 101; i++) Plot.YData[i] = 0.5;
            Bitmap th = Draw(300, 160, g => { Plot.PlotFrame(g, true); Plot.PlotTimeHistory(g, 0.1); });
            // y = 0.5 lies a quarter of the height below the top; the frame is drawn, and tick
            // labels sit left of and below it.
            Assert.True(Ink(th, 60, 34, 240, 36, Red));
            Assert.False(Ink(th, 60, 40, 240, 110, Red));
            // The left border lies at x = 50. Tick labels are looked for in the margin to its left
            // (x 0 to 48) and in the strip below the bottom edge (y 112 and down).
            Assert.True(Ink(th, 49, 60, 51, 60, Inked));
            Assert.True(Ink(th, 0, 10, 48, 110, Inked));
            Assert.True(Ink(th, 50, 112, 250, 159, Inked));
            // From Offset on, samples 50 to 99 stay in place in the right half.
            Plot.Offset = 50;
            Bitmap off = Draw(300, 160, g => Plot.PlotTimeHistory(g, 0.1));
            Plot.Offset = 0;
            // With Offset 50, the first drawn sample sits at 5 s, that is x = 50 + 5 / 10 × 200 =
            // 150, so red appears only from there on.
            Assert.True(Ink(off, 155, 34, 240, 36, Red));
            Assert.False(Ink(off, 60, 34, 145, 36, Red));

            Plot.XData = new double[] { 0, 10 };
            Plot.YData = new double[] { -1, 1 };
            Plot.Steps = 2;
            Bitmap xy = Draw(300, 160, g => { Plot.PlotFrame(g); Plot.PlotXY(g); });
            // The diagonal from the bottom-left to the top-right corner passes the centre.
            Assert.True(Ink(xy, 149, 59, 151, 61, Red));
            Assert.False(Ink(xy, 60, 20, 120, 50, Red));
        }

        [Fact]
        public void PlotPhaseWrapsThroughTheTopBetweenTheTwoPoints()
        {
            // 1 px per degree; 170° to −170° is a rise of 20° through the top edge, half-way
            // between the two points (x = 160); the line then goes on through −170° itself.
            Plot.Origin = Figure.Origin = new PointF(10, 10);
            // 300 px over 0 to 3 Hz gives 100 px per Hz, and 360 px over -180° to 180° gives 1 px
            // per degree. The points sit at x 10, 110, 210 and 310, with 170° at y 20 and -170° at
            // y 360.
            Plot.Size = Figure.Size = new SizeF(300, 360);
            Plot.XAxis = Figure.XAxis = new Axis(0, 3, 0, 0, "f", "Hz", false, false, true, false);
            Plot.YAxis = Figure.YAxis = new Axis(-180, 180, 0, 0, "Phase", "deg", false, false, true, false);
            Plot.XData = Figure.XData = new double[] { 0, 1, 2, 3 };
            Plot.YData = Figure.YData = new double[] { 150, 170, -170, -100 };
            Plot.Steps = Figure.Steps = 4;
            // Plot and Figure get the same settings, so both phase routines must pass the same
            // pixel checks.
            foreach (Action<Graphics> phase in new Action<Graphics>[] { Plot.PlotPhase, Figure.PlotPhase })
            {
                Bitmap bmp = Draw(330, 380, phase);
                // The rise goes from (110, 20) to the top edge at (160, 10), then goes on from the
                // bottom edge at (160, 370) to (210, 360). The empty band at the lower left shows
                // there is no vertical jump across the whole plot.
                Assert.True(Ink(bmp, 130, 10, 150, 16, Inked));
                Assert.True(Ink(bmp, 180, 362, 200, 368, Inked));
                Assert.False(Ink(bmp, 10, 340, 150, 375, Inked));
            }
        }

        [Fact]
        public void MiddleCenterMessageIsDrawnCentred()
        {
            RectangleF rect = new RectangleF(0, 0, 300, 200);
            foreach (Action<Graphics> msg in new Action<Graphics>[] {
                g => Plot.PlotMessage(g, rect, "WWWW", Positions.MiddleCenter),
                g => Figure.PlotMessage(g, rect, "WWWW", Positions.MiddleCenter) })
            {
                Rectangle box = InkBox(Draw(300, 200, msg));
                // The centre of the ink box must lie within 10 px of the rectangle's centre at
                // (150, 100), for both Plot and Figure.
                Assert.InRange(box.Left + box.Width / 2, 140, 160);
                Assert.InRange(box.Top + box.Height / 2, 90, 110);
            }
            // TopLeft starts at the corner, BottomRight ends at the far one.
            Rectangle tl = InkBox(Draw(300, 200, g => Figure.PlotMessage(g, rect, "WWWW", Positions.TopLeft)));
            Rectangle br = InkBox(Draw(300, 200, g => Figure.PlotMessage(g, rect, "WWWW", Positions.BottomRight)));
            // Each corner alignment is allowed a 20 px margin from its own corner.
            Assert.True(tl.Left < 20 && tl.Top < 20 && br.Right > 280 && br.Bottom > 180);
        }

        [Fact]
        public void FigureFrameFromZeroLabelsPlainNumbers()
        {
            Figure.Origin = new PointF(80, 10);
            Figure.Size = new SizeF(200, 100);
            Figure.XAxis = new Axis(0, 10, 0, 0, "", "", false, false, true, false);
            Figure.YAxis = new Axis(0, 10, 0, 0, "", "", false, false, true, false);
            Bitmap bmp = Draw(300, 160, Figure.PlotFrame);
            // Labels "0" … "10" stay close to the axis; "0.0e+0" would reach far to the left.
            Assert.True(Ink(bmp, 60, 10, 78, 110, Inked));
            Assert.False(Ink(bmp, 0, 0, 55, 159, Inked));
        }
    }
}
