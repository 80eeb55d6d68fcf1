/*
 * Lets the user pick two channels from a label list, in one of two modes chosen when the dialog is
 * shown: a plain pair, or two channels with a factor each plus a new label. The caller sets
 * Channels, Factors and Label, calls the ShowDialog overload with the mode and labels, and reads
 * the properties back after OK. The setters copy the arrays, and ButtonOK_Click replaces them only
 * after its checks pass, so Cancel leaves the caller's values as they were.
 */
namespace ViewWave
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ViewWave.Properties;

    /// <summary>
    /// 2つのチャンネルを選ぶダイアログ。Relation では関係グラフの組(X が基準)を、AddChannel では
    /// 係数を掛けて足し合わせる新しいチャンネルの元の組、係数、ラベルを選ぶ
    /// </summary>
    public class ChannelSelectorDialog : Form
    {
        private IContainer components;
        private Label LabelChannel1;
        private ComboBox ComboBoxChannel1;
        private Label LabelFactor1;
        private TextBox TextBoxFactor1;
        private Label LabelChannel2;
        private ComboBox ComboBoxChannel2;
        private Label LabelFactor2;
        private TextBox TextBoxFactor2;
        private Label LabelLabel;
        private TextBox TextBoxLabel;
        private Button ButtonOK;
        private Button ButtonCancel;

        // Copies of what the caller gives; they change only on OK.
        private int[] channels = new int[2];
        /// <summary>
        /// The default state is channels 0 and 0 with a factor of 1.0 each, used when the caller
        /// sets nothing.
        /// </summary>
        private double[] factors = new double[] { 1.0, 1.0 };

        public enum Modes
        {
            Relation,
            AddChannel
        }

        /// <summary>
        /// 選んだ2つのチャンネル番号
        /// </summary>
        public int[] Channels
        {
            get { return this.channels; }
            // Cloned so that later edits to the caller's array do not reach the dialog.
            set { this.channels = (int[])value.Clone(); }
        }

        /// <summary>
        /// AddChannel で各チャンネルに掛ける係数
        /// </summary>
        public double[] Factors
        {
            get { return this.factors; }
            set { this.factors = (double[])value.Clone(); }
        }

        /// <summary>
        /// AddChannel で作るチャンネルのラベル
        /// </summary>
        public string Label { get; set; } = "";

        public ChannelSelectorDialog()
        {
            this.InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// labels (チャンネルラベル) から2つを選ばせる。AddChannel では係数とラベルも入力させる
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, Modes mode, List<string> labels)
        {
            bool adds = mode == Modes.AddChannel;
            this.ComboBoxChannel1.Items.Clear();
            this.ComboBoxChannel2.Items.Clear();
            this.ComboBoxChannel1.Items.AddRange(labels.ToArray());
            this.ComboBoxChannel2.Items.AddRange(labels.ToArray());
            // The stored indices must be valid for labels; an index out of range throws here.
            this.ComboBoxChannel1.SelectedIndex = this.channels[0];
            this.ComboBoxChannel2.SelectedIndex = this.channels[1];
            // Factors are written with current-culture formatting and read back by
            // double.TryParse, which also uses the current culture, so the text shown parses
            // again.
            this.TextBoxFactor1.Text = this.factors[0].ToString();
            this.TextBoxFactor2.Text = this.factors[1].ToString();
            this.TextBoxLabel.Text = this.Label;

            // The caption goes before ClientSize, which would otherwise lose the caption's height on Mono
            this.Text = adds ? "Add a channel" : "Channel pair";
            this.LabelChannel1.Text = adds ? "Channel 1:" : "X (reference):";
            this.LabelChannel2.Text = adds ? "Channel 2:" : "Y:";
            this.LabelFactor1.Visible = this.TextBoxFactor1.Visible = adds;
            this.LabelFactor2.Visible = this.TextBoxFactor2.Visible = adds;
            this.LabelLabel.Visible = this.TextBoxLabel.Visible = adds;
            // Width 380 shows the factor boxes, which start at x 276, beyond the narrower 260-wide
            // form used for a plain pair.
            this.ClientSize = new Size(adds ? 380 : 260, 124);
            return this.ShowDialog(owner);
        }

        /// <summary>
        /// 「OK」ボタンがクリックされた時の処理
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // A bad factor or an empty label keeps the dialog open.
            double f1 = this.factors[0], f2 = this.factors[1];
            // The factor box's visibility serves as the mode flag. In pair mode the factors keep
            // their earlier values and Label is left unchanged.
            if (this.TextBoxFactor1.Visible)
            {
                // With ||, the second box is parsed only if the first one succeeds; either failure
                // shows a single warning.
                if (!double.TryParse(this.TextBoxFactor1.Text, out f1) || !double.TryParse(this.TextBoxFactor2.Text, out f2))
                {
                    MessageBox.Show(Resources.OptWarnNotNumeric, Resources.MsgBoxTitleWarn, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (this.TextBoxLabel.Text.Length == 0)
                {
                    MessageBox.Show(Resources.OptWarnLabelEmpty, Resources.MsgBoxTitleWarn, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                this.Label = this.TextBoxLabel.Text;
            }
            this.channels = new int[] { this.ComboBoxChannel1.SelectedIndex, this.ComboBoxChannel2.SelectedIndex };
            this.factors = new double[] { f1, f2 };
            // ButtonOK has no DialogResult of its own, so only this line closes the dialog with
            // OK.
            this.DialogResult = DialogResult.OK;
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
            this.LabelChannel1 = new Label();
            this.ComboBoxChannel1 = new ComboBox();
            this.LabelFactor1 = new Label();
            this.TextBoxFactor1 = new TextBox();
            this.LabelChannel2 = new Label();
            this.ComboBoxChannel2 = new ComboBox();
            this.LabelFactor2 = new Label();
            this.TextBoxFactor2 = new TextBox();
            this.LabelLabel = new Label();
            this.TextBoxLabel = new TextBox();
            this.ButtonOK = new Button();
            this.ButtonCancel = new Button();
            base.SuspendLayout();
            this.LabelChannel1.AutoSize = true;
            this.LabelChannel1.Location = new Point(12, 15);
            this.LabelChannel1.Name = "LabelChannel1";
            this.ComboBoxChannel1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBoxChannel1.Location = new Point(110, 12);
            this.ComboBoxChannel1.Name = "ComboBoxChannel1";
            this.ComboBoxChannel1.Size = new Size(138, 21);
            this.LabelFactor1.AutoSize = true;
            this.LabelFactor1.Location = new Point(256, 15);
            this.LabelFactor1.Name = "LabelFactor1";
            this.LabelFactor1.Text = "×";
            this.TextBoxFactor1.Location = new Point(276, 12);
            this.TextBoxFactor1.Name = "TextBoxFactor1";
            this.TextBoxFactor1.Size = new Size(92, 20);
            this.LabelChannel2.AutoSize = true;
            this.LabelChannel2.Location = new Point(12, 43);
            this.LabelChannel2.Name = "LabelChannel2";
            this.ComboBoxChannel2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBoxChannel2.Location = new Point(110, 40);
            this.ComboBoxChannel2.Name = "ComboBoxChannel2";
            this.ComboBoxChannel2.Size = new Size(138, 21);
            this.LabelFactor2.AutoSize = true;
            this.LabelFactor2.Location = new Point(256, 43);
            this.LabelFactor2.Name = "LabelFactor2";
            this.LabelFactor2.Text = "×";
            this.TextBoxFactor2.Location = new Point(276, 40);
            this.TextBoxFactor2.Name = "TextBoxFactor2";
            this.TextBoxFactor2.Size = new Size(92, 20);
            this.LabelLabel.AutoSize = true;
            this.LabelLabel.Location = new Point(12, 71);
            this.LabelLabel.Name = "LabelLabel";
            this.LabelLabel.Text = "New label:";
            this.TextBoxLabel.Location = new Point(110, 68);
            this.TextBoxLabel.Name = "TextBoxLabel";
            this.TextBoxLabel.Size = new Size(138, 20);
            this.ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ButtonOK.Location = new Point(92, 94);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new Size(75, 23);
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new EventHandler(this.ButtonOK_Click);
            this.ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ButtonCancel.DialogResult = DialogResult.Cancel;
            this.ButtonCancel.Location = new Point(173, 94);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new Size(75, 23);
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            base.AcceptButton = this.ButtonOK;
            base.CancelButton = this.ButtonCancel;
            base.ClientSize = new Size(260, 124);
            base.Controls.Add(this.LabelChannel1);
            base.Controls.Add(this.ComboBoxChannel1);
            base.Controls.Add(this.LabelFactor1);
            base.Controls.Add(this.TextBoxFactor1);
            base.Controls.Add(this.LabelChannel2);
            base.Controls.Add(this.ComboBoxChannel2);
            base.Controls.Add(this.LabelFactor2);
            base.Controls.Add(this.TextBoxFactor2);
            base.Controls.Add(this.LabelLabel);
            base.Controls.Add(this.TextBoxLabel);
            base.Controls.Add(this.ButtonOK);
            base.Controls.Add(this.ButtonCancel);
            base.ControlBox = false;
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "ChannelSelectorDialog";
            base.ShowInTaskbar = false;
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
