/*
 * Edits a PreprocessSetting in a fixed tool-window dialog whose controls are bound by name: each
 * check box and text box holds a property name in its Tag, which the handlers read and write by
 * reflection. After Preprocess is assigned, InitControls fills every control from that object when
 * the dialog is shown. From then on, each check change or validated text is written straight into
 * the object, so the setting changes while the user edits rather than on OK. Check boxes also
 * enable their step's inputs, and the file button saves the current setting.
 */
using System;
using System.Windows.Forms;
using Utility;
using ViewWave.Properties;

namespace ViewWave
{
    /// <summary>
    /// 「前処理データ設定」ダイアログボックスを表すクラスである。
    /// </summary>
    public partial class PreprocessDialog : Form
    {
        #region フィールド

        /// <summary>
        /// 前処理内容を表すオブジェクトである。
        /// </summary>
        private PreprocessSetting prep;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// 既定のコンストラクタである。
        /// </summary>
        public PreprocessDialog()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// プリプロセスの設定を取得または設定する。
        /// </summary>
        public PreprocessSetting Preprocess {
            get {
                return this.prep;
            }
            set {
                // The dialog keeps and edits what Tools.CloneObject returns for the assigned
                // value, not the argument itself, so callers must read the result back through
                // this property.
                this.prep = Tools.CloneObject<PreprocessSetting>(value);
            }
        }

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// それぞれのチェックボックスに対応する処理
        /// </summary>
        /// <param name="sender">
        /// 発生源のオブジェクト
        /// </param>
        /// <param name="e">
        /// イベントデータを格納しているオブジェクト
        /// </param>
        private void CheckBoxes_CheckedChanged(object sender, EventArgs e)
        {
            // The Tag must name a bool property of PreprocessSetting, and prep must already be
            // set; the property is written first, then the switch enables or disables that step's
            // label and text box.
            string name = ((CheckBox)sender).Tag.ToString();
            bool check = ((CheckBox)sender).Checked;
            prep.GetType().GetProperty(name).SetValue(prep, check);
            // Tags with no case here, such as SelectsChannel, ShowsDialog, InquiresToDatabase and
            // AdjustsStartTime, only update the property.
            switch (name) {
                case "RemovesOffset":
                    labelOffset.Enabled = check;
                    textBoxOffset.Enabled = check;
                    break;
                case "UsesFilter":
                    labelFilterLow.Enabled = check;
                    textBoxFilterLow.Enabled = check;
                    labelFilterHigh.Enabled = check;
                    textBoxFilterHigh.Enabled = check;
                    labelFilterOrder.Enabled = check;
                    textBoxFilterOrder.Enabled = check;
                    break;
                case "ResamplesWave":
                    labelResample.Enabled = check;
                    textBoxResample.Enabled = check;
                    break;
                case "RotatesWave":
                    labelRotate.Enabled = check;
                    textBoxRotate.Enabled = check;
                    break;
                case "MultipliesFactor":
                    labelMulti.Enabled = check;
                    textBoxMulti.Enabled = check;
                    break;
                case "TrimsTime":
                    labelTrimStart.Enabled = check;
                    textBoxTrimStart.Enabled = check;
                    labelTrimLength.Enabled = check;
                    textBoxTrimLength.Enabled = check;
                    break;
                case "HasVelocity":
                    textBoxVelocityChannels.Enabled = check;
                    labelVelocityChannels.Enabled = check;
                    break;
            }
        }

        #endregion

        #region 非公開メソッド

        /// <summary>
        /// ダイアログボックスのそれぞれのコントロールを初期化する。
        /// </summary>
        private void InitControls()
        {
            // オブジェクトがnullの場合は何もしない
            if (this.prep == null) return;

            // それぞれのコントロールに関する処理
            foreach (Control ctrl in this.Controls) {

                // テキストボックス
                if (ctrl is TextBox) {

                    string tag = ((TextBox) ctrl).Tag.ToString();
                    
                    // プロパティ値が配列だった場合
                    if (tag == "Multiplier") {
                        ((TextBox) ctrl).Text = 
                            string.Join(", ", prep.Multiplier);
                    }
                    else if (tag == "VelocityChannels") {
                        ((TextBox) ctrl).Text = 
                            string.Join(", ", prep.VelocityChannels);
                    }
                    else {
                        // Scalars use plain ToString in the current culture, the same culture
                        // double.TryParse uses when the box is validated, so the shown text parses
                        // back.
                        var pp = prep.GetType().GetProperty(tag);
                        ((TextBox) ctrl).Text = pp.GetValue(prep).ToString();
                    }
                }

                // チェックボックス
                if (ctrl is CheckBox) {

                    string tag = ((CheckBox) ctrl).Tag.ToString();
                    // Setting the opposite value first makes CheckedChanged fire even when the box
                    // already holds the stored value, so dependent inputs always match; e.g. a
                    // stored false on an unchecked box goes true then false, leaving its text
                    // boxes disabled.
                    bool value = (bool)
                        prep.GetType().GetProperty(tag).GetValue(prep);
                    ((CheckBox) ctrl).Checked = !value;
                    ((CheckBox) ctrl).Checked = value;
                }
            }
        }

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// ダイアログボックスが表示されたときに実行する処理
        /// </summary>
        /// <param name="sender">
        /// 発生源のオブジェクト
        /// </param>
        /// <param name="e">
        /// イベントデータを格納しているオブジェクト
        /// </param>
        private void PreprocessDialog_Shown(object sender, EventArgs e)
        {
            // Controls are filled on Shown because prep can only be assigned after construction;
            // switching to Manual stops a later showing of the same instance from re-centering.
            InitControls();
            this.StartPosition = FormStartPosition.Manual;
        }

