/*
 * Holds everything the viewer remembers between sessions and per loaded record: axis ranges and
 * units, line and text styles, graph titles, report layouts and the parameters passed to the
 * StrongMotion integration, Fourier and response calculations. The constructor fills defaults
 * through InitSettings. SaveToXmlFile and LoadFromXmlFile persist only the [DataMember] properties
 * as XML in the user's application data folder. After a record is opened, InitStrongMotionParams
 * sizes the channel lists and picks channel pairs, and sets RequiresUpdate so every dependent view
 * is rebuilt. The AccUnit and DispUnit setters keep axis unit labels and the scale factors
 * returned by Multiplier in step.
 */
using StrongMotion;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using GraphTool;
using Attribute = GraphTool.Attribute;

namespace ViewWave {
	/// <summary>
	/// DataContractSerializer writes and reads only members marked [DataMember]. The unmarked
	/// properties further down are runtime state that is rebuilt after loading.
	/// </summary>
	[DataContract, Serializable()]
	public class Settings {

		/// <summary>
		/// Property initializers run before this body, so Axes, Attributes, Typefaces, GraphTitles
		/// and Reports already exist when InitSettings fills them. DataContractSerializer does not
		/// call this constructor when reading a file.
		/// </summary>
		public Settings() {
			InitSettings();
		}
		/// <summary>
		/// Keyed by graph-type name. The AccUnit and DispUnit setters index fixed keys here, so
		/// each of those keys must be present whenever Axes is non-null.
		/// </summary>
		[DataMember]
		public Dictionary<string, Axis> Axes { get; set; } = new Dictionary<string, Axis>();
		[DataMember]
		public bool ClipsGraph { get; set; } = true;
		[DataMember]
		public bool DrawsGraphTitle { get; set; } = true;
		[DataMember]
		public bool ForcesLinearSaSd { get; set; } = true;
		[DataMember]
		public float GraphSpace { get; set; } = 4f;
		[DataMember]
		public Dictionary<string, string> GraphTitles { get; set; } = new Dictionary<string, string>();
		[DataMember]
		public GridTypes GridType { get; set; } = GridTypes.Major;
		[DataMember]
		public float LegLineLength { get; set; } = 8f;
		[DataMember]
		public Positions LegPosition { get; set; } = Positions.TopRight;
		[DataMember]
		public float LegSpace { get; set; } = 1f;
		[DataMember]
		public Dictionary<string, Attribute> Attributes { get; set; } = new Dictionary<string, Attribute>();
		[DataMember]
		public float MajorTickHeight { get; set; } = 1.5f;
		[DataMember]
		public float MarginBottom { get; set; } = 12f;
		[DataMember]
		public float MarginLeft { get; set; } = 15f;
		[DataMember]
		public float MarginRight { get; set; } = 5f;
		[DataMember]
		public float MarginTop { get; set; } = 5f;
		[DataMember]
		public int MaxDrawWaves { get; set; } = 12;
		[DataMember]
		public float MinorTickHeight { get; set; } = 1f;
		[DataMember]
		public float OrbitLargeWidth { get; set; } = 72f;
		[DataMember]
		public Viewer.OrbitModes OrbitMode { get; set; } = Viewer.OrbitModes.Sync;
		[DataMember]
		public int OrbitNumColumns { get; set; } = 4;
		[DataMember]
		public float OrbitSmallWidth { get; set; } = 32f;
		[DataMember]
		public int OrbitTimeInterval { get; set; } = 20;
		[DataMember]
		public int OrbitTimeLength { get; set; } = 80;
		/// <summary>
		/// Periods used when PlotsPeriodsOnSaSd is set; the values are in seconds, matching the "s"
		/// unit of the Period axis.
		/// </summary>
		[DataMember]
		public double[] PeriodsSaSd { get; set; } = new double[] { 0.1, 0.2, 0.5, 1, 2, 5, 10 };
		[DataMember]
		public bool PlotsOneSideAutoCor { get; set; } = true;
		[DataMember]
		public bool PlotsPeriodsOnSaSd { get; set; } = true;
		[DataMember]
		public bool Plots2dResp { get; set; } = true;
		[DataMember]
		public bool PlotsCircleOnOrbit { get; set; } = true;
		[DataMember]
		public List<Report> Reports { get; set; } = new List<Report>();
		[DataMember]
		public float SpecHeight { get; set; } = 72f;
		[DataMember]
		public float SpecWidth { get; set; } = 72f;
		[DataMember]
		public Dictionary<string, Typeface> Typefaces { get; set; } = new Dictionary<string, Typeface>();
		[DataMember]
		public bool UsesEmfPlus { get; set; } = true;
		[DataMember]
		public float WaveHeight { get; set; } = 24f;
		[DataMember]
		public int WaveInterval { get; set; } = 2;
		[DataMember]
		public float WaveWidth { get; set; } = 144f;
		[DataMember]
		public float ZoomFactor { get; set; } = 1f;
		/// <summary>
		/// Setting the unit does two things: it sets AccUnitFactor and rewrites the unit labels of
		/// every axis that scales with acceleration. Fourier amplitude carries an extra time
		/// factor, for example cm/s for cm/s². Power and cross spectra carry a squared unit.
		/// </summary>
		[DataMember]
		public AccUnits AccUnit {
			get { return accUnit; }
			set {
				accUnit = value;
				switch (accUnit) {
				case AccUnits.Cmps2:
					AccUnitFactor = 1;
					// The serializer assigns members in alphabetical order by default, so AccUnit
					// is read before Axes and finds it null. The saved axis labels are then
					// restored with Axes itself.
					if (Axes != null) {
						Axes["Acc"].Unit = "cm/s²";
						Axes["FspAmp"].Unit = "cm/s";
						Axes["FspReal"].Unit = "cm/s";
						Axes["FspImag"].Unit = "cm/s";
						Axes["Power"].Unit = "cm²/s³";
						Axes["Cross"].Unit = "cm²/s³";
						Axes["Sa"].Unit = "cm/s²";
					}
					break;
				case AccUnits.Cmpss:
					AccUnitFactor = 1;
					if (Axes != null) {
						Axes["Acc"].Unit = "cm/s/s";
						Axes["FspAmp"].Unit = "cm/s";
						Axes["FspReal"].Unit = "cm/s";
						Axes["FspImag"].Unit = "cm/s";
						Axes["Power"].Unit = "cm*cm/s/s/s";
						Axes["Cross"].Unit = "cm*cm/s/s/s";
						Axes["Sa"].Unit = "cm/s/s";
					}
					break;
				case AccUnits.Mps2:
					// Raw data are treated as cm/s², so metres use 0.01. For example, 250 cm/s² is
					// drawn as 2.5 m/s².
					AccUnitFactor = 0.01;
					if (Axes != null) {
						Axes["Acc"].Unit = "m/s²";
						Axes["FspAmp"].Unit = "m/s";
						Axes["FspReal"].Unit = "m/s";
						Axes["FspImag"].Unit = "m/s";
						Axes["Power"].Unit = "m²/s³";
						Axes["Cross"].Unit = "m²/s³";
						Axes["Sa"].Unit = "m/s²";
					}
					break;
				case AccUnits.Mpss:
					AccUnitFactor = 0.01;
					if (Axes != null) {
						Axes["Acc"].Unit = "m/s/s";
						Axes["FspAmp"].Unit = "m/s";
						Axes["FspReal"].Unit = "m/s";
						Axes["FspImag"].Unit = "m/s";
						Axes["Power"].Unit = "m*m/s/s/s";
						Axes["Cross"].Unit = "m*m/s/s/s";
						Axes["Sa"].Unit = "m/s/s";
					}
					break;
				case AccUnits.gal:
					AccUnitFactor = 1;
					if (Axes != null) {
						Axes["Acc"].Unit = "gal";
						Axes["FspAmp"].Unit = "gal*s";
						Axes["FspReal"].Unit = "gal*s";
						Axes["FspImag"].Unit = "gal*s";
						Axes["Power"].Unit = "gal*gal*s";
						Axes["Cross"].Unit = "gal*gal*s";
						Axes["Sa"].Unit = "gal";
					}
					break;
				case AccUnits.g:
					// 1 / 980.665, converting cm/s² into multiples of standard gravity (980.665
					// cm/s²). The same factor serves both g and G; only the label text differs.
					AccUnitFactor = 0.0010197162129779282;
					if (Axes != null) {
						Axes["Acc"].Unit = "g";
						Axes["FspAmp"].Unit = "g*s";
						Axes["FspReal"].Unit = "g*s";
						Axes["FspImag"].Unit = "g*s";
						Axes["Power"].Unit = "g*g*s";
						Axes["Cross"].Unit = "g*g*s";
						Axes["Sa"].Unit = "g";
					}
					break;
				case AccUnits.G:
					AccUnitFactor = 0.0010197162129779282;
					if (Axes != null) {
						Axes["Acc"].Unit = "G";
						Axes["FspAmp"].Unit = "G*s";
						Axes["FspReal"].Unit = "G*s";
						Axes["FspImag"].Unit = "G*s";
						Axes["Power"].Unit = "G*G*s";
						Axes["Cross"].Unit = "G*G*s";
						Axes["Sa"].Unit = "G";
					}
					break;
				}
			}
		}
		/// <summary>
		/// Has no initializer. InitSettings sets it to an empty list, and a loaded file supplies
		/// its own.
		/// </summary>
		[DataMember]
		public List<ExtraData> Extras { get; set; }
		[DataMember]
		public bool FixesWaveInterval { get; set; }
		/// <summary>
		/// Four, Integ and Resp have no initializer and are created in InitSettings.
		/// LoadFromXmlFile also recreates Resp if the file lacked it.
		/// </summary>
		[DataMember]
		public FourSettings Four { get; set; }
		[DataMember]
		public FourierTimeModes FourierTimeMode { get; set; }
		[DataMember]
		public IntegSettings Integ { get; set; }
		[DataMember]
		public bool MarksPeak { get; set; }
		[DataMember]
		public int OrbitTimeStart { get; set; }
		[DataMember]
		public bool OverlaysWaves { get; set; }
		[DataMember]
		public bool PlotsMultiDamping { get; set; }
		[DataMember]
		public bool PlotsWithPeriod { get; set; }
		[DataMember]
		public RespSettings Resp { get; set; }
		[DataMember]
		public bool SavesSettingsAtEnd { get; set; }
		[DataMember]
		public bool UsesTimeOfDay { get; set; }
		[DataMember]
		public double WaveShiftRate { get; set; }
		[DataMember]
		public bool RemoveDCOffsetFromVelDisp { get; set; }
		/// <summary>
		/// Like AccUnit, but for velocity, displacement and the velocity- or displacement-based
		/// response spectra. Factors are relative to cm: m gives 0.01 and mm gives 10, so 3 cm
		/// becomes 30 mm.
		/// </summary>
		[DataMember]
		public DispUnits DispUnit {
			get { return dispUnit; }
			set {
				dispUnit = value;
				switch (dispUnit) {
				case DispUnits.Cm:
					DispUnitFactor = 1;
					// Alphabetical order puts Axes before DispUnit during deserialization, so the
					// check matters mainly when Axes has been cleared.
					if (Axes != null) {
						Axes["Vel"].Unit = "cm/s";
						Axes["Disp"].Unit = "cm";
						Axes["Sv"].Unit = "cm/s";
						Axes["Sd"].Unit = "cm";
						Axes["pSv"].Unit = "cm/s";
						Axes["Ve"].Unit = "cm/s";
					}
					break;
				case DispUnits.M:
					DispUnitFactor = 0.01;
					if (Axes != null) {
						Axes["Vel"].Unit = "m/s";
						Axes["Disp"].Unit = "m";
						Axes["Sv"].Unit = "m/s";
						Axes["Sd"].Unit = "m";
						Axes["pSv"].Unit = "m/s";
						Axes["Ve"].Unit = "m/s";
					}
					break;
				case DispUnits.Mm:
					DispUnitFactor = 10;
					if (Axes != null) {
						Axes["Vel"].Unit = "mm/s";
						Axes["Disp"].Unit = "mm";
						Axes["Sv"].Unit = "mm/s";
						Axes["Sd"].Unit = "mm";
						Axes["pSv"].Unit = "mm/s";
						Axes["Ve"].Unit = "mm/s";
					}
					break;
				}
			}
		}

