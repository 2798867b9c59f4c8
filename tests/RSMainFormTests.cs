using System.IO;
using System.Linq;
using System.Windows.Forms;
using INI_Librarys;
using XPREGSIZE_CS;
using Xunit;

namespace Tests
{
    public class RSMainFormTests
    {
        readonly string ini = Path.Combine(Application.StartupPath, "Settings.ini");

        public RSMainFormTests()
        {
            // Default, SAM, SECURITY, Software, System, UserDiff, NTUSER, UsrClass (bytes)
            UI.Hives(300000, 40000, 60000, 12000000, 3000000, 1000000, 1500000, 8000);
        }

        [Fact]
        public void Start_reads_the_options_answers_WMI_and_measures()
        {
            INI_Library.WriteINI("Options", "AutoSave", "False", ini);
            INI_Library.WriteINI("Options", "AlignRight", "True", ini);
            RSMainForm form = new RSMainForm();
            ListView list = UI.Get<ListView>(form, "Result_List");
            int rows = 0;
            int boxes = UI.Run(form, () => rows = list.Items.Count);
            Assert.Equal(1, boxes);
            Assert.Equal(9, rows);
            Assert.Equal(HorizontalAlignment.Right, list.Columns[1].TextAlign);
            Assert.False(UI.Get<ToolStripMenuItem>(form, "終了時に比較データ保存ToolStripMenuItem").Checked);
        }

        [Theory]
        [InlineData("btn_kb", "KB", "300/40/60/12,000/3,000/1,000/1,500/8/17,908")]
        [InlineData("btn_mb", "MB", "0.30/0.04/0.06/12.00/3.00/1.00/1.50/0.01/17.91")]
        public void Measures_each_hive_and_the_total(string button, string unit, string expected)
        {
            RSMainForm form = new RSMainForm();
            UI.Click(form, button);
            ListView list = UI.Get<ListView>(form, "Result_List");
            Assert.Equal(expected, string.Join("/", list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text)));
            string[] lines = UI.Get<TextBox>(form, "Result_Text").Lines.Skip(2).Take(9).ToArray();
            Assert.Equal(list.Items.Cast<ListViewItem>().Select(i => i.Text + "　　　" + i.SubItems[1].Text + " " + unit), lines);
        }

        [Fact]
        public void Text_summary_is_saved_beside_the_exe()
        {
            File.Delete(UI.Today(".txt"));
            RSMainForm form = new RSMainForm();
            UI.Click(form, "btn_kb");
            UI.Click(form, "測定結果保存テキストToolStripMenuItem");
            Assert.Equal(UI.Get<TextBox>(form, "Result_Text").Text, File.ReadAllText(UI.Today(".txt")));
        }
    }
}
