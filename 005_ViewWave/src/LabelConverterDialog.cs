/*
 * Lets the user rewrite a list of labels, either by editing grid cells or by a batch conversion
 * that tags each label with an axis or compass direction. The caller sets Labels before showing.
 * The Shown handler copies them into a grid of sequence number, original and new text, and OK
 * writes the new column back into Labels. Batch conversion is enabled only when the first label
 * begins with three digits and a hyphen, which it parses as the azimuth.
 */
namespace ViewWave
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;

    public class LabelConverterDialog : Form
    {
        private IContainer components;
        private DataGridView DataGridViewLabel;
        private ComboBox ComboBoxFormat;
        private Label LabelFormat;
        private Button ButtonConvert;
        private Button ButtonOK;
        private Button ButtonCancel;
        private DataGridViewTextBoxColumn Number;
        private DataGridViewTextBoxColumn OriginalLabel;
        private DataGridViewTextBoxColumn NewLabel;
        private GroupBox GroupBoxBatch;

        public List<string> Labels { get; set; }

        /// <summary>
        /// Directions go clockwise from north in 90° and 45° steps.
        /// </summary>
        readonly string[] az4 = new string[] { "N", "E", "S", "W" };
        readonly string[] az8 = new string[] { "N", "NE", "E", "SE", "S", "SW", "W", "NW" };

        public LabelConverterDialog()
        {
            this.InitializeComponent();
            this.ComboBoxFormat.SelectedIndex = 0;

            // 各列のソートを行わないよう設定
            foreach (var col in this.DataGridViewLabel.Columns) ((DataGridViewColumn)col).SortMode = DataGridViewColumnSortMode.NotSortable;

            // 列の編集可とするか
            this.DataGridViewLabel.Columns[0].ReadOnly = true;
            // Only the third column, the new label, stays editable.
            this.DataGridViewLabel.Columns[1].ReadOnly = true;
        }

        /// <summary>
        /// 「OK」ボタンがクリックされた時の処理
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            var newLabels = new List<string>();
            // Runs before the OK DialogResult closes the form, replacing Labels with the third
            // column row by row.
            for (int i = 0; i < this.DataGridViewLabel.RowCount; i++) newLabels.Add(this.DataGridViewLabel.Rows[i].Cells[2].Value.ToString());
            Labels = newLabels;
        }

        /// <summary>
        /// 表示する文字列のフォーマットを差し替える処理
        /// </summary>
        private void ButtonConvert_Click(object sender, EventArgs e)
        {
            var newLabels = new List<string>();

            int azimuth = int.Parse(Labels[0].Substring(0, 3));
            // All labels share the first label's azimuth, rounded to the nearest 90° and 45° step:
            // 100 gives (145/90)%4 = 1 (E) and (122/45)%8 = 2 (E), and 315 gives 360/90 = 4,
            // wrapping to 0 (N).
            int quadrant = ((azimuth + 45) / 90) % 4;
            int sector = ((azimuth + 22) / 45) % 8;

            int index = this.ComboBoxFormat.SelectedIndex;
            string[] directs = new string[3];
            // Formats come in pairs sharing one set of names: even indexes put the direction
            // before the label, odd ones append it in parentheses.
            switch (index)
            {
                case 0:
                case 1:
                    directs[0] = "X"; directs[1] = "Y"; directs[2] = "Z"; break;
                case 2:
                case 3:
                    directs[0] = "Y"; directs[1] = "X"; directs[2] = "Z"; break;
                case 4:
                case 5:
                    // The second name is one step clockwise and the third is up; with azimuth 100
                    // this yields E, S, U.
                    directs[0] = this.az4[quadrant]; directs[1] = this.az4[(quadrant + 1) % 4]; directs[2] = "U"; break;
                case 6:
                case 7:
                    directs[0] = this.az8[sector]; directs[1] = this.az8[(sector + 2) % 8]; directs[2] = "U"; break;
                case 8:
                case 9:
                    switch (quadrant)
                    {
                        case 0: directs[0] = "NS"; directs[1] = "EW"; break;
                        case 1: directs[0] = "EW"; directs[1] = "SN"; break;
                        case 2: directs[0] = "SN"; directs[1] = "WE"; break;
                        case 3: directs[0] = "WE"; directs[1] = "NS"; break;
                        default: break;
                    }
                    directs[2] = "UD"; break;
            }

            // Labels go in runs of three, given a direction by i % 3, and only the text after the
            // first hyphen is kept. A label without a hyphen stays whole, since IndexOf gives -1.
            // With azimuth 100, "100-abc" at position 0 becomes "E-abc" under format 4 and
            // "abc(E)" under format 5.
            for (int i = 0; i < this.Labels.Count; i++)
            {
                int idx = this.Labels[i].IndexOf('-') + 1;
                string label = this.Labels[i].Substring(idx);
                switch (index % 2)
                {
                    case 0:
                        newLabels.Add(directs[i % 3] + "-" + label); break;
                    case 1:
                        newLabels.Add(label + "(" + directs[i % 3] + ")"); break;
                    default: break;
                }
            }

            // Each run starts from Labels, not the grid, so pressing Convert again does not stack
            // prefixes but does overwrite hand edits.
            for (int i = 0; i < this.Labels.Count; i++) this.DataGridViewLabel.Rows[i].Cells[2].Value = newLabels[i];
        }

        /// <summary>
        /// ダイアログが開いた時の処理
        /// </summary>
        private void LabelConverterDialog_Shown(object sender, EventArgs e)
        {
            // DataGridViewに代入する前に行をクリアする
            this.DataGridViewLabel.Rows.Clear();
            // Rows are numbered from 1 and follow Labels order, which Convert relies on when it
            // writes back by index.
            int seq = 0;
            foreach (string label in this.Labels)
            {
                seq++;
                // 一番目の列に順番の数値、2つ目のラベルにはoriginalを、3つ目の列にはnewを挿入
                this.DataGridViewLabel.Rows.Add(new object[] { seq, label, label });
            }

            // 地点番号が参照できる場合にバッチで変更するボタンを有効にする
            this.GroupBoxBatch.Enabled = Regex.IsMatch(this.Labels[0], @"^\d\d\d-");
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
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            ComponentResourceManager res = new ComponentResourceManager(typeof(LabelConverterDialog));
            this.DataGridViewLabel = new DataGridView();
            this.Number = new DataGridViewTextBoxColumn();
            this.OriginalLabel = new DataGridViewTextBoxColumn();
            this.NewLabel = new DataGridViewTextBoxColumn();
            this.ComboBoxFormat = new ComboBox();
            this.LabelFormat = new Label();
            this.ButtonConvert = new Button();
            this.ButtonOK = new Button();
            this.ButtonCancel = new Button();
            this.GroupBoxBatch = new GroupBox();
            ((ISupportInitialize)this.DataGridViewLabel).BeginInit();
            this.GroupBoxBatch.SuspendLayout();
            base.SuspendLayout();
            this.DataGridViewLabel.AllowUserToAddRows = false;
            this.DataGridViewLabel.AllowUserToDeleteRows = false;
            this.DataGridViewLabel.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.DataGridViewLabel.BackgroundColor = SystemColors.Window;
            this.DataGridViewLabel.BorderStyle = BorderStyle.None;
            style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style.BackColor = SystemColors.Control;
            style.Font = new Font("Segoe UI", 9f);
            style.ForeColor = SystemColors.WindowText;
            style.SelectionBackColor = SystemColors.Highlight;
            style.SelectionForeColor = SystemColors.HighlightText;
            style.WrapMode = DataGridViewTriState.True;
            this.DataGridViewLabel.ColumnHeadersDefaultCellStyle = style;
            this.DataGridViewLabel.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridViewLabel.Columns.AddRange(new DataGridViewColumn[] { this.Number, this.OriginalLabel, this.NewLabel });
            res.ApplyResources(this.DataGridViewLabel, "DataGridViewLabel");
            this.DataGridViewLabel.Name = "DataGridViewLabel";
            this.DataGridViewLabel.RowHeadersVisible = false;
            this.DataGridViewLabel.RowTemplate.Height = 0x15;
            this.Number.FillWeight = 10f;
            res.ApplyResources(this.Number, "Number");
            this.Number.Name = "Number";
            this.OriginalLabel.FillWeight = 20f;
            res.ApplyResources(this.OriginalLabel, "OriginalLabel");
            this.OriginalLabel.Name = "OriginalLabel";
            this.NewLabel.FillWeight = 20f;
            res.ApplyResources(this.NewLabel, "NewLabel");
            this.NewLabel.Name = "NewLabel";
            this.ComboBoxFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBoxFormat.FormattingEnabled = true;
            this.ComboBoxFormat.Items.AddRange(new object[] { res.GetString("ComboBoxFormat.Items"), res.GetString("ComboBoxFormat.Items1"), res.GetString("ComboBoxFormat.Items2"), res.GetString("ComboBoxFormat.Items3"), res.GetString("ComboBoxFormat.Items4"), res.GetString("ComboBoxFormat.Items5"), res.GetString("ComboBoxFormat.Items6"), res.GetString("ComboBoxFormat.Items7"), res.GetString("ComboBoxFormat.Items8"), res.GetString("ComboBoxFormat.Items9") });
            res.ApplyResources(this.ComboBoxFormat, "ComboBoxFormat");
            this.ComboBoxFormat.Name = "ComboBoxFormat";
            res.ApplyResources(this.LabelFormat, "LabelFormat");
            this.LabelFormat.Name = "LabelFormat";
            res.ApplyResources(this.ButtonConvert, "ButtonConvert");
            this.ButtonConvert.Name = "ButtonConvert";
            this.ButtonConvert.UseVisualStyleBackColor = true;
            this.ButtonConvert.Click += new EventHandler(this.ButtonConvert_Click);
            res.ApplyResources(this.ButtonOK, "ButtonOK");
            this.ButtonOK.DialogResult = DialogResult.OK;
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new EventHandler(this.ButtonOK_Click);
            res.ApplyResources(this.ButtonCancel, "ButtonCancel");
            this.ButtonCancel.DialogResult = DialogResult.Cancel;
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.GroupBoxBatch.Controls.Add(this.ButtonConvert);
            this.GroupBoxBatch.Controls.Add(this.ComboBoxFormat);
            this.GroupBoxBatch.Controls.Add(this.LabelFormat);
            res.ApplyResources(this.GroupBoxBatch, "GroupBoxBatch");
            this.GroupBoxBatch.Name = "GroupBoxBatch";
            this.GroupBoxBatch.TabStop = false;
            base.AcceptButton = this.ButtonOK;
            res.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.ButtonCancel;
            base.ControlBox = false;
            base.Controls.Add(this.GroupBoxBatch);
            base.Controls.Add(this.ButtonCancel);
            base.Controls.Add(this.ButtonOK);
            base.Controls.Add(this.DataGridViewLabel);
            base.Name = "LabelConverterDialog";
            base.Shown += new EventHandler(this.LabelConverterDialog_Shown);
            ((ISupportInitialize)this.DataGridViewLabel).EndInit();
            this.GroupBoxBatch.ResumeLayout(false);
            this.GroupBoxBatch.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
