/*
 * Modeless read-only text window: Show(owner, text) puts the text into a docked, multiline,
 * monospace box with no wrapping or selection and opens the window over its owner.
 */
namespace ViewWave
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 記録の情報やピーク値などの文字列を表示するモードレスウィンドウ。閉じると破棄される
    /// </summary>
    public class TextViewer : Form
    {
        private IContainer components;
        private TextBox TextBoxText;

        public TextViewer()
        {
            this.InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// 所有者を指定して，文字列を表示する
        /// </summary>
        public void Show(IWin32Window owner, string text)
        {
            this.TextBoxText.Text = text;
            // 全選択の状態で表示しない
            this.TextBoxText.Select(0, 0);
            // Show, not ShowDialog, so the caller carries on; a form shown this way is disposed
            // when it closes, so each text needs a new instance.
            this.Show(owner);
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
            this.TextBoxText = new TextBox();
            base.SuspendLayout();
            this.TextBoxText.BackColor = SystemColors.Window;
            this.TextBoxText.Dock = DockStyle.Fill;
            this.TextBoxText.Font = new Font(FontFamily.GenericMonospace, 9f);
            this.TextBoxText.Multiline = true;
            this.TextBoxText.Name = "TextBoxText";
            this.TextBoxText.ReadOnly = true;
            this.TextBoxText.ScrollBars = ScrollBars.Both;
            this.TextBoxText.TabIndex = 0;
            this.TextBoxText.WordWrap = false;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(480, 360);
            base.Controls.Add(this.TextBoxText);
            base.Name = "TextViewer";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.ResumeLayout(false);
        }
    }
}