		// Unit multiplier
		public double AccUnitFactor { get; set; }
		// List of channel labels
		public List<string> ChanLabels { get; set; }
		// Currrent graph type for showing property selector
		public Graph.Types CurrentGraphType { get; set; }
		// Current report index for showing property selector
		public int CurrentReportIndex { get; set; }
		// Unit multiplier
		public double DispUnitFactor { get; set; }
		// List of flags indicating the channel should be drawn
		public List<bool> DrawsChannels { get; set; }
		// Number of channels
		public int NumChans { get; set; }
		// Channels pair for orbit diagram
		public int[] OrbitChanPair { get; set; }
		// List of channel pairs for sensor report
		public List<int[]> RelChanPairs { get; set; }
		// List of channel pairs for 2d response charts
		public List<int[]> Resp2dChanPairs { get; set; } = new List<int[]>();
		// List of names of 2d respose charts
		public List<string> Resp2dChanLabels { get; set; } = new List<string>();
		// Flag indicating which data should be updated
		public UpdateTargets RequiresUpdate { get; set; }
		// Target channel for spectrum property dialog
		public int TargetChannel { get; set; }
		// Target sensor for applying old settings
		public int TargetSensor { get; set; }
		// Total time
		public double TimeMax { get; set; }

		/// <summary>
		/// File name only. Load, save and delete combine it with Application.UserAppDataPath, and
		/// FindSettingFile searches sibling version folders for it.
		/// </summary>
		public static string DefaultSettingFile = "settings.config";
		// List of report items which can be added manually
		public static List<string> GraphListAddToReport =
			new List<string>() { "Text" };
		// List of graph types available with advanced settings
		public static List<string> GraphListExtra =
			new List<string>() { "FspAmp", "Power", "Sa", "Sv", "Sd", "pSv", "Ve", "VepSv",
				"SaSd", "FspRatioAmp", "FspRatioPhase", "FspRatioReal", "FspRatioImag", "Cross",
				"Coherence", "RespRatio" };
		// List of graph types which should be in every report
		public static List<string> GraphListNormal =
			new List<string>() { "Acc", "Vel", "Disp", "Husid", "FspAmp", "FspPhase", "FspReal",
				"FspImag", "Power", "AutoCor", "Sa", "Sv", "Sd", "pSv", "Ve", "VepSv", "SaSd" };
		// List of graph types of vector plot
		public static List<string> GraphListOrbit =
			new List<string>() { "OrbitAcc", "OrbitVel", "OrbitDisp" };
		// List of graph types with two channels
		public static List<string> GraphListRelation =
			new List<string>() { "FspRatioAmp", "FspRatioPhase", "FspRatioReal", "FspRatioImag",
				"Cross", "Coherence", "RespRatio", "GroupDelay", "CrossCor" };

