/*
 * Drives what the main window shows for the loaded record: it draws the current graph or report
 * into a bitmap on pictureBoxMain, changes the ranges of the time and amplitude axes, and writes
 * peak-value summaries. ShowGraph(Graph.Types) rebuilds graphsContained and sets
 * sets.CurrentGraphType. RefreshTimeControls, ScaleAmpAxis and ShiftAmpAxis read that list, so it
 * must be current before they run. Axis changes write new Min/Max/FixesScale values into sets.Axes
 * and then call ShowGraph(). Time-axis changes also set the Time update flag and call AnalyzeData
 * before the redraw. The remaining helpers keep the check marks, icons and enabled states of menus
 * and toolbar items in step with sets.
 */
using GraphTool;
using StrongMotion;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Utility;
using ViewWave.Properties;
using Color = System.Drawing.Color;
using Image = System.Drawing.Image;
using Size = System.Drawing.Size;

namespace ViewWave
{
    partial class MainForm
    {
        #region Private Methods

        /// <summary>
        /// Sets changeableTimeAxis from graphsContained and enables or disables the time navigation
        /// items. ScaleTimeAxis and ShiftTimeAxis return without doing anything while the flag is
        /// false.
        /// </summary>
        private void RefreshTimeControls()
        {
            // Cleared first so a true left over from an earlier set of graphs does not carry over;
            // one qualifying graph type anywhere in the list is enough to set it.
            changeableTimeAxis = false;
            foreach (var gt in graphsContained)
            {
                switch (gt)
                {
                    case Graph.Types.Acc:
                    case Graph.Types.Vel:
                    case Graph.Types.Disp:
                    case Graph.Types.Husid:
                        changeableTimeAxis = true;
                        break;
                    case Graph.Types.FspAmp:
                    case Graph.Types.FspPhase:
                    case Graph.Types.FspReal:
                    case Graph.Types.FspImag:
                    case Graph.Types.FspRatioAmp:
                    case Graph.Types.FspRatioPhase:
                    case Graph.Types.FspRatioReal:
                    case Graph.Types.FspRatioImag:
                        // Fourier graphs follow the time window only when the Fourier time mode is
                        // Sync, so only then do they make the time axis adjustable.
                        if (sets.FourierTimeMode == Settings.FourierTimeModes.Sync)
                        {
                            changeableTimeAxis = true;
                        }

                        break;
                    case Graph.Types.OrbitAcc:
                    case Graph.Types.OrbitVel:
                    case Graph.Types.OrbitDisp:
                        // Orbit graphs count only in the Sync orbit mode, in the same way as the
                        // Fourier graphs.
                        if (sets.OrbitMode == Viewer.OrbitModes.Sync)
                        {
                            changeableTimeAxis = true;
                        }

                        break;
                }
            }

            if (changeableTimeAxis)
            {
                // Jump-to-zero and step-back only make sense once the window has moved past the
                // start of the record, which means Min > 0.
                if (sets.Axes["Time"].Min > 0)
                {
                    toolStripMenuItemTimeZero.Enabled = true;
                    toolStripButtonTimeZero.Enabled = true;
                    toolStripMenuItemTimeBack.Enabled = true;
                    toolStripButtonBackward.Enabled = true;
                }
                else
                {
                    toolStripMenuItemTimeZero.Enabled = false;
                    toolStripButtonTimeZero.Enabled = false;
                    toolStripMenuItemTimeBack.Enabled = false;
                    toolStripButtonBackward.Enabled = false;
                }

                // The right-hand side equals the window midpoint, (Max+Min)/2. Forward is enabled
                // while the record (StepCount × TimeInterval) runs past that midpoint. Example:
                // with Min 10 and Max 30 the midpoint is 20, so a record of 25 enables forward and
                // a record of 20 does not.
                if (rec.StepCount * rec.TimeInterval >
                   sets.Axes["Time"].Max - ((sets.Axes["Time"].Max - sets.Axes["Time"].Min) / 2))
                {
                    toolStripMenuItemTimeForward.Enabled = true;
                    toolStripButtonForward.Enabled = true;
                }
                else
                {
                    toolStripMenuItemTimeForward.Enabled = false;
                    toolStripButtonForward.Enabled = false;
                }

                // Magnify is allowed only while the span is greater than 1, because ScaleTimeAxis
                // never narrows the span below 1.
                if (sets.Axes["Time"].Max - sets.Axes["Time"].Min > 1)
                {
                    toolStripMenuItemTimeMagnify.Enabled = true;
                    toolStripButtonMagnify.Enabled = true;
                }
                else
                {
                    toolStripMenuItemTimeMagnify.Enabled = false;
                    toolStripButtonMagnify.Enabled = false;
                }

                // Reduce is always available whenever the time axis can be changed, since widening
                // has no limit here.
                toolStripMenuItemTimeReduce.Enabled = true;
                toolStripButtonReduce.Enabled = true;
            }
            else
            {
                // None of the displayed graphs uses the time window, so every time control is
                // turned off.
                toolStripMenuItemTimeZero.Enabled = false;
                toolStripButtonTimeZero.Enabled = false;
                toolStripMenuItemTimeBack.Enabled = false;
                toolStripButtonBackward.Enabled = false;
                toolStripMenuItemTimeForward.Enabled = false;
                toolStripButtonForward.Enabled = false;
                toolStripMenuItemTimeMagnify.Enabled = false;
                toolStripButtonMagnify.Enabled = false;
                toolStripMenuItemTimeReduce.Enabled = false;
                toolStripButtonReduce.Enabled = false;
            }
        }

