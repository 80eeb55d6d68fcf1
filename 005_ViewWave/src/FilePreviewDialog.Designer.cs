namespace ViewWave
{
	partial class FilePreviewDialog
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components!=null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilePreviewDialog));
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.textBoxPreview = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.groupBoxPreview = new System.Windows.Forms.GroupBox();
			this.comboBoxStructure = new System.Windows.Forms.ComboBox();
			this.labelStructure = new System.Windows.Forms.Label();
			this.checkBoxLabel = new System.Windows.Forms.CheckBox();
			this.checkBoxDetail = new System.Windows.Forms.CheckBox();
			this.textBoxColumn = new System.Windows.Forms.TextBox();
			this.labelColumn = new System.Windows.Forms.Label();
			this.textBoxWidth = new System.Windows.Forms.TextBox();
			this.labelWidth = new System.Windows.Forms.Label();
			this.textBoxPos = new System.Windows.Forms.TextBox();
			this.labelPos = new System.Windows.Forms.Label();
			this.checkBoxIgnoreFirst = new System.Windows.Forms.CheckBox();
			this.textBoxChanHeader = new System.Windows.Forms.TextBox();
			this.labelChanHeader = new System.Windows.Forms.Label();
			this.textBoxHeader = new System.Windows.Forms.TextBox();
			this.labelFileHeader = new System.Windows.Forms.Label();
			this.textBoxFactor = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxFreq = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxStep = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxChan = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.toolTipPreview = new System.Windows.Forms.ToolTip(this.components);
			this.groupBoxPreview.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// textBoxPreview
			// 
			resources.ApplyResources(this.textBoxPreview, "textBoxPreview");
			this.textBoxPreview.Name = "textBoxPreview";
			this.textBoxPreview.ReadOnly = true;
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// groupBoxPreview
			// 
			this.groupBoxPreview.Controls.Add(this.comboBoxStructure);
			this.groupBoxPreview.Controls.Add(this.labelStructure);
			this.groupBoxPreview.Controls.Add(this.checkBoxLabel);
			this.groupBoxPreview.Controls.Add(this.checkBoxDetail);
			this.groupBoxPreview.Controls.Add(this.textBoxColumn);
			this.groupBoxPreview.Controls.Add(this.labelColumn);
			this.groupBoxPreview.Controls.Add(this.textBoxWidth);
			this.groupBoxPreview.Controls.Add(this.labelWidth);
			this.groupBoxPreview.Controls.Add(this.textBoxPos);
			this.groupBoxPreview.Controls.Add(this.labelPos);
			this.groupBoxPreview.Controls.Add(this.checkBoxIgnoreFirst);
			this.groupBoxPreview.Controls.Add(this.textBoxChanHeader);
			this.groupBoxPreview.Controls.Add(this.labelChanHeader);
			this.groupBoxPreview.Controls.Add(this.textBoxHeader);
			this.groupBoxPreview.Controls.Add(this.labelFileHeader);
			this.groupBoxPreview.Controls.Add(this.textBoxFactor);
			this.groupBoxPreview.Controls.Add(this.label4);
			this.groupBoxPreview.Controls.Add(this.textBoxFreq);
			this.groupBoxPreview.Controls.Add(this.label3);
			this.groupBoxPreview.Controls.Add(this.textBoxStep);
			this.groupBoxPreview.Controls.Add(this.label2);
			this.groupBoxPreview.Controls.Add(this.textBoxChan);
			this.groupBoxPreview.Controls.Add(this.label1);
			resources.ApplyResources(this.groupBoxPreview, "groupBoxPreview");
			this.groupBoxPreview.Name = "groupBoxPreview";
			this.groupBoxPreview.TabStop = false;
			// 
			// comboBoxStructure
			// 
			this.comboBoxStructure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxStructure.FormattingEnabled = true;
			this.comboBoxStructure.Items.AddRange(new object[] {
			resources.GetString("comboBoxStructure.Items"),
			resources.GetString("comboBoxStructure.Items1")});
			resources.ApplyResources(this.comboBoxStructure, "comboBoxStructure");
			this.comboBoxStructure.Name = "comboBoxStructure";
			this.comboBoxStructure.SelectedIndexChanged += new System.EventHandler(this.ComboBoxStructure_SelectedIndexChanged);
			// 
			// labelStructure
			// 
			resources.ApplyResources(this.labelStructure, "labelStructure");
			this.labelStructure.Name = "labelStructure";
			// 
			// checkBoxLabel
			// 
			resources.ApplyResources(this.checkBoxLabel, "checkBoxLabel");
			this.checkBoxLabel.Name = "checkBoxLabel";
			this.checkBoxLabel.Tag = "HasLabel";
			this.checkBoxLabel.UseVisualStyleBackColor = true;
			this.checkBoxLabel.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// checkBoxDetail
			// 
			resources.ApplyResources(this.checkBoxDetail, "checkBoxDetail");
			this.checkBoxDetail.Name = "checkBoxDetail";
			this.checkBoxDetail.Tag = "SpecifiesDetail";
			this.checkBoxDetail.UseVisualStyleBackColor = true;
			this.checkBoxDetail.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// textBoxColumn
			// 
			resources.ApplyResources(this.textBoxColumn, "textBoxColumn");
			this.textBoxColumn.Name = "textBoxColumn";
			this.textBoxColumn.Tag = "ColumnCount";
			this.textBoxColumn.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxInt_Validating);
			// 
			// labelColumn
			// 
			resources.ApplyResources(this.labelColumn, "labelColumn");
			this.labelColumn.Name = "labelColumn";
			// 
			// textBoxWidth
			// 
			resources.ApplyResources(this.textBoxWidth, "textBoxWidth");
			this.textBoxWidth.Name = "textBoxWidth";
			this.textBoxWidth.Tag = "ColumnWidth";
			this.textBoxWidth.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxInt_Validating);
			// 
			// labelWidth
			// 
			resources.ApplyResources(this.labelWidth, "labelWidth");
			this.labelWidth.Name = "labelWidth";
			// 
			// textBoxPos
			// 
			resources.ApplyResources(this.textBoxPos, "textBoxPos");
			this.textBoxPos.Name = "textBoxPos";
			this.textBoxPos.Tag = "StartPosition";
			this.textBoxPos.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxInt_Validating);
			// 
			// labelPos
			// 
			resources.ApplyResources(this.labelPos, "labelPos");
			this.labelPos.Name = "labelPos";
			// 
			// checkBoxIgnoreFirst
			// 
			resources.ApplyResources(this.checkBoxIgnoreFirst, "checkBoxIgnoreFirst");
			this.checkBoxIgnoreFirst.Name = "checkBoxIgnoreFirst";
			this.checkBoxIgnoreFirst.Tag = "IgnoresFirstColumn";
			this.checkBoxIgnoreFirst.UseVisualStyleBackColor = true;
			this.checkBoxIgnoreFirst.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// textBoxChanHeader
			// 
			resources.ApplyResources(this.textBoxChanHeader, "textBoxChanHeader");
			this.textBoxChanHeader.Name = "textBoxChanHeader";
			this.textBoxChanHeader.Tag = "ChannelHeaderLineCount";
			this.textBoxChanHeader.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxInt_Validating);
			// 
			// labelChanHeader
			// 
			resources.ApplyResources(this.labelChanHeader, "labelChanHeader");
			this.labelChanHeader.Name = "labelChanHeader";
			// 
			// textBoxHeader
			// 
			resources.ApplyResources(this.textBoxHeader, "textBoxHeader");
			this.textBoxHeader.Name = "textBoxHeader";
			this.textBoxHeader.Tag = "HeaderLineCount";
			this.textBoxHeader.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxInt_Validating);
			// 
			// labelFileHeader
			// 
			resources.ApplyResources(this.labelFileHeader, "labelFileHeader");
			this.labelFileHeader.Name = "labelFileHeader";
			// 
			// textBoxFactor
			// 
			resources.ApplyResources(this.textBoxFactor, "textBoxFactor");
			this.textBoxFactor.Name = "textBoxFactor";
			this.textBoxFactor.Tag = "Factor";
			this.textBoxFactor.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxFactor_Validating);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// textBoxFreq
			// 
			resources.ApplyResources(this.textBoxFreq, "textBoxFreq");
			this.textBoxFreq.Name = "textBoxFreq";
			this.textBoxFreq.Tag = "SampleFreq";
			this.textBoxFreq.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxFreq_Validating);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// textBoxStep
			// 
			resources.ApplyResources(this.textBoxStep, "textBoxStep");
			this.textBoxStep.Name = "textBoxStep";
			this.textBoxStep.Tag = "StepCount";
			this.textBoxStep.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxInt_Validating);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// textBoxChan
			// 
			resources.ApplyResources(this.textBoxChan, "textBoxChan");
			this.textBoxChan.Name = "textBoxChan";
			this.textBoxChan.Tag = "ChannelCount";
			this.textBoxChan.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxInt_Validating);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// FilePreviewDialog
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ControlBox = false;
			this.Controls.Add(this.groupBoxPreview);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.textBoxPreview);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FilePreviewDialog";
			this.Shown += new System.EventHandler(this.FilePreviewer_Shown);
			this.groupBoxPreview.ResumeLayout(false);
			this.groupBoxPreview.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.TextBox textBoxPreview;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBoxPreview;
		private System.Windows.Forms.CheckBox checkBoxDetail;
		private System.Windows.Forms.TextBox textBoxColumn;
		private System.Windows.Forms.Label labelColumn;
		private System.Windows.Forms.TextBox textBoxWidth;
		private System.Windows.Forms.Label labelWidth;
		private System.Windows.Forms.TextBox textBoxPos;
		private System.Windows.Forms.Label labelPos;
		private System.Windows.Forms.CheckBox checkBoxIgnoreFirst;
		private System.Windows.Forms.TextBox textBoxChanHeader;
		private System.Windows.Forms.Label labelChanHeader;
		private System.Windows.Forms.TextBox textBoxHeader;
		private System.Windows.Forms.Label labelFileHeader;
		private System.Windows.Forms.TextBox textBoxFactor;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBoxFreq;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxStep;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxChan;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkBoxLabel;
		private System.Windows.Forms.ComboBox comboBoxStructure;
		private System.Windows.Forms.Label labelStructure;
		private System.Windows.Forms.ToolTip toolTipPreview;
	}
}
