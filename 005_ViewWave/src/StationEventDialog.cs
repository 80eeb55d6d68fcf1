/*
 * Lets the user view and edit one station record and one event record, and optionally fill either
 * one from a database lookup. The caller sets Station, Event, both Database properties and
 * StartTime before showing the dialog, because the Shown handler reads all of them to fill the
 * text boxes and to enable the query buttons. Edits flow back one box at a time: each box's
 * Validating handler uses the box's Tag as a property name and writes the parsed text into
 * smStation or smEvent by reflection. The query buttons replace the whole working object with the
 * first database match and redraw its boxes. After the dialog closes, the caller reads the Station
 * and Event getters to get the results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Utility;
using StrongMotion;

namespace ViewWave
{
    public class StationEventDialog : Form
    {
        /// <summary>
        /// Working event shown by the dialog. The Event setter, an event query and the event boxes'
        /// Validating handlers all change it.
        /// </summary>
        private Event smEvent;
        /// <summary>
        /// Working station, handled the same way as smEvent but through the station boxes and the
        /// station query.
        /// </summary>
        private Station smStation;

        private IContainer components;
        private Label label1;
        private Label label2;
        private TextBox textBoxStationCode;
        private TextBox textBoxStationName;
        private Label label3;
        private TextBox textBoxStationLatitude;
        private Label label4;
        private TextBox textBoxStationLongitude;
        private Label label5;
        private TextBox textBoxEventLongitude;
        private Label label6;
        private TextBox textBoxEventLatitude;
        private Label label7;
        private TextBox textBoxEventEpicenter;
        private Label label8;
        private TextBox textBoxEventOriginTime;
        private Label label9;
        private Label label10;
        private TextBox textBoxEventMagnitude;
        private Label label11;
        private TextBox textBoxEventDepth;
        private Label label12;
        private Button buttonEventQuery;
        private Button buttonStationQuery;
        private Button buttonCancel;
        private Button buttonOK;
        private ToolTip toolTipInfoDlg;
        private TextBox textBoxStartTime;
        private Label label13;
        private Label label14;

        /// <summary>
        /// Shown reads RefersDatabase from this property, and the station query takes the code
        /// column name from QueryItems["Code"], so it must be set before the dialog is shown.
        /// </summary>
        public Database StationDatabase
        {
            get;
            set;
        }

        public Database EventDatabase
        {
            get;
            set;
        }

        /// <summary>
        /// Fills the start-time box when the dialog is shown, and is updated only when that box
        /// validates. The event query parses the box's text directly, not this property.
        /// </summary>
        public DateTime StartTime
        {
            get;
            set;
        }

        public StationEventDialog()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// The setter stores what CloneObject returns for value, so the dialog's edits go to that
        /// object and not to the reference the caller passed in.
        /// </summary>
        public Event Event
        {
            get { return smEvent; }
            set
            {
                smEvent = Tools.CloneObject<Event>(value);
            }
        }

        public Station Station
        {
            get { return smStation; }
            set
            {
                smStation = Tools.CloneObject<Station>(value);
            }
        }

        /// <summary>
        /// Looks up events using the start-time box and keeps only the first match. That match is
        /// stored as returned, without going through CloneObject.
        /// </summary>
        private void ButtonEventQuery_Click(object sender, EventArgs e)
        {
            DateTime time;
            if (DateTime.TryParse(textBoxStartTime.Text, out time))
            {
                List<Event> events = Query.InquireEvents(EventDatabase, time);
                if (events.Count > 0)
                {
                    smEvent = events[0];
                    ShowEventInfo();
                }
                else
                {
                    MessageBox.Show(Properties.Resources.InfoWarnNoRecord, Properties.Resources.MsgBoxTitleWarn,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.OptWarnInvalidDateTime, Properties.Resources.MsgBoxTitleError,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ButtonStationQuery_Click(object sender, EventArgs e)
        {
            // A blank or all-whitespace code does nothing and shows no message.
            string code = textBoxStationCode.Text.Trim();
            if (code.Length > 0)
            {
                // Builds a quoted equality test and doubles any single quotes in the code. For
                // example, the code AB'C becomes <code column>='AB''C'.
                string condition = StationDatabase.QueryItems["Code"] + "=" + "'" + code.Replace("'", "''") + "'";
                List<Station> stations = Query.InquireStations(StationDatabase, condition);
                if (stations.Count > 0)
                {
                    smStation = stations[0];
                    ShowStationInfo();
                }
                else
                {
                    MessageBox.Show(Properties.Resources.InfoWarnNoRecord, Properties.Resources.MsgBoxTitleWarn,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        private void ShowEventInfo()
        {
            // Time is shown to tenths of a second and coordinates to five decimals, so a latitude
            // of 35.123456 shows as 35.12346 and a magnitude of 6.84 shows as 6.8. Depth uses the
            // default formatting.
            textBoxEventOriginTime.Text = smEvent.OriginTime.ToString("yyyy/MM/dd HH:mm:ss.f");
            textBoxEventEpicenter.Text = smEvent.Epicenter;
            textBoxEventLatitude.Text = smEvent.Latitude.ToString("0.00000");
            textBoxEventLongitude.Text = smEvent.Longitude.ToString("0.00000");
            textBoxEventDepth.Text = smEvent.Depth.ToString();
            textBoxEventMagnitude.Text = smEvent.Magnitude.ToString("0.0");
        }

        private void ShowStationInfo()
        {
            textBoxStationCode.Text = smStation.Code;
            textBoxStationName.Text = smStation.Name;
            textBoxStationLatitude.Text = smStation.Latitude.ToString("0.00000");
            textBoxStationLongitude.Text = smStation.Longitude.ToString("0.00000");
        }

        /// <summary>
        /// Both Show methods read their working objects, so Station and Event must already be set.
        /// Each query button is enabled only if its database reports RefersDatabase. The start time
        /// is shown without fractional seconds.
        /// </summary>
        private void StationEventDialog_Shown(object sender, EventArgs e)
        {
            buttonStationQuery.Enabled = StationDatabase.RefersDatabase;
            buttonEventQuery.Enabled = EventDatabase.RefersDatabase;

            ShowStationInfo();
            ShowEventInfo();
            textBoxStartTime.Text = StartTime.ToString("yyyy/MM/dd HH:mm:ss");
        }

        /// <summary>
        /// The box's Tag names the target property, and the raw text is passed to SetValue, so that
        /// property must take a string. For example, the epicenter box has Tag "Epicenter" and
        /// writes smEvent.Epicenter.
        /// </summary>
        private void TextBoxEvent_Validating(object sender, CancelEventArgs e)
        {
            if (sender is TextBox)
            {
                string text = ((TextBox)sender).Text;
                string field = ((TextBox)sender).Tag.ToString();
                smEvent.GetType().GetProperty(field).SetValue(smEvent, text);
            }
        }

        /// <summary>
        /// On a parse failure, e.Cancel keeps focus in the box and the text is selected for
        /// retyping, while the event keeps its previous value. On success, the Tag-named property
        /// must take a double.
        /// </summary>
        private void TextBoxEventDouble_Validating(object sender, CancelEventArgs e)
        {
            if (sender is TextBox)
            {
                double value;
                if (double.TryParse(((TextBox)sender).Text, out value))
                {
                    string field = ((TextBox)sender).Tag.ToString();
                    smEvent.GetType().GetProperty(field).SetValue(smEvent, value);
                }
                else
                {
                    MessageBox.Show(Properties.Resources.OptWarnNotNumeric, Properties.Resources.MsgBoxTitleWarn, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    e.Cancel = true;
                    ((TextBox)sender).SelectAll();
                }
            }
        }

        /// <summary>
        /// OriginTime changes only if the text parses as a date and time. The tenths-of-a-second
        /// format written by ShowEventInfo can be typed back in.
        /// </summary>
        private void TextBoxEventTime_Validating(object sender, CancelEventArgs e)
        {
            if (sender is TextBox)
            {
                DateTime time;
                if (DateTime.TryParse(((TextBox)sender).Text, out time))
                {
                    smEvent.OriginTime = time;
                }
                else
                {
                    MessageBox.Show(Properties.Resources.OptWarnInvalidDateTime, Properties.Resources.MsgBoxTitleWarn,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    e.Cancel = true;
                    ((TextBox)sender).SelectAll();
                }
            }
        }

        /// <summary>
        /// Serves the code and name boxes, whose Tags are "Code" and "Name". An edited code changes
        /// smStation but does not run a query.
        /// </summary>
        private void TextBoxStation_Validating(object sender, CancelEventArgs e)
        {
            if (sender is TextBox)
            {
                string text = ((TextBox)sender).Text;
                string field = ((TextBox)sender).Tag.ToString();
                smStation.GetType().GetProperty(field).SetValue(smStation, text);
            }
        }

        /// <summary>
        /// Serves the latitude and longitude boxes and rejects non-numeric text in the same way as
        /// the event version.
        /// </summary>
        private void TextBoxStationDouble_Validating(object sender, CancelEventArgs e)
        {
            if (sender is TextBox)
            {
                double value;
                if (double.TryParse(((TextBox)sender).Text, out value))
                {
                    string field = ((TextBox)sender).Tag.ToString();
                    smStation.GetType().GetProperty(field).SetValue(smStation, value);
                }
                else
                {
                    MessageBox.Show(Properties.Resources.OptWarnNotNumeric, Properties.Resources.MsgBoxTitleWarn, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    e.Cancel = true;
                    ((TextBox)sender).SelectAll();
                }
            }
        }

        /// <summary>
        /// StartTime changes only on a successful parse. After a failure, focus stays in the box
        /// until its text parses.
        /// </summary>
        private void TextBoxStartTime_Validating(object sender, CancelEventArgs e)
        {
            if (sender is TextBox)
            {
                DateTime time;
                if (DateTime.TryParse(((TextBox)sender).Text, out time))
                {
                    StartTime = time;
                }
                else
                {
                    MessageBox.Show(Properties.Resources.OptWarnInvalidDateTime, Properties.Resources.MsgBoxTitleError,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    ((TextBox)sender).SelectAll();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each editable box's Tag is set here to the property name its handler writes to. The
        /// Cancel button has CausesValidation off, so it can close the dialog while a box holds
        /// invalid text. OK and Cancel are also wired as the Enter and Escape buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StationEventDialog));
            this.label1 = new Label();
            this.label2 = new Label();
            this.textBoxStationCode = new TextBox();
            this.textBoxStationName = new TextBox();
            this.label3 = new Label();
            this.textBoxStationLatitude = new TextBox();
            this.label4 = new Label();
            this.textBoxStationLongitude = new TextBox();
            this.label5 = new Label();
            this.textBoxEventLongitude = new TextBox();
            this.label6 = new Label();
            this.textBoxEventLatitude = new TextBox();
            this.label7 = new Label();
            this.textBoxEventEpicenter = new TextBox();
            this.label8 = new Label();
            this.textBoxEventOriginTime = new TextBox();
            this.label9 = new Label();
            this.label10 = new Label();
            this.textBoxEventMagnitude = new TextBox();
            this.label11 = new Label();
            this.textBoxEventDepth = new TextBox();
            this.label12 = new Label();
            this.buttonEventQuery = new Button();
            this.buttonStationQuery = new Button();
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.toolTipInfoDlg = new ToolTip(this.components);
            this.textBoxStartTime = new TextBox();
            this.label13 = new Label();
            this.label14 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxStationCode
            // 
            this.textBoxStationCode.ForeColor = SystemColors.Highlight;
            resources.ApplyResources(this.textBoxStationCode, "textBoxStationCode");
            this.textBoxStationCode.Name = "textBoxStationCode";
            this.textBoxStationCode.Tag = "Code";
            this.toolTipInfoDlg.SetToolTip(this.textBoxStationCode, resources.GetString("textBoxStationCode.ToolTip"));
            this.textBoxStationCode.Validating += new CancelEventHandler(this.TextBoxStation_Validating);
            // 
            // textBoxStationName
            // 
            resources.ApplyResources(this.textBoxStationName, "textBoxStationName");
            this.textBoxStationName.Name = "textBoxStationName";
            this.textBoxStationName.Tag = "Name";
            this.toolTipInfoDlg.SetToolTip(this.textBoxStationName, resources.GetString("textBoxStationName.ToolTip"));
            this.textBoxStationName.Validating += new CancelEventHandler(this.TextBoxStation_Validating);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // textBoxStationLatitude
            // 
            resources.ApplyResources(this.textBoxStationLatitude, "textBoxStationLatitude");
            this.textBoxStationLatitude.Name = "textBoxStationLatitude";
            this.textBoxStationLatitude.Tag = "Latitude";
            this.toolTipInfoDlg.SetToolTip(this.textBoxStationLatitude, resources.GetString("textBoxStationLatitude.ToolTip"));
            this.textBoxStationLatitude.Validating += new CancelEventHandler(this.TextBoxStationDouble_Validating);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // textBoxStationLongitude
            // 
            resources.ApplyResources(this.textBoxStationLongitude, "textBoxStationLongitude");
            this.textBoxStationLongitude.Name = "textBoxStationLongitude";
            this.textBoxStationLongitude.Tag = "Longitude";
            this.toolTipInfoDlg.SetToolTip(this.textBoxStationLongitude, resources.GetString("textBoxStationLongitude.ToolTip"));
            this.textBoxStationLongitude.Validating += new CancelEventHandler(this.TextBoxStationDouble_Validating);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // textBoxEventLongitude
            // 
            resources.ApplyResources(this.textBoxEventLongitude, "textBoxEventLongitude");
            this.textBoxEventLongitude.Name = "textBoxEventLongitude";
            this.textBoxEventLongitude.Tag = "Longitude";
            this.toolTipInfoDlg.SetToolTip(this.textBoxEventLongitude, resources.GetString("textBoxEventLongitude.ToolTip"));
            this.textBoxEventLongitude.Validating += new CancelEventHandler(this.TextBoxEventDouble_Validating);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // textBoxEventLatitude
            // 
            resources.ApplyResources(this.textBoxEventLatitude, "textBoxEventLatitude");
            this.textBoxEventLatitude.Name = "textBoxEventLatitude";
            this.textBoxEventLatitude.Tag = "Latitude";
            this.toolTipInfoDlg.SetToolTip(this.textBoxEventLatitude, resources.GetString("textBoxEventLatitude.ToolTip"));
            this.textBoxEventLatitude.Validating += new CancelEventHandler(this.TextBoxEventDouble_Validating);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // textBoxEventEpicenter
            // 
            resources.ApplyResources(this.textBoxEventEpicenter, "textBoxEventEpicenter");
            this.textBoxEventEpicenter.Name = "textBoxEventEpicenter";
            this.textBoxEventEpicenter.Tag = "Epicenter";
            this.toolTipInfoDlg.SetToolTip(this.textBoxEventEpicenter, resources.GetString("textBoxEventEpicenter.ToolTip"));
            this.textBoxEventEpicenter.Validating += new CancelEventHandler(this.TextBoxEvent_Validating);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // textBoxEventOriginTime
            // 
            this.textBoxEventOriginTime.ForeColor = SystemColors.WindowText;
            resources.ApplyResources(this.textBoxEventOriginTime, "textBoxEventOriginTime");
            this.textBoxEventOriginTime.Name = "textBoxEventOriginTime";
            this.textBoxEventOriginTime.Tag = "OriginTime";
            this.toolTipInfoDlg.SetToolTip(this.textBoxEventOriginTime, resources.GetString("textBoxEventOriginTime.ToolTip"));
            this.textBoxEventOriginTime.Validating += new CancelEventHandler(this.TextBoxEventTime_Validating);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // textBoxEventMagnitude
            // 
            resources.ApplyResources(this.textBoxEventMagnitude, "textBoxEventMagnitude");
            this.textBoxEventMagnitude.Name = "textBoxEventMagnitude";
            this.textBoxEventMagnitude.Tag = "Magnitude";
            this.toolTipInfoDlg.SetToolTip(this.textBoxEventMagnitude, resources.GetString("textBoxEventMagnitude.ToolTip"));
            this.textBoxEventMagnitude.Validating += new CancelEventHandler(this.TextBoxEventDouble_Validating);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // textBoxEventDepth
            // 
            resources.ApplyResources(this.textBoxEventDepth, "textBoxEventDepth");
            this.textBoxEventDepth.Name = "textBoxEventDepth";
            this.textBoxEventDepth.Tag = "Depth";
            this.toolTipInfoDlg.SetToolTip(this.textBoxEventDepth, resources.GetString("textBoxEventDepth.ToolTip"));
            this.textBoxEventDepth.Validating += new CancelEventHandler(this.TextBoxEventDouble_Validating);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // buttonEventQuery
            // 
            resources.ApplyResources(this.buttonEventQuery, "buttonEventQuery");
            this.buttonEventQuery.Name = "buttonEventQuery";
            this.buttonEventQuery.Tag = "Event";
            this.toolTipInfoDlg.SetToolTip(this.buttonEventQuery, resources.GetString("buttonEventQuery.ToolTip"));
            this.buttonEventQuery.UseVisualStyleBackColor = true;
            this.buttonEventQuery.Click += new EventHandler(this.ButtonEventQuery_Click);
            // 
            // buttonStationQuery
            // 
            resources.ApplyResources(this.buttonStationQuery, "buttonStationQuery");
            this.buttonStationQuery.Name = "buttonStationQuery";
            this.buttonStationQuery.Tag = "Station";
            this.toolTipInfoDlg.SetToolTip(this.buttonStationQuery, resources.GetString("buttonStationQuery.ToolTip"));
            this.buttonStationQuery.UseVisualStyleBackColor = true;
            this.buttonStationQuery.Click += new EventHandler(this.ButtonStationQuery_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.toolTipInfoDlg.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.toolTipInfoDlg.SetToolTip(this.buttonOK, resources.GetString("buttonOK.ToolTip"));
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // textBoxStartTime
            // 
            this.textBoxStartTime.ForeColor = SystemColors.Highlight;
            resources.ApplyResources(this.textBoxStartTime, "textBoxStartTime");
            this.textBoxStartTime.Name = "textBoxStartTime";
            this.textBoxStartTime.Tag = "StartTime";
            this.toolTipInfoDlg.SetToolTip(this.textBoxStartTime, resources.GetString("textBoxStartTime.ToolTip"));
            this.textBoxStartTime.Validating += new CancelEventHandler(this.TextBoxStartTime_Validating);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // StationEventDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.textBoxStartTime);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonStationQuery);
            this.Controls.Add(this.buttonEventQuery);
            this.Controls.Add(this.textBoxEventMagnitude);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.textBoxEventDepth);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.textBoxEventLongitude);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBoxEventLatitude);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBoxEventEpicenter);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.textBoxEventOriginTime);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.textBoxStationLongitude);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxStationLatitude);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxStationName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxStationCode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "StationEventDialog";
            this.Shown += new EventHandler(this.StationEventDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