        /// <summary>
        /// Asks for a target path and writes the whole record with rec.WriteAcFile. If the dialog
        /// is cancelled, nothing is written and the save path is left as it was.
        /// </summary>
        private void SaveAcFile()
        // save a data file in .ac format
        {
            using (var sfd = new SaveFileDialog())
            {
                sfd.Title = Resources.TitleSaveAsAcFile;
                sfd.Filter = Resources.FilterAcFiles + "|" + Resources.FilterAllFiles;
                sfd.DefaultExt = "ac";
                sfd.InitialDirectory = Properties.Settings.Default.SavePath;
                // Cleared so the dialog opens with no name suggested.
                sfd.FileName = "";

                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    var fpath = sfd.FileName;
                    // The wait cursor and status text stay up while the write runs, and both are
                    // reset afterwards.
                    Cursor = Cursors.WaitCursor;
                    ShowStatus(Resources.StatusWritingData + fpath + "...");
                    rec.WriteAcFile(fpath);
                    Cursor = Cursors.Default;
                    ShowStatus("");

                    // The folder is stored so the next save dialog opens in the same place.
                    Properties.Settings.Default.SavePath = Path.GetDirectoryName(fpath);
                }
            }
        }

        /// <summary>
        /// Changes every amplitude axis of the displayed graphs. A mag of 0 releases the fixed
        /// scale, a positive mag narrows the range by about 10 % and a negative mag widens it by
        /// about 10 %, and then the graph is redrawn.
        /// </summary>
        private void ScaleAmpAxis(int mag)
        // increase amp. and decrease amp. axes
        {
            // reducibleAmpAxis is maintained outside this method; while it is false, this call
            // changes nothing.
            if (!reducibleAmpAxis)
            {
                return;
            }

            // Holds axis keys into sets.Axes, not graph types. The same key can appear twice, for
            // example when a report has both Sa and Sa2D, and such an axis is then scaled once per
            // entry.
            var axlist = new List<string>();

            // scale axes other than fourier phase and angle axes
            foreach (var gt in graphsContained)
            {
                switch (gt)
                {
                    case Graph.Types.Acc:
                    case Graph.Types.Vel:
                    case Graph.Types.Disp:
                    case Graph.Types.FspReal:
                    case Graph.Types.FspImag:
                    case Graph.Types.FspRatioReal:
                    case Graph.Types.FspRatioImag:
                    case Graph.Types.GroupDelay:
                        axlist.Add(gt.ToString());
                        break;
                    case Graph.Types.OrbitAcc:
                    case Graph.Types.OrbitVel:
                    case Graph.Types.OrbitDisp:
                        // Orbit graphs have no axes of their own and use the Acc, Vel or Disp
                        // axis, so "OrbitVel" becomes "Vel".
                        axlist.Add(gt.ToString().Replace("Orbit", ""));
                        break;
                    case Graph.Types.FspAmp:
                    case Graph.Types.Power:
                    case Graph.Types.Sa:
                    case Graph.Types.Sv:
                    case Graph.Types.Sd:
                    case Graph.Types.pSv:
                    case Graph.Types.Ve:
                    case Graph.Types.VepSv:
                    case Graph.Types.FspRatioAmp:
                    case Graph.Types.Cross:
                    case Graph.Types.RespRatio:
                        axlist.Add(gt.ToString());
                        break;
                    case Graph.Types.Sa2D:
                    case Graph.Types.Sv2D:
                    case Graph.Types.Sd2D:
                    case Graph.Types.pSv2D:
                        // 2D response graphs use the axis of their 1D counterpart, so "Sd2D"
                        // becomes "Sd". SaSd below adds both of its axes.
                        axlist.Add(gt.ToString().Replace("2D", ""));
                        break;
                    case Graph.Types.SaSd:
                        axlist.Add("Sa");
                        axlist.Add("Sd");
                        break;
                }
            }

            // axis Scaling
            foreach (var ax in axlist)
            {
                // Zero only clears FixesScale and leaves Max and Min as they are.
                if (mag == 0)
                {
                    sets.Axes[ax].FixesScale = false;
                }
                else
                if (sets.Axes[ax].ScalesInLog)
                {
                    double max = sets.Axes[ax].Max;
                    double min = sets.Axes[ax].Min;
                    sets.Axes[ax].FixesScale = true;

                    if (mag > 0)
                    {
                        // On a log axis, zooming in happens only while Max/Min is above 9, so the
                        // range never shrinks below about one decade. Example: Max 100 and Min 1
                        // give a ratio of 100, so the new bounds are RoundDown(90) and
                        // RoundUp(1.1).
                        if (max / min > 9)
                        {
                            max = view.RoundDown(max * 0.9);
                            min = view.RoundUp(min * 1.1);
                        }
                    }
                    else
                    {
                        // Zooming out has no lower limit on the ratio: Max is rounded up from ×1.1
                        // and Min is rounded down from ×0.9.
                        max = view.RoundUp(max * 1.1);
                        min = view.RoundDown(min * 0.9);
                    }

                    sets.Axes[ax].Max = max;
                    sets.Axes[ax].Min = min;
                }
                else
                {
                    // On a linear axis only Max is scaled. Example: Max 10 with mag > 0 becomes
                    // RoundDown(9), and with mag < 0 it becomes RoundUp(11).
                    double max = sets.Axes[ax].Max;
                    sets.Axes[ax].FixesScale = true;

                    if (mag > 0)
                    {
                        max = view.RoundDown(max * 0.9);
                    }
                    else
                    {
                        max = view.RoundUp(max * 1.1);
                    }

                    sets.Axes[ax].Max = max;
                    // A negative Min is mirrored to -Max so the axis stays symmetric around zero.
                    // A Min of zero or more is left as it was.
                    if (sets.Axes[ax].Min < 0)
                    {
                        sets.Axes[ax].Min = -max;
                    }
                }
            }

            ShowGraph();
        }

