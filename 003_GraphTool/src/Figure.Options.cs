/*
 * Holds the shared, mutable settings that the static Figure plotting methods read at draw time:
 * line and fill attributes for the curve, axes, frame, grid, legend and marks, fonts for axis
 * numbers, diagonal labels, legend and title, flags for clipping, the boundary and the axis
 * labels, tick lengths in drawing units, and the sample count and stride used by the curve
 * plotters.
 */
using System;
using System.Drawing.Drawing2D;

namespace GraphTool
{
    public static partial class Figure
    {
        #region Public Properties

        public static Attribute Attribute { get; set; } = new Attribute();
        public static Typeface AxisFont { get; set; } = new Typeface();
        public static Attribute AxisAttribute { get; set; } = new Attribute();
        public static bool ClipsGraph { get; set; } = true;
        public static Typeface DiagFont { get; set; } = new Typeface();
        public static Attribute FrameAttribute { get; set; } = new Attribute();
        public static Attribute GridAttribute { get; set; } = new Attribute();
        public static bool HasBoundary { get; set; } = true;
        public static bool HasXLabel { get; set; } = true;
        public static bool HasYLabel { get; set; } = true;
        /// <summary>
        /// Stride through YData in PlotTimeHistory; it also divides the point count there, so it
        /// must not be zero.
        /// </summary>
        public static int Interval { get; set; } = 1;
        public static Attribute LegendAttribute { get; set; } = new Attribute();
        public static Typeface LegendFont { get; set; } = new Typeface();
        public static float MajorTickHeight { get; set; } = 1;
        public static Attribute MarkAttribute { get; set; } = new Attribute();
        public static float MinorTickHeight { get; set; } = 0.6f;

        public static int Steps { get; set; } = 0;
        public static string Title { get; set; } = "";
        public static Typeface TitleFont { get; set; } = new Typeface();

        #endregion Public Properties
    }
}
