/*
 * Draws a graph with System.Drawing from settings held in static properties: the plot rectangle
 * (Left, Top, Width, Height), two axes, fonts, line and mark attributes, and the data arrays.
 * Callers set these first and then call the drawing methods: PlotFrame draws background, axes and
 * frame; PlotXY, PlotPhase, PlotTimeHistory and PlotMark draw data; PlotDiagonalAxis,
 * PlotSaSdPeriods, PlotEllipse, PlotLegend and the text methods add overlays. The data and axis
 * methods map a value to a drawing coordinate against the axis Min and Max, either linearly or by
 * log10, with Max at Top and Min at Top + Height, so larger values sit higher. Curves go through
 * PolyLine, which turns a dash pattern into separate solid figures, and data plots are bracketed
 * by ClipOn and ClipOff. Because all state is static, settings persist from one call to the next
 * and are shared by every caller in the process.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace GraphTool
{
    public static class Plot
    {
        /// <summary>
        /// Line attributes for the data curves: PlotXY, PlotPhase and PlotTimeHistory all pass this
        /// to PolyLine, so changing it restyles every later curve.
        /// </summary>
        public static Attribute Attribute { get; set; } = new Attribute();
        /// <summary>
        /// Fill for the plot rectangle; PlotFrame paints it only when HasBoundary is true and the
        /// color differs from Color.Transparent.
        /// </summary>
        public static Color BackColor { get; set; }
        public static Typeface AxisFont { get; set; } = new Typeface();
        public static Attribute AxisAttribute { get; set; } = new Attribute();
        /// <summary>
        /// When false, ClipOn and ClipOff do nothing and data curves may run past the frame;
        /// PlotDiagonalAxis sets its own clip either way.
        /// </summary>
        public static bool ClipsGraph { get; set; } = true;
        /// <summary>
        /// Unit strings read by index: entry 2 is compared with "m" and labels the diagonal lines
        /// falling to the right, entry 0 selects the acceleration scale and labels the lines rising
        /// to the right, so the array needs at least three entries before PlotDiagonalAxis or
        /// PlotSaSdPeriods runs.
        /// </summary>
        public static string[] DisplayUnits { get; set; }
        public static Typeface DiagFont { get; set; } = new Typeface();
        public static Attribute FrameAttribute { get; set; } = new Attribute();
        public static Attribute GridAttribute { get; set; } = new Attribute();
        /// <summary>
        /// The default (zero) value draws no grid lines; Major draws them at major ticks only and
        /// Full at every tick, on the axes and on the diagonal lines alike.
        /// </summary>
        public static GridTypes GridType { get; set; }
        /// <summary>
        /// When true, PlotFrame fills BackColor and strokes the full frame rectangle; when false it
        /// draws only the left and bottom axis lines in its place.
        /// </summary>
        public static bool HasBoundary { get; set; } = true;
        public static bool HasXLabel { get; set; } = true;
        public static bool HasYLabel { get; set; } = true;
        /// <summary>
        /// Stride through YData in PlotTimeHistory; the sample count is divided by it, so it must
        /// not be zero.
        /// </summary>
        public static int Interval { get; set; } = 1;
        /// <summary>
        /// Has no initializer, so it must be assigned before PlotLegend runs; PlotLegend reads its
        /// Position, Labels, Attributes, LineLength, Space and HasFrame.
        /// </summary>
        public static Legend Legend { get; set; }
        public static Attribute LegendAttribute { get; set; } = new Attribute();
        public static Typeface LegendFont { get; set; } = new Typeface();
        public static float Left { get; set; }
        /// <summary>
        /// Length of major ticks in drawing units; PlotVerticalAxis also uses it as the gap between
        /// tick and value label, and PlotDiagonalAxis lays it onto the slant of each diagonal line.
        /// </summary>
        public static float MajorTickHeight { get; set; } = 1.0f;
        public static Attribute MarkAttribute { get; set; } = new Attribute();
        /// <summary>
        /// Length of minor ticks, used the same way as MajorTickHeight for ticks whose leading
        /// digit or index is not major.
        /// </summary>
        public static float MinorTickHeight { get; set; } = 0.6f;
        /// <summary>
        /// Upper-left corner of the plot rectangle, stored as Left and Top; the getter builds a new
        /// PointF struct each time, so changing the returned value does not move the plot.
        /// </summary>
        public static PointF Origin
        {
            get { return new PointF(Left, Top); }
            set { Left = value.X; Top = value.Y; }
        }
        /// <summary>
        /// Periods for PlotSaSdPeriods, labelled with an "s" suffix; entries of zero or less are
        /// skipped. The setter keeps the array reference, so later changes to that array show up in
        /// the next drawing.
        /// </summary>
        public static double[] PeriodsSaSd
        {
            get { return prdsSaSd; }
            set { prdsSaSd = value; }
        }
        /// <summary>
        /// Number of points read from XData and YData by PlotXY and PlotPhase, and the upper limit
        /// of samples in PlotTimeHistory; the arrays must hold at least this many entries.
        /// </summary>
        public static int Steps { get; set; } = 0;
        /// <summary>
        /// Index of the first YData sample drawn by PlotTimeHistory; that sample still lands at its
        /// own time position, not at Left.
        /// </summary>
        public static int Offset { get; set; } = 0;
        public static SizeF Size
        {
            get { return new SizeF(Width, Height); }
            set { Width = value.Width; Height = value.Height; }
        }
        /// <summary>
        /// Upper edge of the plot rectangle; drawing y grows downward, so each axis maps its Max to
        /// Top and its Min to Top + Height.
        /// </summary>
        public static float Top { get; set; }
        public static string Title { get; set; } = "";
        public static Typeface TitleFont { get; set; } = new Typeface();
        public static float Width { get; set; }
        public static float Height { get; set; }
        /// <summary>
        /// Axis ranges and tick settings; a log-scaled axis needs positive Min and Max that differ,
        /// because its mapping divides by Log10(Max / Min).
        /// </summary>
        public static Axis XAxis { get; set; }
        public static Axis YAxis { get; set; }
        /// <summary>
        /// Data values paired by index with YData, in axis units; a log-scaled axis needs positive
        /// values.
        /// </summary>
        public static double[] XData { get; set; }
        public static double[] YData { get; set; }
        /// <summary>
        /// Clock time of elapsed time zero for PlotTimeAxis; its minutes and seconds align the
        /// ticks, and the labels show StartTime plus the elapsed seconds.
        /// </summary>
        public static DateTime StartTime { get; set; }
        /// <summary>
        /// Together with the timeHistory argument of PlotFrame, selects PlotTimeAxis in place of
        /// PlotHorizontalAxis.
        /// </summary>
        public static bool UsesTimeOfDay { get; set; }

        /// <summary>
        /// Compared with the drawn length of Log10(2), the space between 1 and 2 within a decade:
        /// below it the tick set with decade marks only is used, at or above it the set that also
        /// marks 2 and 5.
        /// </summary>
        private const double LOGTICKTHRESH = 12;
        private const double PI2 = 2 * Math.PI;      // for angular frequency
        private const float MM2POINT = 2.8346457f;   // millimeters to points
        private const float POINT2MM = 0.35277778f;  // points to millimeters
        private const float MM2PIXEL = 3.7795277f;   // millimeters to pixels
        private const float PIXEL2MM = 0.26458332f;  // pixels to millimeters
        private const double GRAVITY = 980.665;      // acceleration by gravity (cm/s^2)

        /// <summary>
        /// ClipOn widens the clip rectangle by this much on every side, so strokes lying on the
        /// frame edges keep their outer half.
        /// </summary>
        private static float clipMargin = 0.5f;
        /// <summary>
        /// Leading digits that count as major within a log decade, picked by tickSet: set 0 marks
        /// only the decade values, set 1 also marks 2 and 5; a digit missing from the chosen set
        /// gets a minor tick.
        /// </summary>
        private static int[][] logTicks = new int[][]
        {
            new int[] { 1 },
            new int[] { 1, 2, 5 },
            new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 },
        };

        /// <summary>
        /// Default periods for PlotSaSdPeriods, in the unit its labels mark with "s".
        /// </summary>
        private static double[] prdsSaSd = new double[] { 0.2, 0.5, 1.0, 2.0, 5.0 };

        /// <summary>
        /// Exposes the millimetre-to-pixel factor; PixelToMm below gives its inverse.
        /// </summary>
        public static float MmToPixel
        {
            get { return MM2PIXEL; }
        }

        public static float PixelToMm
        {
            get { return PIXEL2MM; }
        }

        /// <summary>
        /// 斜めの補助軸を描く
        /// </summary>
        /// <param name="g"></param>
        public static void PlotDiagonalAxis(
            Graphics g
        )
        {
            // 対数軸の範囲、単位当たりの表示長を計算する
            double dxpu = Width / Math.Log10(XAxis.Max / XAxis.Min);
            // Same for Y. tickSet picks the major digits: with Height 100 over two decades, dypu
            // is 50 and Log10(2)·50 ≈ 15.05 is not below LOGTICKTHRESH, so set 1 makes the 1, 2
            // and 5 lines major.
            double dypu = Height / Math.Log10(YAxis.Max / YAxis.Min);

            // 大目盛りの番号変換のガイド番号を選択する
            int tickSet = Math.Log10(2.0) * dypu < LOGTICKTHRESH ? 0 : 1;

            // 対数線の算定
            double l = Math.Sqrt(dxpu * dxpu + dypu * dypu);
            // xc and yc are the direction cosines of (dxpu, dypu), which is how a line of constant
            // X·Y runs on screen: one decade right on X and one decade down on Y.
            double xc = dxpu / l;
            double yc = dypu / l;

            // 目盛線の長さ
            float th = (float)(MinorTickHeight * yc);
            // End-mark components, th and tm across and th2 and tm2 down, each pair giving a mark
            // MinorTickHeight or MajorTickHeight long; they take yc across and xc down, so with
            // equal decade lengths the mark lies along the line itself.
            float th2 = (float)(MinorTickHeight * xc);
            float tm = (float)(MajorTickHeight * yc);
            float tm2 = (float)(MajorTickHeight * xc);

            // 変数の定義
            double lv, xv, yv, xvmin, yvmin, xvmax, yvmax;
            float xlmin, ylmin, xlmax, ylmax;
            int xo, ji;
            string num;

            // StringFormat を用意する

            StringFormat s = new StringFormat();
            // Far in both directions puts the label's lower right corner at the anchor, so after
            // rotation the text ends at the anchor near the line's end.
            s.Alignment = StringAlignment.Far;
            s.LineAlignment = StringAlignment.Far;
            FontStyle f = FontStyle.Regular;
            if (DiagFont.Bold)
            {
                f |= FontStyle.Bold;
            }
            if (DiagFont.Italic)
            {
                f |= FontStyle.Italic;
            }

            // クリッピング領域を設定する

            g.SetClip(new RectangleF(Left, Top, Width, Height));

            // フォントを用意する

            using (Font fnt = new Font(DiagFont.Name, DiagFont.Point * g.PageScale, f))
            {
                // 罫線ペンを作る

                using (Pen penGrid = new Pen(GridAttribute.LineColor, GridAttribute.LineWidth))
                {
                    // 線引きペンを作る

                    using (Pen penLine = new Pen(AxisAttribute.LineColor, AxisAttribute.LineWidth))
                    {
                        // 文字描画ブラシを作る

                        using (SolidBrush textBrush = new SolidBrush(DiagFont.Color))
                        {
                            // 見出しの高さから自然数の空白幅を算出し、読みやすくする
                            float hm = fnt.Size * POINT2MM;

                            // 罫線のペンの設定

                            penGrid.DashStyle = GridAttribute.LineStyle;
                            penGrid.LineJoin = LineJoin.Miter;

                            // 対角・左上がりの線

                            // XY座標の積が 10 のべき乗の整数になる線を引く

                            // 左下角と右上角の積を計算する
                            xv = YAxis.Min * XAxis.Min / PI2;
                            // Bounds of X·Y/2π over the frame: the lower-left corner gives the
                            // minimum, the upper-right the maximum. With X from 0.1 to 10 and Y
                            // from 1 to 100 these are about 0.0159 and 159.2, so decades -2 to 3
                            // are scanned.
                            yv = YAxis.Max * XAxis.Max / PI2;
                            int jb = (int)Math.Floor(Math.Log10(xv));
                            ji = (int)Math.Ceiling(Math.Log10(yv));
                            // Only the first label actually drawn carries the unit suffix; fm
                            // turns false once one is drawn.
                            bool fm = true;

                            // 10自然数倍の整数値、10の整数乗の値順に求める
                            int i, j;
                            for (i = jb; i <= ji; i++)
                            {
                                for (j = 1; j <= 9; j++)
                                {
                                    // Candidate value j·10^i, for example i = -1 and j = 3 gives
                                    // 0.3; only values strictly inside the corner bounds are
                                    // drawn.
                                    lv = Math.Pow(10, i) * j;
                                    // 座標が図の範囲内であれば
                                    if (lv > xv && lv < yv)
                                    {
                                        // 線を描く
                                        yvmin = (float)(lv / XAxis.Min * PI2);
                                        // Start point: Y at the left edge is lv·2π/XAxis.Min. If
                                        // it lies below YAxis.Max the line starts on the left
                                        // edge, otherwise it enters through the top edge at X =
                                        // lv·2π/YAxis.Max. With the example axes and lv = 1, Y is
                                        // 62.83 at X = 0.1, so the line starts on the left edge.
                                        if (yvmin < YAxis.Max)
                                        {
                                            xvmin = XAxis.Min;
                                        }
                                        else
                                        {
                                            yvmin = YAxis.Max;
                                            xvmin = lv / yvmin * PI2;
                                        }
                                        // End point: Y at the right edge; if it is not above
                                        // YAxis.Min the line leaves through the bottom edge
                                        // instead. For lv = 1 it would be 0.628, so the end is
                                        // clamped to Y = 1 at X = 2π ≈ 6.283 and xo is 0.
                                        yvmax = lv / XAxis.Max * PI2;
                                        if (yvmax > YAxis.Min)
                                        {
                                            xvmax = XAxis.Max;
                                            // xo records whether the line ends on the right edge
                                            // (1) or the bottom edge (0); the label placement
                                            // below uses it.
                                            xo = 1;
                                        }
                                        else
                                        {
                                            yvmax = YAxis.Min;
                                            xvmax = lv / yvmax * PI2;
                                            xo = 0;
                                        }

                                        // グラフ領域左下角を原点として
                                        // x 座標のピクセル位置
                                        xlmin = Left + (float)(Math.Log10(xvmin / XAxis.Min) * dxpu);
                                        // Y 座標のピクセル位置
                                        ylmin = Top + (float)(Math.Log10(YAxis.Max / yvmin) * dypu);
                                        // x 座標のピクセル位置
                                        xlmax = Left + (float)(Math.Log10(xvmax / XAxis.Min) * dxpu);
                                        // Y 座標のピクセル位置
                                        ylmax = Top + (float)(Math.Log10(YAxis.Max / yvmax) * dypu);

                                        // 補助線
                                        if ((GridType == GridTypes.Major && Array.IndexOf(
                                            logTicks[tickSet], j) >= 0) || (GridType == GridTypes.Full))
                                        {
                                            // Lines with a major leading digit under GridType
                                            // Major, or every line under Full, get the grid stroke
                                            // and long end marks; the rest get only short marks at
                                            // each end.
                                            g.DrawLine(penGrid, xlmin, ylmin, xlmax, ylmax);
                                            g.DrawLine(penLine, xlmin, ylmin, xlmin + tm, ylmin + tm2);
                                            g.DrawLine(penLine, xlmax - tm, ylmax - tm2, xlmax, ylmax);
                                        }
                                        else
                                        {
                                            // 斜め直線で左下を示す
                                            g.DrawLine(penLine,
                                                xlmin, ylmin,
                                                xlmin + th, ylmin + th2);
                                            // 斜め直線で右上を示す
                                            g.DrawLine(penLine,
                                                xlmax - th, ylmax - th2,
                                                xlmax, ylmax);
                                        }

                                        // 見出しを描く
                                        if (j == 1)
                                        {
                                            // A line ending on the right edge has its label anchor
                                            // pulled up and left by hm, the font size converted
                                            // from points to millimetres, keeping the text off the
                                            // frame; a line ending on the bottom edge is anchored
                                            // at its end point.
                                            xlmax -= xo * hm;
                                            ylmax -= xo * hm;
                                            // Labels are drawn only for decade values (j = 1),
                                            // formatted with the current culture.
                                            num = lv.ToString();
                                            if (fm)
                                            {
                                                num = $"{num}({DisplayUnits[2]})";
                                            }
                                            SizeF dm = g.MeasureString(num, fnt);
                                            // A label of width w rotated by 45 degrees reaches
                                            // about w·cos 45° ≈ 0.71·w both across and up; 0.7
                                            // approximates that reach.
                                            float cm = dm.Width * 0.7f;
                                            // The label extends up and left from the anchor and is
                                            // drawn only when it stays inside the left and top
                                            // edges; a skipped label leaves fm true, so the next
                                            // one drawn carries the unit.
                                            if (xlmax - cm > Left && ylmax - cm > Top)
                                            {
                                                // The transform is saved and restored around the
                                                // rotation so later drawing on g is not rotated.
                                                Matrix saved = g.Transform;
                                                g.TranslateTransform(xlmax, ylmax);
                                                // With y pointing down a positive angle turns
                                                // clockwise, so the text runs from upper left down
                                                // to the anchor, parallel to the lines of this
                                                // family when decades are equally long.
                                                g.RotateTransform(45.0f);
                                                g.DrawString(num, fnt, textBrush, 0, 0, s);
                                                g.Transform = saved;
                                                fm = false;
                                            }
                                        }
                                    }
                                }
                            }

                            // 右下がりの対角線

                            // 定数倍して単位を換算する
                            double acons = DisplayUnits[2] == "m" ? 100.0 : 1.0;
                            switch (DisplayUnits[0])
                            {
                                case "g":
                                case "G":
                                    acons /= GRAVITY;
                                    break;
                                case "m/s/s":
                                case "m/s²":
                                    acons /= 100.0;
                                    break;
                            }

                            // 絶対値の下限に相当する変位
                            xv = YAxis.Min / XAxis.Max * PI2 * acons;

                            // 絶対値の上限に相当する変位
                            yv = YAxis.Max / XAxis.Min * PI2 * acons;

                            // 変位の対数の丸めかた
                            jb = (int)Math.Floor(Math.Log10(xv));
                            // Bounds of Y·2π·acons/X: smallest at the lower-right corner, largest
                            // at the upper-left, rounded out to whole decades as in the first
                            // family.
                            ji = (int)Math.Ceiling(Math.Log10(yv));
                            // Reset so the first label drawn in this family also carries its unit.
                            fm = true;

                            // 10自然数倍の整数値、10の整数乗の値順に求める
                            for (i = jb; i <= ji; i++)
                            {
                                for (j = 1; j <= 9; j++)
                                {
                                    lv = Math.Pow(10, i) * j;
                                    // 座標が図の範囲内であれば
                                    if (lv > xv && lv < yv)
                                    {
                                        // 線を描く
                                        yvmin = lv * XAxis.Min / PI2 / acons;
                                        // Start point on the left edge at Y =
                                        // lv·XAxis.Min/(2π·acons); if that is not above YAxis.Min
                                        // the line enters through the bottom edge at X =
                                        // YAxis.Min·2π·acons/lv.
                                        if (yvmin > YAxis.Min)
                                        {
                                            xvmin = XAxis.Min;
                                        }
                                        else
                                        {
                                            yvmin = YAxis.Min;
                                            xvmin = yvmin / lv * PI2 * acons;
                                        }
                                        // End point on the right edge; if Y there is not below
                                        // YAxis.Max the line leaves through the top edge at X =
                                        // YAxis.Max·2π·acons/lv.
                                        yvmax = lv * XAxis.Max / PI2 / acons;
                                        if (yvmax < YAxis.Max)
                                        {
                                            xvmax = XAxis.Max;
                                            // Here xo is 1 for an end on the top edge and 0 for an
                                            // end on the right edge, the reverse of the first
                                            // family.
                                            xo = 0;
                                        }
                                        else
                                        {
                                            yvmax = YAxis.Max;
                                            xvmax = yvmax / lv * PI2 * acons;
                                            xo = 1;
                                        }

                                        // グラフ領域左下角を原点として
                                        // x 座標のピクセル位置
                                        xlmin = Left + (float)(Math.Log10(xvmin / XAxis.Min) * dxpu);
                                        // Y 座標のピクセル位置
                                        ylmin = Top + (float)(Math.Log10(YAxis.Max / yvmin) * dypu);
                                        // x 座標のピクセル位置
                                        xlmax = Left + (float)(Math.Log10(xvmax / XAxis.Min) * dxpu);
                                        // Y 座標のピクセル位置
                                        ylmax = Top + (float)(Math.Log10(YAxis.Max / yvmax) * dypu);


                                        // 補助線
                                        if ((GridType == GridTypes.Major && Array.IndexOf(
                                            logTicks[tickSet], j) >= 0) || (GridType == GridTypes.Full))
                                        {
                                            g.DrawLine(penGrid, xlmin, ylmin, xlmax, ylmax);
                                            // These lines rise to the right, so the end marks step
                                            // up (minus tm2) from the start and down toward the
                                            // end, mirroring the first family.
                                            g.DrawLine(penLine, xlmin, ylmin, xlmin + tm, ylmin - tm2);
                                            g.DrawLine(penLine, xlmax - tm, ylmax + tm2, xlmax, ylmax);
                                        }
                                        else
                                        {
                                            // 斜め直線で左下を示す
                                            g.DrawLine(penLine,
                                                xlmin, ylmin,
                                                xlmin + th, ylmin - th2);
                                            // 斜め直線で右上を示す
                                            g.DrawLine(penLine,
                                                xlmax - th, ylmax + th2,
                                                xlmax, ylmax);
                                        }

                                        // 見出しを描く
                                        if (j == 1)
                                        {
                                            xlmax -= xo * hm;
                                            // A line ending on the top edge has its anchor moved
                                            // left and down by hm so the label sits inside the
                                            // frame.
                                            ylmax += xo * hm;
                                            num = lv.ToString();
                                            if (fm)
                                            {
                                                num = $"{num}({DisplayUnits[0]})";
                                            }
                                            SizeF dm = g.MeasureString(num, fnt);
                                            float cm = dm.Width * 0.7f;
                                            // This label extends down and left from the anchor, so
                                            // it must stay inside the left and bottom edges to be
                                            // drawn.
                                            if (xlmax - cm > Left && ylmax + cm < Top + Height)
                                            {
                                                Matrix saved = g.Transform;
                                                g.TranslateTransform(xlmax, ylmax);
                                                // A negative angle turns counterclockwise, so the
                                                // text rises toward the anchor along the rising
                                                // lines.
                                                g.RotateTransform(-45.0f);
                                                g.DrawString(num, fnt, textBrush, 0, 0, s);
                                                g.Transform = saved;
                                                fm = false;
                                            }
                                        }
                                    }
                                }
                            }

                            // 描画ブラシを解放する
                        }
                        // 線引きペンを解放する
                    }
                    // 罫線ペンを解放する
                }
                // フォントを解放する
            }

            // クリッピング領域をリセットする

            g.ResetClip();
        }

        /// <summary>
        /// 楕円形の補助線を描く
        /// </summary>
        /// <param name="g"></param>
        public static void PlotEllipse(
            Graphics g
        )
        {
            // Strokes the ellipse inscribed in the plot rectangle with the grid attributes;
            // nothing is drawn when GridAttribute is null or its line color is Transparent, and no
            // clip is set.
            if (GridAttribute != null && GridAttribute.LineColor != Color.Transparent)
            {
                using (Pen penGrid = new Pen(GridAttribute.LineColor, GridAttribute.LineWidth))
                {
                    penGrid.DashStyle = GridAttribute.LineStyle;
                    penGrid.LineJoin = LineJoin.Miter;
                    g.DrawEllipse(penGrid, Left, Top, Width, Height);
                }
            }
        }

        /// <summary>
        /// 枠を描く
        /// </summary>
        /// <param name="g">Graphics クラスのインスタンス</param>
        public static void PlotFrame(
            Graphics g,
            bool timeHistory = false
            )
        {
            // 背景を描く

            if (HasBoundary)
            {
                // The background is filled before the axes so ticks and grid lines are drawn over
                // it.
                if (BackColor != Color.Transparent)
                {
                    using (SolidBrush brush = new SolidBrush(BackColor))
                    {
                        g.FillRectangle(brush, Left, Top, Width, Height);
                    }
                }
            }

            // The clock-time axis is used only when the caller passes timeHistory and
            // UsesTimeOfDay is set; otherwise the numeric axis, linear or log, is drawn.
            if (timeHistory && UsesTimeOfDay)
            {
                // 時刻に関する横軸を描く
                PlotTimeAxis(g);
            }
            else
            {
                // 横軸を描く
                PlotHorizontalAxis(g);
            }

            // 縦軸を描く
            PlotVerticalAxis(g);

            // The frame is stroked after the axes, so it lies over grid lines that end on the
            // frame edges.
            if (HasBoundary)
            {
                // 枠を描く

                if (FrameAttribute != null && FrameAttribute.LineColor != Color.Transparent)
                {
                    using (Pen penFrame = new Pen(
                        FrameAttribute.LineColor,
                        FrameAttribute.LineWidth)
                        )
                    {
                        penFrame.DashStyle = FrameAttribute.LineStyle;
                        penFrame.LineJoin = LineJoin.Miter;
                        g.DrawRectangle(penFrame, Left, Top, Width, Height);
                    }
                }
            }
            else
            {
                // 枠に相当する、縦軸、横軸を描く

                // 座標軸を引くペンを用意する
                using (Pen penAxis = new Pen(
                    AxisAttribute.LineColor,
                    AxisAttribute.LineWidth)
                    )
                {
                    // Without a boundary, the bottom and left axis lines stand in for the frame,
                    // drawn with the axis attributes.
                    penAxis.LineJoin = LineJoin.Miter;
                    penAxis.DashStyle = AxisAttribute.LineStyle;
                    // 横軸を描く
                    g.DrawLine(penAxis, Left, Top + Height, Left + Width, Top + Height);
                    // 縦軸を描く
                    g.DrawLine(penAxis, Left, Top + Height, Left, Top);
                }
            }
        }

        /// <summary>
        /// 凡例のための枠を描く
        /// </summary>
        /// <param name="g"></param>
        public static void PlotLegend(
            Graphics g
        )
        {
            // 凡例を配置しない場合
            if (Legend.Position == default(Positions))
            {
                // A Position equal to the enum's default value means no legend, so nothing is
                // drawn.
                return;
            }

            float wd = 0;
            float ht = 0;
            float x = Left;
            float y = Top;
            int n = Legend.Labels.Count;
            // b is 1 with a frame and 0 without, switching the Space padding inside the box on or
            // off.
            int b = Legend.HasFrame ? 1 : 0;

            // StringFormat を用意する

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;

            // フォント加飾オプションを設定する

            FontStyle fs = FontStyle.Regular;
            if (LegendFont.Bold)
            {
                fs |= FontStyle.Bold;
            }
            if (LegendFont.Italic)
            {
                fs |= FontStyle.Italic;
            }

            // フォントを用意する

            using (Font fnt = new Font(LegendFont.Name, LegendFont.Point * g.PageScale, fs))
            {
                int i;
                float xn, yn;
                PointF[] points;
                SizeF sz;

                // 必要な枠サイズを探る

                for (i = 0; i < n; i++)
                {
                    // Box width follows the widest label, plus LineLength when that entry shows a
                    // sample line; the row height follows the tallest label.
                    sz = g.MeasureString(Legend.Labels[i], fnt);
                    if (Legend.LineLength > 0 && Legend.Attributes[i].LineWidth > 0)
                    {
                        sz.Width += Legend.LineLength;
                    }
                    wd = Math.Max(wd, sz.Width);
                    ht = Math.Max(ht, sz.Height);
                }

                // Box size: n rows of height ht plus padding on both sides when framed. Three rows
                // of height 12 with Space 4 give yn = 36 + 8 = 44.
                xn = Legend.Space * b * 2 + wd;
                yn = ht * n + Legend.Space * b * 2;

                // 横の配置を判定する

                switch (Legend.Position & Positions.Right)
                {
                    // Masking Position with Right keeps its horizontal part: Center centers the
                    // box, Right insets it by Space from the right edge, anything else insets it
                    // by Space from the left edge.
                    case Positions.Center:
                        x = Left + (Width - xn) / 2;
                        break;
                    case Positions.Right:
                        x = Left + Width - xn - Legend.Space;
                        break;
                    default:
                        x = Left + Legend.Space;
                        break;
                }
                // 縦の配置を判定する

                switch (Legend.Position & Positions.Bottom)
                {
                    // Same for the vertical part via Bottom: Middle centers, Bottom insets from
                    // the bottom edge, anything else from the top edge.
                    case Positions.Middle:
                        y = Top + (Height - yn) / 2;
                        break;
                    case Positions.Bottom:
                        y = Top + Height - yn - Legend.Space;
                        break;
                    default:
                        y = Top + Legend.Space;
                        break;
                }

                // The framed box is filled first and outlined after, so the outline stays visible
                // over the fill.
                if (Legend.HasFrame)
                {
                    // 塗り色指定ブラシを作る
                    if (LegendAttribute.FillColor != Color.Transparent)
                    {
                        using (SolidBrush brush = new SolidBrush(LegendAttribute.FillColor))
                        {
                            g.FillRectangle(brush, x, y, xn, yn);
                        }
                    }

                    // 枠線色ペンを作る
                    if (LegendAttribute != null && LegendAttribute.LineColor != Color.Transparent)
                    {
                        using (Pen pen = new Pen(
                            LegendAttribute.LineColor,
                            LegendAttribute.LineWidth)
                            )
                        {
                            pen.DashStyle = LegendAttribute.LineStyle;
                            pen.LineJoin = LineJoin.Miter;
                            g.DrawRectangle(pen, x, y, xn, yn);
                        }
                    }
                }
                // 見本線の座標

                points = new PointF[2];
                // Sample lines start inside the padding and are LineLength long; each label starts
                // Space after the line end, or Space after the line start when no line is shown.
                points[0].X = x + Legend.Space * b;
                points[1].X = points[0].X + Legend.LineLength;

                // 文字描画ブラシを作る

                using (SolidBrush brush = new SolidBrush(LegendFont.Color))
                {
                    // 凡例の配置

                    for (i = 0; i < n; i++)
                    {
                        // 高さ方向の位置
                        points[0].Y = y + Legend.Space * b + ht * i + ht / 2;
                        // Row i is centered at y plus padding plus ht·(i + 0.5); with
                        // LineAlignment Center the label is vertically centered on the same y as
                        // its sample line.
                        points[1].Y = points[0].Y;
                        // 見本線を描く
                        if (Legend.LineLength > 0 && Legend.Attributes[i].LineWidth > 0)
                        {
                            // A sample line is drawn only when LineLength and that entry's line
                            // width are both positive; Attributes must hold an entry for every
                            // label.
                            PolyLine(g, Legend.Attributes[i], points);
                            g.DrawString(Legend.Labels[i], fnt, brush, points[1].X + Legend.Space, points[1].Y, sf);
                        }
                        else
                        {
                            g.DrawString(Legend.Labels[i], fnt, brush, points[0].X + Legend.Space, points[0].Y, sf);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 値のマークを描く
        /// </summary>
        /// <param name="g">Graphics クラスのインスタンス</param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void PlotMark(
            Graphics g,
            double x,
            double y
            )
        {
            // Maps one data value into the plot the way PlotXY maps each point, then draws a
            // single mark with MarkAttribute inside the clip; a log axis needs a positive
            // coordinate.
            PointF[] points = new PointF[1];

            // X の座標と Y の座標
            if (XAxis.ScalesInLog)
            {
                double dxpu = Width / Math.Log10(XAxis.Max / XAxis.Min);
                points[0].X = Left + (float)(Math.Log10(x / XAxis.Min) * dxpu);
            }
            else
            {
                double dxpu = Width / (XAxis.Max - XAxis.Min);
                points[0].X = Left + (float)((x - XAxis.Min) * dxpu);
            }
            if (YAxis.ScalesInLog)
            {
                double dypu = Height / Math.Log10(YAxis.Max / YAxis.Min);
                points[0].Y = Top + (float)(Math.Log10(YAxis.Max / y) * dypu);
            }
            else
            {
                double dypu = Height / (YAxis.Max - YAxis.Min);
                points[0].Y = Top + (float)((YAxis.Max - y) * dypu);
            }

            ClipOn(g);
            PolyMark(g, MarkAttribute, points);
            ClipOff(g);
        }

        /// <summary>
        /// メッセージを描く
        /// </summary>
        /// <param name="g">Graphics クラスのインスタンス</param>
        /// <param name="pos">文字列の配置</param>
        /// <param name="msg">文字列</param>
        /// <param name="rect">文字列を描く矩形領域</param>
        public static void PlotMessage(
            Graphics g,
            RectangleF rect,
            string msg,
            Positions pos = Positions.TopLeft
            )
        {
            // StringFormat を用意する

            StringFormat s = new StringFormat();
            // The low nibble of pos less one gives Near (0), Center (1) or Far (2), and so does the
            // high nibble shifted right by 4; None is clamped to Near.
            s.Alignment = (StringAlignment)Math.Max(0, ((int)pos & 0x0F) - 1);
            s.LineAlignment = (StringAlignment)Math.Max(0, (((int)pos & 0xF0) >> 4) - 1);

            // フォント加飾オプションを設定する

            FontStyle f = FontStyle.Regular;
            // The message uses TitleFont, like PlotTitle; DrawString with a rectangle lays the
            // text out within rect and aligns it per pos.
            if (TitleFont.Bold)
            {
                f |= FontStyle.Bold;
            }
            if (TitleFont.Italic)
            {
                f |= FontStyle.Italic;
            }

            // フォントを用意する

            using (Font fnt = new Font(TitleFont.Name, TitleFont.Point * g.PageScale, f))
            {
                // 文字描画ブラシを作る

                using (SolidBrush brush = new SolidBrush(TitleFont.Color))
                {
                    // 文字列を描く

                    g.DrawString(msg, fnt, brush, rect, s);
                }
            }
        }

        /// <summary>
        /// 折れ線を描く
        /// </summary>
        /// <param name="g">Graphics クラスのインスタンス</param>
        public static void PlotPhase(Graphics g)
        {
            // Draws XData against YData like PlotXY, but a jump of more than half the height
            // between neighbours is treated as the value wrapping around the Y range; Steps must
            // be at least 1.
            int n = Steps;
            PointF[] points = new PointF[n];
            double dypu;

            // X 軸の対数化の判定によって処理を分岐する
            if (XAxis.ScalesInLog)
            {
                double dxpu = Width / Math.Log10(XAxis.Max / XAxis.Min);
                for (int i = 0; i < n; i++)
                {
                    points[i].X = Left + (float)(Math.Log10(XData[i] / XAxis.Min) * dxpu);
                }
            }
            else
            {
                double dxpu = Width / (XAxis.Max - XAxis.Min);
                for (int i = 0; i < n; i++)
                {
                    points[i].X = Left + (float)((XData[i] - XAxis.Min) * dxpu);
                }
            }

            // Y 軸の座標を求める

            dypu = Height / (YAxis.Max - YAxis.Min);
            // Y is mapped linearly even when YAxis.ScalesInLog is set.
            for (int i = 0; i < n; i++)
            {
                points[i].Y = Top + (float)((YAxis.Max - YData[i]) * dypu);
            }

            ClipOn(g);

            // 線を引く
            List<PointF> pts = new List<PointF>();
            // pts collects the current unbroken run; it is drawn and restarted at each wrap.
            pts.Add(points[0]);
            for (int i = 1; i < n; i++)
            {
                // グラフ幅の半分より上下に行き過ぎたら幅だけ戻す

                if (points[i].Y - points[i - 1].Y > Height / 2)
                {
                    // The step moved more than Height/2 downward, so it is taken as leaving
                    // through the top edge and re-entering at the bottom. Shifting the new point
                    // up by Height gives the crossing: with Top 0, Height 100 and y going from 10
                    // to 95, the unwrapped end is -5 and the run meets Top two thirds of the way
                    // along, which is what this formula gives.
                    PointF p = new PointF();
                    p.X = points[i - 1].X
                        + (points[i].X - points[i - 1].X)
                        / (points[i].Y - points[i - 1].Y - Height)
                        * (Top - points[i - 1].Y);
                    p.Y = Top;
                    pts.Add(p);
                    // The run up to the top edge is drawn before pts is cleared.
                    PolyLine(g, Attribute, pts.ToArray());
                    pts.Clear();
                    // The next run starts at the same X on the bottom edge and continues to the
                    // new point.
                    p.Y = Top + Height;
                    pts.Add(p);
                    pts.Add(points[i]);
                }
                else if (points[i].Y - points[i - 1].Y < -Height / 2)
                {
                    // Mirror case: a step of more than Height/2 upward leaves through the bottom
                    // edge and re-enters at the top; the new point is shifted down by Height to
                    // find the crossing.
                    PointF p = new PointF();
                    p.X = points[i - 1].X
                        + (points[i].X - points[i - 1].X)
                        / (points[i].Y - points[i - 1].Y + Height)
                        * (Top + Height - points[i - 1].Y);
                    p.Y = Top + Height;
                    pts.Add(p);
                    PolyLine(g, Attribute, pts.ToArray());
                    pts.Clear();
                    p.Y = Top;
                    pts.Add(p);
                    pts.Add(points[i]);
                }
                else
                {
                    pts.Add(points[i]);
                }
            }
            // A run of one point, as when Steps is 1, is not drawn.
            if (pts.Count > 1)
            {
                PolyLine(g, Attribute, pts.ToArray());
            }

            ClipOff(g);
        }

        /// <summary>
        /// 応答スペクトルの周期を描く
        /// </summary>
        /// <param name="g"></param>
        public static void PlotSaSdPeriods(Graphics g)
        {
            // 分割数を決める
            int steps = XAxis.ScalesInLog ^ YAxis.ScalesInLog ? 50 : 1;

            // 座標値を入れる配列
            PointF[] points = new PointF[steps + 1];

            // 横座標の配列
            double[] xvals = new double[steps + 1];

            // 単位を換算する定数
            double acons = DisplayUnits[2] == "m" ? 100.0 : 1.0;
            // Same acons as the second family in PlotDiagonalAxis. Each period draws Y =
            // X·ω²·acons, which is straight when both axes are linear or both are log (slope one
            // on log-log), so one segment is used; with exactly one log axis the line curves and
            // is drawn with 50 segments.
            switch (DisplayUnits[0])
            {
                case "g":
                case "G":
                    acons /= GRAVITY;
                    break;
                case "m/s/s":
                case "m/s²":
                    acons /= 100.0;
                    break;
            }

            // 引く周期の数だけ繰り返す
            for (int k = 0; k < prdsSaSd.Length; k++)
            {
                // 周期が 0 以下のデータは飛ばす
                if (prdsSaSd[k] <= 0)
                {
                    continue;
                }

                // onTop is set when the line leaves the frame through the top edge rather than the
                // right edge; it moves the label down along the line.
                bool onTop = false;
                // w becomes ω² * acons. For T = 1 s, ω = 6.283 and w = 39.48*acons.
                double w = PI2 / prdsSaSd[k];
                w *= acons * w;

                // 横軸の範囲
                double xval1 = XAxis.Min;
                // The X range is cut so Y stays inside the frame: it starts where X·w reaches
                // YAxis.Min and ends where it reaches YAxis.Max. For T = 1 s, acons 1 and
                // YAxis.Max 1000, the end is X = 1000 / 39.48 ≈ 25.3 when that lies below
                // XAxis.Max.
                if (xval1 * w < YAxis.Min)
                {
                    xval1 = YAxis.Min / w;
                }
                double xval2 = XAxis.Max;
                if (xval2 * w > YAxis.Max)
                {
                    xval2 = YAxis.Max / w;
                    onTop = true;
                }

                // X の座標と Y の座標
                if (XAxis.ScalesInLog)
                {
                    double dxpu = Width / Math.Log10(XAxis.Max / XAxis.Min);
                    // On a log X axis the samples are spaced evenly in Log10, so they are evenly
                    // spaced on screen.
                    double dx = Math.Log10(xval2 / xval1) / steps;
                    for (int i = 0; i <= steps; i++)
                    {
                        xvals[i] = xval1 * Math.Pow(10.0, dx * i);
                        points[i].X = Left + (float)(Math.Log10(xvals[i] / XAxis.Min) * dxpu);
                    }
                }
                else
                {
                    double dxpu = Width / (XAxis.Max - XAxis.Min);
                    double dx = (xval2 - xval1) / steps;
                    for (int i = 0; i <= steps; i++)
                    {
                        xvals[i] = xval1 + dx * i;
                        points[i].X = Left + (float)((xvals[i] - XAxis.Min) * dxpu);
                    }
                }
                if (YAxis.ScalesInLog)
                {
                    double dypu = Height / Math.Log10(YAxis.Max / YAxis.Min);
                    for (int i = 0; i <= steps; i++)
                    {
                        // Y follows from X through the same factor w; on a log Y axis it stays
                        // positive while the clipped X range and w are positive.
                        double y = xvals[i] * w;
                        points[i].Y = Top + (float)(Math.Log10(YAxis.Max / y) * dypu);
                    }
                }
                else
                {
                    double dypu = Height / (YAxis.Max - YAxis.Min);
                    for (int i = 0; i <= steps; i++)
                    {
                        double y = xvals[i] * w;
                        points[i].Y = Top + (float)((YAxis.Max - y) * dypu);
                    }
                }

                // StringFormat を用意する

                StringFormat s = new StringFormat();
                // Far in both directions: before rotation the label ends at the anchor and sits
                // above it.
                s.Alignment = StringAlignment.Far;
                s.LineAlignment = StringAlignment.Far;
                FontStyle f = FontStyle.Regular;
                if (DiagFont.Bold)
                {
                    f |= FontStyle.Bold;
                }
                if (DiagFont.Italic)
                {
                    f |= FontStyle.Italic;
                }

                // フォントを用意する

                using (Font fnt = new Font(DiagFont.Name, DiagFont.Point * g.PageScale, f))
                {
                    // 文字描画ブラシを作る

                    using (SolidBrush brush = new SolidBrush(DiagFont.Color))
                    {
                        // 罫線を引く

                        ClipOn(g);
                        // The period line uses the grid attributes and is clipped to the frame;
                        // the label is drawn after ClipOff, so it is not cut.
                        PolyLine(g, GridAttribute, points);
                        ClipOff(g);

                        string num = prdsSaSd[k].ToString() + "s";
                        SizeF sz = g.MeasureString(num, fnt);
                        // grad is the screen slope of the last segment and theta its angle; the
                        // label is turned by theta so it runs along the line and ends at its last
                        // point.
                        double grad = (points[steps].Y - points[steps - 1].Y)
                            / (points[steps].X - points[steps - 1].X);
                        double theta = Math.Atan(grad);
                        double d = 0;
                        double e = 0;
                        // For a line ending on the top edge, (d, e) has e/d = grad, so the anchor
                        // slides back along the line, down by e = text height·cos(theta), keeping
                        // the label under the top edge.
                        if (onTop)
                        {
                            e = sz.Height * Math.Cos(theta);
                            d = e / grad;
                        }
                        // Math.Atan gives radians while RotateTransform takes degrees.
                        float angle = (float)(theta * 180 / Math.PI);
                        Matrix saved = g.Transform;
                        g.TranslateTransform(points[steps].X + (float)d, points[steps].Y + (float)e);
                        g.RotateTransform(angle);
                        g.DrawString(num, fnt, brush, 0, 0, s);
                        g.Transform = saved;
                    }
                }
            }
        }

        /// <summary>
        /// 時刻歴応答を描く
        /// </summary>
        /// <param name="g">Graphics クラスインスタンス</param>
        /// <param name="dt">時間刻み</param>
        public static void PlotTimeHistory(Graphics g, double dt)
        {
            int n;

            // X 値の座標位置、Y 値の座標位置
            double dxpu = Width / (XAxis.Max - XAxis.Min) * dt;
            // dxpu is the drawn length per sample, Width/(Max − Min)·dt, so sample j lands at Left
            // + j·dxpu, counted from time zero at Left. Y is mapped linearly only.
            double dypu = Height / (YAxis.Max - YAxis.Min);

            // 描くデータ数
            n = Math.Min((int)(XAxis.Max / dt), Steps) - Offset;
            // n is the samples that fit before XAxis.Max or Steps, whichever is fewer, minus the
            // skipped Offset, then thinned by Interval. With Max 20, dt 0.01, Steps 1500, Offset
            // 100 and Interval 2: min(2000, 1500) − 100 = 1400, halved to 700 points at indexes
            // 100, 102, …, 1498.
            n /= Interval;

            // 座標の配列
            PointF[] points = new PointF[n];

            // j walks YData from Offset in steps of Interval; YData needs an entry at every index
            // visited.
            int j = Offset;
            for (int i = 0; i < n; i++)
            {
                points[i].X = Left + (float)(j * dxpu);
                points[i].Y = Top + (float)((YAxis.Max - YData[j]) * dypu);
                j += Interval;
            }

            ClipOn(g);
            PolyLine(g, Attribute, points);
            ClipOff(g);
        }

        /// <summary>
        /// タイトルを描く
        /// </summary>
        /// <param name="g"></param>
        /// <param name="title"></param>
        public static void PlotTitle(Graphics g, string title)
        {
            // StringFormat を用意する
            StringFormat s = new StringFormat();
            // Near and Far put the title's lower left corner at (Left, Top), so the text sits just
            // above the plot rectangle.
            s.Alignment = StringAlignment.Near;
            s.LineAlignment = StringAlignment.Far;
            FontStyle f = FontStyle.Regular;
            if (TitleFont.Bold)
            {
                f |= FontStyle.Bold;
            }
            if (TitleFont.Italic)
            {
                f |= FontStyle.Italic;
            }

            // フォントを用意する
            using (Font fnt = new Font(TitleFont.Name, TitleFont.Point * g.PageScale, f))
            {
                // 描画ブラシを作る

                using (SolidBrush brush = new SolidBrush(TitleFont.Color))
                {
                    g.DrawString(title, fnt, brush, Left, Top, s);
                }
            }
        }

        /// <summary>
        /// 折れ線を描く
        /// </summary>
        /// <param name="g">Graphics クラスのインスタンス</param>
        public static void PlotXY(Graphics g)
        {
            // Maps Steps points of XData and YData into the frame, each axis by its own linear or
            // log10 scale, and draws them as one polyline with Attribute.
            int n = Steps;
            PointF[] points = new PointF[n];

            // X 軸の対数化の判定によって処理を分岐する
            if (XAxis.ScalesInLog)
            {
                // Log mapping: a value at Min lands on Left and each decade above it lands dxpu
                // further right; values must be positive.
                double dxpu = Width / Math.Log10(XAxis.Max / XAxis.Min);
                for (int i = 0; i < n; i++)
                {
                    points[i].X = Left + (float)(Math.Log10(XData[i] / XAxis.Min) * dxpu);
                }
            }
            else
            {
                double dxpu = Width / (XAxis.Max - XAxis.Min);
                for (int i = 0; i < n; i++)
                {
                    points[i].X = Left + (float)((XData[i] - XAxis.Min) * dxpu);
                }
            }

            // Y 軸の対数化の判定によって処理を分岐する
            if (YAxis.ScalesInLog)
            {
                // Log Y is measured down from Top by Log10(Max / y), so Max sits at Top and each
                // decade lower is dypu further down.
                double dypu = Height / Math.Log10(YAxis.Max / YAxis.Min);
                for (int i = 0; i < n; i++)
                {
                    points[i].Y = Top + (float)(Math.Log10(YAxis.Max / YData[i]) * dypu);
                }
            }
            else
            {
                double dypu = Height / (YAxis.Max - YAxis.Min);
                for (int i = 0; i < n; i++)
                {
                    points[i].Y = Top + (float)((YAxis.Max - YData[i]) * dypu);
                }
            }

            // The clip brackets only this curve; ClipOff clears it afterwards.
            ClipOn(g);
            PolyLine(g, Attribute, points);     // 線を引く
            ClipOff(g);
        }

        /// <summary>
        /// 軸目盛りの間隔を決める
        /// </summary>
        /// <param name="lower"></param>
        /// <param name="upper"></param>
        public static double SliceValue(double lower, double upper)
        {
            // Chooses a major tick step for an axis from lower to upper. When both ends share a
            // sign the size is |upper|, otherwise the span. A size of 360 gives 90; otherwise the
            // step is the power of ten at or below the size, adjusted by its leading digit.
            double d;

            // 範囲の大きさを求める

            d = upper * lower > 0 ? Math.Abs(upper) : Math.Abs(upper - lower);
            // A zero size returns a zero step.
            if (d == 0)
            {
                return 0;
            }

            // 適当な整数の倍数で丸める

            if ((int)(d + 0.001) == 360)
            {
                // The integer part is taken after adding 0.001, so a size a hair under 360 also
                // gets steps of 90.
                return 90;
            }
            double st = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(d))));
            // The leading digit picks the step: 1 gives st/5, 2 gives st/2, 8 or 10 gives st·2, 9
            // gives st·3, others keep st. Examples: d = 10 gives 2, d = 20 gives 5, d = 50 gives
            // 10, d = 90 gives 30.
            switch ((int)(d / st + 0.0001))
            {
                case 1:
                    st /= 5;
                    break;
                case 2:
                    st /= 2;
                    break;
                // 10 occurs when d is just under a power of ten, where the 0.0001 nudge rounds the
                // leading digit up: 9.99995 gives st = 1 and leading digit 10.
                case 8:
                case 10:
                    st *= 2;
                    break;
                case 9:
                    st *= 3;
                    break;
            }
            return st;
        }

        /// <summary>
        /// 軸目盛りの間隔を決める
        /// </summary>
        /// <param name="val"></param>
        public static double SliceValue(double val)
        {
            // Chooses a minor step from the major step val by the same leading-digit rule as the
            // two-argument form, except that 1.5 times a power of ten is split in three: 1.5 gives
            // 0.5 and 150 gives 50. Other examples: 2 gives 1, 5 gives 1, 10 gives 2.
            double st;
            int vm;
            if (val == 0)
            {
                return 0;
            }

            // 値のおおよそのケタを求める
            st = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(val))));

            // 先頭の数字を求める
            vm = (int)(val / st + 0.0001);
            // val·10/st gives the first two digits, for example 150·10/100 = 15.
            if ((int)(val * 10 / st + 0.0001) == 15)
            {
                return val / 3;
            }

            // 刻み幅を定める
            switch (vm)
            {
                case 1:
                    st /= 5;
                    break;
                case 2:
                    st /= 2;
                    break;
                case 8:
                case 10:
                    st *= 2;
                    break;
                case 9:
                    st *= 3;
                    break;
            }
            return st;
        }

        /// <summary>
        /// 横軸を描く
        /// </summary>
        /// <param name="g">Graphics クラスのインスタンス</param>
        public static void PlotHorizontalAxis(Graphics g)
        {
            // Draws the bottom axis: ticks below the line at Top + Height, grid lines up through
            // the plot, tick values one font height below, and the axis title two font heights
            // below.
            double scaleValue, Value, dxpu;
            float x, y;
            int ic;
            string valueString;
            bool expr = false;

            // StringFormat を用意する
            StringFormat s = new StringFormat();
            s.Alignment = StringAlignment.Center;
            s.LineAlignment = StringAlignment.Center;

            // フォント加飾オプションを設定する
            FontStyle f = FontStyle.Regular;
            if (AxisFont.Bold)
            {
                f |= FontStyle.Bold;
            }
            if (AxisFont.Italic)
            {
                f |= FontStyle.Italic;
            }

            // フォントを用意する
            using (Font fnt = new Font(AxisFont.Name, AxisFont.Point * g.PageScale, f))
            {
                // 軸を描くペン

                using (Pen axisPen = new Pen(
                    AxisAttribute.LineColor,
                    AxisAttribute.LineWidth)
                    )
                {
                    // 補助線を描くペン

                    using (Pen gridPen = new Pen(
                        GridAttribute.LineColor,
                        GridAttribute.LineWidth)
                        )
                    {
                        // 文字描画ブラシを作る

                        using (SolidBrush textBrush = new SolidBrush(AxisFont.Color))
                        {
                            // ペンの設定
                            axisPen.LineJoin = LineJoin.Miter;
                            axisPen.DashStyle = AxisAttribute.LineStyle;
                            gridPen.LineJoin = LineJoin.Miter;
                            gridPen.DashStyle = GridAttribute.LineStyle;

                            // フォントの高さ
                            float fontHeight = fnt.GetHeight(g);

                            // 原点の表示の指定により価値で描き分ける

                            if (XAxis.ScalesInLog)
                            {
                                // 軸を引く

                                dxpu = Width / Math.Log10(XAxis.Max / XAxis.Min);
                                // Same tick-set rule as PlotDiagonalAxis, measured along X.
                                int tickSet = Math.Log10(2.0) * dxpu < LOGTICKTHRESH ? 0 : 1;
                                // Decade range widened by one on each side; the int cast truncates
                                // toward zero. For Min 0.1 and Max 100, n1 = -2 and n2 = 3.
                                int n1 = (int)Math.Log10(XAxis.Min) - 1;
                                int n2 = (int)Math.Log10(XAxis.Max) + 1;
                                // Values are written as 0.0e+0 when that decade range reaches
                                // below 10^-4 or above 10^5.
                                expr = n1 < -4 || n2 > 5;
                                double dlt = Math.Pow(10.0, n1);
                                // Tick values are ic·dlt with integer ic = d·10^k, so they stay
                                // exact multiples of the lowest decade. d1 and d2 are the first
                                // and last such integers inside [Min, Max] with a 0.001 tolerance:
                                // for Min 0.1, Max 100 and dlt 0.01, d1 = 10 and d2 = 10000.
                                int d1 = (int)(XAxis.Min / dlt - 0.001) + 1;
                                int d2 = (int)(XAxis.Max / dlt + 0.001);
                                int d0 = 1;
                                y = Top + Height;
                                // 10自然数倍の整数値、横座標値順に求める

                                bool major = false;
                                // The outer loop walks decades, multiplying d0 by 10 each time;
                                // the inner loop walks leading digits 1 to 9.
                                for (int n = n1; n <= n2; n++)
                                {
                                    for (int d = 1; d <= 9; d++)
                                    {
                                        ic = d0 * d;
                                        Value = ic * dlt;
                                        if (ic >= d1 && ic <= d2)
                                        {
                                            // 目盛線どリのガイドを行う
                                            x = Left + (float)(Math.Log10(Value / XAxis.Min) * dxpu);
                                            // Digits in the chosen tick set get a major tick, and
                                            // a grid line unless GridType is the default; other
                                            // digits get a minor tick and a grid line only under
                                            // Full.
                                            if (Array.IndexOf(logTicks[tickSet], d) >= 0)
                                            {
                                                g.DrawLine(axisPen, x, y, x, y + MajorTickHeight);
                                                if (GridType != default(GridTypes))
                                                {
                                                    g.DrawLine(gridPen, x, y, x, y - Height);
                                                }
                                                major = true;
                                            }
                                            else
                                            {
                                                g.DrawLine(axisPen, x, y, x, y + MinorTickHeight);
                                                if (GridType == GridTypes.Full)
                                                {
                                                    g.DrawLine(gridPen, x, y, x, y - Height);
                                                }
                                                major = false;
                                            }
                                            // 見出しの描く
                                            if (HasXLabel)
                                            {
                                                // Labels go on major ticks and also on the first and
                                                // last tick in range, so a range with no decade
                                                // value inside still shows its ends.
                                                if (major || ic == d1 || ic == d2)
                                                {
                                                    valueString =
                                                    expr ?
                                                    Value.ToString("0.0e+0") :
                                                    Value.ToString();
                                                    // With Center alignment the label is centered one
                                                    // font height below the axis line.
                                                    g.DrawString(valueString, fnt, textBrush, x, y + fontHeight, s);
                                                }
                                            }
                                        }
                                    }
                                    d0 *= 10;
                                }
                            }
                            else
                            {
                                dxpu = Width / (XAxis.Max - XAxis.Min);
                                // On a linear axis the exponent format depends only on the size of
                                // XAxis.Max.
                                expr =
                                    XAxis.Max < 0.0001 ||
                                    XAxis.Max > 100000;
                                // scaleValue is the major step and dValue the minor step; a
                                // positive MajorTick or MinorTick is used as given, otherwise
                                // SliceValue derives it.
                                scaleValue =
                                    XAxis.MajorTick > 0 ?
                                    XAxis.MajorTick :
                                    SliceValue(XAxis.Min, XAxis.Max);
                                double dValue =
                                    XAxis.MinorTick > 0 ?
                                    XAxis.MinorTick :
                                    SliceValue(scaleValue);
                                // Minor ticks run from the first multiple of dValue at or above
                                // Min, with tolerance, to the last at or below Max; jj minor steps
                                // make one major step, so a tick is major when its index is a
                                // multiple of jj, counted from zero rather than from Min. For 0 to
                                // 10: major 2, minor 0.5, jb 0, je 20, jj 4, majors at 0, 2, …,
                                // 10. jj is at least 1 only while dValue does not exceed
                                // scaleValue.
                                int jb = (int)Math.Ceiling(XAxis.Min / dValue - 0.001);
                                int je = (int)(XAxis.Max / dValue);
                                int jj = (int)(scaleValue / dValue);
                                y = Top + Height;
                                for (int j = jb; j <= je; j++)
                                {
                                    Value = j * dValue;
                                    x = Left + (float)((Value - XAxis.Min) * dxpu);
                                    if (j % jj == 0)
                                    {
                                        g.DrawLine(axisPen, x, y, x, y + MajorTickHeight);
                                        if (GridType != default(GridTypes))
                                        {
                                            g.DrawLine(gridPen, x, y, x, y - Height);
                                        }
                                    }
                                    else
                                    {
                                        g.DrawLine(axisPen, x, y, x, y + MinorTickHeight);
                                        if (GridType == GridTypes.Full)
                                        {
                                            g.DrawLine(gridPen, x, y, x, y - Height);
                                        }
                                    }
                                    if (HasXLabel)
                                    {
                                        if (j % jj == 0)
                                        {
                                            valueString =
                                            expr ? Value.ToString("0.0e+0") : Value.ToString();
                                            g.DrawString(valueString, fnt, textBrush, x, y + fontHeight, s);
                                        }
                                    }
                                }
                            }

                            // 目盛りと見出し以外の大目盛り点と文字の描画指定が配置の高さを決める

                            if (HasXLabel)
                            {
                                // Axis title, with the unit in parentheses when Unit is non-empty,
                                // centered two font heights below the axis; Unit must not be null.
                                valueString = XAxis.Label;
                                if (XAxis.Unit.Length > 0)
                                {
                                    valueString = $"{valueString} ({XAxis.Unit})";
                                }
                                x = Left + Width / 2;
                                y = Top + Height + fontHeight * 2;
                                g.DrawString(valueString, fnt, textBrush, x, y, s);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 縦軸を描く
        /// </summary>
        /// <param name="g">Graphics クラスのインスタンス</param>
        public static void PlotVerticalAxis(Graphics g)
        {
            double scaleValue, Value, dypu;
            // yMaxSize tracks the widest value label, so the rotated axis title can be placed
            // clear of all of them.
            float x, y, yMaxSize = 0;
            int ic;
            string valueString;
            bool expr = false;

            // StringFormat を用意する
            StringFormat s = new StringFormat();
            s.Alignment = StringAlignment.Far;
            s.LineAlignment = StringAlignment.Center;

            // フォント加飾オプションを設定する
            FontStyle f = FontStyle.Regular;
            if (AxisFont.Bold)
            {
                f |= FontStyle.Bold;
            }
            if (AxisFont.Italic)
            {
                f |= FontStyle.Italic;
            }

            // フォントを用意する
            using (Font fnt = new Font(AxisFont.Name, AxisFont.Point * g.PageScale, f))
            {
                // 軸を描くペン

                using (Pen axisPen = new Pen(
                    AxisAttribute.LineColor,
                    AxisAttribute.LineWidth)
                    )
                {
                    // 補助線を描くペン

                    using (Pen gridPen = new Pen(
                        GridAttribute.LineColor,
                        GridAttribute.LineWidth)
                        )
                    {
                        // 文字描画ブラシを作る

                        using (SolidBrush textBrush = new SolidBrush(AxisFont.Color))
                        {
                            // ペンの設定
                            axisPen.LineJoin = LineJoin.Miter;
                            axisPen.DashStyle = AxisAttribute.LineStyle;
                            gridPen.LineJoin = LineJoin.Miter;
                            gridPen.DashStyle = GridAttribute.LineStyle;

                            // 原点の表示の指定により価値で描き分ける
                            if (YAxis.ScalesInLog)
                            {
                                // 軸を引く

                                dypu = Height / Math.Log10(YAxis.Max / YAxis.Min);
                                // The log branch follows PlotHorizontalAxis, with ticks pointing
                                // left from Left and grid lines running right across the plot; y
                                // is measured up from Top + Height.
                                int tickSet = Math.Log10(2.0) * dypu < LOGTICKTHRESH ? 0 : 1;
                                int n1 = (int)Math.Log10(YAxis.Min) - 1;
                                int n2 = (int)Math.Log10(YAxis.Max) + 1;
                                expr = n1 < -4 || n2 > 5;
                                double dlt = Math.Pow(10.0, n1);
                                int d1 = (int)(YAxis.Min / dlt - 0.001) + 1;
                                int d2 = (int)(YAxis.Max / dlt + 0.001);
                                int d0 = 1;
                                // 10自然数倍の整数値、縦座標値順に求める

                                bool major = false;
                                for (int n = n1; n <= n2; n++)
                                {
                                    for (int d = 1; d <= 9; d++)
                                    {
                                        ic = d0 * d;
                                        Value = ic * dlt;
                                        if (ic >= d1 && ic <= d2)
                                        {
                                            // 目盛線どリのガイドを行う
                                            y = Top + Height - (float)(Math.Log10(Value / YAxis.Min) * dypu);
                                            x = Left;
                                            if (Array.IndexOf(logTicks[tickSet], d) >= 0)
                                            {
                                                g.DrawLine(axisPen, x, y, x - MajorTickHeight, y);
                                                if (GridType != default(GridTypes))
                                                {
                                                    g.DrawLine(gridPen, x, y, x + Width, y);
                                                }
                                                major = true;
                                            }
                                            else
                                            {
                                                g.DrawLine(axisPen, x, y, x - MinorTickHeight, y);
                                                if (GridType == GridTypes.Full)
                                                {
                                                    g.DrawLine(gridPen, x, y, x + Width, y);
                                                }
                                                major = false;
                                            }
                                            // 見出しの描く
                                            if (HasYLabel)
                                            {
                                                if (major || ic == d1 || ic == d2)
                                                {
                                                    valueString =
                                                    expr ?
                                                    Value.ToString("0.0e+0") :
                                                    Value.ToString();
                                                    // Far alignment right-aligns each value so it ends
                                                    // at the tip of a major tick, vertically centered on
                                                    // the tick.
                                                    g.DrawString(valueString, fnt, textBrush, x - MajorTickHeight, y, s);
                                                    yMaxSize = Math.Max(g.MeasureString(valueString, fnt).Width, yMaxSize);
                                                }
                                            }
                                        }
                                    }
                                    d0 *= 10;
                                }
                            }
                            else
                            {
                                dypu = Height / (YAxis.Max - YAxis.Min);
                                expr =
                                    YAxis.Max < 0.0001 ||
                                    YAxis.Max > 100000;
                                scaleValue =
                                    YAxis.MajorTick > 0 ?
                                    YAxis.MajorTick :
                                    SliceValue(YAxis.Min, YAxis.Max);
                                double dValue =
                                    YAxis.MinorTick > 0 ?
                                    YAxis.MinorTick :
                                    SliceValue(scaleValue);
                                int jb = (int)Math.Ceiling(YAxis.Min / dValue - 0.001);
                                int je = (int)(YAxis.Max / dValue);
                                int jj = (int)(scaleValue / dValue);
                                for (int j = jb; j <= je; j++)
                                {
                                    Value = j * dValue;
                                    y = Top + (float)((YAxis.Max - Value) * dypu);
                                    x = Left;
                                    // Linear ticks follow the same index scheme as the horizontal
                                    // axis: major when j is a multiple of jj.
                                    if (j % jj == 0)
                                    {
                                        g.DrawLine(axisPen, x, y, x - MajorTickHeight, y);
                                        if (GridType != default(GridTypes))
                                        {
                                            g.DrawLine(gridPen, x, y, x + Width, y);
                                        }
                                    }
                                    else
                                    {
                                        g.DrawLine(axisPen, x, y, x - MinorTickHeight, y);
                                        if (GridType == GridTypes.Full)
                                        {
                                            g.DrawLine(gridPen, x, y, x + Width, y);
                                        }
                                    }
                                    if (HasYLabel)
                                    {
                                        if (j % jj == 0)
                                        {
                                            valueString =
                                            expr ? Value.ToString("0.0e+0") : Value.ToString();
                                            g.DrawString(valueString, fnt, textBrush, x - MajorTickHeight, y, s);
                                            yMaxSize = Math.Max(g.MeasureString(valueString, fnt).Width, yMaxSize);
                                        }
                                    }
                                }
                            }

                            // 目盛りと見出し以外の大目盛り点と文字の描画指定が配置の高さを決める

                            if (HasYLabel)
                            {
                                valueString = YAxis.Label;
                                if (YAxis.Unit.Length > 0)
                                {
                                    valueString = $"{valueString} ({YAxis.Unit})";
                                }
                                // The title's anchor is left of the widest value label and the
                                // tick length, halfway down the plot.
                                x = Left - yMaxSize - MajorTickHeight;
                                y = Top + Height / 2;
                                // After the 270-degree turn the text reads bottom to top; Center
                                // centers it along the axis and Far puts its bottom edge at the
                                // anchor, so the whole title lies left of x.
                                s.Alignment = StringAlignment.Center;
                                s.LineAlignment = StringAlignment.Far;
                                Matrix saved = g.Transform;
                                g.TranslateTransform(x, y);
                                g.RotateTransform(270);
                                g.DrawString(valueString, fnt, textBrush, 0, 0, s);
                                g.Transform = saved;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 時間に関する横軸を描く
        /// </summary>
        /// <param name="g">Graphics クラスのインスタンス</param>
        public static void PlotTimeAxis(Graphics g)
        {
            float x, y;

            // StringFormat を用意する
            StringFormat s = new StringFormat();
            s.Alignment = StringAlignment.Center;
            s.LineAlignment = StringAlignment.Center;

            // フォント加飾オプションを設定する
            FontStyle f = FontStyle.Regular;
            if (AxisFont.Bold)
            {
                f |= FontStyle.Bold;
            }
            if (AxisFont.Italic)
            {
                f |= FontStyle.Italic;
            }

            // フォントを用意する
            using (Font fnt = new Font(AxisFont.Name, AxisFont.Point * g.PageScale, f))
            {
                // 軸を描くペン

                using (Pen axisPen = new Pen(
                    AxisAttribute.LineColor,
                    AxisAttribute.LineWidth)
                    )
                {
                    // 補助線を描くペン

                    using (Pen gridPen = new Pen(
                        GridAttribute.LineColor,
                        GridAttribute.LineWidth)
                        )
                    {
                        // 文字描画ブラシを作る

                        using (SolidBrush textBrush = new SolidBrush(AxisFont.Color))
                        {
                            // ペンの設定
                            axisPen.LineJoin = LineJoin.Miter;
                            axisPen.DashStyle = AxisAttribute.LineStyle;
                            gridPen.LineJoin = LineJoin.Miter;
                            gridPen.DashStyle = GridAttribute.LineStyle;

                            // フォントの高さ
                            float fontHeight = fnt.GetHeight(g);

                            // Linear mapping of elapsed seconds, with XAxis.Min and Max as elapsed
                            // times; ticks and labels are placed by clock time, StartTime plus
                            // elapsed.
                            double dxpu = Width / (XAxis.Max - XAxis.Min);
                            double scaleValue =
                                XAxis.MajorTick > 0 ? XAxis.MajorTick :
                                SliceValue(XAxis.Min, XAxis.Max);
                            double dValue =
                                XAxis.MinorTick > 0 ? XAxis.MinorTick :
                                SliceValue(scaleValue);

                            // メインのラベルとメモリの幅はかならず 60s の約数でなければならない
                            if (scaleValue > 600)
                            {
                                // Steps above 60 s are replaced by clock-based ones: above 600 s,
                                // majors every 600 s with minors every 60 s; above 60 s, majors
                                // every 60 s with minors every 10 s. Smaller steps from SliceValue
                                // are kept.
                                scaleValue = 600;
                                dValue = 60;
                            }
                            else if (scaleValue > 60)
                            {
                                scaleValue = 60;
                                dValue = 10;
                            }

                            // Index range of minor steps covering Min to Max.
                            int jb = (int)(XAxis.Min / dValue);
                            int je = (int)(XAxis.Max / dValue);
                            y = Top + Height;
                            int nb = jb;
                            int ne = je;
                            // When the minor step exceeds 1 s the loop runs per whole second and
                            // the modulus tests pick the ticks; otherwise it runs per minor step.
                            // For 0 to 300 s, SliceValue gives 100, replaced by 60 and 10, so n
                            // runs 0 to 300 and majors fall where the clock reaches a whole
                            // minute.
                            if (dValue > 1)
                            {
                                nb = (int)(nb * dValue);
                                ne = (int)(ne * dValue);
                            }
                            for (int n = nb; n <= ne; n++)
                            {
                                double elapsed = n * (dValue > 1 ? 1 : dValue);
                                // Adds StartTime's minutes and seconds, so ticks fall on clock
                                // multiples and not on elapsed time. With a start at :45 and 60 s
                                // majors, the first major is 15 s in; 600 s majors fall on the
                                // ten-minute marks.
                                double clock = StartTime.Minute * 60 + StartTime.Second + elapsed;
                                x = Left + (float)((elapsed - XAxis.Min) * dxpu);
                                // A tick is major when the clock time is a multiple of scaleValue
                                // and minor when it is a multiple of dValue; seconds matching
                                // neither draw nothing.
                                if (clock % scaleValue == 0)
                                {
                                    g.DrawLine(axisPen, x, y, x, y + MajorTickHeight);
                                    if (GridType != default(GridTypes))
                                    {
                                        g.DrawLine(gridPen, x, y, x, y - Height);
                                    }
                                    if (HasXLabel)
                                    {
                                        // The label is the clock time at this tick.
                                        string num = StartTime.AddSeconds(elapsed).ToString("HH:mm:ss");
                                        g.DrawString(num, fnt, textBrush, x, y + fontHeight, s);
                                    }
                                }
                                else if (clock % dValue == 0)
                                {
                                    g.DrawLine(axisPen, x, y, x, y + MinorTickHeight);
                                    if (GridType == GridTypes.Full)
                                    {
                                        g.DrawLine(gridPen, x, y, x, y - Height);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 折れ線を引く
        /// </summary>
        /// <param name="g">Graphics クラスのインスタンス</param>
        /// <param name="asp">線分の仕様</param>
        /// <param name="points">座標値の配列</param>
        private static void PolyLine(Graphics g, Attribute asp, PointF[] points)
        {
            // Draws points as one polyline with asp's color and width. Solid lines go into the
            // path as a single figure; dashed lines are cut here into separate figures, dash by
            // dash, so the pattern continues across vertices with lengths scaled by asp.LineUnit.
            using (GraphicsPath path = new GraphicsPath())
            {
                path.StartFigure();
                using (Pen pen = new Pen(asp.LineColor, asp.LineWidth))
                {
                    pen.DashStyle = asp.LineStyle;
                    // Round joins smooth the corners where a dash or a solid run bends.
                    pen.LineJoin = LineJoin.Round;
                    if (pen.DashStyle == DashStyle.Solid)
                    {
                        // 実線の場合はそのまま描く
                        path.AddLines(points);
                    }
                    else
                    {
                        // 線分のパターンを得る
                        float[] pattern = Attribute.LinePattern((int)pen.DashStyle - 1);
                        // The pattern alternates lengths: even indexes are drawn and odd indexes
                        // are gaps, each multiplied by asp.LineUnit. It is looked up by the dash
                        // style's value minus one.
                        int n = pattern.Length;

                        // 線分の長さの単位
                        float u = asp.LineUnit;

                        // 実線線分|空白線分|繰り返しの指標
                        int i = 0;

                        // 線分の残り
                        float k = 0;

                        // 次の始点
                        PointF P0 = points[0];

                        // 描く線分の座標を格納する配列
                        List<PointF> pts = new List<PointF>();
                        // Walk state: i is the current pattern element, k is where it ends
                        // measured from P0, the start of the current segment, and pts holds the
                        // points of the dash being built, starting with the first point.
                        pts.Add(points[0]);

                        // 線分番号
                        for (int j = 1; j < points.Length; j++)
                        {
                            float xd = points[j].X - points[j - 1].X;
                            float yd = points[j].Y - points[j - 1].Y;
                            float ld = (float)Math.Sqrt(xd * xd + yd * yd);
                            // Zero-length segments are skipped and leave the pattern state as it
                            // was.
                            if (ld > 0)
                            {
                                xd /= ld;
                                yd /= ld;
                                // Pattern elements are added until one reaches past this segment's
                                // end. Example with pattern {4, 2}, unit 1 and a segment of length
                                // 10 from (0, 0): the dash ends at 4 and is emitted, the gap ends
                                // at 6 and starts a new dash, the next dash reaches 10, so (10, 0)
                                // is added and k becomes 10 − 14 = −4; the flush at the end adds
                                // the dash from 6 to 10.
                                while (k < ld)
                                {
                                    // 配列の終わりで戻る
                                    if (i >= n)
                                    {
                                        // Wrap to the first element after the last.
                                        i = 0;
                                    }

                                    // パターンの残りの長さ
                                    k += pattern[i] * u;
                                    // An element reaching the segment end is not finished; if it
                                    // is a dash the corner point joins it so the dash continues
                                    // round the bend, and i is left unchanged.
                                    if (k >= ld)
                                    {
                                        // 線分の終点に達しているときは配列に格納する
                                        if (i % 2 == 0)
                                        {
                                            P0 = points[j];
                                            pts.Add(points[j]);
                                        }
                                    }
                                    else
                                    {
                                        // 線分の終点に達していないときは端点の位置を求める
                                        PointF P = new PointF();
                                        // Otherwise the element ends inside the segment, at
                                        // distance k from P0 along the unit direction.
                                        P.X = P0.X + k * xd;
                                        P.Y = P0.Y + k * yd;

                                        // 線分の格納が指標の出偶数か奇数かで線分を配列に入れるか、足して描くかを決める
                                        if (i % 2 == 0)
                                        {
                                            // End of a dash: the collected points become one
                                            // figure and a new figure is started.
                                            pts.Add(P);
                                            // この配列をパスに加える
                                            path.AddLines(pts.ToArray());
                                            path.StartFigure();
                                            // 配列を初期化する
                                            pts.Clear();
                                        }
                                        else
                                        {
                                            // End of a gap: this point starts the next dash.
                                            pts.Add(P);
                                        }
                                        i++;
                                    }
                                }
                                // k becomes the start of the unfinished element relative to the
                                // next segment's start, zero or negative; the next loop adds the
                                // element's length again, leaving exactly its remainder.
                                k -= (ld + pattern[i] * u);
                                P0 = points[j];
                            }
                        }
                        // 配列に格納された座標値を線分によって足す
                        if (pts.Count > 1)
                        {
                            // A dash still open after the last point is added to the path.
                            path.AddLines(pts.ToArray());
                        }
                    }
                    // The dashes already exist as geometry, so the path is stroked solid.
                    pen.DashStyle = DashStyle.Solid;
                    g.DrawPath(pen, path);
                }
            }
        }

        /// <summary>
        /// 値のマークを付ける
        /// </summary>
        /// <param name="g">Graphics クラスのインスタンス</param>
        /// <param name="mk">マークの仕様</param>
        /// <param name="points">座標値の配列</param>
        private static void PolyMark(Graphics g, Attribute mk, PointF[] points)
        {
            // Adds a mark at every point to one path, then fills and strokes it once.
            // Attribute.MarkPattern gives rows of (x, y) offsets that are scaled by MarkSize and
            // read according to MarkType.
            using (GraphicsPath path = new GraphicsPath())
            {
                path.StartFigure();

                // マークの仕様にかかる図形要素の配列を入手する
                float[,] pt = Attribute.MarkPattern((int)mk.MarkType);

                // マークの仕様の点数
                int np = pt.Length / 2;

                // 各座標に同じ形でマークを描く
                switch (mk.MarkType)
                {
                    // Circle: row 0 holds the horizontal and vertical radii, and each mark is an
                    // ellipse centered on its point.
                    case MarkTypes.Circle:
                        RectangleF area = new RectangleF();
                        for (int i = 0; i < points.Length; i++)
                        {
                            area.X = points[i].X - pt[0, 0] * mk.MarkSize;
                            area.Y = points[i].Y - pt[0, 1] * mk.MarkSize;
                            area.Width = pt[0, 0] * mk.MarkSize * 2;
                            area.Height = pt[0, 1] * mk.MarkSize * 2;
                            path.AddEllipse(area);
                        }
                        // The fill comes before the outline so the outline stays on top;
                        // Transparent skips the fill.
                        if (mk.FillColor != Color.Transparent)
                        {
                            using (SolidBrush brush = new SolidBrush(mk.FillColor))
                            {
                                g.FillPath(brush, path);
                            }
                        }
                        // 枠線色に従って線で描く
                        using (Pen pen = new Pen(mk.LineColor, mk.LineWidth))
                        {
                            g.DrawPath(pen, path);
                        }
                        break;
                    // Plus and Cross: rows pair up as line end points, rows 0 and 1 forming one
                    // stroke, rows 2 and 3 the next, and so on; these marks are not filled.
                    case MarkTypes.Plus:
                    case MarkTypes.Cross:
                        PointF[] segment = new PointF[2];
                        for (int i = 0; i < points.Length; i++)
                        {
                            for (int k = 0; k < np; k += 2)
                            {
                                segment[0].X = points[i].X + pt[k, 0] * mk.MarkSize;
                                segment[0].Y = points[i].Y + pt[k, 1] * mk.MarkSize;
                                segment[1].X = points[i].X + pt[k + 1, 0] * mk.MarkSize;
                                segment[1].Y = points[i].Y + pt[k + 1, 1] * mk.MarkSize;
                                path.AddLine(segment[0], segment[1]);
                            }
                        }
                        using (Pen pen = new Pen(mk.LineColor, mk.LineWidth))
                        {
                            g.DrawPath(pen, path);
                        }
                        break;
                    default:
                        // Other types: the rows are the vertices of one closed polygon placed
                        // around each point.
                        PointF[] polygon = new PointF[np];
                        // 点数だけ繰り返す
                        for (int i = 0; i < points.Length; i++)
                        {
                            // 一つの図形の点数だけ繰り返す
                            for (int k = 0; k < np; k++)
                            {
                                // 配列に代入する
                                polygon[k].X = points[i].X + pt[k, 0] * mk.MarkSize;
                                polygon[k].Y = points[i].Y + pt[k, 1] * mk.MarkSize;
                            }
                            // 折れ線として振り加える
                            path.AddPolygon(polygon);
                        }
                        // 塗り色に従って色を塗る
                        if (mk.FillColor != Color.Transparent)
                        {
                            using (SolidBrush brush = new SolidBrush(mk.FillColor))
                            {
                                g.FillPath(brush, path);
                            }
                        }
                        // 枠線色に従って線で描く
                        using (Pen pen = new Pen(mk.LineColor, mk.LineWidth))
                        {
                            g.DrawPath(pen, path);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// クリッピングをオンにする
        /// </summary>
        /// <param name="g"></param>
        private static void ClipOn(Graphics g)
        {
            // Clips to the plot rectangle widened by clipMargin on each side; SetClip replaces any
            // clip already set, and each call is paired with ClipOff.
            if (ClipsGraph)
            {
                g.SetClip(new RectangleF(
                    Left - clipMargin,
                    Top - clipMargin,
                    Width + clipMargin * 2,
                    Height + clipMargin * 2));
            }
        }

        /// <summary>
        /// クリッピングをオフにする
        /// </summary>
        /// <param name="g"></param>
        private static void ClipOff(Graphics g)
        {
            if (ClipsGraph)
            {
                // ResetClip leaves g unclipped rather than restoring an earlier clip.
                g.ResetClip();
            }
        }
    }
}