        /// <summary>
        /// Multiplies the span of the time window by mag while keeping its start fixed, then
        /// re-analyses the data and redraws.
        /// </summary>
        private void ScaleTimeAxis(double mag)
        // increase and decrease time length
        {
            if (!changeableTimeAxis)
            {
                return;
            }

            // The small offset keeps values such as 9.9999 from truncating to 9. The bounds are
            // whole numbers from here on.
            var min = (int)(sets.Axes["Time"].Min + 0.001);
            var max = (int)(sets.Axes["Time"].Max + 0.001);
            var diff = max - min;

            // When mag is 0 or negative the span stays the same, but the bounds are still rounded
            // to whole numbers and the data is re-analysed.
            if (mag > 0)
            {
                // Example: Min 10, Max 30 and mag 0.5 give a span of 10 and a new Max of 20, while
                // mag 2 gives a span of 40 and a Max of 50. A span of 1 with mag 0.5 truncates to
                // 0 and is clamped back to 1.
                diff = (int)((diff * mag) + 0.001);
                if (diff <= 0)
                {
                    diff = 1;
                }

                max = min + diff;
            }

            sets.Axes["Time"].Min = min;
            sets.Axes["Time"].Max = max;
            // The |= adds the Time target and keeps any other update targets already pending.
            // AnalyzeData is called with the flag set, before the redraw.
            sets.RequiresUpdate |= Settings.UpdateTargets.Time;

            AnalyzeData();

            ShowGraph();
        }

        /// <summary>
        /// Slides the displayed log-scaled amplitude/response axes and phase axes up or down
        /// without changing their width. Linear amplitude axes in the list are left unchanged.
        /// </summary>
        private void ShiftAmpAxis(int dir)
        // shift amplitude axes
        {
            if (!shiftableAmpAxis)
            {
                return;
            }

            // Only response, spectrum amplitude and phase graph types are collected; real,
            // imaginary and time-history axes are not shifted. The 2D and SaSd mapping is the same
            // as in ScaleAmpAxis.
            var axlist = new List<string>();

            // get fourier amp axis or response axis or Phase axes
            foreach (var gt in graphsContained)
            {
                switch (gt)
                {
                    case Graph.Types.FspAmp:
                    case Graph.Types.Power:
                    case Graph.Types.Sa:
                    case Graph.Types.Sv:
                    case Graph.Types.Sd:
                    case Graph.Types.pSv:
                    case Graph.Types.Ve:
                    case Graph.Types.VepSv:
                    case Graph.Types.FspRatioAmp:
                    case Graph.Types.Cross:
                    case Graph.Types.RespRatio:
                        axlist.Add(gt.ToString());
                        break;
                    case Graph.Types.Sa2D:
                    case Graph.Types.Sv2D:
                    case Graph.Types.Sd2D:
                    case Graph.Types.pSv2D:
                        axlist.Add(gt.ToString().Replace("2D", ""));
                        break;
                    case Graph.Types.SaSd:
                        axlist.Add("Sa");
                        axlist.Add("Sd");
                        break;
                    case Graph.Types.FspPhase:
                    case Graph.Types.FspRatioPhase:
                        axlist.Add(gt.ToString());
                        break;
                }
            }

            foreach (var ax in axlist)
            {
                // A phase axis always spans exactly 360 and moves in steps of 90, with Max kept
                // inside (0, 360]. Example: Max 90 with dir > 0 gives 0, which wraps to 360 with
                // Min 0, and Max 360 with dir ≤ 0 gives 450, which wraps to 90 with Min -270.
                if (ax.Contains("Phase"))
                {
                    // Only a positive dir shifts downward. Zero and negative values both take the
                    // upward branch, both here and for log axes.
                    if (dir > 0)
                    {
                        sets.Axes[ax].Max -= 90;
                        if (sets.Axes[ax].Max <= 0)
                        {
                            sets.Axes[ax].Max += 360;
                        }
                    }
                    else
                    {
                        sets.Axes[ax].Max += 90;
                        if (sets.Axes[ax].Max > 360)
                        {
                            sets.Axes[ax].Max -= 360;
                        }
                    }

                    sets.Axes[ax].Min = sets.Axes[ax].Max - 360;
                }
                else
                if (sets.Axes[ax].ScalesInLog)
                {
                    double max = sets.Axes[ax].Max;
                    double min = sets.Axes[ax].Min;
                    sets.Axes[ax].FixesScale = true;

                    // Both bounds are scaled by the same factor and rounded in the same direction,
                    // so the window slides while its Max/Min ratio stays roughly the same.
                    // FixesScale is set so the new range is kept.
                    if (dir > 0)
                    {
                        max = view.RoundDown(max * 0.9);
                        min = view.RoundDown(min * 0.9);
                    }
                    else
                    {
                        max = view.RoundUp(max * 1.1);
                        min = view.RoundUp(min * 1.1);
                    }

                    sets.Axes[ax].Max = max;
                    sets.Axes[ax].Min = min;
                }
            }

            ShowGraph();
        }

