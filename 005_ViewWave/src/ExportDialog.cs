/*
 * Lets the user pick which data to export, in which file format, and whether to trim to the
 * plotting range, exposing the picks through TargetData, FileType and TrimsToPlottingRange. The
 * caller fills ExportableData before showing. The Shown handler rebuilds both combo boxes and
 * restores the last picks from static fields, and setting each selection fires the handlers that
 * write the public properties.
 */
namespace ViewWave
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ViewWave.Properties;

    public class ExportDialog : Form
    {
        private IContainer components;
        private Label LabelTarget;
        private ComboBox ComboBoxTarget;
        private ComboBox ComboBoxType;
        private Label LabelType;
        private Button ButtonOK;
        private Button ButtonCancel;
        /// <summary>
        /// Static, so the picked combo box indexes carry over to the next dialog instance.
        /// </summary>
        private static int selectedTarget = 0;
        private static int selectedType = 0;

        /// <summary>
        /// Kept in ExportFileTypes order, because the Shown handler adds one entry per enum name by
        /// index and the type handler casts the index back to the enum.
        /// </summary>
        public List<string> FileTypeDesc = new List<string> { Resources.ExportCsv, Resources.ExportTsv, Resources.ExportText };

        private CheckBox checkBoxTrim;

        private static bool trimsRange = true;

        /// <summary>
        /// エクスポート可能なデータのリスト
        /// </summary>
        public List<string> ExportableData { get; set; }

        /// <summary>
        /// エクスポートするファイルのタイプ
        /// </summary>
        public ExportFileTypes FileType { get; set; }

        /// <summary>
        /// エクスポートするデータ
        /// </summary>
        public string TargetData { get; set; }

        /// <summary>
        /// 描画範囲内に絞ってエクスポートするかどうか
        /// </summary>
        public bool TrimsToPlottingRange { get; set; }

        /// <summary>
        /// Members run 0 to 2 in combo box order, so ComboBoxType.SelectedIndex casts straight to
        /// this type.
        /// </summary>
        public enum ExportFileTypes
        {
            Csv,
            Tsv,
            Txt
        }

        public ExportDialog()
        {
            this.InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// 出力のターゲットが選択された時の処理
        /// </summary>
        private void ComboBoxTarget_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedTarget = this.ComboBoxTarget.SelectedIndex;
            TargetData = ExportableData[selectedTarget];
        }

        /// <summary>
        /// 出力ファイルのタイプが選択された時の処理
        /// </summary>
        private void ComboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedType = this.ComboBoxType.SelectedIndex;
            FileType = (ExportFileTypes)selectedType;
        }

        private void ExportDialog_Shown(object sender, EventArgs e)
        {
            this.ComboBoxType.Items.Clear();
            for (int i = 0; i < Enum.GetNames(typeof(ExportFileTypes)).Length; i++)
            {
                this.ComboBoxType.Items.Add(this.FileTypeDesc[i]);
            }
            // After Items.Clear the index is -1, so this assignment fires
            // ComboBoxType_SelectedIndexChanged and sets FileType even when the restored index is
            // 0.
            this.ComboBoxType.SelectedIndex = selectedType;

            this.ComboBoxTarget.Items.Clear();
            for (int i = 0; i < ExportableData.Count; i++)
            {
                this.ComboBoxTarget.Items.Add(Description.GraphDesc[this.ExportableData[i]]);
            }
            // An index remembered from a longer list falls back to the first entry. The handler then
            // sets TargetData to the raw entry, not the shown text.
            this.ComboBoxTarget.SelectedIndex = selectedTarget < ExportableData.Count ? selectedTarget : 0;

            // The box starts unchecked, so a stored true fires CheckBoxTrim_CheckedChanged; a
            // stored false fires nothing and leaves TrimsToPlottingRange at its matching default
            // of false.
            checkBoxTrim.Checked = trimsRange;

            // The constructor centers this instance on its parent; with Manual, a later ShowDialog
            // of the same instance keeps its last position.
            StartPosition = FormStartPosition.Manual;
        }

        private void CheckBoxTrim_CheckedChanged(object sender, EventArgs e)
        {
            trimsRange = checkBoxTrim.Checked;
            TrimsToPlottingRange = trimsRange;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager res = new ComponentResourceManager(typeof(ExportDialog));
            this.LabelTarget = new Label();
            this.ComboBoxTarget = new ComboBox();
            this.ComboBoxType = new ComboBox();
            this.LabelType = new Label();
            this.ButtonOK = new Button();
            this.ButtonCancel = new Button();
            this.checkBoxTrim = new CheckBox();
            base.SuspendLayout();
            res.ApplyResources(this.LabelTarget, "LabelTarget");
            this.LabelTarget.Name = "LabelTarget";
            res.ApplyResources(this.ComboBoxTarget, "ComboBoxTarget");
            this.ComboBoxTarget.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBoxTarget.FormattingEnabled = true;
            this.ComboBoxTarget.Name = "ComboBoxTarget";
            this.ComboBoxTarget.SelectedIndexChanged += new EventHandler(this.ComboBoxTarget_SelectedIndexChanged);
            res.ApplyResources(this.ComboBoxType, "ComboBoxType");
            this.ComboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBoxType.FormattingEnabled = true;
            this.ComboBoxType.Name = "ComboBoxType";
            this.ComboBoxType.SelectedIndexChanged += new EventHandler(this.ComboBoxType_SelectedIndexChanged);
            res.ApplyResources(this.LabelType, "LabelType");
            this.LabelType.Name = "LabelType";
            res.ApplyResources(this.ButtonOK, "ButtonOK");
            this.ButtonOK.DialogResult = DialogResult.OK;
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            res.ApplyResources(this.ButtonCancel, "ButtonCancel");
            this.ButtonCancel.DialogResult = DialogResult.Cancel;
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            res.ApplyResources(this.checkBoxTrim, "checkBoxTrim");
            this.checkBoxTrim.Name = "checkBoxTrim";
            this.checkBoxTrim.UseVisualStyleBackColor = true;
            this.checkBoxTrim.CheckedChanged += new EventHandler(this.CheckBoxTrim_CheckedChanged);
            base.AcceptButton = this.ButtonOK;
            res.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.ButtonCancel;
            base.ControlBox = false;
            base.Controls.Add(this.checkBoxTrim);
            base.Controls.Add(this.ButtonCancel);
            base.Controls.Add(this.ButtonOK);
            base.Controls.Add(this.ComboBoxType);
            base.Controls.Add(this.LabelType);
            base.Controls.Add(this.ComboBoxTarget);
            base.Controls.Add(this.LabelTarget);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "ExportDialog";
            base.Shown += new EventHandler(this.ExportDialog_Shown);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
