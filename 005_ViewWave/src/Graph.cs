using System;
using System.Collections.Generic;

namespace ViewWave
{
    /// <summary>
    /// Holds one plot's kind, position, size, caption and which of title, legend and axes to draw;
    /// [Serializable] lets it go through .NET serialization along with its Report.
    /// </summary>
    [Serializable]
    public class Graph
    {
        /* CONSTRUCTOR -------------------------------------------------------------*/

        public Graph()
        {
            // The defaults place a 140 by 20 acceleration plot at 15, 5 with an empty caption and
            // every decoration switched on.
            Type = Types.Acc;
            Left = 15;
            Top = 5;
            Width = 140;
            Height = 20;
            Text = "";
            DrawsTitle = true;
            DrawsLegend = true;
            DrawsXAxis =true;
            DrawsYAxis =true;
        }

        /// <summary>
        /// Copies all ten properties one by one, and a null src throws on the first read. Later
        /// edits to either object leave the other unchanged, since every member is a value type or
        /// an immutable string.
        /// </summary>
        public Graph(Graph src)
        {
            Type = src.Type;
            Left = src.Left;
            Top = src.Top;
            Width = src.Width;
            Height = src.Height;
            Text = src.Text;
            DrawsTitle = src.DrawsTitle;
            DrawsLegend = src.DrawsLegend;
            DrawsXAxis = src.DrawsXAxis;
            DrawsYAxis = src.DrawsYAxis;
        }

        /// <summary>
        /// Optional arguments default to an empty caption with all four decorations drawn, so only
        /// kind and geometry are required.
        /// </summary>
        public Graph(Types gt, float l, float t, float w, float h, string text="", bool dt=true, bool dl=true, bool dx=true, bool dy=true)
        {
            Type = gt;
            Left = l;
            Top = t;
            Width = w;
            Height = h;
            Text = text;
            DrawsTitle = dt;
            DrawsLegend = dl;
            DrawsXAxis = dx;
            DrawsYAxis = dy;
        }

        /* PROPERTIES --------------------------------------------------------------*/

        public bool DrawsLegend { get; set; }
        public bool DrawsTitle { get; set; }
        public bool DrawsXAxis { get; set; }
        public bool DrawsYAxis { get; set; }
        public float Height { get; set; }
        public float Left { get; set; }
        public string Text { get; set; }
        public float Top { get; set; }

        /// <summary>
        /// Acc is the first member, so a Types value left unset reads as Acc.
        /// </summary>
        public enum Types
        {
            Acc,
            Vel,
            Disp,
            Husid,
            FspAmp,
            FspPhase,
            FspReal,
            FspImag,
            Power,
            AutoCor,
            Sa,
            Sv,
            Sd,
            pSv,
            Sa2D,
            Sv2D,
            Sd2D,
            pSv2D,
            Ve,
            VepSv,
            SaSd,
            OrbitAcc,
            OrbitVel,
            OrbitDisp,
            FspRatioAmp,
            FspRatioPhase,
            FspRatioReal,
            FspRatioImag,
            Cross,
            Coherence,
            RespRatio,
            CrossCor,
            GroupDelay,
            Report,
            Text,
            None
        }

        public Types Type { get; set; }
        public float Width { get; set; }
    }

    [Serializable]
    public class Report
    {
         public Report()
        {
            Type = Types.Present;
            Name = "New report";
            // This starting graph differs from new Graph() only in Height, 18 against 20.
            Graphs = new List<Graph>
                {
                    new Graph(Graph.Types.Acc, 15, 5, 140, 18, "", true, true, true, true),
                };
        }

        /// <summary>
        /// Public and settable, so callers may replace it; the constructor never leaves it null.
        /// </summary>
        public List<Graph> Graphs { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Present is first, so an unset Report.Types reads as Present.
        /// </summary>
        public enum Types
        {
            Present,
            Channel,
            Sensor
        }

        public Types Type { get; set; }
    }
}