        /// <summary>
        /// Moves the time window while keeping its span. A dir of 0 returns to the start, a
        /// positive dir steps forward and a negative dir steps back.
        /// </summary>
        private void ShiftTimeAxis(int dir)
        // shift time axis without changing time range
        {
            if (!changeableTimeAxis)
            {
                return;
            }

            // Rounded to whole numbers in the same way as in ScaleTimeAxis.
            var min = (int)(sets.Axes["Time"].Min + 0.001);
            var max = (int)(sets.Axes["Time"].Max + 0.001);
            var diff = max - min;

            if (dir == 0)
            {
                min = 0;
                max = diff;
            }
            else
            if (dir > 0)
            {
                // The step is half the span, except that a span of 1 steps by 1 because integer
                // 1/2 would be 0. Example: Min 10 and Max 30 become 20 and 40, and a span of 3
                // steps by 1.
                min += diff == 1 ? 1 : diff / 2;
                max = min + diff;
            }
            else
            {
                // Stepping back is clamped at zero, and the span is kept by rebuilding Max from
                // the clamped Min.
                min -= diff == 1 ? 1 : diff / 2;
                if (min < 0)
                {
                    min = 0;
                }

                max = min + diff;
            }

            // Applied only when the start actually changed and still lies inside the record
            // duration. A forward step past the end, or a step back that is already at 0, does
            // nothing and does not redraw.
            if (min != sets.Axes["Time"].Min && min < rec.StepCount * rec.TimeInterval)
            {
                sets.Axes["Time"].Min = min;
                sets.Axes["Time"].Max = max;
                sets.RequiresUpdate |= Settings.UpdateTargets.Time;

                AnalyzeData();

                ShowGraph();
            }
        }

        /// <summary>
        /// Rebuilds graphsContained from the requested type before drawing. A report contributes
        /// every graph type in the current report, and any other type contributes only itself. The
        /// axis and time helpers in this class read this list.
        /// </summary>
        private void ShowGraph(Graph.Types graphType)
        // show graph on the pictureBoxMain
        {
            graphsContained.Clear();

            if (graphType == Graph.Types.Report)
            {
                foreach (var gr in sets.Reports[sets.CurrentReportIndex].Graphs)
                {
                    graphsContained.Add(gr.Type);
                }
            }
            else
            {
                graphsContained.Add(graphType);
            }

            // Stored before drawing because ShowGraph() and ShowPeaks read the type from sets
            // rather than from a parameter.
            sets.CurrentGraphType = graphType;
            ShowGraph();
            RefreshChanSelector();
        }

        /// <summary>
        /// Renders the current graph or report into a new bitmap sized for the zoom factor, then
        /// updates menu state and centres the picture box.
        /// </summary>
        private void ShowGraph()
        // show graph on the pictureBoxMain
        {
            // With no record or no channels the method returns at once; nothing is drawn and the
            // menus are not enabled.
            if (rec == null || rec.ChannelCount == 0)
            {
                return;
            }

            // The record and both settings objects are handed to view on every draw, so view
            // always draws from the current objects.
            view.Record = rec;
            view.Fset = fset;
            view.Rset = rset;

            //  drawn channels
            pictureBoxMain.Visible = false;

            // Channels are taken in index order while their DrawsChannels flag is set, stopping
            // after MaxDrawWaves of them. A MaxDrawWaves of 0 or less is never matched by ++count,
            // so no cap applies. DrawsChannels must have at least ChannelCount entries.
            view.DrawChannels = new List<int>();
            var count = 0;
            for (var i = 0; i < rec.ChannelCount; i++)
            {
                if (sets.DrawsChannels[i])
                {
                    view.DrawChannels.Add(i);
                    if (++count == sets.MaxDrawWaves)
                    {
                        break;
                    }
                }
            }

            // size of the page
            var size = view.PageSizeInPixel(sets.CurrentGraphType);
            // Example: an 800×600 page at ZoomFactor 1.5 becomes a 1200×900 bitmap.
            size.Width = (int)(size.Width * sets.ZoomFactor);
            size.Height = (int)(size.Height * sets.ZoomFactor);

            // picture box
            pictureBoxMain.Width = size.Width;
            pictureBoxMain.Height = size.Height;
            // A new bitmap is created on every call and assigned as the picture box image.
            pictureBoxMain.Image = new Bitmap(size.Width, size.Height);

            using (var mG = Graphics.FromImage(pictureBoxMain.Image))
            {
                mG.Clear(Color.White);
                // PageScale lets DrawGraph and DrawReport work in unzoomed page units while
                // filling the zoomed bitmap.
                mG.PageScale = sets.ZoomFactor;
                if (sets.CurrentGraphType == Graph.Types.Report)
                {
                    view.DrawReport(mG);
                }
                else
                {
                    view.DrawGraph(mG);
                }
            }

            // Check marks are synced from sets after drawing, so they match what was just
            // rendered.
            SwitchGraphMenuChecked(sets.CurrentGraphType);
            SwitchGridMenuChecked(sets.GridType);
            SwitchLegendMenuChecked(sets.LegPosition);

            // The box is centred while still hidden and shown only once it is fully drawn and
            // positioned.
            CenterPictureBox();
            pictureBoxMain.Visible = true;

            // Menus are enabled only on this path, after a record with channels has been drawn.
            SwitchMenuEnable(true);
        }

