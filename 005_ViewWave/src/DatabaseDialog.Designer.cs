namespace ViewWave
{
    partial class DatabaseDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelSource = new System.Windows.Forms.Label();
            this.textBoxSource = new System.Windows.Forms.TextBox();
            this.buttonSource = new System.Windows.Forms.Button();
            this.labelTable = new System.Windows.Forms.Label();
            this.comboBoxTable = new System.Windows.Forms.ComboBox();
            this.groupBoxItems = new System.Windows.Forms.GroupBox();
            this.labelIdentifier = new System.Windows.Forms.Label();
            this.textBoxIdentifier = new System.Windows.Forms.TextBox();
            this.checkBoxRefers = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxItems.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelSource
            // 
            this.labelSource.Location = new System.Drawing.Point(12, 9);
            this.labelSource.Name = "labelSource";
            this.labelSource.Size = new System.Drawing.Size(396, 17);
            this.labelSource.Text = "Database file (.xls, .xlsx, .mdb, .accdb):";
            // 
            // textBoxSource
            // 
            this.textBoxSource.Location = new System.Drawing.Point(12, 30);
            this.textBoxSource.Name = "textBoxSource";
            this.textBoxSource.ReadOnly = true;
            this.textBoxSource.Size = new System.Drawing.Size(300, 20);
            this.textBoxSource.TabStop = false;
            // 
            // buttonSource
            // 
            this.buttonSource.Location = new System.Drawing.Point(318, 28);
            this.buttonSource.Name = "buttonSource";
            this.buttonSource.Size = new System.Drawing.Size(90, 24);
            this.buttonSource.TabIndex = 0;
            this.buttonSource.Text = "Browse...";
            this.buttonSource.UseVisualStyleBackColor = true;
            this.buttonSource.Click += new System.EventHandler(this.ButtonSource_Click);
            // 
            // labelTable
            // 
            this.labelTable.Location = new System.Drawing.Point(12, 65);
            this.labelTable.Name = "labelTable";
            this.labelTable.Size = new System.Drawing.Size(100, 17);
            this.labelTable.Text = "Table:";
            // 
            // comboBoxTable
            // 
            this.comboBoxTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTable.Location = new System.Drawing.Point(118, 62);
            this.comboBoxTable.Name = "comboBoxTable";
            this.comboBoxTable.Size = new System.Drawing.Size(290, 21);
            this.comboBoxTable.TabIndex = 1;
            this.comboBoxTable.SelectedIndexChanged += new System.EventHandler(this.ComboBoxTable_SelectedIndexChanged);
            // 
            // groupBoxItems
            // 
            this.groupBoxItems.Location = new System.Drawing.Point(12, 94);
            this.groupBoxItems.Name = "groupBoxItems";
            this.groupBoxItems.Size = new System.Drawing.Size(396, 200);
            this.groupBoxItems.TabIndex = 2;
            this.groupBoxItems.Text = "Column of each item";
            // 
            // labelIdentifier
            // 
            this.labelIdentifier.Location = new System.Drawing.Point(12, 307);
            this.labelIdentifier.Name = "labelIdentifier";
            this.labelIdentifier.Size = new System.Drawing.Size(100, 17);
            this.labelIdentifier.Text = "Identifier:";
            // 
            // textBoxIdentifier
            // 
            this.textBoxIdentifier.Location = new System.Drawing.Point(118, 304);
            this.textBoxIdentifier.Name = "textBoxIdentifier";
            this.textBoxIdentifier.Size = new System.Drawing.Size(290, 20);
            this.textBoxIdentifier.TabIndex = 3;
            // 
            // checkBoxRefers
            // 
            this.checkBoxRefers.Location = new System.Drawing.Point(12, 334);
            this.checkBoxRefers.Name = "checkBoxRefers";
            this.checkBoxRefers.Size = new System.Drawing.Size(396, 20);
            this.checkBoxRefers.TabIndex = 4;
            this.checkBoxRefers.Text = "Look records up in this database";
            this.checkBoxRefers.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(252, 366);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(333, 366);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // DatabaseDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            // A caption set after ClientSize would take its height from the client area on Mono
            this.Text = "Database";
            this.ClientSize = new System.Drawing.Size(420, 403);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxRefers);
            this.Controls.Add(this.textBoxIdentifier);
            this.Controls.Add(this.labelIdentifier);
            this.Controls.Add(this.groupBoxItems);
            this.Controls.Add(this.comboBoxTable);
            this.Controls.Add(this.labelTable);
            this.Controls.Add(this.buttonSource);
            this.Controls.Add(this.textBoxSource);
            this.Controls.Add(this.labelSource);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DatabaseDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DatabaseDialog_Load);
            this.groupBoxItems.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelSource;
        private System.Windows.Forms.TextBox textBoxSource;
        private System.Windows.Forms.Button buttonSource;
        private System.Windows.Forms.Label labelTable;
        private System.Windows.Forms.ComboBox comboBoxTable;
        private System.Windows.Forms.GroupBox groupBoxItems;
        private System.Windows.Forms.Label labelIdentifier;
        private System.Windows.Forms.TextBox textBoxIdentifier;
        private System.Windows.Forms.CheckBox checkBoxRefers;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
