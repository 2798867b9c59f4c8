/*
 * Modal about dialog with four public labels (name, version and two links) that callers fill after
 * construction and tests read back. The OK button carries DialogResult.OK and closes the form, and
 * as AcceptButton it also answers Enter. Dispose releases the component container along with the
 * form.
 */
using System;
using System.Windows.Forms;

namespace DialogKits
{
    public class VersionInfo : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btn_ok;

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Label AppName;
        public System.Windows.Forms.Label ver_disp;
        public System.Windows.Forms.LinkLabel HomeLink;
        public System.Windows.Forms.LinkLabel ThanksLink;

        public VersionInfo()
        {
            // Windows フォーム デザイナ サポートに必要です。
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.AppName = new System.Windows.Forms.Label();
            this.ver_disp = new System.Windows.Forms.Label();
            this.HomeLink = new System.Windows.Forms.LinkLabel();
            this.ThanksLink = new System.Windows.Forms.LinkLabel();
            this.btn_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // AppName
            // 
            this.AppName.AutoSize = true;
            this.AppName.Location = new System.Drawing.Point(12, 15);
            this.AppName.Name = "AppName";
            this.AppName.Size = new System.Drawing.Size(59, 12);
            this.AppName.TabIndex = 0;
            this.AppName.Text = "<AppName>";
            // 
            // ver_disp
            // 
            this.ver_disp.AutoSize = true;
            this.ver_disp.Location = new System.Drawing.Point(12, 37);
            this.ver_disp.Name = "ver_disp";
            this.ver_disp.Size = new System.Drawing.Size(53, 12);
            this.ver_disp.TabIndex = 1;
            this.ver_disp.Text = "<Version>";
            // 
            // HomeLink
            // 
            this.HomeLink.AutoSize = true;
            this.HomeLink.Location = new System.Drawing.Point(12, 59);
            this.HomeLink.Name = "HomeLink";
            this.HomeLink.Size = new System.Drawing.Size(61, 12);
            this.HomeLink.TabIndex = 2;
            this.HomeLink.TabStop = true;
            this.HomeLink.Text = "<HomeLink>";
            // 
            // ThanksLink
            // 
            this.ThanksLink.AutoSize = true;
            this.ThanksLink.Location = new System.Drawing.Point(12, 81);
            this.ThanksLink.Name = "ThanksLink";
            this.ThanksLink.Size = new System.Drawing.Size(67, 12);
            this.ThanksLink.TabIndex = 3;
            this.ThanksLink.TabStop = true;
            this.ThanksLink.Text = "<ThanksLink>";
            // 
            // btn_ok
            // 
            this.btn_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_ok.Location = new System.Drawing.Point(252, 104);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 4;
            this.btn_ok.Text = "OK";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // VersionInfo
            // 
            this.AcceptButton = this.btn_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 135);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.ThanksLink);
            this.Controls.Add(this.HomeLink);
            this.Controls.Add(this.ver_disp);
            this.Controls.Add(this.AppName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VersionInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "バージョン情報";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