        /// <summary>
        /// Opens a text viewer titled with the record-properties caption and passes it this form
        /// and rec.LongInformation(). rec is not checked for null here.
        /// </summary>
        private void ShowInfo()
        // show recod information on the TextViewer
        {
            var tv = new TextViewer();
            {
                tv.Text = Resources.TitlePropOfRec;
            }

            tv.Show(this, rec.LongInformation());
        }

        private void ShowParam()
        //  show parameter of record
        {
            // Shows "no data" when there is no record or the record has no data, and otherwise
            // shows the record's string form.
            toolStripStatusLabelParam.Text = rec == null || !rec.HasData ? "no data" : rec + "";
            // Processes pending window messages so the status label repaints before a long
            // operation continues.
            Application.DoEvents();
        }

        /// <summary>
        /// Builds a plain-text peak report in two passes over sets.CurrentGraphType. The first pass
        /// writes the range of the visible window and the second adds one peak line per series.
        /// Graph types with no case in either switch get only the title line. The text is then
        /// shown in a TextViewer.
        /// </summary>
        private void ShowPeaks()
        // show peaks on the textBoxMain
        {
            // gt serves as the key for DataList, Axes, GraphTitles and Description.GraphDesc. For
            // orbit graphs it is replaced by the base name further down, so the viewer title uses
            // the base description.
            var gt = sets.CurrentGraphType.ToString();
            var peakInfo = view.ExpandMessage(sets.GraphTitles[gt]) + Environment.NewLine;

            // suppress warning
            double xdur = 0;
            // Most peak values are multiplied by this factor. RespRatio, AutoCor and CrossCor
            // peaks are reported unmultiplied.
            var multiplier = sets.Multiplier(sets.CurrentGraphType);

            // graph type title, range of peakInfo
            switch (sets.CurrentGraphType)
            {
                case Graph.Types.Acc:
                case Graph.Types.Vel:
                case Graph.Types.Disp:
                case Graph.Types.OrbitAcc:
                case Graph.Types.OrbitVel:
                case Graph.Types.OrbitDisp:
                    // view.StartStep and view.EndStep are sample indices; multiplying them by
                    // TimeInterval gives the times at the edges of the visible window.
                    peakInfo += "Peaks between " +
                        (view.StartStep * rec.TimeInterval) + " and " +
                        (view.EndStep * rec.TimeInterval) +
                        sets.Axes["Time"].Unit + Environment.NewLine;
                    break;
                case Graph.Types.FspAmp:
                case Graph.Types.FspReal:
                case Graph.Types.FspImag:
                case Graph.Types.Power:
                case Graph.Types.FspRatioAmp:
                case Graph.Types.FspRatioReal:
                case Graph.Types.FspRatioImag:
                case Graph.Types.Cross:
                case Graph.Types.Coherence:
                    // In period mode the bounds are reversed, because the higher frequency at
                    // EndStep gives the shorter period. Example: 0.5 to 10 frequency units prints
                    // as 0.100 to 2.000.
                    if (sets.PlotsWithPeriod)
                    {
                        peakInfo += "Peaks between " +
                            (1 / rec.Frequencies[view.EndStep]).ToString("0.000") + " and " +
                            (1 / rec.Frequencies[view.StartStep]).ToString("0.000") +
                            sets.Axes["Period"].Unit + Environment.NewLine;
                    }
                    else
                    {
                        peakInfo += "Peaks between " +
                            rec.Frequencies[view.StartStep].ToString("0.000") + " and " +
                            rec.Frequencies[view.EndStep].ToString("0.000") +
                            sets.Axes["Frequency"].Unit + Environment.NewLine;
                    }
                    break;
                case Graph.Types.Sa:
                case Graph.Types.Sv:
                case Graph.Types.Sd:
                case Graph.Types.pSv:
                case Graph.Types.Sa2D:
                case Graph.Types.Sv2D:
                case Graph.Types.Sd2D:
                case Graph.Types.pSv2D:
                case Graph.Types.Ve:
                case Graph.Types.RespRatio:
                    peakInfo += "Peaks between " +
                    rec.Periods[view.StartStep].ToString("0.000") + " and " +
                    rec.Periods[view.EndStep].ToString("0.000") +
                    sets.Axes["Period"].Unit + Environment.NewLine;
                    break;
                case Graph.Types.AutoCor:
                case Graph.Types.CrossCor:
                    // cal. duration of data for time lag
                    xdur = (rec.Frequencies.Length * rec.TimeInterval) / 2;
                    peakInfo += "Peaks between " +
                    ((view.StartStep * rec.TimeInterval) - xdur).ToString("0.000") + " and " +
                    ((view.EndStep * rec.TimeInterval) - xdur).ToString("0.000") +
                    sets.Axes["Time"].Unit + Environment.NewLine;
                    break;
            }

            switch (sets.CurrentGraphType)
            {
                case Graph.Types.Acc:
                case Graph.Types.Vel:
                case Graph.Types.Disp:
                    foreach (var ch in view.DrawChannels)
                    {
                        // Calc.PeakValue searches only the visible window. pv.At is a sample
                        // index, and it is converted to time for the text.
                        var pv = Calc.PeakValue(rec.DataList[gt][ch], view.StartStep, view.EndStep);
                        pv.Value *= multiplier;
                        peakInfo = peakInfo +
                            " " + sets.ChanLabels[ch] + ": " +
                            Viewer.PeakAndUnit(pv.Value, sets.Axes[gt].Unit) + " at " +
                            (pv.At * rec.TimeInterval) +
                            sets.Axes["Time"].Unit +
                            Environment.NewLine;
                    }

                    break;
                case Graph.Types.OrbitAcc:
                case Graph.Types.OrbitVel:
                case Graph.Types.OrbitDisp:
                    // Substring(5) drops the "Orbit" prefix, so "OrbitVel" becomes "Vel", and the
                    // data and axis keys of the underlying component are used.
                    gt = sets.CurrentGraphType.ToString().Substring(5);
                    // One peak is taken over the channel pair in OrbitChanPair. The result has
                    // Value, XValue and YValue, each multiplied by the factor separately, and it
                    // is labelled with the first data label.
                    var po = Calc.PeakValue(
                        rec.DataList[gt][sets.OrbitChanPair[0]],
                        rec.DataList[gt][sets.OrbitChanPair[1]],
                        view.StartStep,
                        view.EndStep);
                    po.Value *= multiplier;
                    peakInfo += " " + view.DataLabels[0] + ": " +
                        Viewer.PeakAndUnit(po.Value, sets.Axes[gt].Unit);
                    peakInfo += " (x:" + Viewer.PeakAndUnit(po.XValue * multiplier, sets.Axes[gt].Unit);
                    peakInfo += ", y:" + Viewer.PeakAndUnit(po.YValue * multiplier, sets.Axes[gt].Unit);
                    peakInfo += ") at " + (po.At * rec.TimeInterval) +
                        sets.Axes["Time"].Unit +
                        Environment.NewLine;
                    break;
                case Graph.Types.FspAmp:
                case Graph.Types.FspReal:
                case Graph.Types.FspImag:
                case Graph.Types.Power:
                    foreach (var ch in view.DrawChannels)
                    {
                        // For spectra pv.At indexes Frequencies, and the location is printed as
                        // 1/f or f depending on PlotsWithPeriod.
                        var pv = Calc.PeakValue(rec.DataList[gt][ch], view.StartStep, view.EndStep);
                        pv.Value *= multiplier;
                        peakInfo = peakInfo + " " + sets.ChanLabels[ch] + ": " +
                            Viewer.PeakAndUnit(pv.Value, sets.Axes[gt].Unit);
                        if (sets.PlotsWithPeriod)
                        {
                            peakInfo = peakInfo + " at " +
                            (1 / rec.Frequencies[pv.At]).ToString("0.000") +
                            sets.Axes["Period"].Unit +
                            Environment.NewLine;
                        }
                        else
                        {
                            peakInfo = peakInfo + " at " +
                            rec.Frequencies[pv.At].ToString("0.000") +
                            sets.Axes["Frequency"].Unit +
                            Environment.NewLine;
                        }
                    }

                    break;
                case Graph.Types.FspRatioAmp:
                case Graph.Types.FspRatioReal:
                case Graph.Types.FspRatioImag:
                case Graph.Types.Cross:
                case Graph.Types.Coherence:
                    // Ratio, cross and coherence series are indexed by their position among
                    // DataLabels, not by channel number, so i addresses DataList directly.
                    for (var i = 0; i < view.DataLabels.Count; i++)
                    {
                        var pv = Calc.PeakValue(rec.DataList[gt][i], view.StartStep, view.EndStep);
                        pv.Value *= multiplier;
                        peakInfo = peakInfo + " " + view.DataLabels[i] + ": " +
                            Viewer.PeakAndUnit(pv.Value, sets.Axes[gt].Unit);
                        if (sets.PlotsWithPeriod)
                        {
                            peakInfo = peakInfo + " at " +
                            (1 / rec.Frequencies[pv.At]).ToString("0.000") +
                            sets.Axes["Period"].Unit +
                            Environment.NewLine;
                        }
                        else
                        {
                            peakInfo = peakInfo + " at " +
                            rec.Frequencies[pv.At].ToString("0.000") +
                            sets.Axes["Frequency"].Unit +
                            Environment.NewLine;
                        }
                    }
                    break;
                case Graph.Types.Sa:
                case Graph.Types.Sv:
                case Graph.Types.Sd:
                case Graph.Types.pSv:
                case Graph.Types.Ve:
                    // With several damping values each labelled series is reported. Otherwise one
                    // series per drawn channel is reported, and pv.At indexes Periods.
                    if (sets.Resp.IsMultiDamping)
                    {
                        for (var i = 0; i < view.DataLabels.Count; i++)
                        {
                            var pv = Calc.PeakValue(rec.DataList[gt][i], view.StartStep, view.EndStep);
                            pv.Value *= multiplier;
                            peakInfo = peakInfo + " " + view.DataLabels[i] + ": " +
                                Viewer.PeakAndUnit(pv.Value, sets.Axes[gt].Unit);
                            peakInfo = peakInfo + " at " +
                                rec.Periods[pv.At].ToString("0.000") +
                                sets.Axes["Period"].Unit +
                                Environment.NewLine;
                        }
                    }
                    else
                    {
                        foreach (var ch in view.DrawChannels)
                        {
                            var pv = Calc.PeakValue(rec.DataList[gt][ch], view.StartStep, view.EndStep);
                            pv.Value *= multiplier;
                            peakInfo = peakInfo + " " + sets.ChanLabels[ch] + ": " +
                                Viewer.PeakAndUnit(pv.Value, sets.Axes[gt].Unit);
                            peakInfo = peakInfo + " at " +
                                rec.Periods[pv.At].ToString("0.000") +
                                sets.Axes["Period"].Unit +
                                Environment.NewLine;
                        }
                    }

                    break;
                case Graph.Types.Sa2D:
                case Graph.Types.Sv2D:
                case Graph.Types.Sd2D:
                case Graph.Types.pSv2D:
                    // The data key keeps the "2D" suffix, while units come from the base axis (Sa,
                    // Sv, Sd or pSv) that 2D graphs share.
                    var newgt = gt.Replace("2D", "");
                    if (sets.Resp.IsMultiDamping)
                    {
                        for (var i = 0; i < view.DataLabels.Count; i++)
                        {
                            var pv = Calc.PeakValue(rec.DataList[gt][i], view.StartStep, view.EndStep);
                            pv.Value *= multiplier;
                            peakInfo = peakInfo + " " + view.DataLabels[i] + ": " +
                                Viewer.PeakAndUnit(pv.Value, sets.Axes[newgt].Unit);
                            peakInfo = peakInfo + " at " +
                                rec.Periods[pv.At].ToString("0.000") +
                                sets.Axes["Period"].Unit +
                                Environment.NewLine;
                        }
                    }
                    else
                    {
                        // Without multi-damping there is one 2D series per channel pair, labelled
                        // from Resp2dChanLabels in the same order.
                        for (var i = 0; i < sets.Resp2dChanPairs.Count; i++)
                        {
                            var pv = Calc.PeakValue(rec.DataList[gt][i], view.StartStep, view.EndStep);
                            pv.Value *= multiplier;
                            peakInfo = peakInfo + " " + sets.Resp2dChanLabels[i] + ": " +
                                Viewer.PeakAndUnit(pv.Value, sets.Axes[newgt].Unit);
                            peakInfo = peakInfo + " at " +
                                rec.Periods[pv.At].ToString("0.000") +
                                sets.Axes["Period"].Unit +
                                Environment.NewLine;
                        }
                    }

                    break;
                case Graph.Types.RespRatio:
                    for (var i = 0; i < view.DataLabels.Count; i++)
                    {
                        var pv = Calc.PeakValue(rec.DataList[gt][i], view.StartStep, view.EndStep);
                        peakInfo = peakInfo + " " + view.DataLabels[i] + ": " +
                            Viewer.PeakAndUnit(pv.Value, sets.Axes[gt].Unit);
                        peakInfo = peakInfo + " at " +
                            rec.Periods[pv.At].ToString("0.000") +
                            sets.Axes["Period"].Unit +
                            Environment.NewLine;
                    }

                    break;
                case Graph.Types.AutoCor:
                    foreach (var ch in view.DrawChannels)
                    {
                        var pv = Calc.PeakValue(rec.DataList[gt][ch], view.StartStep, view.EndStep);
                        peakInfo = peakInfo + " " + sets.ChanLabels[ch] + ": " +
                            Viewer.PeakAndUnit(pv.Value, sets.Axes[gt].Unit);
                        // The lag location is shifted by xdur just like the header range, and its
                        // unit comes from the TimeLag axis.
                        peakInfo = peakInfo + " at " +
                            ((pv.At * rec.TimeInterval) - xdur).ToString("0.000") +
                            sets.Axes["TimeLag"].Unit +
                            Environment.NewLine;
                    }

                    break;
                case Graph.Types.CrossCor:
                    for (var i = 0; i < view.DataLabels.Count; i++)
                    {
                        var pv = Calc.PeakValue(rec.DataList[gt][i], view.StartStep, view.EndStep);
                        peakInfo = peakInfo + " " + view.DataLabels[i] + ": " +
                            Viewer.PeakAndUnit(pv.Value, sets.Axes[gt].Unit);
                        peakInfo = peakInfo + " at " +
                            ((pv.At * rec.TimeInterval) - xdur).ToString("0.000") +
                            sets.Axes["TimeLag"].Unit +
                            Environment.NewLine;
                    }

                    break;
            }

            var tv = new TextViewer();
            {
                // gt is still the base name for orbit graphs here, so the description looked up is
                // the base one.
                tv.Text = Resources.TitlePeak + " - " + Description.GraphDesc[gt];
            }

            tv.Show(this, peakInfo);
        }

