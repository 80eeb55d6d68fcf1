/*
 * Lists channel labels as check boxes, all checked at first. On OK it stores the indices of the
 * checked items in UsingChannels.
 */
namespace ViewWave
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 前処理で残すチャンネルを選ぶダイアログボックス
    /// </summary>
    public class ChannelPickerDialog : Form
    {
        private IContainer components;
        private Label LabelChannel;
        private CheckedListBox CheckedListBoxChannel;
        private Button ButtonOK;
        private Button ButtonCancel;

        /// <summary>
        /// 残すチャンネルの番号（0始まり，Record.PickChannelに渡す）。「OK」で確定する
        /// </summary>
        public int[] UsingChannels { get; private set; }

        public ChannelPickerDialog()
        {
            this.InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// チャンネルのラベルを並べ，すべてチェックした状態で表示する
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, string[] labels)
        {
            // Clearing first lets one dialog instance be shown again with a different set of
            // labels.
            this.CheckedListBoxChannel.Items.Clear();
            foreach (string label in labels) this.CheckedListBoxChannel.Items.Add(label, true);
            return this.ShowDialog(owner);
        }

        /// <summary>
        /// 「OK」ボタンがクリックされた時の処理
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // Click runs before the form closes through the button's DialogResult, so
            // UsingChannels is set by the time ShowDialog returns OK. After Cancel it keeps its
            // earlier value, which is null if OK was never pressed.
            var chans = new List<int>();
            // Indices come in ascending list order, so checking items 0 and 2 of three gives {0,
            // 2}. With nothing checked the array is empty.
            foreach (int i in this.CheckedListBoxChannel.CheckedIndices) chans.Add(i);
            UsingChannels = chans.ToArray();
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
            this.LabelChannel = new Label();
            this.CheckedListBoxChannel = new CheckedListBox();
            this.ButtonOK = new Button();
            this.ButtonCancel = new Button();
            base.SuspendLayout();
            this.LabelChannel.Location = new Point(12, 9);
            this.LabelChannel.Name = "LabelChannel";
            this.LabelChannel.Size = new Size(236, 17);
            this.LabelChannel.Text = "Channels to keep:";
            this.CheckedListBoxChannel.CheckOnClick = true;
            this.CheckedListBoxChannel.FormattingEnabled = true;
            this.CheckedListBoxChannel.IntegralHeight = false;
            this.CheckedListBoxChannel.Location = new Point(12, 30);
            this.CheckedListBoxChannel.Name = "CheckedListBoxChannel";
            this.CheckedListBoxChannel.Size = new Size(236, 220);
            this.CheckedListBoxChannel.TabIndex = 0;
            this.ButtonOK.DialogResult = DialogResult.OK;
            this.ButtonOK.Location = new Point(92, 260);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new Size(75, 25);
            this.ButtonOK.TabIndex = 1;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new EventHandler(this.ButtonOK_Click);
            this.ButtonCancel.DialogResult = DialogResult.Cancel;
            this.ButtonCancel.Location = new Point(173, 260);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new Size(75, 25);
            this.ButtonCancel.TabIndex = 2;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            base.AcceptButton = this.ButtonOK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.ButtonCancel;
            // A caption set after ClientSize would take its height from the client area on Mono
            base.Text = "Select channels";
            base.ClientSize = new Size(260, 297);
            base.ControlBox = false;
            base.Controls.Add(this.ButtonCancel);
            base.Controls.Add(this.ButtonOK);
            base.Controls.Add(this.CheckedListBoxChannel);
            base.Controls.Add(this.LabelChannel);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "ChannelPickerDialog";
            base.ShowInTaskbar = false;
            base.ResumeLayout(false);
        }
    }
}
