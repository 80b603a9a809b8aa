/*
 * Tests the menu items that open dialogs, folders and help pages. A dialog's action is queued with
 * OnDialog before the Click that opens it, because the modal dialog blocks the click until the
 * action closes it. Results are read back from the settings file, the league file, the team combo
 * boxes, the error log, and a file written by a fake explorer script.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Soccer.Tests
{
    public class DialogTests : FormMainTest
    {
        /// <summary>
        /// Looks only among the dialog's direct controls, so the name must belong to a
        /// NumericUpDown placed straight on the form.
        /// </summary>
        private static void Set(Form dialog, string upDown, int value)
        {
            ((NumericUpDown)dialog.Controls[upDown]).Value = value;
        }

        [Fact]
        public void PreferencesAreSavedOnOkAndNotOnCancel()
        {
            Open();
            decimal channels = 0;
            // Also records upDownChannel's Maximum, which is expected to be 3 channels.
            OnDialog(d => { channels = ((NumericUpDown)d.Controls["upDownChannel"]).Maximum; Set(d, "upDownLayer", 3); Set(d, "upDownHAdjust", -7); ((Button)d.Controls["buttonOK"]).PerformClick(); });
            Click("preferencesMenuItem");

            Assert.Equal(3, channels);
            Assert.Contains("Layer=3", File.ReadAllLines(IniPath));
            Assert.Contains("Horizontal Adjust=-7", File.ReadAllLines(IniPath));

            // Cancel after changing the layer to 5 must leave both Globals.Layer and the saved
            // Layer=3 untouched.
            OnDialog(d => { Set(d, "upDownLayer", 5); ((Button)d.Controls["buttonCancel"]).PerformClick(); });
            Click("preferencesMenuItem");

            Assert.Equal(3, Globals.Layer);
            Assert.Contains("Layer=3", File.ReadAllLines(IniPath));
        }

        [Fact]
        public void LeagueEditorSavesTheTeamsAndBothListsAreReadAgain()
        {
            Globals.LeaguesDir = TempDir();
            // The league starts with one team, so the test can tell appended rows from the
            // existing one.
            File.WriteAllLines(Globals.LeaguesDir + "/FIFA.txt", new[] { "Peru|PER" });
            Open();
            OnDialog(d =>
            {
                DataGridView grid = (DataGridView)d.Controls["gridTeams"];
                grid.Rows.Add("Italy", "ITA");
                // A row with an empty name is expected to be dropped. The file gains only Italy
                // after Peru, in entry order, while both combo boxes list the teams sorted.
                grid.Rows.Add("", "XXX");
                ((Button)d.Controls["buttonOK"]).PerformClick();
            });

            Click("leagueEditorToolStripMenuItem");

            Assert.Equal(new[] { "Peru|PER", "Italy|ITA" }, File.ReadAllLines(Globals.LeaguesDir + "/FIFA.txt"));
            Assert.Equal(new[] { "Italy", "Peru" }, Find<ComboBox>("comboBoxHTeam").Items.Cast<string>());
            Assert.Equal(new[] { "Italy", "Peru" }, Find<ComboBox>("comboBoxVTeam").Items.Cast<string>());
        }

        [Fact]
        public void FolderItemsOpenExplorerOnTheirFolders()
        {
            string bin = TempDir();
            // This shell script, named explorer.exe, appends its arguments as one line per call to
            // the file "opened". Putting its folder first on PATH makes the menu items' process
            // start run it; this needs a Unix shell and chmod.
            File.WriteAllText(bin + "/explorer.exe", "#!/bin/sh\nprintf '%s\\n' \"$*\" >> " + bin + "/opened\n");
            Process.Start("chmod", "+x " + bin + "/explorer.exe").WaitForExit();
            string path = System.Environment.GetEnvironmentVariable("PATH");
            System.Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            Open();

            Click("openFlagsDirectoryToolStripMenuItem");
            Click("openSponsorsDirectoryToolStripMenuItem");
            // The processes run on their own, so this waits up to 50 passes of 100 ms, about 5
            // seconds, until both calls have written their line.
            for (int i = 0; i < 50 && (!File.Exists(bin + "/opened") || File.ReadAllLines(bin + "/opened").Length < 2); i++)
                Pump(100);

            // PATH is restored before asserting, so a failed assertion does not leave the script
            // first on PATH.
            System.Environment.SetEnvironmentVariable("PATH", path);
            string[] opened = File.ReadAllLines(bin + "/opened");
            // "$*" joins the arguments with spaces, so "/open, " plus a folder means the arguments
            // were "/open," and that folder.
            Assert.Contains("/open, " + Globals.FlagsDir, opened);
            Assert.Contains("/open, " + Globals.SponsorsDir, opened);
        }

        [Fact]
        public void HelpShowsAndClearsTheLogAndAnswersReportContactAndAbout()
        {
            Open();
            string shown = null;
            // Keeps the modal window's title before closing it.
            OnDialog(d => { shown = d.Text; d.Close(); });
            Click("showLogsMenuItem");
            Assert.Equal("Current Log", shown);

            Click("clearLogsMenuItem");
            // Clearing leaves the log file present but empty.
            Assert.Equal(string.Empty, File.ReadAllText(DataPath + "/ErrorLog.txt"));

            // Report and contact each show a dialog, which is closed here. Each also writes a line
            // mentioning its page to the log checked below.
            OnDialog(d => d.Close());
            Click("reportBugMenuItem");
            OnDialog(d => d.Close());
            Click("contactMenuItem");
            string log = File.ReadAllText(DataPath + "/ErrorLog.txt");
            Assert.Contains("support page", log);
            Assert.Contains("contact page", log);

            // The about box is identified by its type name, not by its title.
            OnDialog(d => { shown = d.GetType().Name; d.Close(); });
            Click("aboutMenuItem");
            Assert.Equal("FormAbout", shown);
        }
    }
}
