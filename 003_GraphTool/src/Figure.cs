/*
 * Draws a graph onto a GDI+ Graphics through static methods that share one plot rectangle (Left,
 * Top, Width, Height), two Axis ranges, the XData/YData arrays and the settings in the options
 * part of this class, so these must be set before any Plot call. Each plotter maps data to page
 * coordinates with a linear or log10 scale chosen per axis, measuring Y down from YAxis.Max
 * because page Y grows downward. PlotFrame fills the background, calls the horizontal and vertical
 * axis plotters for ticks, grid and numbers, then draws the border. The curve plotters wrap their
 * drawing in ClipOn/ClipOff and pass point arrays to PolyLine or PolyMark, which build a
 * GraphicsPath; PolyLine turns dashed styles into separate solid sub-paths. PlotDiagonalAxis and
 * PlotSaSdPeriods add sloped reference lines on top of the plot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GraphTool
{
    public static partial class Figure
    {
        #region Constants

        /// <summary>
        /// Threshold on the drawn length of one factor-of-2 step on a log axis: log10(2) times the
        /// per-decade scale is compared with it, selecting logTicks[0] (only 1 is major) below it
        /// and logTicks[1] (1, 2, 5 major) otherwise. Example: 60 drawing units per decade gives
        /// 0.301 × 60 ≈ 18 ≥ 12, so 1, 2 and 5 get major ticks.
        /// </summary>
        private const double LOGTICKTHRESH = 12;
        private const double PI2 = 2.0 * Math.PI;
        /// <summary>
        /// 72 points per inch over 25.4 mm per inch; POINT2MM turns a font size in points into
        /// drawing units.
        /// </summary>
        private const float MM2POINT = 72 / 25.4f;
        private const float POINT2MM = 1 / MM2POINT;
        /// <summary>
        /// 96 pixels per inch over 25.4 mm per inch, exposed through MmToPixel and PixelToMm.
        /// </summary>
        private const float MM2PIXEL = 96 / 25.4f;
        private const float PIXEL2MM = 1 / MM2PIXEL;
        /// <summary>
        /// Divisor applied to the acons factor when the acceleration unit in DisplayUnits[0] is "g"
        /// or "G".
        /// </summary>
        private const double GRAVITY = 980.665;

        #endregion Constants

        #region Private Members

        /// <summary>
        /// ClipOn grows the clip rectangle by this amount on all four sides; for example, a 100 ×
        /// 80 plot is clipped to 101 × 81.
        /// </summary>
        private static float clipMargin = 0.5f;          // is larger than line buffer (0.5 mm) for clipping
        /// <summary>
        /// Digits within a decade that count as major on a log axis, indexed by the 0/1 type
        /// computed from LOGTICKTHRESH; a digit outside the chosen set gets a minor tick.
        /// </summary>
        private static int[][] logTicks = new int[][] {new int[] {1}, new int[] {1, 2, 5}, new int[] {1, 2, 3, 4, 5, 6, 7, 8, 9}};
        /// <summary>
        /// Periods that PlotSaSdPeriods draws, one line each, labelled with an "s" suffix;
        /// non-positive entries are skipped there.
        /// </summary>
        private static double[] prdsSaSd = new double[] {0.2, 0.5, 1.0, 2.0, 5.0};

        #endregion Private Members

        #region Public Members

        public static Color BackColor { get; set; }
        /// <summary>
        /// Index 0 is read as the acceleration unit and index 2 as the length unit by
        /// PlotDiagonalAxis and PlotSaSdPeriods, so the array needs at least three entries when
        /// either runs.
        /// </summary>
        public static string[] DisplayUnits { get; set; }
        /// <summary>
        /// None, Major or Full; decides which ticks also get grid lines in the axis plotters and
        /// PlotDiagonalAxis.
        /// </summary>
        public static GridTypes GridType { get; set; }
        public static Legend Legend { get; set; }

        #endregion Public Members

        #region Public Properties

        public static float Left { get; set; }
        public static float Top { get; set; }
        public static float Width { get; set; }
        public static float Height { get; set; }
        public static Axis XAxis { get; set; }
        public static Axis YAxis { get; set; }
        public static double[] XData { get; set; }
        public static double[] YData { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Packs Left and Top; setting it moves the plot rectangle without changing Width or
        /// Height.
        /// </summary>
        public static PointF Origin
        {
            get { return new PointF(Left, Top); }
            set
            {
                Left = value.X;
                Top = value.Y;
            }
        }

        /// <summary>
        /// Returns the same array instance as the private field, so changing its elements changes
        /// what PlotSaSdPeriods draws.
        /// </summary>
        public static double[] PeriodsSaSd
        {
            get { return prdsSaSd; }
            set { prdsSaSd = value; }
        }

        public static float MmToPixel { get { return MM2PIXEL; } }
        public static float PixelToMm { get { return PIXEL2MM; } }

        /// <summary>
        /// Packs Width and Height; setting it resizes the plot rectangle and keeps Left and Top.
        /// </summary>
        public static SizeF Size
        {
            get { return new SizeF(Width, Height); }
            set
            {
                Width = value.Width;
                Height = value.Height;
            }
        }

        /// <summary>
        /// Draws two families of diagonal grid lines over a log–log plot. The first joins points
        /// where X·Y/2π equals d·10^p and is labelled in DisplayUnits[2]; the second joins points
        /// where 2π·Y/X·acons equals d·10^p and is labelled in DisplayUnits[0]. Each line's ends
        /// are found where it meets the rectangle's edges, each end gets a tick pointing inward,
        /// and lines with d = 1 get a label rotated to ±45°. Both axes are read on log scales, so
        /// their Min values must be positive.
        /// </summary>
        public static void PlotDiagonalAxis(Graphics g)
        {
            // Drawing units per decade on each axis; their ratio sets the page slope of the
            // diagonals.
            double rx = Width / Math.Log10(XAxis.Max / XAxis.Min);
            double ry = Height / Math.Log10(YAxis.Max / YAxis.Min);
            // Tick density is judged on the vertical scale alone and applied to both families.
            int typ = (Math.Log10(2) * ry < LOGTICKTHRESH) ? 0 : 1;
            // Unit vector of (rx, ry); its components, swapped, scale the end-tick offsets.
            // Example: rx = ry gives 0.707 for each, so a major tick of height 1 moves about 0.707
            // in X and in Y.
            double len = Math.Sqrt(rx * rx + ry * ry);
            double vx = rx / len;
            double vy = ry / len;
            float tx = (float)(MinorTickHeight * vy);
            float ty = (float)(MinorTickHeight * vx);
            float mx = (float)(MajorTickHeight * vy);
            float my = (float)(MajorTickHeight * vx);
            double lv, ylo, yup, xld, xud, yld, yud;
            float slex, sley, slxu, slyu;
            int sgn;
            string num;
            StringFormat sfrm = new StringFormat();
            sfrm.Alignment = StringAlignment.Far;
            sfrm.LineAlignment = StringAlignment.Far;
            FontStyle fs = FontStyle.Regular;
            if (DiagFont.Bold)
                fs |= FontStyle.Bold;
            if (DiagFont.Italic)
                fs |= FontStyle.Italic;
            // Clips to the exact rectangle, without clipMargin, replacing any earlier clip;
            // ResetClip at the end removes it.
            g.SetClip(new RectangleF(Left, Top, Width, Height));
            // Created outside a using block and disposed by hand after the pens and brush are
            // released.
            Font font = new Font(DiagFont.Name, DiagFont.Point * g.PageScale, fs);
            using (Pen gridAttributePen = new Pen(GridAttribute.LineColor, GridAttribute.LineWidth))
            using (Pen axisAttributePen = new Pen(AxisAttribute.LineColor, AxisAttribute.LineWidth))
            using (SolidBrush fontBrush = new SolidBrush(DiagFont.Color))
            {
                // Label height in drawing units, used to pull a label off a line end that lies on
                // the right or top edge.
                float fh = font.Size * POINT2MM;
                gridAttributePen.DashStyle = GridAttribute.LineStyle;
                gridAttributePen.LineJoin = LineJoin.Miter;
                // Range of X·Y/2π over the rectangle: smallest at the lower-left corner, largest
                // at the upper-right. Example: X 0.1–10 and Y 1–100 give about 0.0159 to 159.
                ylo = YAxis.Min * XAxis.Min / PI2;
                yup = YAxis.Max * XAxis.Max / PI2;
                // Decades that span that range; only values strictly inside it are drawn, so a
                // line passing exactly through a corner is skipped.
                int iylo = (int)Math.Floor(Math.Log10(ylo));
                int iyup = (int)Math.Ceiling(Math.Log10(yup));
                bool onlyOne = true;
                for (int p = iylo; p <= iyup; p++)
                {
                    for (int d = 1; d <= 9; d++)
                    {
                        lv = Math.Pow(10.0, p) * d;
                        if (lv > ylo && lv < yup)
                        {
                            // Left end on the X = XAxis.Min edge unless that point lies above
                            // YAxis.Max, in which case the line enters through the top edge at X =
                            // lv·2π / YAxis.Max.
                            yld = (float)(lv / XAxis.Min * PI2);
                            if (yld < YAxis.Max)
                            {
                                xld = XAxis.Min;
                            }
                            else
                            {
                                yld = YAxis.Max;
                                xld = lv / yld * PI2;
                            }
                            // Right end on the X = XAxis.Max edge while that point is above
                            // YAxis.Min (sgn = 1 shifts the label); otherwise the line leaves
                            // through the bottom edge (sgn = 0, no shift).
                            yud = lv / XAxis.Max * PI2;
                            if (yud > YAxis.Min)
                            {
                                xud = XAxis.Max;
                                sgn = 1;
                            }
                            else
                            {
                                yud = YAxis.Min;
                                xud = lv / yud * PI2;
                                sgn = 0;
                            }
                            // Page positions of both ends on the log scales, with Y measured down
                            // from YAxis.Max.
                            slex = Left + (float)(Math.Log10(xld / XAxis.Min) * rx);
                            sley = Top + (float)(Math.Log10(YAxis.Max / yld) * ry);
                            slxu = Left + (float)(Math.Log10(xud / XAxis.Min) * rx);
                            slyu = Top + (float)(Math.Log10(YAxis.Max / yud) * ry);
                            // Under Major, digits in the chosen major set get a grid line and long
                            // end ticks; under Full every line does; all other lines, including
                            // every line under None, get only short end ticks and no grid line.
                            if ((GridType == GridTypes.Major && Array.IndexOf(logTicks[typ], d) >= 0)
                                || GridType == GridTypes.Full)
                            {
                                g.DrawLine(gridAttributePen, slex, sley, slxu, slyu);
                                g.DrawLine(axisAttributePen, slex, sley, slex + mx, sley + my);
                                g.DrawLine(axisAttributePen, slxu - mx, slyu - my, slxu, slyu);
                            }
                            else
                            {
                                g.DrawLine(axisAttributePen, slex, sley, slex + tx, sley + ty);
                                g.DrawLine(axisAttributePen, slxu - tx, slyu - ty, slxu, slyu);
                            }
                            // Only powers of ten are labelled; the first label that fits carries
                            // the unit in parentheses, and later ones show just the number.
                            if (d == 1)
                            {
                                slxu -= sgn * fh;
                                slyu -= sgn * fh;
                                num = lv.ToString();
                                if (onlyOne)
                                {
                                    num += "(" + DisplayUnits[2] + ")";
                                }
                                SizeF ms = g.MeasureString(num, font);
                                // A string rotated 45° spans about 0.707 of its width in X and in
                                // Y; a label is drawn only if that extent stays right of the left
                                // edge and below the top edge.
                                float hf = ms.Width * 0.7f;
                                if (slxu - hf > Left && slyu - hf > Top)
                                {
                                    // The transform places the label's far corner at the line end
                                    // and turns it along the line; it is reset before anything
                                    // else is drawn.
                                    g.TranslateTransform(slxu, slyu);
                                    g.RotateTransform(45);
                                    g.DrawString(num, font, fontBrush, 0, 0, sfrm);
                                    g.ResetTransform();
                                    onlyOne = false;
                                }
                            }
                        }
                    }
                }
                // Scale for the second family: 100 when the length unit is "m", then divided by
                // GRAVITY for "g"/"G" or by 100 for "m/s²"/"m/s/s"; other unit names leave it as
                // is. Example: "m" with "m/s²" gives 100 / 100 = 1.
                double acons = (DisplayUnits[2] == "m") ? 100 : 1;
                switch (DisplayUnits[0])
                {
                    case "g":
                    case "G":
                        acons /= GRAVITY;
                        break;

                    case "m/s²":
                    case "m/s/s":
                        acons /= 100.0;
                        break;
                }
                // Range of 2π·Y/X·acons over the rectangle: smallest at the lower-right corner,
                // largest at the upper-left.
                ylo = YAxis.Min / XAxis.Max * PI2 * acons;
                yup = YAxis.Max / XAxis.Min * PI2 * acons;
                iylo = (int)Math.Floor(Math.Log10(ylo));
                iyup = (int)Math.Ceiling(Math.Log10(yup));
                onlyOne = true;
                for (int p = iylo; p <= iyup; p++)
                {
                    for (int d = 1; d <= 9; d++)
                    {
                        lv = Math.Pow(10.0, p) * d;
                        if (lv > ylo && lv < yup)
                        {
                            // Left end on the X = XAxis.Min edge unless that point lies below
                            // YAxis.Min; then the line starts on the bottom edge.
                            yld = lv * XAxis.Min / PI2 / acons;
                            if (yld > YAxis.Min)
                            {
                                xld = XAxis.Min;
                            }
                            else
                            {
                                yld = YAxis.Min;
                                xld = yld / lv * PI2 * acons;
                            }
                            // Right end on the X = XAxis.Max edge while below YAxis.Max; otherwise
                            // it leaves through the top edge and sgn = 1 shifts its label left and
                            // down into the plot.
                            yud = lv * XAxis.Max / PI2 / acons;
                            if (yud < YAxis.Max)
                            {
                                xud = XAxis.Max;
                                sgn = 0;
                            }
                            else
                            {
                                yud = YAxis.Max;
                                xud = yud / lv * PI2 * acons;
                                sgn = 1;
                            }
                            slex = Left + (float)(Math.Log10(xld / XAxis.Min) * rx);
                            sley = Top + (float)(Math.Log10(YAxis.Max / yld) * ry);
                            slxu = Left + (float)(Math.Log10(xud / XAxis.Min) * rx);
                            slyu = Top + (float)(Math.Log10(YAxis.Max / yud) * ry);
                            if ((GridType == GridTypes.Major && Array.IndexOf(logTicks[typ], d) >= 0)
                                || GridType == GridTypes.Full)
                            {
                                g.DrawLine(gridAttributePen, slex, sley, slxu, slyu);
                                // The Y offsets change sign from the first family because these
                                // lines rise to the right on the page.
                                g.DrawLine(axisAttributePen, slex, sley, slex + mx, sley - my);
                                g.DrawLine(axisAttributePen, slxu - mx, slyu + my, slxu, slyu);
                            }
                            else
                            {
                                g.DrawLine(axisAttributePen, slex, sley, slex + tx, sley - ty);
                                g.DrawLine(axisAttributePen, slxu - tx, slyu + ty, slxu, slyu);
                            }
                            if (d == 1)
                            {
                                slxu -= sgn * fh;
                                slyu += sgn * fh;
                                num = lv.ToString();
                                if (onlyOne)
                                {
                                    num += "(" + DisplayUnits[0] + ")";
                                }
                                SizeF ms = g.MeasureString(num, font);
                                float hf = ms.Width * 0.7f;
                                // The label is dropped if its rotated extent would cross the left
                                // or bottom edge.
                                if (slxu - hf > Left && slyu + hf < Top + Height)
                                {
                                    g.TranslateTransform(slxu, slyu);
                                    g.RotateTransform(-45);
                                    g.DrawString(num, font, fontBrush, 0, 0, sfrm);
                                    g.ResetTransform();
                                    onlyOne = false;
                                }
                            }
                        }
                    }
                }
            }
            // Released only after the drawing loops finish, then the clip set at the start is
            // cleared.
            font.Dispose();
            g.ResetClip();
        }

        /// <summary>
        /// Paints the frame in back-to-front order so the axes, grid and numbers stay on top of the
        /// background fill. With HasBoundary off there is no fill and no border, and the axis style
        /// is used to draw only the bottom and left edges.
        /// </summary>
        public static void PlotFrame(Graphics g)
        {
            if (HasBoundary)
            {
                if (BackColor != Color.Transparent)
                {
                    using (SolidBrush brush = new SolidBrush(BackColor))
                    {
                        g.FillRectangle(brush, Left, Top, Width, Height);
                    }
                }
            }

            PlotHorizontalAxis(g);
            PlotVerticalAxis(g);

            if (HasBoundary)
            {
                // A null or transparent FrameAttribute leaves the border undrawn.
                if (FrameAttribute != null && FrameAttribute.LineColor != Color.Transparent)
                {
                    using (Pen pen = new Pen(FrameAttribute.LineColor, FrameAttribute.LineWidth))
                    {
                        pen.DashStyle = FrameAttribute.LineStyle;
                        pen.LineJoin = LineJoin.Miter;
                        g.DrawRectangle(pen, Left, Top, Width, Height);
                    }
                }
            }
            else
            {
                using (Pen pen = new Pen(AxisAttribute.LineColor, AxisAttribute.LineWidth))
                {
                    pen.LineJoin = LineJoin.Miter;
                    pen.DashStyle = AxisAttribute.LineStyle;
                    g.DrawLine(pen, Left, Top + Height, Left + Width, Top + Height);
                    g.DrawLine(pen, Left, Top + Height, Left, Top);
                }
            }
        }

        /// <summary>
        /// Sizes a box from the widest and tallest entries, places it in the plot rectangle by the
        /// horizontal and vertical bits of Legend.Position, optionally fills and frames it, and
        /// then draws one row per label with its sample line. Legend.Attributes is indexed for each
        /// label while LineLength &gt; 0, so it needs at least as many entries as Labels then.
        /// </summary>
        public static void PlotLegend(Graphics g)
        {
            if (Legend.Position == Positions.None) return;

            float mx = 0;
            float my = 0;
            float x = Left;
            float y = Top;
            int num = Legend.Labels.Count;
            // 1 when framed, so Space pads the inside of the box only when a frame is drawn.
            int f = (Legend.HasFrame) ? 1 : 0;
            StringFormat sfrm = new StringFormat();
            sfrm.Alignment = StringAlignment.Near;
            sfrm.LineAlignment = StringAlignment.Center;
            FontStyle fs = FontStyle.Regular;
            if (LegendFont.Bold)
                fs |= FontStyle.Bold;
            if (LegendFont.Italic)
                fs |= FontStyle.Italic;
            using (Font font = new Font(LegendFont.Name, LegendFont.Point * g.PageScale, fs))
            {
                for (int i = 0; i < num; i++)
                {
                    SizeF ms = g.MeasureString(Legend.Labels[i], font);
                    // Only rows that will draw a sample line reserve LineLength in the width.
                    if (Legend.LineLength > 0 && Legend.Attributes[i].LineWidth > 0)
                    {
                        ms.Width += Legend.LineLength;
                    }

                    mx = Math.Max(mx, ms.Width);
                    my = Math.Max(my, ms.Height);
                }

                // Example: Space 2, framed, widest entry 30, row height 5 and 3 labels give a 34 ×
                // 19 box.
                float wl = Legend.Space * f * 2 + mx;
                float hl = my * num + Legend.Space * f * 2;
                // Masking with Right keeps the horizontal bits of Position (and Bottom below keeps
                // the vertical bits); anything other than Center or Right falls to the left.
                switch (Legend.Position & Positions.Right)
                {
                    case Positions.Center:
                        {
                            x = Left + (Width - wl) / 2;
                            break;
                        }

                    case Positions.Right:
                        {
                            // Right and bottom placements keep a Space gap from the plot edge, as
                            // the left and top defaults do.
                            x = Left + Width - wl - Legend.Space;
                            break;
                        }

                    default:
                        {
                            x = Left + Legend.Space;
                            break;
                        }
                }

                switch (Legend.Position & Positions.Bottom)
                {
                    case Positions.Middle:
                        {
                            y = Top + (Height - hl) / 2;
                            break;
                        }

                    case Positions.Bottom:
                        {
                            y = Top + Height - hl - Legend.Space;
                            break;
                        }

                    default:
                        {
                            y = Top + Legend.Space;
                            break;
                        }
                }

                if (Legend.HasFrame)
                {
                    if (LegendAttribute.FillColor != Color.Transparent)
                    {
                        using (SolidBrush brush = new SolidBrush(LegendAttribute.FillColor))
                        {
                            g.FillRectangle(brush, x, y, wl, hl);
                        }
                    }

                    if (LegendAttribute != null && LegendAttribute.LineColor != Color.Transparent)
                    {
                        using (Pen pen = new Pen(LegendAttribute.LineColor, LegendAttribute.LineWidth))
                        {
                            pen.DashStyle = LegendAttribute.LineStyle;
                            pen.LineJoin = LineJoin.Miter;
                            g.DrawRectangle(pen, x, y, wl, hl);
                        }
                    }
                }

                // The sample line starts at the inner padding and runs LineLength; its Y is set
                // per row to the row's centre.
                PointF[] pnts = new PointF[2];
                pnts[0].X = x + Legend.Space * f;
                pnts[1].X = pnts[0].X + Legend.LineLength;
                using (SolidBrush brush = new SolidBrush(LegendFont.Color))
                {
                    for (int i = 0; i < num; i++)
                    {
                        pnts[0].Y = y + Legend.Space * f + my * i + my / 2;
                        pnts[1].Y = pnts[0].Y;
                        // Text follows the sample line with a Space gap, or starts at the line's
                        // starting X when the row has no line.
                        if (Legend.LineLength > 0 && Legend.Attributes[i].LineWidth > 0)
                        {
                            PolyLine(g, Legend.Attributes[i], pnts);
                            g.DrawString(Legend.Labels[i], font, brush, pnts[1].X + Legend.Space, pnts[1].Y, sfrm);
                        }
                        else
                        {
                            g.DrawString(Legend.Labels[i], font, brush, pnts[0].X + Legend.Space, pnts[0].Y, sfrm);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps one data point to the page with the same linear or log scaling as PlotXY and draws
        /// MarkAttribute's mark there, clipped to the plot. A log axis needs a positive coordinate
        /// and a positive Min.
        /// </summary>
        public static void PlotMark(Graphics g, double x, double y)
        {
            PointF[] pnt = new PointF[1];
            if (XAxis.ScalesInLog)
            {
                double rx = Width / Math.Log10(XAxis.Max / XAxis.Min);
                pnt[0].X = Left + (float)(Math.Log10(x / XAxis.Min) * rx);
            }
            else
            {
                double rx = Width / (XAxis.Max - XAxis.Min);
                pnt[0].X = Left + (float)((x - XAxis.Min) * rx);
            }

            if (YAxis.ScalesInLog)
            {
                double ry = Height / Math.Log10(YAxis.Max / YAxis.Min);
                pnt[0].Y = Top + (float)(Math.Log10(YAxis.Max / y) * ry);
            }
            else
            {
                double ry = Height / (YAxis.Max - YAxis.Min);
                pnt[0].Y = Top + (float)((YAxis.Max - y) * ry);
            }

            ClipOn(g);
            PolyMark(g, MarkAttribute, pnt);
            ClipOff(g);
        }

        /// <summary>
        /// Draws msg inside rect with the title font and colour, aligned within rect according to
        /// pos.
        /// </summary>
        public static void PlotMessage(Graphics g, RectangleF rect, string msg, Positions pos = Positions.TopLeft)
        {
            StringFormat sfrm = new StringFormat();
            // The horizontal bits of Position less one give Near, Center or Far, and so do the
            // vertical bits shifted down 4; None is clamped to Near.
            sfrm.Alignment = (StringAlignment)Math.Max(0, (int)(pos & Positions.Right) - 1);
            sfrm.LineAlignment = (StringAlignment)Math.Max(0, ((int)(pos & Positions.Bottom) >> 4) - 1);
            FontStyle fs = FontStyle.Regular;
            if (TitleFont.Bold)
                fs |= FontStyle.Bold;
            if (TitleFont.Italic)
                fs |= FontStyle.Italic;
            using (Font font = new Font(TitleFont.Name, TitleFont.Point * g.PageScale, fs))
            {
                using (SolidBrush brush = new SolidBrush(TitleFont.Color))
                {
                    g.DrawString(msg, font, brush, rect, sfrm);
                }
            }
        }

        /// <summary>
        /// Draws the first Steps points with a linear Y axis that wraps: when consecutive points
        /// jump by more than half the plot height on the page, the curve is split at the top and
        /// bottom edges instead of crossing the plot. X may be linear or log. Steps must be at
        /// least 1 and no larger than either data array.
        /// </summary>
        public static void PlotPhase(Graphics g)
        {
            int num = Steps;
            PointF[] pnts = new PointF[num];
            if (XAxis.ScalesInLog)
            {
                double rx = Width / Math.Log10(XAxis.Max / XAxis.Min);
                for (int i = 0; i < num; i++)
                {
                    pnts[i].X = Left + (float)(Math.Log10(XData[i] / XAxis.Min) * rx);
                }
            }
            else
            {
                double rx = Width / (XAxis.Max - XAxis.Min);
                for (int i = 0; i < num; i++)
                {
                    pnts[i].X = Left + (float)((XData[i] - XAxis.Min) * rx);
                }
            }

            double ry = Height / (YAxis.Max - YAxis.Min);
            for (int i = 0; i < num; i++)
            {
                pnts[i].Y = Top + (float)((YAxis.Max - YData[i]) * ry);
            }

            ClipOn(g);
            List<PointF> lst = new List<PointF>();
            lst.Add(pnts[0]);
            for (int i = 1; i < num; i++)
            {
                // A jump down the page of more than half the height is treated as the value
                // passing YAxis.Max: the segment runs to the top edge toward the new point moved
                // one height up, then resumes from the bottom edge at the same X. Example: Top 0,
                // Height 100, previous (0, 10), next (10, 95): the crossing is at X = 10 / (85 −
                // 100) × (0 − 10) ≈ 6.7.
                if (pnts[i].Y - pnts[i - 1].Y > Height / 2)
                {
                    PointF midp = new PointF();
                    midp.X = pnts[i - 1].X + (pnts[i].X - pnts[i - 1].X) / (pnts[i].Y - pnts[i - 1].Y - Height) * (Top - pnts[i - 1].Y);
                    midp.Y = Top;
                    lst.Add(midp);
                    PolyLine(g, Attribute, lst.ToArray());
                    lst.Clear();
                    midp.Y = Top + Height;
                    lst.Add(midp);
                    lst.Add(pnts[i]);
                }
                else if (pnts[i].Y - pnts[i - 1].Y < -Height / 2)
                {
                    PointF midp = new PointF();
                    midp.X = pnts[i - 1].X + (pnts[i].X - pnts[i - 1].X) / (pnts[i].Y - pnts[i - 1].Y + Height) * (Top + Height - pnts[i - 1].Y);
                    midp.Y = Top + Height;
                    lst.Add(midp);
                    PolyLine(g, Attribute, lst.ToArray());
                    lst.Clear();
                    midp.Y = Top;
                    lst.Add(midp);
                    lst.Add(pnts[i]);
                }
                else
                    lst.Add(pnts[i]);
            }

            // The last run is drawn only if it holds at least one segment.
            if (lst.Count > 1)
            {
                PolyLine(g, Attribute, lst.ToArray());
            }

            ClipOff(g);
        }

        /// <summary>
        /// For each positive period T in PeriodsSaSd, draws the line Y = X·(2π/T)²·acons across the
        /// part of the plot where it stays inside the Y range, and labels its upper end with T and
        /// "s", rotated to the line's page slope. The line is sampled into points so that it can be
        /// drawn curved when the two axes use different scales.
        /// </summary>
        public static void PlotSaSdPeriods(Graphics g)
        {
            // When exactly one axis is logarithmic the proportional line curves on the page, so 50
            // segments are used; with two linear or two log axes it is straight, so one segment
            // suffices.
            int limt = (XAxis.ScalesInLog ^ YAxis.ScalesInLog) ? 50 : 1;
            PointF[] pnts = new PointF[limt + 1];
            double[] vals = new double[limt + 1];
            // Same unit scaling as the second diagonal family in PlotDiagonalAxis.
            double acons = (DisplayUnits[2] == "m") ? 100 : 1;
            switch (DisplayUnits[0])
            {
                case "g":
                case "G":
                    acons /= GRAVITY;
                    break;

                case "m/s²":
                case "m/s/s":
                    acons /= 100.0;
                    break;
            }

            for (int j = 0; j < prdsSaSd.Length; j++)
            {
                if (prdsSaSd[j] <= 0) continue;    // for safety

                bool onTop = false;
                // rule becomes (2π/T)² × acons. Example: T = 0.5 with acons 1 gives 12.566² ≈
                // 157.9.
                double rule = PI2 / prdsSaSd[j];
                rule *= rule * acons;
                // The X span is narrowed so that X × rule stays within YAxis.Min..Max; onTop
                // records that the line leaves through the top edge rather than the right edge,
                // which changes where its label goes.
                double vmin = XAxis.Min;
                if (vmin * rule < YAxis.Min)
                {
                    vmin = YAxis.Min / rule;
                }

                double vmax = XAxis.Max;
                if (vmax * rule > YAxis.Max)
                {
                    vmax = YAxis.Max / rule;
                    onTop = true;
                }

                if (XAxis.ScalesInLog)
                {
                    double rx = Width / Math.Log10(XAxis.Max / XAxis.Min);
                    // Samples are evenly spaced in log10 on a log X axis and evenly spaced in
                    // value on a linear one.
                    double step = Math.Log10(vmax / vmin) / limt;
                    for (int i = 0; i <= limt; i++)
                    {
                        vals[i] = vmin * Math.Pow(10, step * i);
                        pnts[i].X = Left + (float)(Math.Log10(vals[i] / XAxis.Min) * rx);
                    }
                }
                else
                {
                    double rx = Width / (XAxis.Max - XAxis.Min);
                    double step = (vmax - vmin) / limt;
                    for (int i = 0; i <= limt; i++)
                    {
                        vals[i] = vmin + step * i;
                        pnts[i].X = Left + (float)((vals[i] - XAxis.Min) * rx);
                    }
                }

                if (YAxis.ScalesInLog)
                {
                    double ry = Height / Math.Log10(YAxis.Max / YAxis.Min);
                    for (int i = 0; i <= limt; i++)
                    {
                        double vv = vals[i] * rule;
                        pnts[i].Y = Top + (float)(Math.Log10(YAxis.Max / vv) * ry);
                    }
                }
                else
                {
                    double ry = Height / (YAxis.Max - YAxis.Min);
                    for (int i = 0; i <= limt; i++)
                    {
                        double vv = vals[i] * rule;
                        pnts[i].Y = Top + (float)((YAxis.Max - vv) * ry);
                    }
                }

                StringFormat sfrm = new StringFormat();
                sfrm.Alignment = StringAlignment.Far;
                sfrm.LineAlignment = StringAlignment.Far;
                FontStyle fs = FontStyle.Regular;
                if (DiagFont.Bold)
                    fs |= FontStyle.Bold;
                if (DiagFont.Italic)
                    fs |= FontStyle.Italic;
                using (Font font = new Font(DiagFont.Name, DiagFont.Point * g.PageScale, fs))
                using (SolidBrush brush = new SolidBrush(DiagFont.Color))
                {
                    ClipOn(g);
                    // The line is clipped to the plot, but the label below is drawn after ClipOff
                    // so it is not cut.
                    PolyLine(g, GridAttribute, pnts);
                    ClipOff(g);
                    string num = prdsSaSd[j].ToString() + "s";
                    SizeF ms = g.MeasureString(num, font);
                    // Page slope of the last segment; its angle turns the label. When the line
                    // ends on the top edge, the label anchor moves back along the line, down by
                    // the text height times cos(angle), so the text stays inside the plot.
                    double ds = (pnts[limt].Y - pnts[limt - 1].Y) / (pnts[limt].X - pnts[limt - 1].X);
                    double ka = Math.Atan(ds);
                    double dx = 0;
                    double dy = 0;
                    if (onTop)
                    {
                        dy = ms.Height * Math.Cos(ka);
                        dx = dy / ds;
                    }

                    float degs = (float)(ka * 180 / Math.PI);
                    g.TranslateTransform(pnts[limt].X + (float)dx, pnts[limt].Y + (float)dy);
                    g.RotateTransform(degs);
                    g.DrawString(num, font, brush, 0, 0, sfrm);
                    g.ResetTransform();
                }
            }  // prdsSaSd[]
        }

        /// <summary>
        /// Draws YData against time with sample spacing dt, putting sample i0 at Left + i0·dt
        /// scaled by Width / (XAxis.Max − XAxis.Min), so time 0 sits at the left edge.
        /// </summary>
        public static void PlotTimeHistory(Graphics g, double dt)
        {
            double rx = Width / (XAxis.Max - XAxis.Min) * dt;
            double ry = Height / (YAxis.Max - YAxis.Min);
            // Number of points: samples up to XAxis.Max, capped at Steps, then divided by Interval
            // with integer division. Example: Max 10 and dt 0.5 give 20, Steps 15 caps it to 15,
            // and Interval 2 gives 7 points from samples 0, 2, …, 12.
            int num = Math.Min((int)(XAxis.Max / dt), Steps) / Interval;
            PointF[] pnts = new PointF[num];
            int i0 = 0;
            for (int i = 0; i < num; i++)
            {
                pnts[i].X = Left + (float)(i0 * rx);
                pnts[i].Y = Top + (float)((YAxis.Max - YData[i0]) * ry);
                i0 += Interval;
            }

            ClipOn(g);
            PolyLine(g, Attribute, pnts);
            ClipOff(g);
        }

        /// <summary>
        /// Draws title with its lower-left corner at (Left, Top), so the text sits just above the
        /// plot rectangle.
        /// </summary>
        public static void PlotTitle(Graphics g, string title)
        {
            StringFormat sfrm = new StringFormat();
            sfrm.Alignment = StringAlignment.Near;
            sfrm.LineAlignment = StringAlignment.Far;
            FontStyle fs = FontStyle.Regular;
            if (TitleFont.Bold)
                fs |= FontStyle.Bold;
            if (TitleFont.Italic)
                fs |= FontStyle.Italic;
            using (Font font = new Font(TitleFont.Name, TitleFont.Point * g.PageScale, fs))
            {
                using (SolidBrush brush = new SolidBrush(TitleFont.Color))
                {
                    g.DrawString(title, font, brush, Left, Top, sfrm);
                }
            }
        }

        /// <summary>
        /// Maps the first Steps pairs of XData/YData through each axis's linear or log scale and
        /// draws them as one polyline in Attribute, clipped to the plot. Example, linear X: Left
        /// 10, Width 100, range 0–50, x = 25 gives 10 + 25 × 2 = 60.
        /// </summary>
        public static void PlotXY(Graphics g)
        {
            int num = Steps;
            PointF[] pnts = new PointF[num];
            if (XAxis.ScalesInLog)
            {
                double rx = Width / Math.Log10(XAxis.Max / XAxis.Min);
                for (int i = 0; i < num; i++)
                {
                    pnts[i].X = Left + (float)(Math.Log10(XData[i] / XAxis.Min) * rx);
                }
            }
            else
            {
                double rx = Width / (XAxis.Max - XAxis.Min);
                for (int i = 0; i < num; i++)
                {
                    pnts[i].X = Left + (float)((XData[i] - XAxis.Min) * rx);
                }
            }

            if (YAxis.ScalesInLog)
            {
                double ry = Height / Math.Log10(YAxis.Max / YAxis.Min);
                for (int i = 0; i < num; i++)
                {
                    pnts[i].Y = Top + (float)(Math.Log10(YAxis.Max / YData[i]) * ry);
                }
            }
            else
            {
                double ry = Height / (YAxis.Max - YAxis.Min);
                for (int i = 0; i < num; i++)
                {
                    pnts[i].Y = Top + (float)((YAxis.Max - YData[i]) * ry);
                }
            }

            ClipOn(g);
            PolyLine(g, Attribute, pnts);
            ClipOff(g);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Chooses a major tick step for a linear axis. When both ends have the same sign, |upper|
        /// is taken as the span instead of upper − lower; a span from 359.999 up to just under 361
        /// gives 90. Otherwise the step is the span's power of ten adjusted by its leading digit: 1
        /// → /5, 2 → /2, 8 or 10 → ×2, 9 → ×3, other digits unchanged. Example: 0 to 50 gives 10; 0
        /// to 20 gives 10 / 2 = 5.
        /// </summary>
        public static double SliceValue(double lower, double upper)
        {
            double del = (upper * lower > 0) ? Math.Abs(upper) : Math.Abs(upper - lower);

            if (del == 0) return 0;
            if ((int)(del + 0.001) == 360) return 90;

            double mlt = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(del))));
            // The +0.0001 stops a ratio such as 1.9999999 from truncating to the digit below.
            switch ((int)(del / mlt + 0.0001))
            {
                case 1:
                    mlt /= 5;
                    break;

                case 2:
                    mlt /= 2;
                    break;

                case 8:
                case 10:
                    mlt *= 2;
                    break;

                case 9:
                    mlt *= 3;
                    break;
            }

            return mlt;
        }

        /// <summary>
        /// Derives a minor step from a major step with the same leading-digit rules, without the
        /// span or 360 handling. Example: 10 gives 2, five minors per major; 5 gives 1.
        /// </summary>
        public static double SliceValue(double val)
        {
            if (val == 0) return 0;
            double mlt = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(val))));
            switch ((int)(val / mlt + 0.0001))
            {
                case 1:
                    mlt /= 5;
                    break;

                case 2:
                    mlt /= 2;
                    break;

                case 8:
                case 10:
                    mlt *= 2;
                    break;

                case 9:
                    mlt *= 3;
                    break;
            }

            return mlt;
        }

        /// <summary>
        /// Draws ticks, optional vertical grid lines and numbers along the bottom edge, then the
        /// axis title centred two text lines below it. A log axis walks digits d·10^p over the
        /// decades around the range; a linear axis walks integer multiples of the minor step.
        /// </summary>
        public static void PlotHorizontalAxis(Graphics g)
        {
            double rx, vv;
            float slex, sley;
            int p, d;
            string num;
            bool exponential = false;

            StringFormat sfrm = new StringFormat();
            sfrm.Alignment = StringAlignment.Center;
            sfrm.LineAlignment = StringAlignment.Center;
            FontStyle fs = FontStyle.Regular;
            if (AxisFont.Bold)
                fs |= FontStyle.Bold;
            if (AxisFont.Italic)
                fs |= FontStyle.Italic;
            Font font = new Font(AxisFont.Name, AxisFont.Point * g.PageScale, fs);
            using (Pen axisAttributePen = new Pen(AxisAttribute.LineColor, AxisAttribute.LineWidth))
            using (Pen gridAttributePen = new Pen(GridAttribute.LineColor, GridAttribute.LineWidth))
            using (SolidBrush fontBrush = new SolidBrush(AxisFont.Color))
            {
                axisAttributePen.LineJoin = LineJoin.Miter;
                axisAttributePen.DashStyle = AxisAttribute.LineStyle;
                gridAttributePen.LineJoin = LineJoin.Miter;
                gridAttributePen.DashStyle = GridAttribute.LineStyle;
                // Text line height of the axis font: numbers sit one line below the axis, the
                // title two lines below.
                float fh = font.GetHeight(g);
                if (XAxis.ScalesInLog)
                {
                    rx = Width / Math.Log10(XAxis.Max / XAxis.Min);
                    int type = (Math.Log10(2) * rx < LOGTICKTHRESH) ? 0 : 1;
                    // The decade range is widened by one on each side so partial decades at both
                    // ends are visited; labels switch to exponent form when it reaches below 10^-4
                    // or above 10^5.
                    int startp = (int)Math.Log10(XAxis.Min) - 1;
                    int endp = (int)Math.Log10(XAxis.Max) + 1;
                    exponential = (startp < -4 || endp > 5);
                    double vmin = Math.Pow(10, startp);
                    // startd and endd express Min and Max as integer multiples of vmin =
                    // 10^startp, and d10 walks the same integers, so the range check compares
                    // integers. Example: Min 0.2, Max 50 gives startp −1, vmin 0.1, startd 2 and
                    // endd 500, so ticks run from 0.2 to 50.
                    int startd = (int)(XAxis.Min / vmin - 0.001) + 1;
                    int endd = (int)(XAxis.Max / vmin + 0.001);
                    int p10 = 1;
                    sley = Top + Height;
                    int d10;
                    bool major = false;
                    for (p = startp; p <= endp; p++)
                    {
                        for (d = 1; d <= 9; d++)
                        {
                            d10 = p10 * d;      // to exclude 0.000 and 0.0001 in displaying
                            vv = d10 * vmin;
                            if (d10 >= startd && d10 <= endd)
                            {
                                slex = Left + (float)(Math.Log10(vv / XAxis.Min) * rx);
                                if (Array.IndexOf(logTicks[type], d) >= 0)
                                {
                                    g.DrawLine(axisAttributePen, slex, sley, slex, sley + MajorTickHeight);
                                    if (GridType != GridTypes.None)
                                    {
                                        g.DrawLine(gridAttributePen, slex, sley, slex, sley - Height);
                                    }

                                    major = true;
                                }
                                else
                                {
                                    g.DrawLine(axisAttributePen, slex, sley, slex, sley + MinorTickHeight);
                                    if (GridType == GridTypes.Full)
                                    {
                                        g.DrawLine(gridAttributePen, slex, sley, slex, sley - Height);
                                    }

                                    major = false;
                                }

                                if (HasXLabel)
                                {
                                    // Majors are labelled, and so are the first and last ticks in
                                    // range even when they are minor.
                                    if (major || d10 == startd || d10 == endd)
                                    {
                                        num = (exponential) ? vv.ToString("0.0e+0") : vv.ToString();
                                        g.DrawString(num, font, fontBrush, slex, sley + fh, sfrm);
                                    }
                                }
                            }
                        }

                        p10 *= 10;
                    }
                }
                else
                {
                    rx = Width / (XAxis.Max - XAxis.Min);
                    exponential = (XAxis.Max < 0.0001 || XAxis.Max > 100000);
                    // Tick steps come from the axis when positive, otherwise from SliceValue;
                    // ticks are the integer multiples p·mNT inside the range, and p % mjp == 0
                    // marks majors. Example: 0–50 automatic gives mJT 10, mNT 2, mjp 5, so p runs
                    // 0..25 with majors at 0, 10, …, 50.
                    double mJT = (XAxis.MajorTick > 0) ? XAxis.MajorTick : SliceValue(XAxis.Min, XAxis.Max);
                    double mNT = (XAxis.MinorTick > 0) ? XAxis.MinorTick : SliceValue(mJT);
                    // The −0.001 keeps a tick at Min when Min is a multiple of mNT within
                    // rounding.
                    int st = (int)Math.Ceiling(XAxis.Min / mNT - 0.001);
                    int ed = (int)(XAxis.Max / mNT);
                    int mjp = (int)(mJT / mNT);
                    sley = Top + Height;
                    for (p = st; p <= ed; p++)
                    {
                        vv = p * mNT;
                        slex = Left + (float)((vv - XAxis.Min) * rx);
                        if (p % mjp == 0)
                        {
                            g.DrawLine(axisAttributePen, slex, sley, slex, sley + MajorTickHeight);
                            if (GridType != GridTypes.None)
                            {
                                g.DrawLine(gridAttributePen, slex, sley, slex, sley - Height);
                            }
                        }
                        else
                        {
                            g.DrawLine(axisAttributePen, slex, sley, slex, sley + MinorTickHeight);
                            if (GridType == GridTypes.Full)
                            {
                                g.DrawLine(gridAttributePen, slex, sley, slex, sley - Height);
                            }
                        }

                        if (HasXLabel)
                        {
                            if (p % mjp == 0)
                            {
                                num = (exponential) ? vv.ToString("0.0e+0") : vv.ToString();
                                g.DrawString(num, font, fontBrush, slex, sley + fh, sfrm);
                            }
                        }
                    }
                }

                if (HasXLabel)
                {
                    num = XAxis.Label;
                    if (XAxis.Unit.Length > 0)
                    {
                        num += " (" + XAxis.Unit + ")";
                    }

                    slex = Left + Width / 2;
                    sley = Top + Height + fh * 2;
                    g.DrawString(num, font, fontBrush, slex, sley, sfrm);
                }
            }
            font.Dispose();
        }

        /// <summary>
        /// Counterpart of PlotHorizontalAxis for the left edge: ticks point left from Left, grid
        /// lines run across the width, numbers are right-aligned against the major tick's end, and
        /// the widest number is tracked so that the rotated axis title can be placed clear of them.
        /// </summary>
        public static void PlotVerticalAxis(Graphics g)
        {
            double ry, vv;
            float slex, sley;
            float wn = 0;
            int p, d;
            string num;
            bool exponential = false;

            StringFormat sfrm = new StringFormat();
            sfrm.Alignment = StringAlignment.Far;
            sfrm.LineAlignment = StringAlignment.Center;
            FontStyle fs = FontStyle.Regular;
            if (AxisFont.Bold)
                fs |= FontStyle.Bold;
            if (AxisFont.Italic)
                fs |= FontStyle.Italic;
            Font font = new Font(AxisFont.Name, AxisFont.Point * g.PageScale, fs);
            using (Pen axisAttributePen = new Pen(AxisAttribute.LineColor, AxisAttribute.LineWidth))
            using (Pen gridAttributePen = new Pen(GridAttribute.LineColor, GridAttribute.LineWidth))
            using (SolidBrush fontBrush = new SolidBrush(AxisFont.Color))
            {
                axisAttributePen.LineJoin = LineJoin.Miter;
                axisAttributePen.DashStyle = AxisAttribute.LineStyle;
                gridAttributePen.LineJoin = LineJoin.Miter;
                gridAttributePen.DashStyle = GridAttribute.LineStyle;
                float fh = font.GetHeight(g);
                if (YAxis.ScalesInLog)
                {
                    ry = Height / Math.Log10(YAxis.Max / YAxis.Min);
                    int type = (Math.Log10(2) * ry < LOGTICKTHRESH) ? 0 : 1;
                    // Same widened decade walk and integer range check as on the horizontal axis.
                    int startp = (int)Math.Log10(YAxis.Min) - 1;
                    int endp = (int)Math.Log10(YAxis.Max) + 1;
                    exponential = (startp < -4 || endp > 5);
                    double vmin = Math.Pow(10, startp);
                    int startd = (int)(YAxis.Min / vmin - 0.001) + 1;
                    int endd = (int)(YAxis.Max / vmin + 0.001);
                    int p10 = 1;
                    int d10;
                    bool major = false;
                    for (p = startp; p <= endp; p++)
                    {
                        for (d = 1; d <= 9; d++)
                        {
                            d10 = p10 * d;      // to exclude 0.0001 in displaying
                            vv = d10 * vmin;
                            if (d10 >= startd && d10 <= endd)
                            {
                                // Log position counted up from the bottom edge; it matches the
                                // plotters' formula measured down from YAxis.Max.
                                sley = Top + Height - (float)(Math.Log10(vv / YAxis.Min) * ry);
                                slex = Left;
                                if (Array.IndexOf(logTicks[type], d) >= 0)
                                {
                                    g.DrawLine(axisAttributePen, slex, sley, slex - MajorTickHeight, sley);
                                    if (GridType != GridTypes.None)
                                    {
                                        g.DrawLine(gridAttributePen, slex, sley, slex + Width, sley);
                                    }

                                    major = true;
                                }
                                else
                                {
                                    g.DrawLine(axisAttributePen, slex, sley, slex - MinorTickHeight, sley);
                                    if (GridType == GridTypes.Full)
                                    {
                                        g.DrawLine(gridAttributePen, slex, sley, slex + Width, sley);
                                    }

                                    major = false;
                                }

                                if (HasYLabel)
                                {
                                    if (major || d10 == startd || d10 == endd)
                                    {
                                        num = (exponential) ? vv.ToString("0.0e+0") : vv.ToString();
                                        g.DrawString(num, font, fontBrush, slex - MajorTickHeight, sley, sfrm);
                                        SizeF ms = g.MeasureString(num, font);
                                        // wn keeps the widest number drawn, which positions the
                                        // axis title.
                                        wn = Math.Max(ms.Width, wn);
                                    }
                                }
                            }
                        }

                        p10 *= 10;
                    }
                }
                else
                {
                    ry = Height / (YAxis.Max - YAxis.Min);
                    exponential = (YAxis.Max < 0.0001 || YAxis.Max > 100000);
                    // Tick steps come from the axis when positive; otherwise they are computed
                    // from the range, and majors are the multiples of mNT where p % mjp == 0.
                    double mJT = (YAxis.MajorTick > 0) ? YAxis.MajorTick : Plot.SliceValue(YAxis.Min, YAxis.Max);
                    double mNT = (YAxis.MinorTick > 0) ? YAxis.MinorTick : Plot.SliceValue(mJT);
                    int st = (int)Math.Ceiling(YAxis.Min / mNT - 0.001);
                    int ed = (int)(YAxis.Max / mNT);
                    int mjp = (int)(mJT / mNT);
                    for (p = st; p <= ed; p++)
                    {
                        vv = p * mNT;
                        sley = Top + (float)((YAxis.Max - vv) * ry);
                        slex = Left;
                        if (p % mjp == 0)
                        {
                            g.DrawLine(axisAttributePen, slex, sley, slex - MajorTickHeight, sley);
                            if (GridType != GridTypes.None)
                            {
                                g.DrawLine(gridAttributePen, slex, sley, slex + Width, sley);
                            }
                        }
                        else
                        {
                            g.DrawLine(axisAttributePen, slex, sley, slex - MinorTickHeight, sley);
                            if (GridType == GridTypes.Full)
                            {
                                g.DrawLine(gridAttributePen, slex, sley, slex + Width, sley);
                            }
                        }

                        if (HasYLabel)
                        {
                            if (p % mjp == 0)
                            {
                                num = (exponential) ? vv.ToString("0.0e+0") : vv.ToString();
                                g.DrawString(num, font, fontBrush, slex - MajorTickHeight, sley, sfrm);
                                wn = Math.Max(g.MeasureString(num, font).Width, wn);
                            }
                        }
                    }
                }

                if (HasYLabel)
                {
                    num = YAxis.Label;
                    if (YAxis.Unit.Length > 0)
                    {
                        num += " (" + YAxis.Unit + ")";
                    }

                    // After the 270° turn the text reads bottom to top, and LineAlignment Far
                    // keeps it entirely left of this point, beyond the widest number and the major
                    // tick.
                    slex = Left - wn - MajorTickHeight;
                    sley = Top + Height / 2;
                    sfrm.Alignment = StringAlignment.Center;
                    sfrm.LineAlignment = StringAlignment.Far;
                    g.TranslateTransform(slex, sley);
                    g.RotateTransform(270);
                    g.DrawString(num, font, fontBrush, 0, 0, sfrm);
                    g.ResetTransform();
                }
            }
            font.Dispose();
        }

        /// <summary>
        /// Builds one GraphicsPath from the points and strokes it with a solid pen. For the solid
        /// style the points go in directly; for other styles the pattern from
        /// Attribute.LinePattern, scaled by LineUnit, is walked along the whole polyline and each
        /// drawn run becomes its own figure, so dashes continue across vertices instead of
        /// restarting on each segment.
        /// </summary>
        private static void PolyLine(Graphics g, Attribute asp, PointF[] points)
        {
            GraphicsPath cp = new GraphicsPath();
            cp.StartFigure();
            using (Pen cpn = new Pen(asp.LineColor, asp.LineWidth))
            {
                cpn.DashStyle = asp.LineStyle;
                cpn.LineJoin = LineJoin.Round;
                if (cpn.DashStyle == DashStyle.Solid)
                {
                    cp.AddLines(points);
                }
                else
                {
                    // The dash style's value minus one selects the pattern; even entries are drawn
                    // lengths and odd entries gaps.
                    float[] pat = GraphTool.Attribute.LinePattern((int)cpn.DashStyle - 1);
                    int pln = pat.Length;
                    float ul = asp.LineUnit;
                    int ip = 0;
                    // da is the distance from pri, along the current segment, to the end of the
                    // current pattern element; it carries over into the next segment.
                    float da = 0;
                    List<PointF> lst = new List<PointF>();
                    PointF pri = points[0];
                    lst.Add(points[0]);
                    for (int i = 1; i < points.Length; i++)
                    {
                        float dx = points[i].X - points[i - 1].X;
                        float dy = points[i].Y - points[i - 1].Y;
                        float len = (float)Math.Sqrt(dx * dx + dy * dy);
                        if (len > 0)
                        {
                            dx /= len;
                            dy /= len;
                            // Element boundaries inside this segment either end a dash (even ip:
                            // the run becomes a figure) or end a gap (odd ip: a new run starts at
                            // that point).
                            while (da < len)
                            {
                                if (ip >= pln)
                                    ip = 0;
                                da += pat[ip] * ul;
                                // The boundary lies beyond this segment: during a dash the vertex
                                // joins the run, and ip is not advanced, so the element continues
                                // on the next segment.
                                if (da >= len)
                                {
                                    if (ip % 2 == 0)
                                    {
                                        pri = points[i];
                                        lst.Add(points[i]);
                                    }
                                }
                                else
                                {
                                    PointF ptl = new PointF();
                                    ptl.X = pri.X + da * dx;
                                    ptl.Y = pri.Y + da * dy;
                                    if (ip % 2 == 0)
                                    {
                                        lst.Add(ptl);
                                        cp.AddLines(lst.ToArray());
                                        cp.StartFigure();
                                        lst.Clear();
                                    }
                                    else
                                    {
                                        lst.Add(ptl);
                                    }

                                    ip++;
                                }
                            }

                            // Rebases da onto the next segment by subtracting the segment length
                            // and the element added on the last pass, which the loop adds again.
                            // Example: dash 3 and gap 2 on a 5-long segment end the dash at 3 and
                            // the gap at 5, so da becomes 5 − 5 − 2 = −2, and re-adding the gap
                            // gives 0, where the next dash starts.
                            da -= len + pat[ip] * ul;
                            pri = points[i];
                        }
                    }

                    if (lst.Count > 1)
                    {
                        cp.AddLines(lst.ToArray());
                    }
                }

                // The dashes are already built into the path geometry, so the pen strokes it
                // solid.
                cpn.DashStyle = DashStyle.Solid;
                g.DrawPath(cpn, cp);
            }

            cp.Dispose();
        }

        /// <summary>
        /// Adds one mark per point to a single path: circles as ellipses sized from pat[0, ·], Plus
        /// and Cross as line pairs from consecutive pattern rows, other types as polygons, with
        /// pattern coordinates scaled by MarkSize around each point. Circles and polygons are
        /// filled when FillColor is not transparent, then outlined.
        /// </summary>
        private static void PolyMark(Graphics g, Attribute mk, PointF[] points)
        {
            GraphicsPath cp = new GraphicsPath();
            cp.StartFigure();

            float[,] pat = GraphTool.Attribute.MarkPattern((int)mk.MarkType);
            // pat has an X and a Y column, so half its element count is the number of rows.
            int pln = pat.Length / 2;
            switch (mk.MarkType)
            {
                case MarkTypes.Circle:

                    RectangleF rect = new RectangleF();
                    for (int i = 0; i < points.Length; i++)
                    {
                        rect.X = points[i].X - pat[0, 0] * mk.MarkSize;
                        rect.Y = points[i].Y - pat[0, 1] * mk.MarkSize;
                        rect.Width = pat[0, 0] * mk.MarkSize * 2;
                        rect.Height = pat[0, 1] * mk.MarkSize * 2;
                        cp.AddEllipse(rect);
                    }

                    if (mk.FillColor != Color.Transparent)
                    {
                        using (SolidBrush brush = new SolidBrush(mk.FillColor))
                        {
                            g.FillPath(brush, cp);
                        }
                    }

                    using (Pen pen = new Pen(mk.LineColor, mk.LineWidth))
                    {
                        g.DrawPath(pen, cp);
                    }

                    break;

                case MarkTypes.Plus:
                case MarkTypes.Cross:
                    PointF[] segment = new PointF[2];
                    for (int i = 0; i < points.Length; i++)
                    {
                        // Rows are taken two at a time, each pair giving one stroke of the mark.
                        for (int j = 0; j < pln; j += 2)
                        {
                            segment[0].X = points[i].X + pat[j, 0] * mk.MarkSize;
                            segment[0].Y = points[i].Y + pat[j, 1] * mk.MarkSize;
                            segment[1].X = points[i].X + pat[j + 1, 0] * mk.MarkSize;
                            segment[1].Y = points[i].Y + pat[j + 1, 1] * mk.MarkSize;
                            cp.AddLine(segment[0], segment[1]);
                        }
                    }

                    using (Pen pen = new Pen(mk.LineColor, mk.LineWidth))
                    {
                        g.DrawPath(pen, cp);
                    }

                    break;

                default:
                    PointF[] pnt = new PointF[pln];
                    for (int i = 0; i < points.Length; i++)
                    {
                        for (int k = 0; k < pln; k++)
                        {
                            pnt[k].X = points[i].X + pat[k, 0] * mk.MarkSize;
                            pnt[k].Y = points[i].Y + pat[k, 1] * mk.MarkSize;
                        }

                        cp.AddPolygon(pnt);
                    }

                    if (mk.FillColor != Color.Transparent)
                    {
                        using (SolidBrush brush = new SolidBrush(mk.FillColor))
                        {
                            g.FillPath(brush, cp);
                        }
                    }

                    using (Pen pen = new Pen(mk.LineColor, mk.LineWidth))
                    {
                        g.DrawPath(pen, cp);
                    }

                    break;
            }

            cp.Dispose();
        }

        /// <summary>
        /// Clips to the plot rectangle grown by clipMargin; paired with ClipOff around each curve
        /// plotter's drawing, and with ClipsGraph off neither method touches the clip.
        /// </summary>
        private static void ClipOn(Graphics g)
        {
            if (ClipsGraph)
                g.SetClip(new RectangleF(Left - clipMargin, Top - clipMargin,
                                         Width + clipMargin * 2, Height + clipMargin * 2));
        }

        private static void ClipOff(Graphics g)
        {
            if (ClipsGraph)
                g.ResetClip();
        }

        #endregion Private Methods
    }
}
