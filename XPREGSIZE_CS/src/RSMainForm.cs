/*
 * Measures the size of registry hive files on disk, shows it in KB or MB, and compares it with
 * earlier KB readings saved as one CSV file per day. The sizes flow from RegSize_Byte through
 * RegSize_KB or RegSize_MB into RegSize_Format, and MakeResultList shows them in a list and a text
 * block. RegSize_KB also stores the unformatted KB values in NonFormatData, which SaveCSV writes
 * out and the comparison handler subtracts saved values from. Options live in Settings.ini; they
 * are read on load and written back when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Management;
using System.Windows.Forms;
using System.Reflection;
using DialogKits;
using Microsoft.Win32;
using INI_Librarys;

namespace XPREGSIZE_CS
{
    public class RSMainForm : Form
    {
        #region コンポーネント宣言
        private IContainer components;
        private MenuStrip MenuBar;
        private ToolStripMenuItem ファイルFToolStripMenuItem;
        private ToolStripMenuItem 測定結果保存テキストToolStripMenuItem;
        private ToolStripMenuItem 比較データ保存ToolStripMenuItem;
        private ToolStripMenuItem 終了ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem オプションOToolStripMenuItem;
        private ToolStripMenuItem 終了時に比較データ保存ToolStripMenuItem;
        private ToolStripMenuItem ヘルプHToolStripMenuItem;
        private ToolStripMenuItem ヘルプToolStripMenuItem;
        private ToolStripMenuItem バージョン情報ToolStripMenuItem;
        private ToolStrip toolStrip1;
        private ToolStripButton btn_kb;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btn_mb;
        private ToolStripSeparator toolStripSeparator3;
        private GroupBox groupBox1;
        private ListView Result_List;
        private GroupBox groupBox2;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private TextBox Result_Text;
        private Panel panel1;
        private Panel panel2;
        private GroupBox groupBox3;
        private ListView Result_Diff_List;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ToolStripLabel OS_Ver;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripComboBox DiffFileSelectBox;
        private ToolStripMenuItem 数値は右寄せToolStripMenuItem;
        private ToolStripButton btn_update;
        private ColumnHeader columnHeader7;
        #endregion

        /// <summary>
        /// Disposes the designer container, which holds components that are not child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu, the toolbar and the three result panes. Fill-docked panel2 is added to
        /// Controls first so that it takes only the space left after the menu, toolbar and left
        /// panel have docked. Both list views have scrolling turned off, so their nine rows must
        /// fit in the fixed window size.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RSMainForm));
            this.MenuBar = new MenuStrip();
            this.ファイルFToolStripMenuItem = new ToolStripMenuItem();
            this.測定結果保存テキストToolStripMenuItem = new ToolStripMenuItem();
            this.比較データ保存ToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.終了ToolStripMenuItem = new ToolStripMenuItem();
            this.オプションOToolStripMenuItem = new ToolStripMenuItem();
            this.終了時に比較データ保存ToolStripMenuItem = new ToolStripMenuItem();
            this.数値は右寄せToolStripMenuItem = new ToolStripMenuItem();
            this.ヘルプHToolStripMenuItem = new ToolStripMenuItem();
            this.ヘルプToolStripMenuItem = new ToolStripMenuItem();
            this.バージョン情報ToolStripMenuItem = new ToolStripMenuItem();
            this.toolStrip1 = new ToolStrip();
            this.btn_kb = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.btn_mb = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.OS_Ver = new ToolStripLabel();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.btn_update = new ToolStripButton();
            this.DiffFileSelectBox = new ToolStripComboBox();
            this.groupBox1 = new GroupBox();
            this.Result_List = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.groupBox2 = new GroupBox();
            this.Result_Text = new TextBox();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.groupBox3 = new GroupBox();
            this.Result_Diff_List = new ListView();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader7 = new ColumnHeader();
            this.MenuBar.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // MenuBar
            // 
            this.MenuBar.Items.AddRange(new ToolStripItem[] {
                this.ファイルFToolStripMenuItem,
                this.オプションOToolStripMenuItem,
                this.ヘルプHToolStripMenuItem});
            this.MenuBar.Location = new Point(0, 0);
            this.MenuBar.Name = "MenuBar";
            this.MenuBar.Size = new Size(712, 24);
            this.MenuBar.TabIndex = 0;
            this.MenuBar.Text = "menuStrip1";
            // 
            // ファイルFToolStripMenuItem
            // 
            this.ファイルFToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.測定結果保存テキストToolStripMenuItem,
                this.比較データ保存ToolStripMenuItem,
                this.toolStripSeparator1,
                this.終了ToolStripMenuItem});
            this.ファイルFToolStripMenuItem.Name = "ファイルFToolStripMenuItem";
            this.ファイルFToolStripMenuItem.Size = new Size(61, 20);
            this.ファイルFToolStripMenuItem.Text = "ファイル(&F)";
            // 
            // 測定結果保存テキストToolStripMenuItem
            // 
            this.測定結果保存テキストToolStripMenuItem.Name = "測定結果保存テキストToolStripMenuItem";
            this.測定結果保存テキストToolStripMenuItem.Size = new Size(179, 22);
            this.測定結果保存テキストToolStripMenuItem.Text = "測定結果保存(テキスト)";
            this.測定結果保存テキストToolStripMenuItem.Click += new EventHandler(this.測定結果保存テキストToolStripMenuItem_Click);
            // 
            // 比較データ保存ToolStripMenuItem
            // 
            this.比較データ保存ToolStripMenuItem.Name = "比較データ保存ToolStripMenuItem";
            this.比較データ保存ToolStripMenuItem.Size = new Size(179, 22);
            this.比較データ保存ToolStripMenuItem.Text = "比較データ保存";
            this.比較データ保存ToolStripMenuItem.Click += new EventHandler(this.比較データ保存ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(176, 6);
            // 
            // 終了ToolStripMenuItem
            // 
            this.終了ToolStripMenuItem.Name = "終了ToolStripMenuItem";
            this.終了ToolStripMenuItem.Size = new Size(179, 22);
            this.終了ToolStripMenuItem.Text = "終了";
            this.終了ToolStripMenuItem.Click += new EventHandler(this.終了ToolStripMenuItem_Click);
            // 
            // オプションOToolStripMenuItem
            // 
            this.オプションOToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.終了時に比較データ保存ToolStripMenuItem,
                this.数値は右寄せToolStripMenuItem});
            this.オプションOToolStripMenuItem.Name = "オプションOToolStripMenuItem";
            this.オプションOToolStripMenuItem.Size = new Size(72, 20);
            this.オプションOToolStripMenuItem.Text = "オプション(&O)";
            // 
            // 終了時に比較データ保存ToolStripMenuItem
            // 
            this.終了時に比較データ保存ToolStripMenuItem.Name = "終了時に比較データ保存ToolStripMenuItem";
            this.終了時に比較データ保存ToolStripMenuItem.Size = new Size(186, 22);
            this.終了時に比較データ保存ToolStripMenuItem.Text = "終了時に比較データ保存";
            this.終了時に比較データ保存ToolStripMenuItem.Click += new EventHandler(this.終了時に比較データ保存ToolStripMenuItem_Click);
            // 
            // 数値は右寄せToolStripMenuItem
            // 
            this.数値は右寄せToolStripMenuItem.Name = "数値は右寄せToolStripMenuItem";
            this.数値は右寄せToolStripMenuItem.Size = new Size(186, 22);
            this.数値は右寄せToolStripMenuItem.Text = "数値は右寄せ";
            this.数値は右寄せToolStripMenuItem.Click += new EventHandler(this.数値は右寄せToolStripMenuItem_Click);
            // 
            // ヘルプHToolStripMenuItem
            // 
            this.ヘルプHToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.ヘルプToolStripMenuItem,
                this.バージョン情報ToolStripMenuItem});
            this.ヘルプHToolStripMenuItem.Name = "ヘルプHToolStripMenuItem";
            this.ヘルプHToolStripMenuItem.Size = new Size(58, 20);
            this.ヘルプHToolStripMenuItem.Text = "ヘルプ(&H)";
            // 
            // ヘルプToolStripMenuItem
            // 
            this.ヘルプToolStripMenuItem.Name = "ヘルプToolStripMenuItem";
            this.ヘルプToolStripMenuItem.Size = new Size(152, 22);
            this.ヘルプToolStripMenuItem.Text = "ヘルプ";
            this.ヘルプToolStripMenuItem.Click += new EventHandler(this.ヘルプToolStripMenuItem_Click);
            // 
            // バージョン情報ToolStripMenuItem
            // 
            this.バージョン情報ToolStripMenuItem.Name = "バージョン情報ToolStripMenuItem";
            this.バージョン情報ToolStripMenuItem.Size = new Size(152, 22);
            this.バージョン情報ToolStripMenuItem.Text = "バージョン情報";
            this.バージョン情報ToolStripMenuItem.Click += new EventHandler(this.バージョン情報ToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.btn_kb,
                this.toolStripSeparator2,
                this.btn_mb,
                this.toolStripSeparator3,
                this.OS_Ver,
                this.toolStripSeparator5,
                this.btn_update,
                this.DiffFileSelectBox});
            this.toolStrip1.Location = new Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(712, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btn_kb
            // 
            this.btn_kb.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btn_kb.Image = (Image)resources.GetObject("btn_kb.Image");
            this.btn_kb.ImageTransparentColor = Color.Magenta;
            this.btn_kb.Name = "btn_kb";
            this.btn_kb.Size = new Size(47, 22);
            this.btn_kb.Text = "KB表示";
            this.btn_kb.Click += new EventHandler(this.btn_kb_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // btn_mb
            // 
            this.btn_mb.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btn_mb.Image = (Image)resources.GetObject("btn_mb.Image");
            this.btn_mb.ImageTransparentColor = Color.Magenta;
            this.btn_mb.Name = "btn_mb";
            this.btn_mb.Size = new Size(48, 22);
            this.btn_mb.Text = "MB表示";
            this.btn_mb.Click += new EventHandler(this.btn_mb_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 25);
            // 
            // OS_Ver
            // 
            this.OS_Ver.AutoSize = false;
            this.OS_Ver.Name = "OS_Ver";
            this.OS_Ver.Size = new Size(180, 22);
            this.OS_Ver.Text = "<<OS_Version>>";
            this.OS_Ver.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(6, 25);
            // 
            // btn_update
            // 
            this.btn_update.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btn_update.Image = (Image)resources.GetObject("btn_update.Image");
            this.btn_update.ImageTransparentColor = Color.Magenta;
            this.btn_update.Name = "btn_update";
            this.btn_update.Size = new Size(23, 22);
            this.btn_update.Text = "更新";
            this.btn_update.Click += new EventHandler(this.btn_update_Click);
            // 
            // DiffFileSelectBox
            // 
            this.DiffFileSelectBox.ForeColor = Color.DarkGray;
            this.DiffFileSelectBox.Name = "DiffFileSelectBox";
            this.DiffFileSelectBox.Size = new Size(140, 25);
            this.DiffFileSelectBox.Text = "比較データ";
            this.DiffFileSelectBox.DropDown += new EventHandler(this.DiffFileSelectBox_DropDown);
            this.DiffFileSelectBox.DropDownClosed += new EventHandler(this.DiffFileSelectBox_DropDownClosed);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Result_List);
            this.groupBox1.Dock = DockStyle.Top;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(297, 215);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "測定結果";
            // 
            // Result_List
            // 
            this.Result_List.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader2,
                this.columnHeader3});
            this.Result_List.Dock = DockStyle.Fill;
            this.Result_List.Font = new Font("ＭＳ ゴシック", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Result_List.FullRowSelect = true;
            this.Result_List.GridLines = true;
            this.Result_List.Location = new Point(3, 15);
            this.Result_List.Name = "Result_List";
            this.Result_List.Scrollable = false;
            this.Result_List.Size = new Size(291, 197);
            this.Result_List.TabIndex = 0;
            this.Result_List.UseCompatibleStateImageBehavior = false;
            this.Result_List.View = View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "レジストリ項目";
            this.columnHeader1.Width = 123;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "サイズ";
            this.columnHeader2.Width = 106;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "単位";
            this.columnHeader3.Width = 54;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.Result_Text);
            this.groupBox2.Dock = DockStyle.Fill;
            this.groupBox2.Location = new Point(0, 215);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(297, 134);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "テキスト出力";
            // 
            // Result_Text
            // 
            this.Result_Text.BackColor = SystemColors.Control;
            this.Result_Text.Dock = DockStyle.Fill;
            this.Result_Text.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Result_Text.Location = new Point(3, 15);
            this.Result_Text.Multiline = true;
            this.Result_Text.Name = "Result_Text";
            this.Result_Text.ReadOnly = true;
            this.Result_Text.ScrollBars = ScrollBars.Vertical;
            this.Result_Text.Size = new Size(291, 116);
            this.Result_Text.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = DockStyle.Left;
            this.panel1.Location = new Point(0, 49);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(297, 349);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox3);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(297, 49);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(415, 349);
            this.panel2.TabIndex = 4;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.Result_Diff_List);
            this.groupBox3.Dock = DockStyle.Fill;
            this.groupBox3.Location = new Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(415, 349);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "比較結果";
            // 
            // Result_Diff_List
            // 
            this.Result_Diff_List.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader4,
                this.columnHeader5,
                this.columnHeader6,
                this.columnHeader7});
            this.Result_Diff_List.Dock = DockStyle.Fill;
            this.Result_Diff_List.Font = new Font("ＭＳ ゴシック", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Result_Diff_List.FullRowSelect = true;
            this.Result_Diff_List.GridLines = true;
            this.Result_Diff_List.Location = new Point(3, 15);
            this.Result_Diff_List.Name = "Result_Diff_List";
            this.Result_Diff_List.Scrollable = false;
            this.Result_Diff_List.Size = new Size(409, 331);
            this.Result_Diff_List.TabIndex = 0;
            this.Result_Diff_List.UseCompatibleStateImageBehavior = false;
            this.Result_Diff_List.View = View.Details;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "レジストリ項目";
            this.columnHeader4.Width = 128;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "増減値";
            this.columnHeader5.Width = 104;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "単位";
            this.columnHeader6.Width = 53;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "概要";
            this.columnHeader7.Width = 120;
            // 
            // RSMainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(712, 398);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.MenuBar);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.MenuBar;
            this.MaximizeBox = false;
            this.Name = "RSMainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "XPREGSIZE";
            this.Load += new EventHandler(this.RSMainForm_Load);
            this.FormClosing += new FormClosingEventHandler(this.RSMainForm_FormClosing);
            this.MenuBar.ResumeLayout(false);
            this.MenuBar.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The index of each entry is fixed across the form: 0 to 5 are hive files under config, 6
        /// is NTUSER, 7 is UsrClass and 8 is the total. The trailing full-width spaces pad the
        /// labels for the text output, and Trim removes them again before they are used as file
        /// names.
        /// </summary>
        string[] REG_Items = { "Default 　", "SAM 　　　", "SECURITY　", "Software　", "System　　", "UserDiff　", "NTUSER　　", "UsrClass　", "合計サイズ" };
        /// <summary>
        /// Path of the options file, which sits next to the executable.
        /// </summary>
        string INIFileName = Application.StartupPath + "\\Settings.ini";
        /// <summary>
        /// Latest KB values before formatting, in REG_Items order. RegSize_KB replaces this array,
        /// and SaveCSV and the comparison read it.
        /// </summary>
        decimal[] NonFormatData = new decimal[9];

        public RSMainForm()
        {
            InitializeComponent();
        }

        #region レジストリのサイズを計算し、
        #region byteで返す
        /// <summary>
        /// Returns nine byte counts. A file that does not exist adds 0. The total at index 8 is
        /// summed inside the same ascending loop, so it only works because indexes 6 and 7 are
        /// filled before it.
        /// </summary>
        private decimal[] RegSize_Byte()
        {
            // システムディレクトリ取得
            string BaseSystemDir = Environment.SystemDirectory;

            // ドキュメントディレクトリ取得
            string BaseProfileDir = Environment.GetEnvironmentVariable("SystemDrive") + "\\" + "Documents and Settings";

            decimal[] result = new decimal[9];
            for (int i = 0; i < REG_Items.Length; i++)
            {
                // The first six labels, once trimmed, are used directly as file names under the
                // system config folder.
                if (i <= 5)
                {
                    FileInfo hive = new FileInfo(BaseSystemDir + @"\config\" + REG_Items[i].Trim());
                    if (hive.Exists)
                    {
                        result[i] = hive.Length;
                    }
                }
                else if (i == (result.Length - 1))
                {
                    // Adds indexes 0 to 7; the total itself is not included.
                    for (int k = 0; k < (result.Length - 1); k++)
                    {
                        result[i] += result[k];
                    }
                }
                else if (i == 6)
                {
                    // NTUSER
                    long _NTUSER = 0;
                    // Takes every subfolder of Documents and Settings as a profile and adds up
                    // each NTUSER.DAT it finds.
                    string[] UserProfiles = Directory.GetDirectories(BaseProfileDir);
                    foreach (string Item in UserProfiles)
                    {
                        FileInfo NTUSER = new FileInfo(Item + @"\NTUSER.DAT");
                        if (NTUSER.Exists)
                        {
                            _NTUSER += NTUSER.Length;
                        }
                    }
                    result[i] = _NTUSER;

                }
                else if (i == 7)
                {
                    //UsrClass
                    string[] UsrClass = { BaseProfileDir + @"\LocalService\Local Settings\Application Data\Microsoft\Windows\UsrClass.dat",
                                          BaseProfileDir + @"\NetworkService\Local Settings\Application Data\Microsoft\Windows\UsrClass.dat",
                                          BaseProfileDir + "\\" + Environment.UserName + @"\Local Settings\Application Data\Microsoft\Windows\UsrClass.dat"};
                    // Only three UsrClass.dat paths are checked: the two service profiles and the
                    // current user.
                    long _UsrClass = 0;
                    foreach (string Reg in UsrClass)
                    {
                        FileInfo hive = new FileInfo(Reg);
                        if (hive.Exists)
                        {
                            _UsrClass += hive.Length;
                        }
                    }
                    result[i] = _UsrClass;
                }
            }
            return result;
        }
        #endregion
        #region KBで返す
        /// <summary>
        /// Divides by 1000, not 1024; 262144 bytes becomes 262.144 and is shown as "262".
        /// </summary>
        private string[] RegSize_KB()
        {
            decimal[] rsize = RegSize_Byte();
            for (int i = 0; i < rsize.Length; i++)
            {
                rsize[i] = rsize[i] / 1000;
            }
            
            //比較用データに保存
            NonFormatData = rsize;
            
            // Zero decimals, so each value is rounded to a whole number in the display, while
            // NonFormatData keeps the fractions.
            return RegSize_Format(rsize, 0);
        }
        #endregion
        #region MBで返す
        /// <summary>
        /// Divides by 1000 twice, so 5242880 bytes becomes 5.24288 and is shown as "5.24". This
        /// path does not touch NonFormatData.
        /// </summary>
        private string[] RegSize_MB()
        {
            decimal[] rsize = RegSize_Byte();
            for (int i = 0; i < rsize.Length; i++)
            {
                rsize[i] = rsize[i] / 1000;
                rsize[i] = rsize[i] / 1000;
            }
            return RegSize_Format(rsize, 2);
        }
        #endregion
        #region フォーマット変換
        /// <summary>
        /// A new NumberFormatInfo has culture-neutral separators, so the "N" format gives a comma
        /// every three digits and a point before DPoint decimals; 1234.567 with DPoint 0 gives
        /// "1,235".
        /// </summary>
        private string[] RegSize_Format(decimal[] values, int DPoint)
        {
            string[] result = new string[9];
            NumberFormatInfo nf = new NumberFormatInfo();
            nf.NumberDecimalDigits = DPoint;

            for (int i = 0; i < values.Length; i++)
            {
                result[i] = values[i].ToString("N", nf);
            }
            return result;
        }
        #endregion
        #endregion

        /// <summary>
        /// Rebuilds both the list view and the text output from nine preformatted sizes. The header
        /// of the text output is taken from OS_Ver as it reads at the time of the call.
        /// </summary>
        private void MakeResultList(string[] RegSize, string Unit)
        {
            Result_List.Items.Clear();
            Result_Text.Clear();
            Result_Text.Text = OS_Ver.Text + "\r\n---------------------------------------------------------\r\n";

            for (int i = 0; i < REG_Items.Length; i++)
            {
                ListViewItem Item = new ListViewItem();
                Item.Text = REG_Items[i];
                Item.SubItems.Add(RegSize[i]);
                Item.SubItems.Add(Unit);

                // Highlights the total row.
                if (i == 8)
                {
                    Item.BackColor = Color.BlanchedAlmond;
                }

                this.Result_List.Items.Add(Item);

                this.Result_Text.Text += REG_Items[i] + "　　　" + RegSize[i] + " " + Unit + "\r\n";
            }
        }

        private void RSMainForm_Load(object sender, EventArgs e)
        {
            #region INIファイルから設定を呼び出し
            // The INI values are passed to bool.Parse, so a value that is not "True" or "False"
            // throws here. AutoSave defaults to on and AlignRight to off.
            終了時に比較データ保存ToolStripMenuItem.Checked = bool.Parse(INI_Library.ReadINI_String("Options", "AutoSave", "true", 16, INIFileName));
            数値は右寄せToolStripMenuItem.Checked = bool.Parse(INI_Library.ReadINI_String("Options", "AlignRight", "false", 16, INIFileName));
            if (数値は右寄せToolStripMenuItem.Checked)
            {
                Result_List.Columns[1].TextAlign = HorizontalAlignment.Right;
                Result_Diff_List.Columns[1].TextAlign = HorizontalAlignment.Right;
            }
            #endregion

            //コンボボックス更新処理を呼び出し
            btn_update.PerformClick();

            //OS情報を取得
            try
            {
                // Queries WMI for the OS name. If the query throws, the label keeps its
                // placeholder and a message is shown instead.
                ManagementClass CmptManageCls = new ManagementClass("Win32_OperatingSystem");
                ManagementObjectCollection mocl = CmptManageCls.GetInstances();
                foreach (ManagementObject mo in mocl)
                {
                    OS_Ver.Text = mo["Caption"].ToString();
                }

                //サービスパック導入の場合
                OS_Ver.Text += "[" + Environment.OSVersion.ServicePack + "]";
            }
            catch
            {
                MessageBox.Show("WMIがインストールされていないためOSの情報は取得できません", this.Text);
            }

            //最初はKB表示にしておく
            btn_kb.PerformClick();
        }

        /// <summary>
        /// Switching to KB also refreshes NonFormatData, since it calls RegSize_KB.
        /// </summary>
        private void btn_kb_Click(object sender, EventArgs e)
        {
            MakeResultList(RegSize_KB(), "KB");
        }

        /// <summary>
        /// Shows MB values without changing the stored KB values used for saving and comparing.
        /// </summary>
        private void btn_mb_Click(object sender, EventArgs e)
        {
            MakeResultList(RegSize_MB(), "MB");
        }

        /// <summary>
        /// Settings are written before the optional save, and SaveCSV uses the last KB measurement,
        /// not the current display.
        /// </summary>
        private void RSMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            INI_Library.WriteINI("Options", "AutoSave", 終了時に比較データ保存ToolStripMenuItem.Checked.ToString(), INIFileName);
            INI_Library.WriteINI("Options", "AlignRight", 数値は右寄せToolStripMenuItem.Checked.ToString(), INIFileName);

            if (終了時に比較データ保存ToolStripMenuItem.Checked)
            {
                SaveCSV();
            }
        }

        /// <summary>
        /// Writes the nine NonFormatData values as one comma-separated line to a file named after
        /// today's date, so only one comparison file exists per day. If the user declines to
        /// overwrite an existing file, nothing is written.
        /// </summary>
        private void SaveCSV()
        {
            string csvs = "";
            foreach (decimal value in NonFormatData)
            {
                csvs += value + ",";
            }

            //最後に足された「,」を消す
            csvs = csvs.Substring(0, csvs.Length - 1);

            // For example, a save on the first of March of some year produces "yyyy.03.01.csv"
            // next to the executable, with the year filled in.
            string fileName = Application.StartupPath + "\\" + DateTime.Now.ToString("yyyy.MM.dd") + ".csv";
            StreamWriter csvWRITER;
            if (File.Exists(fileName))
            {
                if (MessageBox.Show("すでに今日の”比較”用ファイルが存在します、上書きしますか？", this.Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    //上書き保存
                    csvWRITER = new StreamWriter(fileName, false);
                    csvWRITER.Write(csvs);
                    csvWRITER.Close();
                    return;
                }
            }
            else
            {
                //新規保存
                csvWRITER = new StreamWriter(fileName, false);
                csvWRITER.Write(csvs);
                csvWRITER.Close();
            }
        }

        /// <summary>
        /// Both branches just invert the check state, so each click toggles whether the CSV is
        /// saved on close.
        /// </summary>
        private void 終了時に比較データ保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool wasChecked = 終了時に比較データ保存ToolStripMenuItem.Checked;

            if (!wasChecked)
            {
                終了時に比較データ保存ToolStripMenuItem.Checked = true;

            }
            else
            {
                終了時に比較データ保存ToolStripMenuItem.Checked = !wasChecked;
            }
        }

        /// <summary>
        /// Toggles the check state and sets the size column of both lists to match: right-aligned
        /// when checked, left-aligned when unchecked.
        /// </summary>
        private void 数値は右寄せToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool wasChecked = 数値は右寄せToolStripMenuItem.Checked;

            if (!wasChecked)
            {
                数値は右寄せToolStripMenuItem.Checked = true;
                Result_List.Columns[1].TextAlign = HorizontalAlignment.Right;
                Result_Diff_List.Columns[1].TextAlign = HorizontalAlignment.Right;
                return;
            }
            else
            {
                数値は右寄せToolStripMenuItem.Checked = !wasChecked;
                Result_List.Columns[1].TextAlign = HorizontalAlignment.Left;
                Result_Diff_List.Columns[1].TextAlign = HorizontalAlignment.Left;
                return;
            }
        }

        /// <summary>
        /// Resets the box's text colour each time the list opens.
        /// </summary>
        private void DiffFileSelectBox_DropDown(object sender, EventArgs e)
        {
            DiffFileSelectBox.ForeColor = Color.DarkGray;
        }

        /// <summary>
        /// Runs only when an entry is selected. It reads the chosen CSV, requires exactly nine
        /// values that parse as decimals, then measures again and shows the difference for each
        /// item.
        /// </summary>
        private void DiffFileSelectBox_DropDownClosed(object sender, EventArgs e)
        {
            if (DiffFileSelectBox.SelectedIndex != -1)
            {
                //csvファイルを持ってきたあと
                StreamReader csvReader = new StreamReader(Application.StartupPath + "\\" + DiffFileSelectBox.Items[DiffFileSelectBox.SelectedIndex].ToString());
                // The whole file is split on commas, so a saved file must hold a single line with
                // nothing after the last value.
                string[] csvs = csvReader.ReadToEnd().Split(',');
                csvReader.Close();


                //9項目分の数値がなければ
                if (csvs.Length != 9 || !Array.TrueForAll(csvs, v => Decimal.TryParse(v, out _)))
                {
                    MessageBox.Show("比較用データの要素数が一致しません、壊れています", this.Text);
                    return;
                }
                //現在の値を取得＆比較データ作成
                btn_kb.PerformClick();

                //今回の値と前回の値を比較
                string[] state = new string[9];
                decimal[] noneformat = new decimal[9];
                // Each item's difference is the current value minus the saved one; current 262 and
                // saved 250 gives 12, labelled as a rise. Index 8 is the sum of the eight
                // differences and gets no label.
                for (int i = 0; i < REG_Items.Length; i++)
                {
                    if (i == (noneformat.Length - 1))
                    {
                        for (int j = 0; j < REG_Items.Length - 1; j++)
                        {
                            noneformat[i] += noneformat[j];
                        }
                    }
                    else
                    {
                        noneformat[i] = NonFormatData[i] - Decimal.Parse(csvs[i]);
                        if (noneformat[i] > 0)
                        {
                            state[i] = "前回より上昇";
                        }
                        else if (noneformat[i] < 0)
                        {
                            state[i] = "前回より減少";
                        }
                        else
                        {
                            state[i] = "変化なし";
                        }
                    }
                }

                //フォーマット変換
                string[] DiffSize = RegSize_Format(noneformat, 0);

                //リストを表示
                Result_Diff_List.Items.Clear();
                // The total row is relabelled as the sum of the differences, and every row is
                // shown in KB, because comparison always uses KB values.
                for (int i = 0; i < REG_Items.Length; i++)
                {
                    ListViewItem Item = new ListViewItem();
                    Item.Text = REG_Items[i];
                    Item.SubItems.Add(DiffSize[i]);
                    Item.SubItems.Add("KB");
                    Item.SubItems.Add(state[i]);

                    if (i == 8)
                    {
                        Item.Text = "差の合計";
                        Item.BackColor = Color.BlanchedAlmond;
                    }

                    Result_Diff_List.Items.Add(Item);
                }
            }
        }

        /// <summary>
        /// Lists the file names of every CSV in the startup folder; the comparison handler later
        /// joins the chosen name back onto that folder.
        /// </summary>
        private void btn_update_Click(object sender, EventArgs e)
        {
            DiffFileSelectBox.Items.Clear();
            foreach (string csvFile in Directory.GetFiles(Application.StartupPath, "*.csv"))
            {
                DiffFileSelectBox.Items.Add(Path.GetFileName(csvFile));
            }
        }

        /// <summary>
        /// Saves the current stored KB values on demand, with the same once-per-day file name and
        /// overwrite prompt as saving on close.
        /// </summary>
        private void 比較データ保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveCSV();
        }

        /// <summary>
        /// Saves the text output as shown, KB or MB, to a .txt file named after today's date,
        /// asking before it overwrites an existing file.
        /// </summary>
        private void 測定結果保存テキストToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string fileName = Application.StartupPath + "\\" + DateTime.Now.ToString("yyyy.MM.dd") + ".txt";
            if (File.Exists(fileName))
            {
                if (MessageBox.Show("すでに今日の”測定結果”のファイルが存在します、上書きしますか？", this.Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    //上書き保存
                    StreamWriter WRITER = new StreamWriter(fileName);
                    WRITER.Write(Result_Text.Text);
                    WRITER.Close();
                }
            }
            else
            {
                //新規保存
                StreamWriter WRITER = new StreamWriter(fileName);
                WRITER.Write(Result_Text.Text);
                WRITER.Close();
            }
        }

        private void 終了ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens read_me.txt with the program associated with .txt files, and only if the file
        /// exists.
        /// </summary>
        private void ヘルプToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (File.Exists(Application.StartupPath + "\\read_me.txt"))
            {
                System.Diagnostics.Process.Start(Application.StartupPath + "\\read_me.txt");
            }
        }

        /// <summary>
        /// Shows the version dialog with the version of the running assembly.
        /// </summary>
        private void バージョン情報ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            DialogKit.ShowVersionInfo("XPREGSIZE", asm.GetName().Version.ToString(), "http://tools.example/", "");
        }
    }
}