        private void SubMenuZoom_Click(object sender, EventArgs e)
        {
            // The menu item's Tag holds the zoom id as a boxed int; unboxing to int throws if the
            // tag holds any other type.
            ChangeZoomRate((int)((ToolStripMenuItem)sender).Tag);
        }

        /// <summary>
        /// Checks the graph menu and toolbar items whose string Tag matches the type name. Report
        /// names carry the report index, so report 2 matches "Report2".
        /// </summary>
        private void SwitchGraphMenuChecked(Graph.Types gt)
        // switch graph menu checked for show()
        {
            var name = gt.ToString();
            if (gt == Graph.Types.Report)
            {
                name += sets.CurrentReportIndex;
            }

            foreach (var it in menuItemsGraph)
            {
                it.Checked = (string)it.Tag == name;
            }

            foreach (var it in toolItemsGraph)
            {
                // Only menu items and buttons are touched; other toolbar entries in the list are
                // skipped.
                if (it is ToolStripMenuItem)
                {
                    var tsmi = (ToolStripMenuItem)it;
                    tsmi.Checked = (string)tsmi.Tag == name;
                }
                else
                if (it is ToolStripButton)
                {
                    var tsb = (ToolStripButton)it;
                    tsb.Checked = (string)tsb.Tag == name;
                }
            }
        }