        /// <summary>
        /// テキストボックスに入力された内容を検証して，適切な処理を行う
        /// </summary>
        /// <param name="sender">
        /// 発生源のオブジェクト
        /// </param>
        /// <param name="e">
        /// イベントデータを格納しているオブジェクト
        /// </param>
        private void TextBox_Validating(
            object sender, System.ComponentModel.CancelEventArgs e)
        {
            // テキストボックスの内容を検証する
            double val;
            // The value is stored as a double, so every tag routed here must name a double
            // property; only the four tags below reject negatives, while TrimmingStart and
            // RotationalAngle accept any number.
            if (double.TryParse(((TextBox) sender).Text, out val)) {

                // プロパティを取得して，値を設定する
                string tag = ((TextBox) sender).Tag.ToString();

                // マイナスの値をチェックしなければならないプロパティ
                if (tag == "TimeLengthOfOffset" ||
                    tag == "LowcutFreq"         ||
                    tag == "HighcutFreq"        ||
                    tag == "TrimmingLength")
                {
                    // A negative only warns and returns: the event is not cancelled, focus may
                    // leave, the typed text stays and prep keeps its previous value, e.g. -1 as
                    // trimming length leaves the old length.
                    if (val < 0) {
                        MessageBox.Show(
                            Resources.OptWarnNegative, Resources.MsgBoxTitleWarn,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // 値を設定する
                prep.GetType().GetProperty(tag).SetValue(prep, val);
            }
            else {

                // 警告メッセージ
                MessageBox.Show(
                    Resources.OptWarnNotNumeric, Resources.MsgBoxTitleWarn,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Cancelling keeps focus in the box, with its text selected, until a number is
                // entered.
                e.Cancel = true;
                ((TextBox) sender).SelectAll();
            }
        }

        /// <summary>
        /// 符号なし整数のテキストボックスの入力を検証して，適切な処理を行う
        /// </summary>
        /// <param name="sender">
        /// 発生源のオブジェクト
        /// </param>
        /// <param name="e">
        /// イベントデータを格納しているオブジェクト
        /// </param>
        private void TextBoxInt_Validating(
            object sender, System.ComponentModel.CancelEventArgs e)
        {
            // テキストボックスの内容を検証する
            int val;
            // Only integers pass, so 2.5 is refused; the value is set as an int, so the tagged
            // property must be an int.
            if (int.TryParse(((TextBox) sender).Text, out val)) {

                // プロパティを取得して，値を設定する
                string tag = ((TextBox) sender).Tag.ToString();

                // 値を設定する
                prep.GetType().GetProperty(tag).SetValue(prep, val);
            }
            else {

                // 警告メッセージ
                MessageBox.Show(
                    Resources.OptWarnNotNumeric, Resources.MsgBoxTitleWarn,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                ((TextBox) sender).SelectAll();
            }
        }

        private void TextBoxMulti_Validating(
            object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Entries may be split by commas or semicolons, and double.TryParse tolerates the
            // spaces InitControls inserts, so "1, 2.5; 3" becomes {1, 2.5, 3}; an empty entry, as
            // from a trailing comma, fails.
            string[] vals = textBoxMulti.Text.Split(new char[] {',', ';'});
            double[] val = new double[vals.Length];
            for (int i = 0; i < vals.Length; i++) {
                // The loop does not stop at a bad entry, so each one shows its own warning; the
                // array is assigned only if none failed.
                if (!double.TryParse(vals[i], out val[i])) {
                    // 警告メッセージ
                    MessageBox.Show(
                        Resources.OptWarnNotNumeric, Resources.MsgBoxTitleWarn,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                    ((TextBox) sender).SelectAll();
                }
            }
            if (!e.Cancel) prep.Multiplier = val;
        }

        private void ButtonFile_Click(object sender, EventArgs e)
        {
            // A button click normally validates the focused text box first, so a valid pending
            // edit has reached prep before saving.
            PreprocessSetting.SaveToXmlFile(this.prep);
        }

        /// <summary>
        /// テキストボックスが検証時に実行する処理
        /// </summary>
        /// <param name="sender">
        /// 発生源のオブジェクト
        /// </param>
        /// <param name="e">
        /// イベントデータを格納しているオブジェクト
        /// </param>
        private void TextBoxVelocityChannels_Validating(
            object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Works like the multiplier box but parses entries as int, so "1;2, 3" becomes {1, 2,
            // 3} while "1.5" is refused.
            string[] vals = textBoxVelocityChannels.Text.
                Split(new char[] {',', ';'});
            int[] val = new int[vals.Length];
            for (int i = 0; i < vals.Length; i++) {
                if(!int.TryParse(vals[i], out val[i])) {
                    // 警告メッセージ
                    MessageBox.Show(
                        Resources.OptWarnNotNumeric, Resources.MsgBoxTitleWarn,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                    ((TextBox) sender).SelectAll();
                }
            }
            if (!e.Cancel) prep.VelocityChannels = val;
        }

        #endregion
    }
}
