/*
 * Checks the form's settings. A start without an ini file must show the default values. Settings
 * entered, saved and then closed must come back when a new form starts in the same working folder.
 * Both login pairs must survive, each tied to its own post target button.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void StartWithoutIniShowsTheDefaults()
    {
        // With no ini argument, RunningForm writes no file, so the folder holds no settings and
        // the form shows its defaults.
        using (var running = new RunningForm())
        {
            // With no score received yet, the title ends with a four-part version number.
            Assert.Matches(@"^Win-Test Online Score \d+\.\d+\.\d+\.\d+$", running.Ui(f => f.Text));
            Assert.Equal("127.0.0.1", running.Text("tbLocalAddress"));
            Assert.Equal("9871", running.Text("tbPort"));
            Assert.Equal("ALL", running.Text("cbBandCategory"));
            Assert.Equal("ONE", running.Text("cbTransmitters"));
            Assert.True(running.Ui(f => RunningForm.Find<RadioButton>(f, "rbPostScoreBoard").Checked));
            Assert.False(running.Ui(f => RunningForm.Find<CheckBox>(f, "cbUseAnyAddress").Checked));
        }
    }

    [Fact]
    public void SavedAndClosedSettingsComeBackAtTheNextStart()
    {
        string folder;
        // A free UDP port, so the value read back differs from the default 9871.
        var port = RunningForm.FreePort(System.Net.Sockets.SocketType.Dgram).ToString();
        using (var running = new RunningForm())
        {
            // The folder is kept, so the second form starts where the first wrote its ini.
            folder = running.Folder;
            running.Ui(f =>
            {
                // These are typed while the score board target is selected. The click below then
                // switches the fields, so the next two lines fill the distributor's pair.
                RunningForm.Find<TextBox>(f, "tbLogin").Text = "board-login";
                RunningForm.Find<TextBox>(f, "tbPassword").Text = "board-secret";
                RunningForm.Find<RadioButton>(f, "rbPostDistributor").PerformClick();
                RunningForm.Find<TextBox>(f, "tbLogin").Text = "distributor-login";
                RunningForm.Find<TextBox>(f, "tbPassword").Text = "distributor-secret";
                RunningForm.Find<TextBox>(f, "tbPort").Text = port;
                RunningForm.Find<CheckBox>(f, "cbUseAnyAddress").Checked = true;
                RunningForm.Find<ComboBox>(f, "cbBandCategory").SelectedItem = "20M";
                RunningForm.Find<ComboBox>(f, "cbTransmitters").SelectedItem = "UNLIMITED";
                RunningForm.Find<TextBox>(f, "tbOperators").Text = "F5AAA F5BBB";
                RunningForm.Find<TextBox>(f, "tbCountryPrefix").Text = "F";
                RunningForm.Find<TextBox>(f, "tbZoneCQ").Text = "14";
                RunningForm.Find<TextBox>(f, "tbZoneITU").Text = "27";
                RunningForm.Find<TextBox>(f, "tbStateProvince").Text = "IDF";
                RunningForm.Find<TextBox>(f, "tbSectionARRL").Text = "DX";
                // Save is clicked before the club is typed, yet the club comes back at the next
                // start, so closing the form must also store the settings.
                RunningForm.Find<Button>(f, "btnSaveSettings").PerformClick();
                RunningForm.Find<TextBox>(f, "tbClub").Text = "Test Club";
            });
            // The file already holds the distributor login after Save, before the form closes.
            Assert.Contains("Login=distributor-login", File.ReadAllText(Path.Combine(folder, "WinTestOnlineScore.ini")));
        }
        // With a folder but no ini, RunningForm keeps the file the first form wrote instead of
        // writing a new one.
        using (var running = new RunningForm(folder: folder))
        {
            Assert.True(running.Ui(f => RunningForm.Find<RadioButton>(f, "rbPostDistributor").Checked));
            Assert.Equal("distributor-login", running.Text("tbLogin"));
            Assert.Equal("distributor-secret", running.Text("tbPassword"));
            Assert.Equal(port, running.Text("tbPort"));
            Assert.True(running.Ui(f => RunningForm.Find<CheckBox>(f, "cbUseAnyAddress").Checked));
            Assert.Equal("20M", running.Text("cbBandCategory"));
            Assert.Equal("UNLIMITED", running.Text("cbTransmitters"));
            Assert.Equal("F5AAA F5BBB", running.Text("tbOperators"));
            Assert.Equal("F", running.Text("tbCountryPrefix"));
            Assert.Equal("14", running.Text("tbZoneCQ"));
            Assert.Equal("27", running.Text("tbZoneITU"));
            Assert.Equal("IDF", running.Text("tbStateProvince"));
            Assert.Equal("DX", running.Text("tbSectionARRL"));
            Assert.Equal("Test Club", running.Text("tbClub"));
            // Switching back shows the board pair, so both pairs were stored, not just the one on
            // screen.
            running.Ui(f => RunningForm.Find<RadioButton>(f, "rbPostScoreBoard").PerformClick());
            Assert.Equal("board-login", running.Text("tbLogin"));
            Assert.Equal("board-secret", running.Text("tbPassword"));
        }
    }
}
