/*
 * Edits a list of channel-index pairs, with a name for each, for 2-D response spectra. The caller
 * sets ChannelLabels and the two list properties before showing the dialog; the setters copy, so
 * edits stay in private lists until the caller reads them back. On Shown the combo boxes are
 * filled and the list is built. Choosing a row loads it into the editors, and Add, Change and
 * Remove write the editors back into pairs and names, which keep the same length and order, then
 * rebuild the list.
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
    /// 2次元応答スペクトルを計算するチャンネルの組(水平2成分)とその名前を編集するダイアログ
    /// </summary>
    public class Channel2dDialog : Form
    {
        private IContainer components;
        private ListView ListViewPairs;
        private ColumnHeader ColumnHeaderX;
        private ColumnHeader ColumnHeaderY;
        private ColumnHeader ColumnHeaderName;
        private Label LabelX;
        private ComboBox ComboBoxX;
        private Label LabelY;
        private ComboBox ComboBoxY;
        private Label LabelName;
        private TextBox TextBoxName;
        private Button ButtonAdd;
        private Button ButtonChange;
        private Button ButtonRemove;
        private Button ButtonOK;
        private Button ButtonCancel;

        // Copies of the caller's lists; the caller reads them back only after OK.
        private List<int[]> pairs = new List<int[]>();
        private List<string> names = new List<string>();

        /// <summary>
        /// チャンネルラベル
        /// </summary>
        public List<string> ChannelLabels { get; set; }

        /// <summary>
        /// チャンネルの組
        /// </summary>
        public List<int[]> Resp2dChanPairs
        {
            get { return this.pairs; }
            // Each int[] is cloned as well as the list, so changing a pair here never touches the
            // caller's arrays.
            set { this.pairs = value.ConvertAll(p => (int[])p.Clone()); }
        }

        /// <summary>
        /// 各組の名前
        /// </summary>
        public List<string> Resp2dChanLabels
        {
            get { return this.names; }
            set { this.names = new List<string>(value); }
        }

        public Channel2dDialog()
        {
            this.InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Needs at least two channel labels; with fewer, setting SelectedIndex to 1 throws.
        /// Setting the combos fires ComboBoxChannel_SelectedIndexChanged, which fills in the
        /// default name. RefreshList(0) then selects the first pair, if there is one, and loads it
        /// over that default.
        /// </summary>
        private void Channel2dDialog_Shown(object sender, EventArgs e)
        {
            this.ComboBoxX.Items.Clear();
            this.ComboBoxY.Items.Clear();
            this.ComboBoxX.Items.AddRange(this.ChannelLabels.ToArray());
            this.ComboBoxY.Items.AddRange(this.ChannelLabels.ToArray());
            // 新しい組の初期値は先頭の2チャンネル
            this.ComboBoxX.SelectedIndex = 0;
            this.ComboBoxY.SelectedIndex = 1;
            this.RefreshList(0);
        }

        // 組の一覧を作り直して index 番目を選ぶ
        private void RefreshList(int index)
        {
            this.ListViewPairs.Items.Clear();
            for (int i = 0; i < this.pairs.Count; i++)
            {
                // Every stored pair must hold valid indices into ChannelLabels, or building the
                // row throws.
                this.ListViewPairs.Items.Add(new ListViewItem(new string[] {
                    this.ChannelLabels[this.pairs[i][0]], this.ChannelLabels[this.pairs[i][1]], this.names[i] }));
            }
            if (index >= 0 && index < this.pairs.Count)
            {
                this.ListViewPairs.Items[index].Selected = true;
            }
            this.ButtonChange.Enabled = this.ButtonRemove.Enabled = this.ListViewPairs.SelectedIndices.Count > 0;
        }

        /// <summary>
        /// 一覧で組を選んだ時の処理(編集欄に表示する)
        /// </summary>
        private void ListViewPairs_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ButtonChange.Enabled = this.ButtonRemove.Enabled = this.ListViewPairs.SelectedIndices.Count > 0;
            if (this.ListViewPairs.SelectedIndices.Count > 0)
            {
                int i = this.ListViewPairs.SelectedIndices[0];
                // Setting the combos runs the channel handler, which overwrites the name with the
                // default, so the stored name must be written after them.
                this.ComboBoxX.SelectedIndex = this.pairs[i][0];
                this.ComboBoxY.SelectedIndex = this.pairs[i][1];
                this.TextBoxName.Text = this.names[i];
            }
        }

        /// <summary>
        /// チャンネルを選んだ時の処理(名前を既定の「X&amp;Y」にする)
        /// </summary>
        private void ComboBoxChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ComboBoxX.SelectedIndex >= 0 && this.ComboBoxY.SelectedIndex >= 0)
            {
                // For example, labels NS and EW give the name NS&EW.
                this.TextBoxName.Text = this.ChannelLabels[this.ComboBoxX.SelectedIndex] + "&" + this.ChannelLabels[this.ComboBoxY.SelectedIndex];
            }
        }

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            if (this.CheckName())
            {
                // The pair is stored exactly as chosen; the only check made is for a non-empty
                // name.
                this.pairs.Add(new int[] { this.ComboBoxX.SelectedIndex, this.ComboBoxY.SelectedIndex });
                this.names.Add(this.TextBoxName.Text);
                this.RefreshList(this.pairs.Count - 1);
            }
        }

        private void ButtonChange_Click(object sender, EventArgs e)
        {
            if (this.CheckName())
            {
                // Change is enabled only while a row is selected, so index 0 of SelectedIndices
                // exists.
                int i = this.ListViewPairs.SelectedIndices[0];
                this.pairs[i] = new int[] { this.ComboBoxX.SelectedIndex, this.ComboBoxY.SelectedIndex };
                this.names[i] = this.TextBoxName.Text;
                this.RefreshList(i);
            }
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            int i = this.ListViewPairs.SelectedIndices[0];
            this.pairs.RemoveAt(i);
            this.names.RemoveAt(i);
            // Selects the row now at the same place, or the new last row. Removing row 2 of 3
            // gives Min(2,1)=1. Removing the only pair gives -1, which RefreshList ignores, so
            // Change and Remove are left disabled.
            this.RefreshList(Math.Min(i, this.pairs.Count - 1));
        }

        // 名前が空なら警告する
        private bool CheckName()
        {
            // Only an empty name is refused; a name of just spaces passes.
            if (this.TextBoxName.Text.Length == 0)
            {
                MessageBox.Show(Resources.OptWarnLabelEmpty, Resources.MsgBoxTitleWarn, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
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
            this.ListViewPairs = new ListView();
            this.ColumnHeaderX = new ColumnHeader();
            this.ColumnHeaderY = new ColumnHeader();
            this.ColumnHeaderName = new ColumnHeader();
            this.LabelX = new Label();
            this.ComboBoxX = new ComboBox();
            this.LabelY = new Label();
            this.ComboBoxY = new ComboBox();
            this.LabelName = new Label();
            this.TextBoxName = new TextBox();
            this.ButtonAdd = new Button();
            this.ButtonChange = new Button();
            this.ButtonRemove = new Button();
            this.ButtonOK = new Button();
            this.ButtonCancel = new Button();
            base.SuspendLayout();
            this.ColumnHeaderX.Text = "X";
            this.ColumnHeaderX.Width = 90;
            this.ColumnHeaderY.Text = "Y";
            this.ColumnHeaderY.Width = 90;
            this.ColumnHeaderName.Text = "Name";
            this.ColumnHeaderName.Width = 130;
            this.ListViewPairs.Columns.AddRange(new ColumnHeader[] { this.ColumnHeaderX, this.ColumnHeaderY, this.ColumnHeaderName });
            this.ListViewPairs.FullRowSelect = true;
            this.ListViewPairs.HideSelection = false;
            this.ListViewPairs.Location = new Point(12, 12);
            this.ListViewPairs.MultiSelect = false;
            this.ListViewPairs.Name = "ListViewPairs";
            this.ListViewPairs.Size = new Size(334, 140);
            this.ListViewPairs.View = View.Details;
            this.ListViewPairs.SelectedIndexChanged += new EventHandler(this.ListViewPairs_SelectedIndexChanged);
            this.LabelX.AutoSize = true;
            this.LabelX.Location = new Point(12, 165);
            this.LabelX.Name = "LabelX";
            this.LabelX.Text = "X:";
            this.ComboBoxX.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBoxX.Location = new Point(60, 162);
            this.ComboBoxX.Name = "ComboBoxX";
            this.ComboBoxX.Size = new Size(110, 21);
            this.ComboBoxX.SelectedIndexChanged += new EventHandler(this.ComboBoxChannel_SelectedIndexChanged);
            this.LabelY.AutoSize = true;
            this.LabelY.Location = new Point(180, 165);
            this.LabelY.Name = "LabelY";
            this.LabelY.Text = "Y:";
            this.ComboBoxY.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBoxY.Location = new Point(205, 162);
            this.ComboBoxY.Name = "ComboBoxY";
            this.ComboBoxY.Size = new Size(110, 21);
            this.ComboBoxY.SelectedIndexChanged += new EventHandler(this.ComboBoxChannel_SelectedIndexChanged);
            this.LabelName.AutoSize = true;
            this.LabelName.Location = new Point(12, 194);
            this.LabelName.Name = "LabelName";
            this.LabelName.Text = "Name:";
            this.TextBoxName.Location = new Point(60, 191);
            this.TextBoxName.Name = "TextBoxName";
            this.TextBoxName.Size = new Size(255, 20);
            this.ButtonAdd.Location = new Point(60, 220);
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new Size(75, 23);
            this.ButtonAdd.Text = "Add";
            this.ButtonAdd.UseVisualStyleBackColor = true;
            this.ButtonAdd.Click += new EventHandler(this.ButtonAdd_Click);
            this.ButtonChange.Location = new Point(141, 220);
            this.ButtonChange.Name = "ButtonChange";
            this.ButtonChange.Size = new Size(75, 23);
            this.ButtonChange.Text = "Change";
            this.ButtonChange.UseVisualStyleBackColor = true;
            this.ButtonChange.Click += new EventHandler(this.ButtonChange_Click);
            this.ButtonRemove.Location = new Point(222, 220);
            this.ButtonRemove.Name = "ButtonRemove";
            this.ButtonRemove.Size = new Size(75, 23);
            this.ButtonRemove.Text = "Remove";
            this.ButtonRemove.UseVisualStyleBackColor = true;
            this.ButtonRemove.Click += new EventHandler(this.ButtonRemove_Click);
            this.ButtonOK.DialogResult = DialogResult.OK;
            this.ButtonOK.Location = new Point(190, 258);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new Size(75, 23);
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonCancel.DialogResult = DialogResult.Cancel;
            this.ButtonCancel.Location = new Point(271, 258);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new Size(75, 23);
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            base.AcceptButton = this.ButtonOK;
            base.CancelButton = this.ButtonCancel;
            // A caption set after ClientSize would take its height from the client area on Mono
            base.Text = "Channel pairs for 2-D response";
            base.ClientSize = new Size(358, 293);
            base.Controls.Add(this.ListViewPairs);
            base.Controls.Add(this.LabelX);
            base.Controls.Add(this.ComboBoxX);
            base.Controls.Add(this.LabelY);
            base.Controls.Add(this.ComboBoxY);
            base.Controls.Add(this.LabelName);
            base.Controls.Add(this.TextBoxName);
            base.Controls.Add(this.ButtonAdd);
            base.Controls.Add(this.ButtonChange);
            base.Controls.Add(this.ButtonRemove);
            base.Controls.Add(this.ButtonOK);
            base.Controls.Add(this.ButtonCancel);
            base.ControlBox = false;
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "Channel2dDialog";
            base.ShowInTaskbar = false;
            base.Shown += new EventHandler(this.Channel2dDialog_Shown);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
