using StrongMotion;
using System.Collections.Generic;
using System.Windows.Forms;
using Graph = GraphTool.Graph;

namespace ViewWave
{
    public partial class MainForm : Form
    {
        #region Private Fields

        /// <summary>
        /// Time-axis commands are allowed for the current graphs. Set by RefreshTimeControls and
        /// checked by ShiftTimeAxis and ScaleTimeAxis.
        /// </summary>
        private bool changeableTimeAxis;
        private bool reducibleAmpAxis;
        private bool shiftableAmpAxis;
        private Settings sets;
        private Record rec;
        private FourSettings fset;
        private RespSettings rset;
        private Viewer view;
        private MenuStrip menuStripMain;
        private ToolStripMenuItem toolStripMenuItemTimeForward;
        private ToolStripMenuItem toolStripMenuItemTimeBack;
        private ToolStripMenuItem toolStripMenuItemTimeMagnify;
        private ToolStripMenuItem toolStripMenuItemTimeReduce;
        private ToolStripMenuItem toolStripMenuItemZoom;
        private ToolStripMenuItem toolStripMenuItemLegend;
        private ToolStripMenuItem toolStripMenuItemGrid;
        private System.Windows.Forms.PictureBox pictureBoxMain;
        private ToolStripStatusLabel toolStripStatusLabelParam;
        private ToolStripButton toolStripButtonBackward;
        private ToolStripButton toolStripButtonForward;
        private ToolStripButton toolStripButtonReduce;
        private ToolStripButton toolStripButtonMagnify;
        private ToolStripDropDownButton toolStripDropDownButtonZoom;
        private ToolStripMenuItem toolStripMenuItemMenu;
        private ToolStripMenuItem toolStripMenuItemResp2d;
        private ToolStripButton toolStripButtonTimeZero;
        private ToolStripMenuItem toolStripMenuItemTimeZero;

        /// <summary>
        /// The graph types on the current page: one type, or every graph in a report. The axis
        /// commands use it to decide which axes they touch.
        /// </summary>
        private readonly List<Graph.Types> graphsContained;
        private readonly List<ToolStripMenuItem> menuItemsGraph;
        private readonly List<ToolStripMenuItem> menuItemsGrid;
        private readonly List<ToolStripMenuItem> menuItemsLegend;
        private readonly List<ToolStripMenuItem> menuItemsZoom;
        /// <summary>
        /// Holds both ToolStripMenuItem and ToolStripButton entries, so it is typed as object and
        /// each entry is checked by type.
        /// </summary>
        private readonly List<object> toolItemsGraph;
        /// <summary>
        /// Indexed by zoom id in parallel with menuItemsZoom.
        /// </summary>
        private readonly List<ToolStripMenuItem> toolItemsZoom;
        #endregion Private Fields
    }
}
