/*
 * Loads a text or CSV data file into parallel lists of labels, enable flags and X/Y arrays, one
 * entry per data kind. The first line gives the data type and description, the second gives the
 * number of kinds and the number of samples, the third gives the labels, and sample rows start at
 * the fourth line. A "SaSd" file stores an X/Y pair per kind on each row. Any other type shares
 * one X column across every kind.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;

namespace ViewWave {
    /// <summary>指定した形式の拡張データファイルの値を保持する</summary>
    [Serializable]
    [DataContract]
    public class ExtraData {
        /// <summary>データ種</summary>
        [DataMember] public string DataType { get; set; }
        /// <summary>ファイルの説明</summary>
        [DataMember] public string Description { get; set; }
        /// <summary>各データ種データの有効性</summary>
        [DataMember] public List<bool> Enables { get; set; }
        /// <summary>ファイル名</summary>
        [DataMember] public string Filename { get; set; }
        /// <summary>各データ種の名称</summary>
        [DataMember] public List<string> Label { get; set; }
        /// <summary>各データ種の横軸値</summary>
        [DataMember] public List<double[]> X { get; set; }
        /// <summary>各データ種の縦軸値</summary>
        [DataMember] public List<double[]> Y { get; set; }

        /// <summary>コンストラクタ</summary>
        public ExtraData() {
            // The lists start empty because ReadFile only appends to them.
            this.Enables = new List<bool>();
            this.Label = new List<string>();
            this.X = new List<double[]>();
            this.Y = new List<double[]>();
        }
        /// <summary>指定したファイル読み込んで，値を格納する</summary>
        /// <param name="filename">読み込みファイル</param>
        public void ReadFile(string filename) {
            // Japanese cultures read the file as code page 932; all others read it as ASCII.
            Encoding enc = CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ja" ? Encoding.GetEncoding(932) : Encoding.ASCII;
            var lines = File.ReadAllLines(filename, enc);
            // The hyphen is a separator here, so a description containing "-" keeps only its first
            // piece.
            var separators = new char[] { ',', ' ', '\t', '-' };
            var items = lines[0].Split(separators, StringSplitOptions.RemoveEmptyEntries);  // 重複を無視
            this.Filename = filename;
            if (items.Length == 0) {
                MessageBox.Show(string.Format(Properties.Resources.ExtraErrorInvalid, filename), Properties.Resources.MsgBoxTitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            } else {
                this.DataType = items[0];
                this.Description = (items.Length > 1) ? items[1] : "";
            }
            // CSV files split only on commas, so values there may contain spaces; other files also
            // split on spaces and tabs.
            if (Path.GetExtension(filename).ToLower() == ".csv") {
                separators = new char[] { ',' };
            } else {
                separators = new char[] { ',', ' ', '\t' };
            }
            // Errors in these header counts are not caught here, so they propagate to the caller.
            items = lines[1].Split(separators, StringSplitOptions.RemoveEmptyEntries);
            int numOfTypes = int.Parse(items[0]);
            int numOfValues = int.Parse(items[1]);
            // Each row holds pairs, e.g. with two kinds "0.1 100 0.2 50" sets X[0][t]=0.1,
            // Y[0][t]=100, X[1][t]=0.2, Y[1][t]=50.
            if (this.DataType == "SaSd") {  // 加速度応答スペクトル・変位応答スペクトル
                items = lines[2].Split(separators, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < numOfTypes; i++) {
                    this.Enables.Add(true);
                    // Labels sit at even positions, matching the paired columns of the data rows.
                    this.Label.Add(items[i * 2]);
                    this.X.Add(new double[numOfValues]);
                    this.Y.Add(new double[numOfValues]);
                }
                try {
                    int br = 3;  // スキップ行数（ヘッダ行数）
                    for (int t = 0; t < numOfValues; t++) {
                        items = lines[br + t].Split(separators, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < numOfTypes; i++) {
                            this.X[i][t] = double.Parse(items[i * 2]);
                            this.Y[i][t] = double.Parse(items[i * 2 + 1]);
                        }
                    }
                } catch (Exception ex) {
                    MessageBox.Show(ex.Message, Properties.Resources.MsgBoxTitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            } else {
                // Only X[0] exists in this layout; it is shared by every Y array.
                this.X.Add(new double[numOfValues]);
                items = lines[2].Split(separators, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < numOfTypes; i++) {
                    this.Enables.Add(true);
                    // The first label column belongs to the X column and is skipped.
                    this.Label.Add(items[i + 1]);
                    this.Y.Add(new double[numOfValues]);
                }
                try {
                    int br = 3;  // スキップ行数（ヘッダ行数）
                    for (int t = 0; t < numOfValues; t++) {
                        // With two kinds, the row "0.01 1.0 2.0" sets X[0][t]=0.01, Y[0][t]=1.0
                        // and Y[1][t]=2.0.
                        items = lines[br + t].Split(separators, StringSplitOptions.RemoveEmptyEntries);
                        this.X[0][t] = double.Parse(items[0]);
                        for (int i = 0; i < numOfTypes; i++) {
                            this.Y[i][t] = double.Parse(items[i + 1]);
                        }
                    }
                } catch (Exception ex) {
                    MessageBox.Show(ex.Message, Properties.Resources.MsgBoxTitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
