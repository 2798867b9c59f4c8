/*
 * Each test registers a UI.OnOpen handler before calling a DialogKit method, because the call
 * stays in the dialog's modal loop until the dialog closes. The handler runs from that loop, reads
 * or fills the dialog's controls, and closes it so the call can return.
 */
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

        [Fact]
        public void ShowInputBox_returns_the_typed_text_only_on_OK()
        {
            UI.OnOpen(f => f is InputBox, f =>
            {
                ((InputBox)f).InputValue.Text = "typed";
                UI.Get<Button>(f, "btn_ok").PerformClick();
            });
            Assert.Equal("typed", DialogKit.ShowInputBox("title", "desc", ""));
            UI.OnOpen(f => f is InputBox, f =>
            {
                ((InputBox)f).InputValue.Text = "typed";
                // Closing without OK must discard the typed text, so the call is expected to
                // return "".
                f.Close();
            });
            Assert.Equal("", DialogKit.ShowInputBox("title", "desc", ""));
        }
    }
}
