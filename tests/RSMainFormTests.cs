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
    }
}
