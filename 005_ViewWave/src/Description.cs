/*
 * Holds static lookup tables that map short string keys to description text read from the
 * project's resources. The six tables cover graph kinds, Fourier display modes, integration
 * methods, baseline-correction targets, orbit display modes and report types. The dictionary
 * initializers fill them when the class is first used, so each text is read once under the culture
 * current at that moment and does not follow later culture changes. Callers look up by key, and
 * the key sets overlap between tables ("Vel" and "Disp" appear in both the graph and baseline
 * tables, "All", "Fixed" and "Sync" in both the Fourier and orbit tables), so a key only has
 * meaning together with its table.
 */
using System.Collections.Generic;

namespace ViewWave
{
    /// <summary>
    /// Each dictionary uses the default ordinal, case-sensitive string comparer, so "Sa2D" and
    /// "Sa2d" are different keys, and reading a missing key through the indexer throws
    /// KeyNotFoundException, which TryGetValue avoids. The "FspRatioImag" key takes its text from
    /// DescFourRatioImag, while its sibling keys follow the "DescFspRatio" naming, so a search by
    /// name alone misses it. Adding a key that is already in the same initializer throws
    /// ArgumentException during type initialization, and that makes every member of this class
    /// unusable for the rest of the process.
    /// </summary>
    class Description
    {
        /// <summary>グラフ用説明文</summary>
        public static Dictionary<string, string> GraphDesc = new Dictionary<string, string> {
                { "Time", Properties.Resources.DescTime },
                { "Frequency",Properties.Resources.DescFreq },
                { "Period", Properties.Resources.DescPeriod },
                { "TimeLag",Properties.Resources.DescTimeLag },
                { "Acc", Properties.Resources.DescAcc },
                { "Vel",Properties.Resources.DescVel },
                { "Disp", Properties.Resources.DescDisp },
                { "Husid", Properties.Resources.DescHusid },
                { "FspAmp",Properties.Resources.DescFspAmp },
                { "FspPhase", Properties.Resources.DescFspPhase },
                { "FspReal",Properties.Resources.DescFspReal },
                { "FspImag",Properties.Resources.DescFspImag },
                { "Power",Properties.Resources.DescPower },
                { "AutoCor",Properties.Resources.DescAutoCor },
                { "Sa",Properties.Resources.DescSa },
                { "Sv",Properties.Resources.DescSv },
                { "Sd",Properties.Resources.DescSd },
                { "pSv",Properties.Resources.DescpSv },
                { "Ve",Properties.Resources.DescVe },
                { "VepSv",Properties.Resources.DescVepSv },
                { "SaSd",Properties.Resources.DescSaSd },
                { "Sa2D",Properties.Resources.DescSa2d },
                { "Sv2D",Properties.Resources.DescSv2d },
                { "Sd2D",Properties.Resources.DescSd2d },
                { "pSv2D",Properties.Resources.DescpSv2d },
                { "FspRatioAmp",Properties.Resources.DescFspRatioAmp },
                { "FspRatioPhase",Properties.Resources.DescFspRatioPhase },
                { "FspRatioReal",Properties.Resources.DescFspRatioReal },
                { "FspRatioImag",Properties.Resources.DescFourRatioImag },
                { "Cross",Properties.Resources.DescCross },
                { "Coherence",Properties.Resources.DescCoherence },
                { "GroupDelay",Properties.Resources.DescGroupDelay },
                { "RespRatio",Properties.Resources.DescRespRatio },
                { "CrossCor",Properties.Resources.DescCrossCor },
                { "OrbitAcc",Properties.Resources.DescOrbitAcc },
                { "OrbitVel",Properties.Resources.DescOrbitVel },
                { "OrbitDisp",Properties.Resources.DescOrbitDisp },
                { "Text",Properties.Resources.DescText },
                { "Report",Properties.Resources.DescReport },
            };
        /// <summary>フーリエ表示モードの説明</summary>
        public static Dictionary<string, string> FourierModeDesc = new Dictionary<string, string> {
                { "All",Properties.Resources.FourModeAll },
                { "Fixed", Properties.Resources.FourModeFixed },
                { "Sync", Properties.Resources.FourModeSync },
            };
        /// <summary>積分方法の説明</summary>
        public static Dictionary<string, string> IntegMethodDesc = new Dictionary<string, string> {
                { "Fft",Properties.Resources.IntegMethodFft },
                { "Sdof",Properties.Resources.IntegMethodSdof },
                { "Latice",Properties.Resources.IntegMethodLatice },
                { "Trapezoid",Properties.Resources.IntegMethodTrap },
            };
        /// <summary>基線補正方法の説明</summary>
        public static Dictionary<string, string> IntegBaselineTarget = new Dictionary<string, string> {
                { "Vel",Properties.Resources.IntegBaselineTarget0 },
                { "Disp",Properties.Resources.IntegBaselineTarget1 }
            };

        /// <summary>軌跡表示モードの説明</summary>
        public static Dictionary<string, string> OrbitModeDesc = new Dictionary<string, string> {
                { "All",Properties.Resources.OrbitModeAll },
                { "Fixed", Properties.Resources.OrbitModeFixed },
                { "Sync", Properties.Resources.OrbitModeSync },
                { "Multi", Properties.Resources.OrbitModeMulti },
            };

        /// <summary>レポート種別の説明</summary>
        public static Dictionary<string, string> ReportTypeDesc = new Dictionary<string, string> {
                { "Present", Properties.Resources.RepTypePresent },
                { "Channel", Properties.Resources.RepTypeChannel },
                { "Sensor", Properties.Resources.RepTypeSensor },
        };
    }
}
