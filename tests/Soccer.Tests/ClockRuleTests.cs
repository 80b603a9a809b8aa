/*
 * Checks the on-air clock rule: with the bug on and the clock running, a clock past the period's
 * limit shows frozen at that limit, and the overrun goes to the added-time tag. Each test reaches
 * that state through OnAirRunning. OnAirRunning opens the form, turns the bug on and sets the
 * period flags straight on Globals.xpr. Setting xpr.clock then stands for the engine moving the
 * clock. Tag reads the shown text and Said lists what was played.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace Soccer.Tests
{
    public class ClockRuleTests : FormMainTest
    {
        /// <summary>
        /// The flags are set only after bug-on, and Said then throws away the bug-on lines, so each
        /// test sees only the lines caused by its own clock change.
        /// </summary>
        private XPr OnAirRunning(bool firstHalf, bool extraTime)
        {
            Open();
            Click("buttonBugOn");
            Globals.xpr.firstHalf = firstHalf;
            Globals.xpr.extraTime = extraTime;
            Globals.xpr.clockStopped = false;
            Said();
            return Globals.xpr;
        }

        [Theory]
        [InlineData(true, false, "45:40", "45:00", "+0:40")]
        [InlineData(false, false, "93:07", "90:00", "+3:07")]
        [InlineData(true, true, "105:04", "105:00", "+0:04")]
        [InlineData(false, true, "121:15", "120:00", "+1:15")]
        public void EachPeriodLimitFreezesTheClockAndShowsTheAddedTime(bool firstHalf, bool extraTime, string clock, string frozen, string added)
        {
            XPr xpr = OnAirRunning(firstHalf, extraTime);

            // In the first row, 45:40 in the first half is 40 seconds past the 45:00 limit. The
            // clock tag therefore holds 45:00 and added time reads +0:40. In the extra-time rows
            // the limits are 105:00 and 120:00.
            xpr.clock = clock;

            Assert.Equal(frozen, Tag("^clock"));
            Assert.Equal(added, Tag("^addedTime"));
            Assert.Contains("^addedTimeOn played from 0", Said());
        }

        [Fact]
        public void SplitFollowsTheClockThenEndsWhenSetBackUnderTheLimit()
        {
            XPr xpr = OnAirRunning(false, false);
            xpr.clock = "90:30";
            // Clears the addedTimeOn line played on crossing 90:00, so the next check proves that
            // a further overrun only updates the text and plays nothing new.
            Said();

            xpr.clock = "91:05";
            Assert.Equal("90:00", Tag("^clock"));
            Assert.Equal("+1:05", Tag("^addedTime"));
            Assert.DoesNotContain("^addedTimeOn played from 0", Said());

            // 89:50 is under the 90:00 limit, so the split ends: the panel is played off and the
            // clock tag shows the real time again.
            xpr.clock = "89:50";
            Assert.Contains("^addedTimeOff played from 0", Said());
            Assert.Equal("89:50", Tag("^clock"));
        }

        [Fact]
        public void ChangesMadeOffAirAreReplayedAtBugOn()
        {
            // Every change below is made before the bug goes on, and the assertion at the end of
            // this block shows that nothing was played while off air.
            Open();
            Find<CheckBox>("checkBoxExtraTime").Checked = true;
            Click("buttonAddedTime");
            Find<ComboBox>("comboBoxSponsors").SelectedItem = "Sponsor.png";
            Globals.xpr.firstHalf = false;
            Globals.xpr.clockStopped = false;
            Globals.xpr.clock = "121:00";
            Assert.DoesNotContain(Said(), l => l.Contains("played"));

            // At bug-on each pending state is played in turn. That covers the added time from
            // 121:00 against the 120:00 extra-time limit, plus the extra-time, added-minutes and
            // sponsor panels.
            Click("buttonBugOn");

            List<string> said = Said();
            Assert.Equal("120:00", Tag("^clock"));
            Assert.Contains("^addedTimeOn played from 0", said);
            Assert.Contains("^etOn played from 0", said);
            Assert.Contains("^addedTimeMinutesOn played from 0", said);
            Assert.Contains("^sponsorOn played from 0", said);
        }
    }
}
