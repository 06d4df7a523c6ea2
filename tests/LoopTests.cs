/*
 * Runs whole campaign turns against the form through a Driver. The first test clicks Start with
 * the script in the stubs folder and pumps the message loop until two Red victories, then clicks
 * again to stop. The other two score mission logs with Driver.Score and check when a campaign
 * ends. Every test reads the form's private fields by name, and its log, ini and briefing files,
 * and disposes the Driver when done.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace dynmisDover.Tests
{
    /// <summary>The campaign loop: the game's stand-in, scoring, next mission, campaign end.</summary>
    public class LoopTests
    {
        [Fact]
        public void TheStandInFliesMissionAfterMissionWhileStartReadsStop()
        {
            // Walks up from the test binary folder to the directory that holds stubs/il2.sh, so
            // the relative paths used by the Driver resolve from there.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "il2.sh"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            Directory.SetCurrentDirectory(root);
            using (Driver d = new Driver())
            {
                // The checkbox and the parameter text are set before choosing campaign 4 and
                // squadron 1, so the Start click below runs with them.
                d.Ctl<CheckBox>("cbIL2start").Checked = true;
                d.Ctl<TextBox>("tbParams").Text = d.Folder;
                d.Campaign(4);
                d.Squadron(1);
                DateTime first = d.Get<DateTime>("gameDateTime").Date;
                Button start = d.Ctl<Button>("bnStart");
                start.PerformClick();
                // The second click stops the run, and the button text returns to Start.
                d.Pump(() => d.Get<int>("TotalRedVictories") == 2, 120);
                start.PerformClick();
                Assert.Equal("Start", start.Text);
                d.Stop();
                Assert.Equal("Mission to start", d.Ctl<Label>("lmisStart").Text);

                Assert.Equal(2, d.Get<int>("TotalRedVictories"));
                Assert.Equal(2, d.Get<int>("TotalRedAKills"));       // one enemy aircraft lost a mission
                Assert.Equal(0, d.Get<int>("TotalBlueAKills"));
                Assert.True(d.Get<int>("TotalRedSorties") > 0);
                // Two scored turns moved the date by exactly two days, so each turn here advances
                // one day.
                Assert.Equal(first.AddDays(2), d.Get<DateTime>("gameDateTime").Date);
                // Each run writes at least one stop mark to the log, so two missions leave two or
                // more.
                Assert.True(Regex.Matches(File.ReadAllText(d.LogFile), "DynMis stop").Count >= 2);
                Assert.Contains("TotalRedAKills,2", File.ReadAllLines(d.IniFile));
                string briefing = File.ReadAllText(d.MissionFile(".briefing"));
                Assert.Contains("\tRecent events", briefing);
                Assert.Contains("Allied shot down 1 aircrafts", briefing);
                Assert.Contains("2 points for player landing at friendly base", briefing);
            }
        }

        [Fact]
        public void AGroundWarEndsWhenTheWinnerTakesTheLastTargetMarker()
        {
            using (Driver d = Driver.Started(2, 2))
            {
                int turns = 0;
                while (d.Score("PlayerWasAirborne", "destroyedActor: Tobruk_RAF_F_33Sqn.000 == 1") == "Stop") Assert.True(++turns < 10);
                Assert.Equal("Start", d.Ctl<Button>("bnStart").Text);
                Assert.DoesNotContain(d.Get<System.Collections.Generic.List<il2dover.DynamicMissionForm.MissionMarker>>("MissionMarkers"), m => m.army == 1 && !m.nonTarget);
                string briefing = File.ReadAllText(d.MissionFile(".briefing"));
                Assert.Contains("Italy won the campaign", briefing);
                // turns counts only the turns that returned Stop, so the final winning turn adds
                // one to the Blue kill and victory tallies.
                Assert.Contains("Airkills\t\tBlue \t" + (turns + 1) + " : 0\t Red", briefing);
                Assert.Contains("Victories\t\tBlue \t" + (turns + 1) + " : 0\t Red", briefing);
            }
        }

        [Fact]
        public void AnAirWarRunsPastItsDateLimit()
        {
            using (Driver d = Driver.Started(1, 1))
            {
                DateTime limit = d.Get<DateTime>("AirWarDateLimit");
                // Ten hours before the limit with three-day turns: the first turn lands on the
                // limit date itself, not three days on.
                d.Set("gameDateTime", limit.AddHours(-10));
                d.Set("DaysPerTurn", 3);
                Assert.Equal("Stop", d.Score("PlayerWasAirborne"));
                Assert.Equal(limit.Date, d.Get<DateTime>("gameDateTime").Date);
                // Later turns still return Stop and carry the date past the limit, with no win
                // line and no message box.
                Assert.Equal("Stop", d.Score("PlayerWasAirborne"));
                Assert.Equal("Stop", d.Score("PlayerWasAirborne"));
                Assert.True(d.Get<DateTime>("gameDateTime") > limit.AddDays(1));
                Assert.DoesNotContain("won the campaign", File.ReadAllText(d.MissionFile(".briefing")));
                Assert.Empty(d.MessageBoxes);
            }
        }
    }
}