        private void SwitchGridMenuChecked(GridTypes grd)
        // switch grid menu checked for show()
        {
            var name = grd.ToString();
            foreach (var it in menuItemsGrid)
            {
                it.Checked = (string)it.Tag == name;
            }

            // The icon is looked up as "grid_" plus the lowercased enum name. When no such
            // resource exists, the previous icon stays.
            Image im = (Image)Resources.ResourceManager.GetObject("grid_" + name.ToLower());
            if (im != null)
            {
                toolStripMenuItemGrid.Image = im;
            }
        }

        private void SwitchLegendMenuChecked(Positions pos)
        // switch legend menu checked for show()
        {
            var name = pos.ToString();
            foreach (var it in menuItemsLegend)
            {
                it.Checked = (string)it.Tag == name;
            }

            // Same lookup scheme as the grid icon, with a "leg_" prefix; a missing image leaves
            // the current icon in place.
            Image im = (Image)Resources.ResourceManager.GetObject("leg_" + name.ToLower());
            if (im != null)
            {
                toolStripMenuItemLegend.Image = im;
            }
        }

        /// <summary>
        /// Unchecks every zoom item and then checks entry id in both lists. This relies on the two
        /// lists having the same order and on id being a valid index in each.
        /// </summary>
        private void SwitchZoomMenuChecked(int id)
        // switch zoom menu checked for show()
        {
            foreach (var it in menuItemsZoom)
            {
                it.Checked = false;
            }

            foreach (var it in toolItemsZoom)
            {
                it.Checked = false;
            }

            menuItemsZoom[id].Checked = true;
            toolItemsZoom[id].Checked = true;

            // Ids without their own "zoom_" image fall back to the generic zoom icon on both the
            // menu item and the drop-down button.
            var im = (Image)Resources.ResourceManager.GetObject("zoom_" + id);
            if (im == null)
            {
                toolStripMenuItemZoom.Image = Resources.zoom;
                toolStripDropDownButtonZoom.Image = Resources.zoom;
            }
            else
            {
                toolStripMenuItemZoom.Image = im;
                toolStripDropDownButtonZoom.Image = im;
            }
        }