		// Initialize setting values by default
		public void InitSettings() {
			#region Axes

			// Axis keys here are the names the unit setters, the graph lists and Multiplier work
			// with. The acceleration and displacement unit strings written here are overwritten by
			// the AccUnit and DispUnit assignments at the end of this method.
			Axes["Time"] = new Axis(0, 80, 0, 0, "Time", "s", false, true, true, false);
			Axes["Frequency"] = new Axis(0.05, 20, 0, 0, "Frequency", "Hz", true, true, true,true);
			Axes["Period"] = new Axis(0.05, 20, 0, 0, "Period", "s", true, true, true, true);
			Axes["TimeLag"] = new Axis(-4, 4, 0, 0, "Time Lag", "s", false, true, true, false);
			Axes["Acc"] = new Axis(-1000, 1000, 0, 0, "Acc.", "cm/s/s", false, false, true, false);
			Axes["Vel"] = new Axis(-200, 200, 0, 0, "Vel.", "cm/s", false, false, true, false);
			Axes["Disp"] = new Axis(-50, 50, 0, 0, "Disp.", "cm", false, false, true, false);
			Axes["Husid"] = new Axis(0, 1, 0.5, 0.1, "Husid", "", false, true, false, false);
			Axes["FspAmp"] = new Axis(1, 1000, 0, 0, "Amplitude", "cm/s", true, false, true, true);
			Axes["FspPhase"] = new Axis(-180, 180, 90, 30, "Phase", "deg.", false, false, false, false);
			Axes["FspReal"] = new Axis(-50, 50, 0, 0, "Real", "cm/s", false, false, true, false);
			Axes["FspImag"] = new Axis(-50, 50, 0, 0, "Imaginary", "cm/s", false, false, true, false);
			Axes["Power"] = new Axis(0.01, 1000, 0, 0, "Power Spec.", "cm^2/s^3", true, false, true, true);
			Axes["AutoCor"] = new Axis(-1, 1, 0.5, 0.1, "Autocor.", "", false, true, false, false);
			Axes["Sa"] = new Axis(2, 2000, 0, 0, "Sa", "cm/s/s", true, false, true, true);
			Axes["Sv"] = new Axis(0.2, 200, 0, 0, "Sv", "cm/s", true, false, true, true);
			Axes["Sd"] = new Axis(0.05, 50, 0, 0, "Sd", "cm/s", true, false, true, true);
			Axes["pSv"] = new Axis(0.2, 200, 0, 0, "pSv", "cm/s", true, false, true, true);
			Axes["Ve"] = new Axis(0.5, 500, 0, 0, "Ve", "cm/s", true, false, true, true);
			Axes["VepSv"] = new Axis(0, 5, 0, 0, "Ve/pSv", "", false, false, true, true);
			Axes["FspRatioAmp"] = new Axis(0.5, 50, 0, 0, "Amplitude", "", true, false, true, true);
			Axes["FspRatioPhase"] = new Axis(-180, 180, 90, 30, "Phase", "deg.", false, false, false, false);
			Axes["FspRatioReal"] = new Axis(-50, 50, 0, 0, "Real", "", false, false, true, false);
			Axes["FspRatioImag"] = new Axis(-50, 50, 0, 0, "Imaginary", "", false, false, true, false);
			Axes["Cross"] = new Axis(0.01, 1000, 0, 0, "Cross Spec.", "cm^2/s^3", true, false, true, true);
			Axes["Coherence"] = new Axis(0, 1, 0.5, 0.1, "Coherence", "", false, true, false, true);
			Axes["RespRatio"] = new Axis(0.5, 50, 0, 0, "Sa Ratio", "", true, false, true, true);
			Axes["CrossCor"] = new Axis(-1, 1, 0.5, 0.1, "Cross-Cor.", "", false, true, false, false);
			Axes["GroupDelay"] = new Axis(-5, 5, 0, 0, "Group Delay", "s", false, true, true, false);

			#endregion

			#region Attributes

			// Named attribute sets for frame, axis, grid, legend and peak marks. Per-wave,
			// per-spectrum and extra-line sets are generated further down.
			Attributes["Frame"] = new Attribute(0.3f, DashStyle.Solid, Color.Black, Color.Transparent);
			Attributes["Axis"] = new Attribute(0.2f, DashStyle.Solid, Color.DimGray, Color.Transparent);
			Attributes["Grid"] = new Attribute(0.2f, DashStyle.Solid, Color.LightGray, Color.Transparent);
			Attributes["Legend"] = new Attribute(0.2f, DashStyle.Solid, Color.DimGray, Color.FromArgb(153, Color.White));
			Attributes["PeakMark"] = new Attribute(0.1f, DashStyle.Solid, Color.DimGray, Color.Transparent, MarkTypes.Circle, 1);

			#endregion

			#region Typefaces

			// Text styles share the Frame, Axis, Grid and Legend keys with Attributes.
			Typefaces["Frame"] = new Typeface("Times New Roman", 9, false, false, Color.Black);
			Typefaces["Axis"] = new Typeface("Times New Roman", 9, false, false, Color.Black);
			Typefaces["Grid"] = new Typeface("Times New Roman", 8, false, false, Color.DimGray);
			Typefaces["Legend"] = new Typeface("Times New Roman", 9, false, false, Color.Black);

			#endregion

			#region graph titles

			// Titles are also keyed by graph-type name and include orbit and 2D response names
			// that have no entry in Axes. The % tokens are kept literally in the stored strings.
			GraphTitles["Acc"] = "Acceleration";
			GraphTitles["Vel"] = "Velocity";
			GraphTitles["Disp"] = "Displacement";
			GraphTitles["Husid"] = "Husid Plot";
			GraphTitles["OrbitAcc"] = "Particle Orbit of Acc.";
			GraphTitles["OrbitVel"] = "Particle Orbit of Vel.";
			GraphTitles["OrbitDisp"] = "Particle Orbit of Disp.";
			GraphTitles["FspAmp"] = "Fourier Amplitude (t=%t, parz.=%w)";
			GraphTitles["FspPhase"] = "Fourier Phase (t=%t)";
			GraphTitles["FspReal"] = "Fourier [re] (t=%t)";
			GraphTitles["FspImag"] = "Fourier [im] (t=%t)";
			GraphTitles["Power"] = "Power Spectrum (t=%t, parz.=%w)";
			GraphTitles["AutoCor"] = "Autocorrelation Coef. (t=%t, parz.=%w)";
			GraphTitles["Sa"] = "Acceleration Response (h=%h)";
			GraphTitles["Sv"] = "Velocity Response (h=%h)";
			GraphTitles["Sd"] = "Displacement Response (h=%h)";
			GraphTitles["pSv"] = "Pseudo Velocity Response (h=%h)";
			GraphTitles["Ve"] = "Energy Spectrum (h=%e)";
			GraphTitles["VepSv"] = "Ve(%e)/pSv(%h)";
			GraphTitles["SaSd"] = "Sa-Sd curve (h=%h)";
			GraphTitles["Sa2D"] = "2D Acceleration Response (h=%h)";
			GraphTitles["Sv2D"] = "2D Velocity Response (h=%h)";
			GraphTitles["Sd2D"] = "2D Displacement Response (h=%h)";
			GraphTitles["pSv2D"] = "2D Pseudo Velocity Response (h=%h)";
			GraphTitles["FspRatioAmp"] = "Fourier Spec. Ratio [Amp.] (t=%t, parz.=%w)";
			GraphTitles["FspRatioPhase"] = "Fourier Spec. Ratio [Phase] (t=%t, parz.=%w)";
			GraphTitles["FspRatioReal"] = "Fourier Spec. Ratio [Real] (t=%t, parz.=%w)";
			GraphTitles["FspRatioImag"] = "Fourier Spec. Ratio [Imag] (t=%t, parz.=%w)";
			GraphTitles["Cross"] = "Cross Spectrum (t=%t, parz.=%w)";
			GraphTitles["Coherence"] = "Coherence Function (t=%t, parz.=%w)";
			GraphTitles["RespRatio"] = "Response Spectrum Ratio (h=%h)";
			GraphTitles["CrossCor"] = "Cross Correlation Coef. (t=%t, parz.=%w)";
			GraphTitles["GroupDelay"] = "Group Delay (t=%t, parz.=%w)";

			#endregion

			#region report components

			// Reports is appended to and never cleared here, so each InitSettings call adds these
			// five layouts again. A fresh Report is created for each layout so the earlier ones in
			// the list are not altered.
			Report report = new Report();
			report.Graphs = new List<Graph>();
			report.Type = Report.Types.Sensor;
			report.Name = "Acc, Vel, Fourier and pSv in A4";
			report.Graphs.Add(new Graph(Graph.Types.Acc,      15,   5, 140, 18));
			report.Graphs.Add(new Graph(Graph.Types.Vel,      15,  80, 140, 18));
			report.Graphs.Add(new Graph(Graph.Types.FspAmp,   15, 155,  60, 60));
			report.Graphs.Add(new Graph(Graph.Types.pSv,      95, 155,  60, 60));
			report.Graphs.Add(new Graph(Graph.Types.Text,     15, 230, 140, 8, "%r at %C: %S, Intensity: %i"));
			Reports.Add(report);

			report = new Report();
			report.Graphs = new List<Graph>();
			report.Type = Report.Types.Sensor;
			report.Name = "Acc and pSv of a sensor in line";
			report.Graphs.Add(new Graph(Graph.Types.Acc,   15,  5, 120, 18));
			report.Graphs.Add(new Graph(Graph.Types.pSv,  150,  5,  50, 62));
			report.Graphs.Add(new Graph(Graph.Types.Text,  15, 77, 165,  8, "%r at %C: %S, Intensity: %i"));
			Reports.Add(report);

			report = new Report();
			report.Graphs = new List<Graph>();
			report.Type = Report.Types.Channel;
			report.Name = "Waves of a channel";
			report.Graphs.Add(new Graph(Graph.Types.Acc,    15,  5, 140, 18, "", true, true, false, true));
			report.Graphs.Add(new Graph(Graph.Types.Vel,    15, 29, 140, 18, "", true, true, false, true));
			report.Graphs.Add(new Graph(Graph.Types.Disp,   15, 53, 140, 18, "", true, true, false, true));
			report.Graphs.Add(new Graph(Graph.Types.Husid,  15, 77, 140, 18));
			Reports.Add(report);

			// Present-type layouts hold only two-channel ratio graphs, which draw on the pairs
			// chosen in InitStrongMotionParams.
			report = new Report();
			report.Graphs = new List<Graph>();
			report.Type = Report.Types.Present;
			report.Name = "Transfer Functions (Amp-Phase and Real-Imaginary)";
			report.Graphs.Add(new Graph(Graph.Types.FspRatioAmp,   15,   5,  72, 48, "", true, true, false, true));
			report.Graphs.Add(new Graph(Graph.Types.FspRatioPhase, 15,  59,  72, 48));
			report.Graphs.Add(new Graph(Graph.Types.FspRatioReal, 102,   5,  72, 48, "", true, true, false, true));
			report.Graphs.Add(new Graph(Graph.Types.FspRatioImag, 102,  59,  72, 48));
			Reports.Add(report);

			report = new Report();
			report.Graphs = new List<Graph>();
			report.Type = Report.Types.Present;
			report.Name = "Transfer Functions (Phase-Amp)";
			report.Graphs.Add(new Graph(Graph.Types.FspRatioAmp,   15,   5,  72, 48,
				"Fourier Spec. Ratio (t=%t, parz.=%w)", true, true, false, true));
			report.Graphs.Add(new Graph(Graph.Types.FspRatioPhase, 15,  57,  72, 30, "",
				false, false, true, true));
			Reports.Add(report);

			#endregion

			#region Attribute sets

			// One attribute set per drawable wave, Wave1 to WaveN with N = MaxDrawWaves at the
			// time of the call. Colours cycle red, blue, fuchsia by i % 3, so Wave4 is red again.
			for( int i = 0; i < MaxDrawWaves; i ++ ) {
				string name = "Wave" + (i + 1).ToString();
				Attributes[name] = new Attribute();
				switch(i % 3) {
				case 0: Attributes[name].LineColor = Color.Red; break;
				case 1: Attributes[name].LineColor = Color.Blue; break;
				case 2: Attributes[name].LineColor = Color.Fuchsia; break;
				}
				Attributes[name].LineWidth = 0.2f;
				Attributes[name].LineStyle = DashStyle.Solid;
			}
			for( int i = 0; i < MaxDrawWaves; i ++ ) {
				string name = "Spec" + (i + 1).ToString();
				Attributes[name] = new Attribute();
				switch(i % 3) {
				case 0: Attributes[name].LineColor = Color.Red; break;
				case 1: Attributes[name].LineColor = Color.Blue; break;
				case 2: Attributes[name].LineColor = Color.Fuchsia; break;
				}
				// Width grows by 0.1 every three spectra. Spec1 to Spec3 get 0.3, Spec4 to Spec6
				// get 0.4, and Spec12 gets 0.6.
				Attributes[name].LineWidth = 0.3f + (i / 3) * 0.1f;
				// i % 5 stays within DashStyle values 0 to 4 (Solid, Dash, Dot, DashDot,
				// DashDotDot), so Custom is never chosen.
				Attributes[name].LineStyle = (DashStyle)(i % 5);
			}
			for( int i = 0; i < MaxDrawWaves; i ++ ) {
				string name = "Extra" + (i + 1).ToString();
				Attributes[name] = new Attribute();
				// Groups of three share colour and width. Only groups 0 to 3 (Extra1 to Extra12)
				// are handled, so with a larger MaxDrawWaves the later entries keep what the
				// Attribute constructor sets.
				switch(i / 3) {
				case 0:
					Attributes[name].LineColor = Color.Black;
					Attributes[name].LineWidth = 0.4f;
					break;
				case 1:
					Attributes[name].LineColor = Color.DimGray;
					Attributes[name].LineWidth = 0.4f;
					break;
				case 2:
					Attributes[name].LineColor = Color.Black;
					Attributes[name].LineWidth = 0.2f;
					break;
				case 3:
					Attributes[name].LineColor = Color.DimGray;
					Attributes[name].LineWidth = 0.2f;
					break;
				}
				Attributes[name].LineStyle = (DashStyle)(i % 5);
			}

			#endregion

			#region StrLib parameters

			// Default parameters for the StrongMotion library's integration, Fourier and
			// response-spectrum routines.
			Integ = new StrongMotion.IntegSettings();
			Integ.IntegMethod = IntegMethods.Fft;
			Integ.LowCutFreq = 0.1;
			Integ.ButOrder = 4;
			Integ.VelFreq = 1.0;
			Integ.VelDamp = 4.0;
			Integ.DispFreq = 0.1;
			Integ.DispDamp = 0.7071;
			Integ.TimeHead = 10.0;
			Integ.TimeTail = 30.0;
			
			Four = new StrongMotion.FourSettings();
			Four.TimeStart = 0.0;
			Four.TimeLength = 81.92;
			Four.ParzenWidth = 0.1;

			Resp = new RespSettings();
			Resp.RespDampingRatio = 0.05;
			Resp.VeDampingRatio = 0.1;
			Resp.PeriodCount = 201;
			Resp.DividesPeriodInGeo = true;
			Resp.LowerPeriod = 0.05;
			Resp.UpperPeriod = 20;
			#endregion

			// The unit setters run last, once every Axes key they index exists. This also sets
			// AccUnitFactor and DispUnitFactor, which would otherwise stay 0.
			Extras = new List<ExtraData>();
			
			AccUnit = AccUnits.Cmps2;
			DispUnit = DispUnits.Cm;
		}

