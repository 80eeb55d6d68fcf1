/*
 * Defines the plotting settings types: Attribute (line width, dash style, colors, mark shape and
 * size), Axis (range, ticks, label, unit and log/fixed/edit flags), Legend (a list of labels and a
 * list of Attributes plus layout values) and Typeface (font name, size, style and color).
 * Attribute also holds static tables of dash patterns and mark outlines, and its lookup methods
 * clamp an index into range instead of throwing. Attribute, Axis and Typeface are marked
 * Serializable, and Attribute and Typeface keep parameterless constructors for serialization.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GraphTool
{
/* Attribute
 */
    [System.Serializable]
    public class Attribute
    {
        /// <summary>
        /// These initializers apply before any constructor body runs, so properties a constructor
        /// does not set keep them; LineUnit, for example, is 0.5 after every constructor because
        /// none assigns it.
        /// </summary>
        public float LineWidth { get; set; } = 0.2f;
        public DashStyle LineStyle { get; set; }
        public Color LineColor { get; set; } = Color.Black;
        public Color FillColor { get; set; } = Color.Transparent;
        public MarkTypes MarkType { get; set; }
        public float LineUnit { get; set; } = 0.5f;
        public float MarkSize { get; set; } = 1f;

        public Attribute() { }  // Need this constructor for serialization

        public Attribute(
            float width, DashStyle style, Color linecolor, Color fillcolor,
            MarkTypes mark, float size)
        {
            LineWidth = width;
            LineStyle = style;
            LineColor = linecolor;
            FillColor = fillcolor;
            MarkType = mark;
            MarkSize = size;
        }
        /// <summary>
        /// Sets the line and fill settings and fixes the mark to a Circle of size 1.
        /// </summary>
        public Attribute(float width, DashStyle style, Color linecolor, Color fillcolor)
        {
            LineWidth = width;
            LineStyle = style;
            LineColor = linecolor;
            FillColor = fillcolor;
            MarkType = MarkTypes.Circle;
            MarkSize = 1f;
        }
        /// <summary>
        /// Sets only the mark; the line settings get 0.2 width, solid, black, and the fill is
        /// transparent.
        /// </summary>
        public Attribute(MarkTypes mark, float size)
        {
            LineWidth = 0.2f;
            LineStyle = DashStyle.Solid;
            LineColor = Color.Black;
            FillColor = Color.Transparent;
            MarkType = mark;
            MarkSize = size;
        }
        /// <summary>
        /// Gives, for the defaults, "Line (width: 0.2, style: Solid, color: Color [Black]), Fill
        /// color: Color [Transparent], Mark (type: ..., size: 1)"; LineUnit is not shown, and the
        /// numbers follow the current culture's format.
        /// </summary>
        public override string ToString()
        {
            return
                "" +
                "Line " +
                "(" +
                    "width: " + LineWidth.ToString() + ", " +
                    "style: " + LineStyle.ToString() + ", " +
                    "color: " + LineColor.ToString() +
                "), " +
                "Fill color: " + FillColor.ToString() + ", " +
                "Mark " +
                "(" +
                    "type: " + MarkType.ToString() + ", " +
                    "size: " + MarkSize.ToString() +
                ")";
        }

/* Patterns of lines */
        static float[][] linePatterns =
        {
            new float[] {6, 1},     // Solid
            new float[] {2, 1},     // Dotted
            new float[] {6, 1, 1, 1},  // Dashed-dotted
            new float[] {6, 1, 1, 1, 1, 1},
        };
        /// <summary>
        /// Clamps the index into the table instead of throwing: -3 becomes 0 and gives {6, 1}, and
        /// 9 becomes 3 and gives {6, 1, 1, 1, 1, 1}. The table's own array is returned, so a caller
        /// that changes it changes every later result.
        /// </summary>
        public static float[] LinePattern(int ptn)
        {
            if (ptn < 0)  ptn = 0;
            if (ptn >= linePatterns.Length)  ptn = linePatterns.Length - 1;
            return(linePatterns[ptn]);
        }

/* Marks */
/* to view the following polylines, use
 *      https://www.wolframalpha.com/examples/mathematics/geometry/polygons/sixteen-regular-polygons
 * to specify the shape, edit the following:
    PolygonRegular[{a11,a12},{a21,a22},{a31,a32},...]
    (x coordinate, y coordinate), ...
*/
        static float[][,] markPatterns =
        {
            new float[,] {{ 0.637f, 0.637f }},          // Circle
            new float[,] {{ 0, -0.877f },
                        { 0.76f,  0.439f },
                        { -0.76f,  0.439f }},           // Triangle up
            new float[,] {{ 0.76f,  -0.439f },
                        { 0, 0.877f },
                        { -0.76f,  -0.439f }},          // Triangle down
            new float[,] {{ 0.5f, -0.5f },
                        { 0.5f, 0.5f },
                        { -0.5f, 0.5f },
                        { -0.5f, -0.5f }},              // Square
            new float[,] {{ 0, -0.707f },
                        { 0.707f, 0 },
                        { 0, 0.707f },
                        { -0.707f, 0 }},                // Diamond
            new float[,] {{ 0, -0.891f },
                        { 0.2f, -0.275f },
                        { 0.843f, -0.275f },
                        { 0.323f, 0.102f },
                        { 0.523f, 0.721f },
                        { 0, 0.34f },
                        { -0.523f, 0.721f },
                        { -0.323f, 0.102f },
                        { -0.843f, -0.275f },
                        { -0.2f, -0.275f }},            // Pentagon
            new float[,] {{ 0, -0.637f },
                        { 0, 0.637f },
                        { -0.637f, 0 },
                        { 0.637f, 0 }},                 // Plus
            new float[,] {{ -0.5f, -0.5f },
                        { 0.5f, 0.5f },
                        { 0.5f, -0.5f },
                        { -0.5f, 0.5f }},               // Cross
        };
        /// <summary>
        /// Each entry is a rows-by-2 array of (x, y) pairs around the origin, and the Circle entry
        /// holds a single pair. There are eight entries, so an index of 8 or more clamps to 7
        /// (Cross) and a negative one to 0 (Circle); the shared array itself is returned.
        /// </summary>
        public static float[,] MarkPattern(int ptn)
        {
            if (ptn < 0)  ptn = 0;
            if (ptn >= markPatterns.Length)  ptn = markPatterns.Length - 1;
            return(markPatterns[ptn]);
        }
    }