        /// <summary>
        /// Shows or hides the main menu strip. The toggle item's text and Tag are set to the
        /// opposite of the new visibility, so they describe the next action.
        /// </summary>
        private void SwitchMenubarStatus(bool visible)
        // switch visibility of menubar
        {
            menuStripMain.Visible = visible;
            if (visible)
            {
                toolStripMenuItemMenu.Text = Resources.MenuMenuBarHide;
                toolStripMenuItemMenu.Tag =  false;
            }
            else
            {
                toolStripMenuItemMenu.Text = Resources.MenuMenuBarShow;
                toolStripMenuItemMenu.Tag =  true;
            }

            // Layout is performed before centring so CenterPictureBox measures the client area
            // with the menu bar already added or removed.
            toolStripContainer1.PerformLayout();
            CenterPictureBox();
        }

        /// <summary>
        /// The 2D response menu is enabled only while 2D response plotting is on and at least one
        /// channel pair is defined.
        /// </summary>
        private void Switch2dMenuEnable()
        {
            if (sets.Plots2dResp && sets.Resp2dChanPairs.Count > 0)
            {
                toolStripMenuItemResp2d.Enabled = true;
            }
            else
            {
                toolStripMenuItemResp2d.Enabled = false;
            }
        }
        #endregion Private Methods
    }
}
