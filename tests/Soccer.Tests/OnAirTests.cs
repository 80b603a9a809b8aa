/*
 * Checks what the main form sends to the graphics and shows in its tags. That covers team codes
 * and flag files, scores, clock presets with seconds borrow and carry, and the clock split at a
 * period limit. It also covers the extra-time and added-time panels, the bug's output position and
 * the settings locked while on air, and the sponsor timer. Said is called between steps so each
 * assertion sees only the lines caused by the step just taken.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Soccer.Tests
{
    public class OnAirTests : FormMainTest
    {
        [Fact]
        public void BugOnSendsTheChosenTeamsAndTheirFlags()
        {
            Open();
            Find<ComboBox>("comboBoxHTeam").SelectedItem = "Brazil";
            Find<ComboBox>("comboBoxVTeam").SelectedItem = "Spain";

            Click("buttonBugOn");

            List<string> said = Said();
            Assert.Equal("BRA", Tag("^hteam"));
            Assert.Equal("ESP", Tag("^vteam"));
            // Flag files are picked by team code under the home and visitor flag folders; the
            // backslashes come from FlagsDir being built with them.
            Assert.Contains(said, l => l.StartsWith("Logo L file = ") && l.EndsWith(@"home\BRA.avi"));
            Assert.Contains(said, l => l.StartsWith("Logo R file = ") && l.EndsWith(@"visitor\ESP.avi"));
        }

        [Fact]
        public void ScoreBoxesSetTheScores()
        {
            Open();

            // Setting Value alone updates the tag, with no button click and with the bug still
            // off.
            Find<NumericUpDown>("upDownHScore").Value = 2;
            Find<NumericUpDown>("upDownVScore").Value = 1;

            Assert.Equal("2", Tag("^hscore"));
            Assert.Equal("1", Tag("^vscore"));
        }

        [Fact]
        public void PresetsAndSecondsSetTheClockWithBorrowAndCarry()
        {
            Open();
            NumericUpDown seconds = Find<NumericUpDown>("upDownSeconds");

            Click("button45");
            Assert.Equal("45:00", Tag("^clock"));
            // -1 seconds borrows a minute, so 45:00 becomes 44:59, and 60 carries it back to
            // 45:00.
            seconds.Value = -1;
            Assert.Equal("44:59", Tag("^clock"));
            seconds.Value = 60;
            Assert.Equal("45:00", Tag("^clock"));
        }

        [Fact]
        public void RunningClockSplitsAtTheLimitOnAirAndStoppingJoinsIt()
        {
            Open();
            Click("buttonBugOn");
            Click("button45");
            // At 44:59 the running clock crosses 45:00 in about a second, and the 2.3 s pump lets
            // it run past the limit.
            Find<NumericUpDown>("upDownSeconds").Value = -1;
            Said();

            Click("buttonStartClock");
            Pump(2300);

            Assert.Equal("45:00", Tag("^clock"));
            // Only the start is compared because the exact overrun depends on timing.
            Assert.StartsWith("+0:0", Tag("^addedTime"));
            Assert.Contains("^addedTimeOn played from 0", Said());
            // The menu item stops the clock. Stopping plays the panel off and shows the real time,
            // which now matches the text box and is past 45:00.
            Click("startClockMenuItem");
            Assert.Contains("^addedTimeOff played from 0", Said());
            Assert.Equal(Find<TextBox>("textBoxClock").Text, Tag("^clock"));
            Assert.NotEqual("45:00", Tag("^clock"));
        }

        [Fact]
        public void ExtraTimeBoxPlaysOnAndOffOnAir()
        {
            Open();
            Click("buttonBugOn");
            CheckBox extraTime = Find<CheckBox>("checkBoxExtraTime");

            extraTime.Checked = true;
            Assert.Contains("^etOn played from 0", Said());
            extraTime.Checked = false;
            Assert.Contains("^etOff played from 0", Said());
        }

        [Fact]
        public void AddedTimeMinutesAndPanelByButtonAndMenu()
        {
            Open();
            Find<NumericUpDown>("numericUpDownAddedTime").Value = 3;
            // The minutes tag is set even off air, written as the number followed by an
            // apostrophe.
            Assert.Equal("3'", Tag("^addedTimeMinutes"));
            Click("buttonBugOn");

            // The button and the menu item toggle the same panel: the first plays it on and the
            // second off.
            Click("buttonAddedTime");
            Assert.Contains("^addedTimeMinutesOn played from 0", Said());
            Click("addedTimeOnMenuItem");
            Assert.Contains("^addedTimeMinutesOff played from 0", Said());
        }

        [Fact]
        public void BugGoesOnAtTheOutputMovedByTheAdjustsAndLocksTheSettingsUntilOff()
        {
            Globals.Channel = 2;
            Globals.Layer = 1;
            Globals.HAdjust = 10;
            Globals.VAdjust = -5;
            Open();
            Said();

            Click("bugOnMenuItem");

            // With adjusts 10 and -5 the expected position is x 70 and y 35. It is sent before the
            // scene goes online on channel 2, layer 1, and before bugOn plays.
            Assert.Equal(new[] { "Main x = 70", "Main y = 35", "^scorebug online on output 2 layer 1", "^bugOn played from 0" },
                Said().Where(l => l.StartsWith("Main") || l.Contains("online") || l.Contains("bugOn")));
            // While the bug is on, team choice, preferences and the league editor are disabled.
            Assert.False(Find<ComboBox>("comboBoxHTeam").Enabled);
            Assert.False(MenuItem("preferencesMenuItem").Enabled);
            Assert.False(MenuItem("leagueEditorToolStripMenuItem").Enabled);

            Click("buttonBugOn");

            List<string> said = Said();
            Assert.Contains("^bugOff played from 0", said);
            // The scene goes offline only after bugOff, as the last line sent.
            Assert.Equal("^scorebug offline", said.Last());
            Assert.True(MenuItem("leagueEditorToolStripMenuItem").Enabled);
        }

        [Fact]
        public void SponsorGoesOnAndTheTimerReturnsToNone()
        {
            Globals.SponsorsDir = TempDir();
            // Thumbs.db is expected to be left out of the list, which begins with None.
            File.WriteAllText(Globals.SponsorsDir + "/Acme.png", "");
            File.WriteAllText(Globals.SponsorsDir + "/Thumbs.db", "");
            Open();
            ComboBox sponsors = Find<ComboBox>("comboBoxSponsors");
            Assert.Equal(new[] { "None", "Acme.png" }, sponsors.Items.Cast<string>());
            Click("buttonBugOn");
            // A 3-second timeout, so the 3.4 s pumps below wait just past it.
            Find<NumericUpDown>("upDownSponsorTimeout").Value = 3;
            Find<CheckBox>("checkBoxSponsorTimer").Checked = true;

            sponsors.SelectedItem = "Acme.png";
            List<string> said = Said();
            Assert.Contains(said, l => l.StartsWith("Sponsor file = ") && l.EndsWith("Acme.png"));
            Assert.Contains("^sponsorOn played from 0", said);

            Pump(3400);
            // Index 0 is None; returning to it plays the sponsor panel off.
            Assert.Equal(0, sponsors.SelectedIndex);
            Assert.Contains("^sponsorOff played from 0", Said());
        }

        [Fact]
        public void SponsorTimerWaitsForTheBugToGoOn()
        {
            Globals.SponsorsDir = TempDir();
            File.WriteAllText(Globals.SponsorsDir + "/Acme.png", "");
            Open();
            ComboBox sponsors = Find<ComboBox>("comboBoxSponsors");
            Find<NumericUpDown>("upDownSponsorTimeout").Value = 3;
            Find<CheckBox>("checkBoxSponsorTimer").Checked = true;
            sponsors.SelectedItem = "Acme.png";
            // Off air the timer does not count, so the sponsor is still selected after 3.4 s.
            Pump(3400);
            Assert.Equal("Acme.png", sponsors.SelectedItem);

            // Bug-on plays the pending sponsor and starts the timeout, which then returns the
            // selection to None.
            Click("buttonBugOn");
            Assert.Contains("^sponsorOn played from 0", Said());
            Pump(3400);
            Assert.Equal(0, sponsors.SelectedIndex);
        }
    }
}
