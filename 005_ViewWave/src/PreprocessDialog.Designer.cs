namespace ViewWave
{
    partial class PreprocessDialog
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent ()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreprocessDialog));
            this.checkBoxOffset = new System.Windows.Forms.CheckBox();
            this.labelOffset = new System.Windows.Forms.Label();
            this.textBoxOffset = new System.Windows.Forms.TextBox();
            this.textBoxFilterHigh = new System.Windows.Forms.TextBox();
            this.labelFilterHigh = new System.Windows.Forms.Label();
            this.checkBoxFilter = new System.Windows.Forms.CheckBox();
            this.textBoxFilterLow = new System.Windows.Forms.TextBox();
            this.textBoxRotate = new System.Windows.Forms.TextBox();
            this.labelRotate = new System.Windows.Forms.Label();
            this.checkBoxRotate = new System.Windows.Forms.CheckBox();
            this.textBoxMulti = new System.Windows.Forms.TextBox();
            this.labelMulti = new System.Windows.Forms.Label();
            this.checkBoxMulti = new System.Windows.Forms.CheckBox();
            this.textBoxTrimStart = new System.Windows.Forms.TextBox();
            this.labelTrimStart = new System.Windows.Forms.Label();
            this.textBoxTrimLength = new System.Windows.Forms.TextBox();
            this.labelTrimLength = new System.Windows.Forms.Label();
            this.checkBoxTrim = new System.Windows.Forms.CheckBox();
            this.checkBoxSelect = new System.Windows.Forms.CheckBox();
            this.checkBoxShowDialog = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxContFiles = new System.Windows.Forms.TextBox();
            this.labelContFiles = new System.Windows.Forms.Label();
            this.labelFilterLow = new System.Windows.Forms.Label();
            this.checkBoxInquireDb = new System.Windows.Forms.CheckBox();
            this.textBoxFilterOrder = new System.Windows.Forms.TextBox();
            this.labelFilterOrder = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxResample = new System.Windows.Forms.TextBox();
            this.checkBoxResample = new System.Windows.Forms.CheckBox();
            this.checkBoxAdjust = new System.Windows.Forms.CheckBox();
            this.checkBoxHasVelocity = new System.Windows.Forms.CheckBox();
            this.textBoxVelocityChannels = new System.Windows.Forms.TextBox();
            this.buttonFile = new System.Windows.Forms.Button();
            this.labelResample = new System.Windows.Forms.Label();
            this.labelVelocityChannels = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // checkBoxOffset
            // 
            resources.ApplyResources(this.checkBoxOffset, "checkBoxOffset");
            this.checkBoxOffset.Name = "checkBoxOffset";
            this.checkBoxOffset.Tag = "RemovesOffset";
            this.toolTip.SetToolTip(this.checkBoxOffset, resources.GetString("checkBoxOffset.ToolTip"));
            this.checkBoxOffset.UseVisualStyleBackColor = true;
            this.checkBoxOffset.CheckedChanged += new System.EventHandler(this.CheckBoxes_CheckedChanged);
            // 
            // labelOffset
            // 
            resources.ApplyResources(this.labelOffset, "labelOffset");
            this.labelOffset.Name = "labelOffset";
            // 
            // textBoxOffset
            // 
            resources.ApplyResources(this.textBoxOffset, "textBoxOffset");
            this.textBoxOffset.Name = "textBoxOffset";
            this.textBoxOffset.Tag = "TimeLengthOfOffset";
            this.toolTip.SetToolTip(this.textBoxOffset, resources.GetString("textBoxOffset.ToolTip"));
            this.textBoxOffset.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_Validating);
            // 
            // textBoxFilterHigh
            // 
            resources.ApplyResources(this.textBoxFilterHigh, "textBoxFilterHigh");
            this.textBoxFilterHigh.Name = "textBoxFilterHigh";
            this.textBoxFilterHigh.Tag = "HighcutFreq";
            this.toolTip.SetToolTip(this.textBoxFilterHigh, resources.GetString("textBoxFilterHigh.ToolTip"));
            this.textBoxFilterHigh.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_Validating);
            // 
            // labelFilterHigh
            // 
            resources.ApplyResources(this.labelFilterHigh, "labelFilterHigh");
            this.labelFilterHigh.Name = "labelFilterHigh";
            this.labelFilterHigh.Tag = "";
            // 
            // checkBoxFilter
            // 
            resources.ApplyResources(this.checkBoxFilter, "checkBoxFilter");
            this.checkBoxFilter.Name = "checkBoxFilter";
            this.checkBoxFilter.Tag = "UsesFilter";
            this.toolTip.SetToolTip(this.checkBoxFilter, resources.GetString("checkBoxFilter.ToolTip"));
            this.checkBoxFilter.UseVisualStyleBackColor = true;
            this.checkBoxFilter.CheckedChanged += new System.EventHandler(this.CheckBoxes_CheckedChanged);
            // 
            // textBoxFilterLow
            // 
            resources.ApplyResources(this.textBoxFilterLow, "textBoxFilterLow");
            this.textBoxFilterLow.Name = "textBoxFilterLow";
            this.textBoxFilterLow.Tag = "LowcutFreq";
            this.toolTip.SetToolTip(this.textBoxFilterLow, resources.GetString("textBoxFilterLow.ToolTip"));
            this.textBoxFilterLow.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_Validating);
            // 
            // textBoxRotate
            // 
            resources.ApplyResources(this.textBoxRotate, "textBoxRotate");
            this.textBoxRotate.Name = "textBoxRotate";
            this.textBoxRotate.Tag = "RotationalAngle";
            this.toolTip.SetToolTip(this.textBoxRotate, resources.GetString("textBoxRotate.ToolTip"));
            this.textBoxRotate.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_Validating);
            // 
            // labelRotate
            // 
            resources.ApplyResources(this.labelRotate, "labelRotate");
            this.labelRotate.Name = "labelRotate";
            // 
            // checkBoxRotate
            // 
            resources.ApplyResources(this.checkBoxRotate, "checkBoxRotate");
            this.checkBoxRotate.Name = "checkBoxRotate";
            this.checkBoxRotate.Tag = "RotatesWave";
            this.toolTip.SetToolTip(this.checkBoxRotate, resources.GetString("checkBoxRotate.ToolTip"));
            this.checkBoxRotate.UseVisualStyleBackColor = true;
            this.checkBoxRotate.CheckedChanged += new System.EventHandler(this.CheckBoxes_CheckedChanged);
            // 
            // textBoxMulti
            // 
            resources.ApplyResources(this.textBoxMulti, "textBoxMulti");
            this.textBoxMulti.Name = "textBoxMulti";
            this.textBoxMulti.Tag = "Multiplier";
            this.toolTip.SetToolTip(this.textBoxMulti, resources.GetString("textBoxMulti.ToolTip"));
            this.textBoxMulti.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxMulti_Validating);
            // 
            // labelMulti
            // 
            resources.ApplyResources(this.labelMulti, "labelMulti");
            this.labelMulti.Name = "labelMulti";
            // 
            // checkBoxMulti
            // 
            resources.ApplyResources(this.checkBoxMulti, "checkBoxMulti");
            this.checkBoxMulti.Name = "checkBoxMulti";
            this.checkBoxMulti.Tag = "MultipliesFactor";
            this.toolTip.SetToolTip(this.checkBoxMulti, resources.GetString("checkBoxMulti.ToolTip"));
            this.checkBoxMulti.UseVisualStyleBackColor = true;
            this.checkBoxMulti.CheckedChanged += new System.EventHandler(this.CheckBoxes_CheckedChanged);
            // 
            // textBoxTrimStart
            // 
            resources.ApplyResources(this.textBoxTrimStart, "textBoxTrimStart");
            this.textBoxTrimStart.Name = "textBoxTrimStart";
            this.textBoxTrimStart.Tag = "TrimmingStart";
            this.toolTip.SetToolTip(this.textBoxTrimStart, resources.GetString("textBoxTrimStart.ToolTip"));
            this.textBoxTrimStart.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_Validating);
            // 
            // labelTrimStart
            // 
            resources.ApplyResources(this.labelTrimStart, "labelTrimStart");
            this.labelTrimStart.Name = "labelTrimStart";
            this.labelTrimStart.Tag = "";
            // 
            // textBoxTrimLength
            // 
            resources.ApplyResources(this.textBoxTrimLength, "textBoxTrimLength");
            this.textBoxTrimLength.Name = "textBoxTrimLength";
            this.textBoxTrimLength.Tag = "TrimmingLength";
            this.toolTip.SetToolTip(this.textBoxTrimLength, resources.GetString("textBoxTrimLength.ToolTip"));
            this.textBoxTrimLength.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_Validating);
            // 
            // labelTrimLength
            // 
            resources.ApplyResources(this.labelTrimLength, "labelTrimLength");
            this.labelTrimLength.Name = "labelTrimLength";
            this.labelTrimLength.Tag = "";
            // 
            // checkBoxTrim
            // 
            resources.ApplyResources(this.checkBoxTrim, "checkBoxTrim");
            this.checkBoxTrim.Name = "checkBoxTrim";
            this.checkBoxTrim.Tag = "TrimsTime";
            this.toolTip.SetToolTip(this.checkBoxTrim, resources.GetString("checkBoxTrim.ToolTip"));
            this.checkBoxTrim.UseVisualStyleBackColor = true;
            this.checkBoxTrim.CheckedChanged += new System.EventHandler(this.CheckBoxes_CheckedChanged);
            // 
            // checkBoxSelect
            // 
            resources.ApplyResources(this.checkBoxSelect, "checkBoxSelect");
            this.checkBoxSelect.Name = "checkBoxSelect";
            this.checkBoxSelect.Tag = "SelectsChannel";
            this.toolTip.SetToolTip(this.checkBoxSelect, resources.GetString("checkBoxSelect.ToolTip"));
            this.checkBoxSelect.UseVisualStyleBackColor = true;
            this.checkBoxSelect.CheckedChanged += new System.EventHandler(this.CheckBoxes_CheckedChanged);
            // 
            // checkBoxShowDialog
            // 
            resources.ApplyResources(this.checkBoxShowDialog, "checkBoxShowDialog");
            this.checkBoxShowDialog.Name = "checkBoxShowDialog";
            this.checkBoxShowDialog.Tag = "ShowsDialog";
            this.toolTip.SetToolTip(this.checkBoxShowDialog, resources.GetString("checkBoxShowDialog.ToolTip"));
            this.checkBoxShowDialog.UseVisualStyleBackColor = true;
            this.checkBoxShowDialog.CheckedChanged += new System.EventHandler(this.CheckBoxes_CheckedChanged);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // textBoxContFiles
            // 
            resources.ApplyResources(this.textBoxContFiles, "textBoxContFiles");
            this.textBoxContFiles.Name = "textBoxContFiles";
            this.textBoxContFiles.Tag = "NumOfContinuousFiles";
            this.toolTip.SetToolTip(this.textBoxContFiles, resources.GetString("textBoxContFiles.ToolTip"));
            this.textBoxContFiles.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxInt_Validating);
            // 
            // labelContFiles
            // 
            resources.ApplyResources(this.labelContFiles, "labelContFiles");
            this.labelContFiles.Name = "labelContFiles";
            this.labelContFiles.Tag = "";
            // 
            // labelFilterLow
            // 
            resources.ApplyResources(this.labelFilterLow, "labelFilterLow");
            this.labelFilterLow.Name = "labelFilterLow";
            this.labelFilterLow.Tag = "";
            // 
            // checkBoxInquireDb
            // 
            resources.ApplyResources(this.checkBoxInquireDb, "checkBoxInquireDb");
            this.checkBoxInquireDb.Name = "checkBoxInquireDb";
            this.checkBoxInquireDb.Tag = "InquiresToDatabase";
            this.toolTip.SetToolTip(this.checkBoxInquireDb, resources.GetString("checkBoxInquireDb.ToolTip"));
            this.checkBoxInquireDb.UseVisualStyleBackColor = true;
            this.checkBoxInquireDb.CheckedChanged += new System.EventHandler(this.CheckBoxes_CheckedChanged);
            // 
            // textBoxFilterOrder
            // 
            resources.ApplyResources(this.textBoxFilterOrder, "textBoxFilterOrder");
            this.textBoxFilterOrder.Name = "textBoxFilterOrder";
            this.textBoxFilterOrder.Tag = "FilterOrder";
            this.toolTip.SetToolTip(this.textBoxFilterOrder, resources.GetString("textBoxFilterOrder.ToolTip"));
            this.textBoxFilterOrder.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxInt_Validating);
            // 
            // labelFilterOrder
            // 
            resources.ApplyResources(this.labelFilterOrder, "labelFilterOrder");
            this.labelFilterOrder.Name = "labelFilterOrder";
            this.labelFilterOrder.Tag = "";
            // 
            // textBoxResample
            // 
            resources.ApplyResources(this.textBoxResample, "textBoxResample");
            this.textBoxResample.Name = "textBoxResample";
            this.textBoxResample.Tag = "ResamplingFreq";
            this.toolTip.SetToolTip(this.textBoxResample, resources.GetString("textBoxResample.ToolTip"));
            this.textBoxResample.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxInt_Validating);
            // 
            // checkBoxResample
            // 
            resources.ApplyResources(this.checkBoxResample, "checkBoxResample");
            this.checkBoxResample.Name = "checkBoxResample";
            this.checkBoxResample.Tag = "ResamplesWave";
            this.toolTip.SetToolTip(this.checkBoxResample, resources.GetString("checkBoxResample.ToolTip"));
            this.checkBoxResample.UseVisualStyleBackColor = true;
            this.checkBoxResample.CheckedChanged += new System.EventHandler(this.CheckBoxes_CheckedChanged);
            // 
            // checkBoxAdjust
            // 
            resources.ApplyResources(this.checkBoxAdjust, "checkBoxAdjust");
            this.checkBoxAdjust.Name = "checkBoxAdjust";
            this.checkBoxAdjust.Tag = "AdjustsStartTime";
            this.toolTip.SetToolTip(this.checkBoxAdjust, resources.GetString("checkBoxAdjust.ToolTip"));
            this.checkBoxAdjust.UseVisualStyleBackColor = true;
            this.checkBoxAdjust.CheckedChanged += new System.EventHandler(this.CheckBoxes_CheckedChanged);
            // 
            // checkBoxHasVelocity
            // 
            resources.ApplyResources(this.checkBoxHasVelocity, "checkBoxHasVelocity");
            this.checkBoxHasVelocity.Name = "checkBoxHasVelocity";
            this.checkBoxHasVelocity.Tag = "HasVelocity";
            this.toolTip.SetToolTip(this.checkBoxHasVelocity, resources.GetString("checkBoxHasVelocity.ToolTip"));
            this.checkBoxHasVelocity.UseVisualStyleBackColor = true;
            this.checkBoxHasVelocity.CheckedChanged += new System.EventHandler(this.CheckBoxes_CheckedChanged);
            // 
            // textBoxVelocityChannels
            // 
            resources.ApplyResources(this.textBoxVelocityChannels, "textBoxVelocityChannels");
            this.textBoxVelocityChannels.Name = "textBoxVelocityChannels";
            this.textBoxVelocityChannels.Tag = "VelocityChannels";
            this.toolTip.SetToolTip(this.textBoxVelocityChannels, resources.GetString("textBoxVelocityChannels.ToolTip"));
            this.textBoxVelocityChannels.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxVelocityChannels_Validating);
            // 
            // buttonFile
            // 
            resources.ApplyResources(this.buttonFile, "buttonFile");
            this.buttonFile.Name = "buttonFile";
            this.buttonFile.UseVisualStyleBackColor = true;
            this.buttonFile.Click += new System.EventHandler(this.ButtonFile_Click);
            // 
            // labelResample
            // 
            resources.ApplyResources(this.labelResample, "labelResample");
            this.labelResample.Name = "labelResample";
            // 
            // labelVelocityChannels
            // 
            resources.ApplyResources(this.labelVelocityChannels, "labelVelocityChannels");
            this.labelVelocityChannels.Name = "labelVelocityChannels";
            // 
            // PreprocessDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.labelVelocityChannels);
            this.Controls.Add(this.textBoxVelocityChannels);
            this.Controls.Add(this.checkBoxHasVelocity);
            this.Controls.Add(this.checkBoxAdjust);
            this.Controls.Add(this.textBoxResample);
            this.Controls.Add(this.labelResample);
            this.Controls.Add(this.checkBoxResample);
            this.Controls.Add(this.buttonFile);
            this.Controls.Add(this.textBoxFilterOrder);
            this.Controls.Add(this.labelFilterOrder);
            this.Controls.Add(this.checkBoxInquireDb);
            this.Controls.Add(this.textBoxContFiles);
            this.Controls.Add(this.labelContFiles);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxShowDialog);
            this.Controls.Add(this.checkBoxSelect);
            this.Controls.Add(this.textBoxTrimStart);
            this.Controls.Add(this.labelTrimStart);
            this.Controls.Add(this.textBoxTrimLength);
            this.Controls.Add(this.labelTrimLength);
            this.Controls.Add(this.checkBoxTrim);
            this.Controls.Add(this.textBoxMulti);
            this.Controls.Add(this.labelMulti);
            this.Controls.Add(this.checkBoxMulti);
            this.Controls.Add(this.textBoxRotate);
            this.Controls.Add(this.labelRotate);
            this.Controls.Add(this.checkBoxRotate);
            this.Controls.Add(this.textBoxFilterLow);
            this.Controls.Add(this.labelFilterLow);
            this.Controls.Add(this.textBoxFilterHigh);
            this.Controls.Add(this.labelFilterHigh);
            this.Controls.Add(this.checkBoxFilter);
            this.Controls.Add(this.textBoxOffset);
            this.Controls.Add(this.labelOffset);
            this.Controls.Add(this.checkBoxOffset);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "PreprocessDialog";
            this.Shown += new System.EventHandler(this.PreprocessDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxOffset;
        private System.Windows.Forms.Label labelOffset;
        private System.Windows.Forms.TextBox textBoxOffset;
        private System.Windows.Forms.TextBox textBoxFilterHigh;
        private System.Windows.Forms.Label labelFilterHigh;
        private System.Windows.Forms.CheckBox checkBoxFilter;
        private System.Windows.Forms.TextBox textBoxFilterLow;
        private System.Windows.Forms.TextBox textBoxRotate;
        private System.Windows.Forms.Label labelRotate;
        private System.Windows.Forms.CheckBox checkBoxRotate;
        private System.Windows.Forms.TextBox textBoxMulti;
        private System.Windows.Forms.Label labelMulti;
        private System.Windows.Forms.CheckBox checkBoxMulti;
        private System.Windows.Forms.TextBox textBoxTrimStart;
        private System.Windows.Forms.Label labelTrimStart;
        private System.Windows.Forms.TextBox textBoxTrimLength;
        private System.Windows.Forms.Label labelTrimLength;
        private System.Windows.Forms.CheckBox checkBoxTrim;
        private System.Windows.Forms.CheckBox checkBoxSelect;
        private System.Windows.Forms.CheckBox checkBoxShowDialog;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBoxContFiles;
        private System.Windows.Forms.Label labelContFiles;
        private System.Windows.Forms.Label labelFilterLow;
        private System.Windows.Forms.CheckBox checkBoxInquireDb;
        private System.Windows.Forms.TextBox textBoxFilterOrder;
        private System.Windows.Forms.Label labelFilterOrder;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button buttonFile;
        private System.Windows.Forms.TextBox textBoxResample;
        private System.Windows.Forms.Label labelResample;
        private System.Windows.Forms.CheckBox checkBoxResample;
        private System.Windows.Forms.CheckBox checkBoxAdjust;
        private System.Windows.Forms.CheckBox checkBoxHasVelocity;
        private System.Windows.Forms.TextBox textBoxVelocityChannels;
        private System.Windows.Forms.Label labelVelocityChannels;
    }
}