		/// <summary>
		/// Appends to the lists set up by InitStrongMotionParams, keeping ChanLabels, DrawsChannels
		/// and NumChans the same length. It needs a prior call with a non-null record, because the
		/// null-record path leaves both lists null.
		/// </summary>
		public void AddChannel(string label) {
			ChanLabels.Add(label);
			DrawsChannels.Add(true);
			NumChans++;

		}
		/// <summary>
		/// Must run each time a record is loaded, or cleared with null, before graphs are drawn. A
		/// null record resets all channel state to empty or null and returns without touching
		/// RequiresUpdate.
		/// </summary>
		public void InitStrongMotionParams(Record rec) {
			if(rec == null) {
				NumChans = 0;
				ChanLabels = null;
				DrawsChannels = null;
				RelChanPairs = null;
				OrbitChanPair = null;
				TimeMax = 0;
				return;
			}
			NumChans = rec.ChannelCount;
			ChanLabels = rec.ChannelLabels;
			DrawsChannels = new List<bool>();
			// Only the first MaxDrawWaves channels start visible. With the default 12, a
			// 15-channel record shows channels 0 to 11 and hides 12 to 14.
			for(int i = 0; i < NumChans; i ++) {
				if(i < MaxDrawWaves) DrawsChannels.Add(true);
				else DrawsChannels.Add(false);
			}

			// Records longer than 65536 samples switch from the All mode to Sync. Fixed and Sync
			// are left as they are.
			if(rec.StepCount > (1 << 16) && FourierTimeMode == FourierTimeModes.All) {
				FourierTimeMode = FourierTimeModes.Sync;
			}

			Resp.MultiDampingChannel = 0;

			// Default channel pairs for two-channel graphs. One channel gives null, so relational
			// graphs have nothing to plot. Two channels give 0 against 1, and three to five
			// channels pair channel 2 with 0 and with 1.
			RelChanPairs = new List<int[]>();
			if(NumChans == 1) {
				// No relational graphs available
				RelChanPairs = null;
			} else if(NumChans == 2) {
				RelChanPairs.Add(new int[] { 0, 1 });
			} else if(NumChans >= 3 && NumChans < 6) {
				RelChanPairs.Add(new int[] { 2, 0 });
				RelChanPairs.Add(new int[] { 2, 1 });
			} else {
				// Otherwise, as with six channels, each of the first three channels is paired with
				// the channel three places later. K3 files put the later channel first.
				if(rec.FileType == Record.FileTypes.K3) {
					RelChanPairs.Add(new int[] { 3, 0 });
					RelChanPairs.Add(new int[] { 4, 1 });
					RelChanPairs.Add(new int[] { 5, 2 });
				} else {
					RelChanPairs.Add(new int[] { 0, 3 });
					RelChanPairs.Add(new int[] { 1, 4 });
					RelChanPairs.Add(new int[] { 2, 5 });
				}
			}
			Resp2dChanPairs = new List<int[]>();
			Resp2dChanLabels = new List<string>();
			if(NumChans > 1) {
				// Pairs are taken from each group of three starting at channel 0: (0,1), then
				// (3,4), then (6,7). Six channels give two pairs, a four-channel record gives only
				// (0,1), and each label joins the two channel labels with "&".
				for(int j = 1; j < NumChans; j += 3) {
					Resp2dChanPairs.Add(new int[] { j - 1, j });
					Resp2dChanLabels.Add(ChanLabels[j - 1] + "&" + ChanLabels[j]);
				}
			}
			// Both the two-channel and three-channel-and-up cases use channel 1 against channel 0.
			OrbitChanPair =(NumChans == 1) ? null : new int[] { 1, 0};

			// Record length in seconds is the sample interval times the number of samples.
			TimeMax = rec.TimeInterval * rec.StepCount;
			// If the saved time window starts beyond the new record, it is slid back to start at 0
			// while keeping its width. For example, Min 100, Max 180 and TimeMax 60 give Min 0,
			// Max 80. Max must be adjusted before Min is zeroed.
			if(Axes["Time"].Min >= TimeMax) {
				Axes["Time"].Max -= Axes["Time"].Min;
				Axes["Time"].Min = 0;
			}

            // All sets every one of the ten flag bits (value 1023).
            RequiresUpdate = UpdateTargets.All;
        }

