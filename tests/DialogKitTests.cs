using System.Windows.Forms;
using DialogKits;
using Xunit;

namespace Tests
{
    public class DialogKitTests
    {
        [Fact]
        public void ShowVersionInfo_shows_the_four_texts()
        {
            string[] shown = null;
            UI.OnOpen(f => f is VersionInfo, f =>
            {
                VersionInfo vi = (VersionInfo)f;
                shown = new[] { vi.AppName.Text, vi.ver_disp.Text, vi.HomeLink.Text, vi.ThanksLink.Text };
                vi.Close();
            });
            DialogKit.ShowVersionInfo("XPREGSIZE", "1.2.3.4", "http://home.example/", "thanks");
            Assert.Equal(new[] { "XPREGSIZE", "1.2.3.4", "http://home.example/", "thanks" }, shown);
        }
    }
}
