/*
 * Checks start-up and exit. Start-up is expected to load the project, list the league's teams,
 * send the default added time and save the settings. A missing project should show a message and
 * close the form. The chosen team is saved at exit and restored at the next start, and league
 * lines without exactly one bar are skipped.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Soccer.Tests
{
    public class StartTests : FormMainTest
    {
        [Fact]
        public void StartLoadsTheProjectListsTheLeagueAndSendsTheAddedTime()
        {
            Open();

            // The six teams come from the FIFA league file beside the tests, listed sorted.
            Assert.Equal(new[] { "Argentina", "Brazil", "England", "France", "Germany", "Spain" }, Find<ComboBox>("comboBoxHTeam").Items.Cast<string>());
            Assert.Equal(6, Find<ComboBox>("comboBoxVTeam").Items.Count);
            Assert.Contains(Said(), l => l.StartsWith("project soccer loaded"));
            Assert.Equal("2'", Tag("^addedTimeMinutes"));
            Assert.Contains("Channel=0", File.ReadAllLines(IniPath));
        }

        [Fact]
        public void StartWithoutTheProjectSaysSoAndCloses()
        {
            // An empty graphics folder holds no project, so a message is expected, then the form
            // closed without any exception written to the output.
            Globals.GraphicsDir = TempDir();
            bool told = false;
            OnDialog(d => { told = true; d.Close(); });

            Open();

            Assert.True(told);
            Assert.True(Main.IsDisposed);
            Assert.DoesNotContain("Exception", Output.ToString());
        }

        [Fact]
        public void ExitUnloadsTheProjectAndTheTeamIsChosenAgainAtTheNextStart()
        {
            Open();
            Find<ComboBox>("comboBoxHTeam").SelectedItem = "France";
            Said();

            Click("exitMenuItem");

            Assert.Contains("project soccer unloaded", Said());
            Assert.Contains("Home Team=France", File.ReadAllLines(IniPath));
            // Clearing Globals.HTeam shows that the next start takes the team from the settings
            // file, not from memory.
            Globals.HTeam = string.Empty;
            Open();
            Assert.Equal("France", Find<ComboBox>("comboBoxHTeam").Text);
        }

        [Fact]
        public void LeagueLinesWithoutExactlyOneBarAreSkipped()
        {
            Globals.LeaguesDir = TempDir();
            // Only "Italy|ITA" has exactly one bar; "Wales" has none and "Peru|PER|x" has two.
            File.WriteAllLines(Globals.LeaguesDir + "/FIFA.txt", new[] { "Italy|ITA", "Wales", "Peru|PER|x" });

            Open();

            Assert.Equal(new[] { "Italy" }, Find<ComboBox>("comboBoxVTeam").Items.Cast<string>());
        }
    }
}
