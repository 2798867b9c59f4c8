/*
 * Wraps common Windows Forms dialogs behind static helpers that each build a dialog, copy the
 * caller's strings into it, show it modally, read the result only on OK, then dispose it. The
 * text, file and folder helpers return an empty string when the user dismisses the dialog any
 * other way. InputBox supplies the text prompt, and its OK button carries DialogResult.OK so that
 * pressing it tells ShowInputBox the input was accepted.
 */
using System;
using System.Windows.Forms;

namespace DialogKits
{
    public static class DialogKit
    {
        public static string ShowInputBox(string InputTitle, string InputDesp, string InputValue)
        {
            InputBox ib = new InputBox();
            ib.Text = InputTitle;
            ib.InputDesp.Text = InputDesp;
            ib.InputValue.Text = InputValue;
            string sRet = "";
            // Closing the form from its title bar gives Cancel, so "" comes back even if text was
            // typed.
            if (ib.ShowDialog() == DialogResult.OK)
                sRet = ib.InputValue.Text;

            // The typed text is read before this call, while the form and its controls still
            // exist.
            ib.Dispose();
            return sRet;
        }

        public static string ShowFileDialog(string Title, string Filter, string defaultExt)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = Title;
            ofd.Filter = Filter;
            ofd.DefaultExt = defaultExt;
            string sRet = "";
            if (ofd.ShowDialog() == DialogResult.OK)
                sRet = ofd.FileName;
            ofd.Dispose();
            return sRet;
        }

        /// <summary>
        /// ディレクトリ選択ダイアログを表示、選択された場合はそのディレクトリを返す
        /// </summary>
        /// <param name="Desc">指示用テキスト</param>
        /// <returns>ディレクトリ</returns>
        public static string ShowDirectoryDialog(string Desc)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = Desc;

            string sRet = "";
            // Same rule as the other helpers: any result other than OK leaves the empty string.
            if (dlg.ShowDialog() == DialogResult.OK)
                sRet = dlg.SelectedPath;
            dlg.Dispose();
            return sRet;
        }

        /// <summary>
        /// SaveFileダイアログ
        /// </summary>
        public static string ShowSaveFileDialog(string Title, string Filter, string defaultExt)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = Title;
            sfd.Filter = Filter;
            sfd.DefaultExt = defaultExt;
            string sRet = "";
            if (sfd.ShowDialog() == DialogResult.OK)
                sRet = sfd.FileName;
            sfd.Dispose();
            return sRet;
        }

        public static void ShowVersionInfo(string sAppName, string sVersion, string sHomeLink, string sThanksLink)
        {
            VersionInfo vi = new VersionInfo();
            vi.AppName.Text = sAppName;
            vi.ver_disp.Text = sVersion;
            vi.HomeLink.Text = sHomeLink;
            vi.ThanksLink.Text = sThanksLink;

            // The result is ignored because this dialog only displays information.
            vi.ShowDialog();
            vi.Dispose();
        }
    } //class DialogKit

    public class InputBox : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btn_ok;

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Label InputDesp;
        public System.Windows.Forms.TextBox InputValue;

        public InputBox()
        {
            // Windows フォーム デザイナ サポートに必要です。
            InitializeComponent();
        }

		/// <summary>
		/// Components are released only on an explicit Dispose, not on the finalizer path; the null
		/// check covers a container that was never created.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent() {
            this.InputValue = new System.Windows.Forms.TextBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.InputDesp = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // InputValue
            // 
            this.InputValue.Location = new System.Drawing.Point(12, 91);
            this.InputValue.Name = "InputValue";
            this.InputValue.Size = new System.Drawing.Size(315, 19);
            this.InputValue.TabIndex = 0;
            // 
            // btn_ok
            // 
            this.btn_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_ok.Location = new System.Drawing.Point(252, 116);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 1;
            this.btn_ok.Text = "OK";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // InputDesp
            // 
            this.InputDesp.AutoSize = true;
            this.InputDesp.Location = new System.Drawing.Point(10, 22);
            this.InputDesp.Name = "InputDesp";
            this.InputDesp.Size = new System.Drawing.Size(71, 12);
            this.InputDesp.TabIndex = 2;
            this.InputDesp.Text = "<InputValue>";
            // 
            // InputBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 147);
            this.Controls.Add(this.InputDesp);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.InputValue);
            this.MaximizeBox = false;
            this.Name = "InputBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "InputBox";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// By the time this runs, the button has already set DialogResult to OK, so closing still
        /// reports success.
        /// </summary>
        private void btn_ok_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
