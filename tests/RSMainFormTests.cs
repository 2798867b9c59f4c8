/*
 * Drives RSMainForm without a user. The constructor lays out hive files of known sizes, and each
 * test builds a form, presses its toolbar and menu items through UI.Click, and reads private
 * controls through UI.Get. Settings.ini and the dated .txt and .csv files sit beside the exe, so
 * tests rewrite or delete them first. Expected figures follow from the sizes, with one KB counted
 * as 1000 bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using INI_Librarys;
using XPREGSIZE_CS;
using Xunit;

namespace Tests
{
    public class RSMainFormTests
    {
        readonly string ini = Path.Combine(Application.StartupPath, "Settings.ini");

        /// <summary>
        /// xUnit builds a new instance for each test, so these files are recreated before every
        /// test.
        /// </summary>
        public RSMainFormTests()
        {
            // Default, SAM, SECURITY, Software, System, UserDiff, NTUSER, UsrClass of LocalService and of the user (bytes)
            UI.Hives(300000, 40000, 60000, 12000000, 3000000, 1000000, 1500000, 8000, 2000);
        }

        [Fact]
        public void Start_reads_the_options_answers_WMI_and_measures()
        {
            INI_Library.WriteINI("Options", "AutoSave", "False", ini);
            INI_Library.WriteINI("Options", "AlignRight", "True", ini);
            RSMainForm form = new RSMainForm();
            ListView list = UI.Get<ListView>(form, "Result_List");
            int rows = 0;
            // Run closes and counts any other window opened while the form starts, then reads the
            // row count once the form is up.
            int boxes = UI.Run(form, () => rows = list.Items.Count);
            Assert.Equal(1, boxes);
            // Eight rows for the hive groups plus one total.
            Assert.Equal(9, rows);
            Assert.Equal(HorizontalAlignment.Right, list.Columns[1].TextAlign);
            Assert.False(UI.Get<ToolStripMenuItem>(form, "終了時に比較データ保存ToolStripMenuItem").Checked);
        }

        [Theory]
        [InlineData("btn_kb", "KB", "300/40/60/12,000/3,000/1,000/1,500/10/17,910")]
        [InlineData("btn_mb", "MB", "0.30/0.04/0.06/12.00/3.00/1.00/1.50/0.01/17.91")]
        public void Measures_each_hive_and_the_total(string button, string unit, string expected)
        {
            RSMainForm form = new RSMainForm();
            // The two UsrClass files of 8000 and 2000 bytes share one row as 10 KB, and the total
            // comes to 17,910 KB, or 17.91 MB.
            UI.Click(form, button);
            ListView list = UI.Get<ListView>(form, "Result_List");
            Assert.Equal(expected, string.Join("/", list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text)));
            // The summary has two lines before the nine results, each written as the name, three
            // ideographic spaces, the value, a space and the unit.
            string[] lines = UI.Get<TextBox>(form, "Result_Text").Lines.Skip(2).Take(9).ToArray();
            Assert.Equal(list.Items.Cast<ListViewItem>().Select(i => i.Text + "　　　" + i.SubItems[1].Text + " " + unit), lines);
        }

        [Fact]
        public void Text_summary_is_saved_beside_the_exe()
        {
            // Deleted first so that the file compared below can only come from this run.
            File.Delete(UI.Today(".txt"));
            RSMainForm form = new RSMainForm();
            UI.Click(form, "btn_kb");
            UI.Click(form, "測定結果保存テキストToolStripMenuItem");
            Assert.Equal(UI.Get<TextBox>(form, "Result_Text").Text, File.ReadAllText(UI.Today(".txt")));
        }

        static ToolStripComboBox Choose(RSMainForm form, string csv)
        {
            UI.Click(form, "btn_update");
            ToolStripComboBox box = UI.Get<ToolStripComboBox>(form, "DiffFileSelectBox");
            box.SelectedIndex = box.Items.IndexOf(csv);
            // Setting SelectedIndex does not raise DropDownClosed, so the protected
            // OnDropDownClosed is invoked to make the form react as it would to a user's pick.
            typeof(ToolStripComboBox).GetMethod("OnDropDownClosed", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(box, new object[] { EventArgs.Empty });
            return box;
        }

        [Fact]
        public void Snapshot_is_saved_listed_and_compared()
        {
            File.Delete(UI.Today(".csv"));
            // An older snapshot with Default 200, SECURITY 70 and a total of 17,820, so the
            // comparison has known differences.
            File.WriteAllText(Path.Combine(Application.StartupPath, "2000.01.01.csv"), "200,40,70,12000,3000,1000,1500,10,17820");
            RSMainForm form = new RSMainForm();
            UI.Click(form, "btn_kb");
            UI.Click(form, "比較データ保存ToolStripMenuItem");
            // The snapshot stores plain KB numbers without separators, in hive order with the
            // total last.
            Assert.Equal("300,40,60,12000,3000,1000,1500,10,17910", File.ReadAllText(UI.Today(".csv")));
            ToolStripComboBox box = Choose(form, "2000.01.01.csv");
            Assert.Contains(Path.GetFileName(UI.Today(".csv")), box.Items.Cast<string>());
            // Current minus old gives Default 300 - 200 = 100, marked as a rise, and SECURITY 60 -
            // 70 = -10, marked as a fall. The summed difference is 17,910 - 17,820 = 90, shown
            // without a verdict.
            Assert.Equal(new[] { "Default 　/100/KB/前回より上昇", "SAM 　　　/0/KB/変化なし", "SECURITY　/-10/KB/前回より減少",
                                 "Software　/0/KB/変化なし", "System　　/0/KB/変化なし", "UserDiff　/0/KB/変化なし",
                                 "NTUSER　　/0/KB/変化なし", "UsrClass　/0/KB/変化なし", "差の合計/90/KB/" },
                UI.Get<ListView>(form, "Result_Diff_List").Items.Cast<ListViewItem>()
                    .Select(i => string.Join("/", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text))));
        }

        [Theory]
        [InlineData("2000.01.02.csv", "1,2,3")]
        [InlineData("2000.01.03.csv", "a,b,c,d,e,f,g,h,i")]
        public void Snapshot_without_nine_values_is_refused(string csv, string values)
        {
            // Three values, or nine values that are not numbers, must both be rejected.
            File.WriteAllText(Path.Combine(Application.StartupPath, csv), values);
            RSMainForm form = new RSMainForm();
            bool shown = false;
            // Any window other than the form counts as the refusal message and is closed.
            UI.OnOpen(f => f != form, f => { shown = true; f.Close(); });
            Choose(form, csv);
            Assert.True(shown);
            Assert.Empty(UI.Get<ListView>(form, "Result_Diff_List").Items);
        }

        [Fact]
        public void Options_are_kept_and_Exit_saves_the_snapshot()
        {
            INI_Library.WriteINI("Options", "AutoSave", "False", ini);
            INI_Library.WriteINI("Options", "AlignRight", "False", ini);
            File.Delete(UI.Today(".csv"));
            RSMainForm form = new RSMainForm();
            bool closed = false;
            UI.Run(form, () =>
            {
                // Each click flips an option from the False written above. Exit then closes the
                // form, and with AutoSave now on it writes today's snapshot.
                UI.Click(form, "終了時に比較データ保存ToolStripMenuItem");
                UI.Click(form, "数値は右寄せToolStripMenuItem");
                UI.Click(form, "終了ToolStripMenuItem");
                closed = !form.Visible;
            });
            Assert.True(closed);
            Assert.Equal("True", INI_Library.ReadINI_String("Options", "AutoSave", "", 16, ini));
            Assert.Equal("True", INI_Library.ReadINI_String("Options", "AlignRight", "", 16, ini));
            Assert.Equal(9, File.ReadAllText(UI.Today(".csv")).Split(',').Length);

            RSMainForm next = new RSMainForm();
            // 閉じるときの上書き確認を出さないよう、読み込んだ後で今日のファイルを消す
            UI.Run(next, () => File.Delete(UI.Today(".csv")));
            // A fresh form reads both options back from Settings.ini, and right alignment applies
            // to the difference list as well.
            Assert.True(UI.Get<ToolStripMenuItem>(next, "終了時に比較データ保存ToolStripMenuItem").Checked);
            Assert.True(UI.Get<ToolStripMenuItem>(next, "数値は右寄せToolStripMenuItem").Checked);
            Assert.Equal(HorizontalAlignment.Right, UI.Get<ListView>(next, "Result_Diff_List").Columns[1].TextAlign);
        }
    }
}
