/*
 * Holds the user's waveform preprocessing options and persists them as DataContract XML in a file
 * under the per-user application data folder. LoadFromXmlFile and SaveToXmlFile read and write the
 * same path, built from DefaultSettingFile. Loading returns null when the file is absent or cannot
 * be deserialized, so callers must fall back to their own defaults. The property initializers
 * supply values for objects built with new.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;

namespace ViewWave {
    /// <summary>波形前処理設定</summary>
    [Serializable]
    [DataContract]
    public class PreprocessSetting {

        /// <summary>既定の前処理設定ファイル・ファイル名</summary>
        public static string DefaultSettingFile = "preprocess.config";

        /// <summary>ダウンサンプリング率</summary>
        [DataMember]
        public int DownsampleRate { get; set; } = 1;

        /// <summary>フィルタオーダー</summary>
        [DataMember]
        public int FilterOrder { get; set; } = 10;

        /// <summary>ハイカット特性周波数</summary>
        [DataMember]
        public double HighcutFreq { get; set; } = 20.0;

        /// <summary>データベースへのフラグの再変換の有無</summary>
        [DataMember]
        public bool InquiresToDatabase { get; set; }

        /// <summary>倍率</summary>
        [DataMember]
        public double[] Multiplier { get; set; } = new double[] { 1.0, 1.0, 1.0 };

        /// <summary>読み込み時に連続する必要があるファイル数</summary>
        [DataMember]
        public int NumOfContinuousFiles { get; set; } = 3;

        /// <summary>倍率乗算の有無</summary>
        [DataMember]
        public bool MultipliesFactor { get; set; }

        /// <summary>ローカット特性周波数</summary>
        [DataMember]
        public double LowcutFreq { get; set; } = 0.1;

        /// <summary>ダウンサンプリングの有無</summary>
        [DataMember]
        public bool ResamplesWave { get; set; }

        /// <summary>オフセット除去の有無</summary>
        [DataMember]
        public bool RemovesOffset { get; set; } = true;

        /// <summary>リサンプリング周波数</summary>
        [DataMember]
        public int ResamplingFreq { get; set; } = 100;

        /// <summary>成分軸回転の有無</summary>
        [DataMember]
        public bool RotatesWave { get; set; }

        /// <summary>回転角度</summary>
        [DataMember]
        public double RotationalAngle { get; set; }

        /// <summary>加速度速度変換チャンネル</summary>
        [DataMember]
        public int[] VelocityChannels { get; set; } = new int[] { 1, 2, 3 };

        /// <summary>チャンネル選択の有無</summary>
        [DataMember]
        public bool SelectsChannel { get; set; }

        /// <summary>ダイアログ開始時の拡張の有無</summary>
        [DataMember]
        public bool ShowsDialog { get; set; }

        /// <summary>オフセット計算時間長</summary>
        [DataMember]
        public double TimeLengthOfOffset { get; set; }

        /// <summary>波形切り出し時間長</summary>
        [DataMember]
        public double TrimmingLength { get; set; }

        /// <summary>波形切り出し開始時刻</summary>
        [DataMember]
        public double TrimmingStart { get; set; }

        /// <summary>波形切り出しの有無</summary>
        [DataMember]
        public bool TrimsTime { get; set; }

        /// <summary>フィルタ処理の有無</summary>
        [DataMember]
        public bool UsesFilter { get; set; }

        /// <summary>開始時刻調整</summary>
        [DataMember]
        public bool AdjustsStartTime { get; set; }

        /// <summary>速度波形の有無</summary>
        [DataMember]
        public bool HasVelocity { get; set; }

        /// <summary>既定の設定ファイルから設定値を取得する</summary>
        public static PreprocessSetting LoadFromXmlFile() {
            // Builds the same path that SaveToXmlFile writes.
            var filename = Path.Combine(Application.UserAppDataPath, DefaultSettingFile);
            if (!File.Exists(filename)) {
                // A missing file is not an error; the null tells the caller to use fresh defaults.
                return null;
            }
            PreprocessSetting sets;
            using (var fs = new FileStream(filename, FileMode.Open)) {
                // The default quotas object carries no custom size limits for the reader.
                var reader = XmlDictionaryReader.CreateTextReader(fs, new XmlDictionaryReaderQuotas());
                var ser = new DataContractSerializer(typeof(PreprocessSetting));
                try {
                    // DataContractSerializer does not run constructors or property initializers,
                    // so members absent from an older file come back as 0, false or null instead
                    // of the defaults above. The true argument checks that the root element
                    // matches PreprocessSetting.
                    sets = (PreprocessSetting)ser.ReadObject(reader, true);
                } catch (SerializationException ex) {
                    // The message shows the file path followed by the serializer's text, and the
                    // method then returns null like a missing file.
                    MessageBox.Show(string.Format(Properties.Resources.SetMsgInvalid, filename) + Environment.NewLine + ex.Message,
                        Properties.Resources.MsgBoxTitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }
            return sets;
        }

        /// <summary>指定した設定値を，既定の設定ファイルに保存する</summary>
        /// <param name="sets">設定値</param>
        public static void SaveToXmlFile(PreprocessSetting sets) {
            var filename = Path.Combine(Application.UserAppDataPath, DefaultSettingFile);
            // FileMode.Create overwrites or truncates any existing file. IO failures are not
            // caught and reach the caller.
            using (var fs = new FileStream(filename, FileMode.Create)) {
                var serializer = new DataContractSerializer(typeof(PreprocessSetting));
                // Writes every DataMember property, so a later load restores all of them.
                serializer.WriteObject(fs, sets);
            }
            return;
        }
    }
}
