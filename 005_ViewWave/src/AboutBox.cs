/*
 * Shows a fixed-size About dialog. Its title, product label and version label are filled from the
 * assembly's name and version when it is constructed.
 */
namespace ViewWave
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using ViewWave.Properties;

    /// <summary>
    /// 「バージョン情報」ダイアログボックス
    /// </summary>
    public class AboutBox : Form
    {
        private IContainer components;
        private PictureBox PictureBoxIcon;
        private Label LabelProduct;
        private Label LabelVersion;
        private Button ButtonOK;

        public AboutBox()
        {
            this.InitializeComponent();
            // InitializeComponent must run first, because it creates the labels filled in below
            // and sets a placeholder caption that is then replaced.
            StartPosition = FormStartPosition.CenterParent;

            // 製品名とバージョンはアセンブリから取得する
            AssemblyName name = typeof(AboutBox).Assembly.GetName();
            this.Text = "About " + name.Name;
            this.LabelProduct.Text = name.Name;
            this.LabelVersion.Text = "Version " + name.Version.ToString();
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

        /// <summary>
        /// OK is both the accept and the cancel button, so Enter and Esc both close the dialog with
        /// DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.PictureBoxIcon = new PictureBox();
            this.LabelProduct = new Label();
            this.LabelVersion = new Label();
            this.ButtonOK = new Button();
            ((ISupportInitialize)this.PictureBoxIcon).BeginInit();
            base.SuspendLayout();
            this.PictureBoxIcon.Image = Resources.viewwave;
            this.PictureBoxIcon.Location = new Point(12, 12);
            this.PictureBoxIcon.Name = "PictureBoxIcon";
            this.PictureBoxIcon.Size = new Size(64, 64);
            this.PictureBoxIcon.SizeMode = PictureBoxSizeMode.Zoom;
            this.PictureBoxIcon.TabStop = false;
            this.LabelProduct.Font = new Font(this.Font.FontFamily, 14f, FontStyle.Bold);
            this.LabelProduct.Location = new Point(90, 14);
            this.LabelProduct.Name = "LabelProduct";
            this.LabelProduct.Size = new Size(200, 28);
            this.LabelVersion.Location = new Point(92, 50);
            this.LabelVersion.Name = "LabelVersion";
            this.LabelVersion.Size = new Size(198, 20);
            this.ButtonOK.DialogResult = DialogResult.OK;
            this.ButtonOK.Location = new Point(215, 88);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new Size(75, 25);
            this.ButtonOK.TabIndex = 0;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            base.AcceptButton = this.ButtonOK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.ButtonOK;
            // A caption set after ClientSize would take its height from the client area on Mono
            base.Text = "About";
            base.ClientSize = new Size(302, 125);
            base.ControlBox = false;
            base.Controls.Add(this.ButtonOK);
            base.Controls.Add(this.LabelVersion);
            base.Controls.Add(this.LabelProduct);
            base.Controls.Add(this.PictureBoxIcon);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "AboutBox";
            base.ShowInTaskbar = false;
            ((ISupportInitialize)this.PictureBoxIcon).EndInit();
            base.ResumeLayout(false);
        }
    }
}
