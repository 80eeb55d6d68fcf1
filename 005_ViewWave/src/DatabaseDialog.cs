/*
 * Lets the user edit a copy of a Database definition: the source file, its table, the column for
 * each query key, the identifier and the refer flag. The Database setter stores a clone. Load
 * builds one label and combo row per QueryItems key, then RefreshTables lists the file's tables
 * through db.GetTables. Selecting a table sets db.Table, and RefreshFields then offers
 * db.GetFields as the candidates for every row. OK writes the rows back into the copy. Any failure
 * to read the file goes through Inquire, which shows a message and returns null, and callers treat
 * null as an empty list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Utility;

namespace ViewWave
{
    /// <summary>
    /// 観測点・地震のデータベース（ファイル，テーブル，項目と列の対応）を設定するダイアログボックス
    /// </summary>
    public partial class DatabaseDialog : Form
    {
        /// <summary>
        /// 編集中のデータベース定義（呼び出し元のコピー）
        /// </summary>
        private Database db;

        /// <summary>
        /// QueryItemsの各キーに対応する列のコンボボックス（Tagがキー）
        /// </summary>
        private readonly List<ComboBox> itemBoxes = new List<ComboBox>();

        public DatabaseDialog()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// データベース定義。設定時にコピーするので，「OK」までは呼び出し元の定義は変わらない
        /// </summary>
        public Database Database
        {
            get { return db; }
            // The getter gives back this copy itself, so reading Database after OK yields the
            // edited definition, including SourcePath and Table, which change here as soon as the
            // user picks them.
            set { db = Tools.CloneObject<Database>(value); }
        }

        /// <summary>
        /// 表示前に定義をコントロールに反映する
        /// </summary>
        private void DatabaseDialog_Load(object sender, EventArgs e)
        {
            textBoxSource.Text = db.SourcePath;
            textBoxIdentifier.Text = db.Identifier;
            checkBoxRefers.Checked = db.RefersDatabase;

            // One row per key; the keys come from Query.Define and stay as they are.
            groupBoxItems.Controls.Clear();
            // Clearing the controls and the list together keeps a second showing from stacking
            // duplicate rows.
            itemBoxes.Clear();
            // The rows line up with the (already scaled) table box.
            int x = comboBoxTable.Left - groupBoxItems.Left, y = comboBoxTable.Height;
            foreach (var kv in db.QueryItems)
            {
                groupBoxItems.Controls.Add(new Label { Text = kv.Key, Location = new Point(8, y + 3), Size = new Size(x - 10, labelTable.Height) });
                // The box starts with the saved column name as free text, even before any
                // candidates exist.
                var box = new ComboBox { Text = kv.Value, Tag = kv.Key, Location = new Point(x, y), Width = comboBoxTable.Width - 8, TabIndex = itemBoxes.Count };
                groupBoxItems.Controls.Add(box);
                itemBoxes.Add(box);
                y += comboBoxTable.Height + 7;
            }
            // Runs after the rows exist so that RefreshFields has boxes to fill.
            RefreshTables();
        }

        /// <summary>
        /// 「参照」ボタン：データベースファイルを選ぶ
        /// </summary>
        private void ButtonSource_Click(object sender, EventArgs e)
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Filter = "Database files (*.xls;*.xlsx;*.mdb;*.accdb)|*.xls;*.xlsx;*.mdb;*.accdb|All files (*.*)|*.*";
                // An empty path leaves the open dialog on its default folder.
                if (db.SourcePath.Length > 0) ofd.InitialDirectory = Path.GetDirectoryName(db.SourcePath);
                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    db.SourcePath = ofd.FileName;
                    textBoxSource.Text = ofd.FileName;
                    // The table list is read again from the new file; the saved table stays
                    // selected if the new file has one of that name.
                    RefreshTables();
                }
            }
        }

        /// <summary>
        /// テーブルが選ばれた時の処理：列の候補を入れ替える
        /// </summary>
        private void ComboBoxTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index −1, which occurs when the file has no tables, leaves db.Table unchanged and
            // only clears the candidates.
            if (comboBoxTable.SelectedIndex >= 0) db.Table = (string)comboBoxTable.SelectedItem;
            RefreshFields();
        }

        /// <summary>
        /// 「OK」ボタン：列の対応，識別名，参照の有無を確定する
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // Every key is overwritten, so a blank box stores an empty column name; only the
            // column names are trimmed, not the identifier.
            foreach (var box in itemBoxes) db.QueryItems[(string)box.Tag] = box.Text.Trim();
            db.Identifier = textBoxIdentifier.Text;
            db.RefersDatabase = checkBoxRefers.Checked;
        }

        /// <summary>
        /// ファイルのテーブルを並べる。保存されたテーブルがあればそれを，なければ最初のものを選ぶ
        /// </summary>
        private void RefreshTables()
        {
            comboBoxTable.Items.Clear();
            var tables = Inquire(db.GetTables);
            if (tables != null) comboBoxTable.Items.AddRange(tables.ToArray());
            // With tables Stations and Events and an empty saved table, the index is 0, and the
            // selection handler then sets db.Table to Stations.
            int index = comboBoxTable.Items.IndexOf(db.Table);
            if (index < 0 && comboBoxTable.Items.Count > 0) index = 0;
            comboBoxTable.SelectedIndex = index;
            // Items.Clear already left the index at −1, so assigning −1 raises no
            // SelectedIndexChanged; the candidates are cleared here instead.
            if (index < 0) RefreshFields();
        }

        /// <summary>
        /// 選ばれたテーブルの列を各項目の候補にする。入力済みの列名はそのまま残す
        /// </summary>
        private void RefreshFields()
        {
            // GetFields reads db.Table, which the selection handler set just before this call.
            var fields = comboBoxTable.SelectedIndex < 0 ? null : Inquire(db.GetFields);
            foreach (var box in itemBoxes)
            {
                string text = box.Text;
                box.Items.Clear();
                if (fields != null) box.Items.AddRange(fields.ToArray());
                // The text is saved and put back so that a typed or saved column name survives the
                // new list, even when the new table has no such column.
                box.Text = text;
            }
        }

        /// <summary>
        /// ファイルが読めない時はメッセージを出してnullを返す
        /// </summary>
        private List<string> Inquire(Func<List<string>> get)
        {
            try
            {
                return get();
            }
            catch (Exception ex)
            {
                // The message box is titled with the dialog's caption; any exception from the file
                // becomes a null result here.
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }
    }
}