		/// <summary>
		/// Deletes the per-version settings file only after the user confirms with OK. If there is
		/// no file, it shows a warning naming the path it looked for.
		/// </summary>
		public static void DeleteDefaultFile() {
			string userPath = Path.Combine(Application.UserAppDataPath, DefaultSettingFile);
			if(File.Exists(userPath)) {
				if(MessageBox.Show(string.Format(Properties.Resources.SetMsgConfirmDelete, userPath),
					Properties.Resources.MsgBoxTitleConfirm, MessageBoxButtons.OKCancel, 
						MessageBoxIcon.Question) == DialogResult.OK) File.Delete(userPath);
			} else {
				MessageBox.Show(string.Format(Properties.Resources.SetMsgNoFile, userPath),
					Properties.Resources.MsgBoxTitleWarn, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		/// <summary>
		/// Looks for a settings file left by another build of the application. It searches every
		/// folder under the parent of UserAppDataPath and returns the most recently written file
		/// whose version folder differs from the running version but shares its first four
		/// characters. It returns null when none match.
		/// </summary>
		public static string FindSettingFile() {
			string last = null;
			int intLastSlash = Application.UserAppDataPath.LastIndexOf('\\');
			if(intLastSlash > 0) {
				string[] files = Directory.GetFiles(
					Application.UserAppDataPath.Substring(0, intLastSlash), DefaultSettingFile,
					SearchOption.AllDirectories);
				if(files.Length > 0) {
					DateTime date = DateTime.MinValue;
					for(int i = 0; i < files.Length; i ++) {
						// Strips the parent path, then the file name, leaving the folder name
						// between them, which is compared as the version string.
						string version = files[i].Substring(intLastSlash + 1);
						version = version.Substring(0, version.LastIndexOf('\\'));
						if(version != Application.ProductVersion &&
							version.Substring(0, 4) == Application.ProductVersion.Substring(0, 4)) {
							
							DateTime time = File.GetLastWriteTime(files[i]);
							// Starting from DateTime.MinValue means the first matching file is
							// always taken, and later ones replace it only if written more
							// recently.
							if(time > date) {
								date = time;
								last = files[i];
							}
						}
					}
				}
			}
			return last;
		}
		/// <summary>
		/// With no argument it reads the default file and returns null if that file is absent. An
		/// explicit path is opened directly, so a missing file makes FileStream throw. Files the
		/// serializer cannot parse show an error box and return null.
		/// </summary>
		public static Settings LoadFromXmlFile(string filename = null) {
			if(filename == null) {
				filename = Path.Combine(Application.UserAppDataPath, DefaultSettingFile);
				if(!File.Exists(filename)) return null;
			}

			Settings sets;
			using(FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read)) {
				DataContractSerializer ser = new DataContractSerializer(typeof(Settings));
				try {
					sets = (Settings) ser.ReadObject(stream);
				} catch (SerializationException ex) {
					MessageBox.Show(string.Format(Properties.Resources.SetMsgInvalid, filename) +
						Environment.NewLine + ex.Message,
						Properties.Resources.MsgBoxTitleError, MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return null;
				}
			}

			// The serializer skips constructors and initializers, so members that are not
			// DataMembers come back null. The 2D response lists are recreated empty here until
			// InitStrongMotionParams fills them.
			if(sets.Resp == null) sets.Resp = new RespSettings();
			sets.Resp2dChanPairs = new List<int[]>();
			// Flags the file-backed parts for refresh: Time, Integ, Four, Resp, Report and Resp2d,
			// value 606. Channel state is still unset until a record is loaded.
			sets.RequiresUpdate = UpdateTargets.DataMember;
			sets.Resp2dChanLabels = new List<string>();
			return sets;
		}
		/// <summary>
		/// FileMode.Create overwrites any existing file. Only [DataMember] properties are written,
		/// so channel lists, pairs and unit factors are not stored.
		/// </summary>
		public static void SaveToXmlFile(Settings sets, string filename = null) {
			if(filename == null) filename = Path.Combine(Application.UserAppDataPath,
				DefaultSettingFile);

			using(FileStream stream = new FileStream(filename, FileMode.Create)) {
				DataContractSerializer ser = new DataContractSerializer(typeof(Settings));
				ser.WriteObject(stream, sets);
			}
		}
		/// <summary>
		/// Returns the scale applied to a graph's values for the current units. Power and cross
		/// spectra use the square of the acceleration factor, so m/s² (0.01) gives 0.0001. Types
		/// not listed, including phases, ratios and Husid, get 1.
		/// </summary>
		public double Multiplier(Graph.Types gt) {
			switch(gt) {
			case Graph.Types.Acc:
			case Graph.Types.FspAmp:
			case Graph.Types.FspReal:
			case Graph.Types.FspImag:
			case Graph.Types.Sa:
			case Graph.Types.OrbitAcc:
				return AccUnitFactor;
			case Graph.Types.Power:
			case Graph.Types.Cross:
				return AccUnitFactor * AccUnitFactor;
			case Graph.Types.Vel:
			case Graph.Types.Disp:
			case Graph.Types.Sv:
			case Graph.Types.Sd:
			case Graph.Types.pSv:
			case Graph.Types.Ve:
			case Graph.Types.OrbitVel:
			case Graph.Types.OrbitDisp:
				return DispUnitFactor;
			default:
				// Husid is a 0-1 ratio and takes no unit factor.
				return 1.0;
			}
		}

		/// <summary>
		/// Backing fields for the unit properties. Each setter stores its value here before running
		/// its switch.
		/// </summary>
		private AccUnits accUnit;
		private DispUnits dispUnit;
		
		/// <summary>
		/// The unit of acceleration graph
		/// </summary>
		public enum AccUnits : int {
			Cmps2 = 0,	//!< cm/s²
			Cmpss = 1,	//!< cm/s/s
			Mps2 = 2,	//!< m/s²
			Mpss = 3,	//!< m/s/s
			gal = 4,	//!< gal
			g = 5,	//!< g (Standard gravity)
			G = 6,	//!< G (Standard gravitational acceleration)
		}
		/// <summary>
		/// The unit of displacement graph
		/// </summary>
		public enum DispUnits : int {
			Cm = 0,	//!< cm or cm/s
			M = 1,	//!< m or m/s
			Mm = 2,	//!< mm or mm/s
		}
		/// <summary>
		/// Time mode for Fourier spectrum
		/// </summary>
		public enum FourierTimeModes : int {
			All = 0,	//!< All waves use identical time settings for analysis
			Fixed = 1,	//!< Time setting is fixed
			Sync = 2,	//!< Time setting is synchronized
		}
		/// <summary>
		/// Enumeration for update targets
		/// </summary>
		[Flags()]
		public enum UpdateTargets : int {
			/// <summary>
			/// Flags combine with bitwise OR, so a single RequiresUpdate value can name several
			/// parts to refresh at once.
			/// </summary>
			None = 0,
			Channel = 1 << 0,
			Time = 1 << 1,
			Integ = 1 << 2,
			Four = 1 << 3,
			Resp = 1 << 4,
			Rel = 1 << 5,
			Report = 1 << 6,
			Orbit = 1 << 7,
			Label = 1 << 8,
			Resp2d = 1<<9,
			/// <summary>
			/// The parts that depend only on loaded settings. It leaves out Channel, Rel, Orbit and
			/// Label, which depend on the opened record.
			/// </summary>
			DataMember = 1 << 1 | 1 << 2 | 1 << 3 | 1 << 4 | 1 << 6 | 1 << 9,
			/// <summary>
			/// Ten ones in a row, covering every flag from Channel through Resp2d.
			/// </summary>
			All = (1 << 10) - 1,
		}

	} // class Settings

} // namespace ViewWave