/* Axis: define min, max and scales of an axis
       and set positions on monitor
 */
    [System.Serializable]
    public class Axis
    {
        /// <summary>
        /// Copies every property, so later changes to the new Axis do not affect ax; the strings
        /// are shared, but strings are immutable.
        /// </summary>
        public Axis (Axis ax)
        {
            Min = ax.Min;
            Max = ax.Max;
            MajorTick = ax.MajorTick;
            MinorTick = ax.MinorTick;
            Label = ax.Label;
            Unit = ax.Unit;
            ScalesInLog = ax.ScalesInLog;
            FixesScale = ax.FixesScale;
            CanEdit = ax.CanEdit;
            CanBeLog = ax.CanBeLog;
        }
        /// <summary>
        /// The arguments map in order onto Min, Max, MajorTick, MinorTick, Label, Unit,
        /// ScalesInLog, FixesScale, CanEdit and CanBeLog.
        /// </summary>
        public Axis(double min, double max,
            double major, double minor,
            string label, string unit,
            bool log, bool fix, bool canedit, bool canlog)
        {
            Min = min;
            Max = max;
            MajorTick = major;
            MinorTick = minor;
            Label = label;
            Unit = unit;
            ScalesInLog = log;
            FixesScale = fix;
            CanEdit = canedit;
            CanBeLog = canlog;
        }

        // double
        public double Min { get; set; }
        public double Max { get; set; }
        public double MajorTick { get; set; }
        public double MinorTick { get; set; }

        // string
        public string Label { get; set; }
        public string Unit { get; set; }

        public bool ScalesInLog { get; set; }
        public bool FixesScale { get; set; }

        public bool CanBeLog { get; set; }
        public bool CanEdit { get; set; }
    }

/* Legend: define a legend
 */
    public class Legend
    {
        /// <summary>
        /// Starts with empty Labels and Attributes lists, line length 10, spacing 1, the TopLeft
        /// position and a frame.
        /// </summary>
        public Legend()
        {
            Labels = new System.Collections.Generic.List<string>();
            Attributes = new System.Collections.Generic.List<Attribute>();
            LineLength = 10.0f;
            Space = 1.0f;
            Position = Positions.TopLeft;
            HasFrame = true;
        }

        public System.Collections.Generic.List<Attribute> Attributes { get; set; }

        public System.Collections.Generic.List<string> Labels { get; set; }
        public float LineLength { get; set; }
        public float Space { get; set; }
        public Positions Position { get; set; }
        public bool HasFrame { get; set; }
    }

/* Typeface */
    [System.Serializable]
    public class Typeface
    {
        /// <summary>
        /// These defaults apply to the parameterless constructor used by serialization.
        /// </summary>
        public string Name { get; set; } = "Times New Roman";
        public float Point { get; set; } = 9f;
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public Color Color { get; set; } = Color.Black;

        public Typeface () { }  // Need this constructor for serialization

        public Typeface(string name, float points, bool bold, bool italic, Color color)
        {
            Name = name;
            Point = points;
            Bold = bold;
            Italic = italic;
            Color = color;
        }

        /// <summary>
        /// Shows name, size and style, for example "Times New Roman, 9p, Bold, Italic"; the color
        /// is not included, and the size follows the current culture's number format.
        /// </summary>
        public override string ToString()
        {
            string ss = this.Name + ", "
                + this.Point.ToString() + "p";

            if (this.Bold) ss = ss + ", Bold";
            if (this.Italic) ss = ss + ", Italic";
            return ss;
        }
    }
}
