/*
 * Each test opens a Driver and checks one job of the window: choosing the folder, loading all
 * seven campaigns, choosing a squadron, writing missions for both sides, writing user.ini, and
 * passing the takeoff and strike choices into the mission. The last three tests share Reopened,
 * which runs campaign 1 once, moves the folder and opens a second Driver on it. They then check
 * continuing from the .ini, rebuilding the turn and resetting. PlayerGroup cuts the player's air
 * group out of the .mis so the takeoff test can read its lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using il2dover;
using Xunit;

namespace dynmisDover.Tests
{
    /// <summary>One test a job of the window, driven through its own handlers.</summary>
    public class JobTests
    {
        [Fact]
        public void FolderIsTypedOrPickedWithFindIL2()
        {
            using (Driver d = new Driver())
            {
                // The Driver typed the folder into textBox1, so TextChanged has already set both
                // fields.
                Assert.Equal(d.Folder, d.Get<string>("DoverFolder"));
                Assert.Equal(d.Folder + "\\missionlog.txt", d.Get<string>("eventlog"));

                string picked = Path.Combine(d.Folder, "picked");
                Directory.CreateDirectory(picked);
                // ShowDialog blocks PerformClick, so this timer works the dialog from inside the
                // dialog's own message loop. Stopping on the first tick keeps it from acting
                // twice.
                Timer pick = new Timer { Interval = 300 };
                pick.Tick += (s, e) =>
                {
                    pick.Stop();
                    // The only other open form here is taken to be the folder dialog.
                    Form dialog = Application.OpenForms.Cast<Form>().First(f => f != d.Form);
                    TreeView tree = dialog.Controls.OfType<TreeView>().First();
                    // Node paths come from a RealPath property read by reflection and are given
                    // exactly one trailing "/", so prefix tests against picked + "/" line up.
                    Func<TreeNode, string> real = n => ((string)n.GetType().GetProperty("RealPath").GetValue(n)).TrimEnd('/') + "/";
                    TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => real(n).StartsWith("MyComputer"));
                    while (real(node) != picked + "/")
                    {
                        node.Expand();
                        // Each step goes one level deeper, to the longest child path that is a
                        // prefix of the target. If none matches, Last throws and the test fails.
                        node = node.Nodes.Cast<TreeNode>().Where(n => (picked + "/").StartsWith(real(n))).OrderBy(n => real(n).Length).Last();
                    }
                    tree.SelectedNode = node;
                    dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                };
                pick.Start();
                // Returns only after the timer's OK click has closed the dialog.
                d.Ctl<Button>("bnFind").PerformClick();
                Assert.Equal(picked, d.Ctl<TextBox>("textBox1").Text);
                Assert.Equal(picked, d.Get<string>("DoverFolder"));
            }
        }

        [Fact]
        public void EachCampaignLoadsWithNamePhaseDateAndSquadronsOfBothSides()
        {
            using (Driver d = new Driver())
            {
                ComboBox campaigns = d.Ctl<ComboBox>("cbTemplates");
                // All seven briefings must read successfully to give seven items.
                Assert.Equal(7, campaigns.Items.Count);
                for (int i = 0; i < 7; i++)
                {
                    d.Campaign(i);
                    List<DynamicMissionForm.Squadron> flyable = d.Get<List<DynamicMissionForm.Squadron>>("flyableSqn");
                    Assert.Equal(flyable.Count, d.Ctl<ComboBox>("cbSquadrons").Items.Count);
                    Assert.Contains(flyable, s => s.army == 1);
                    Assert.Contains(flyable, s => s.army == 2);
                    // The label's phase is the one for the chosen squadron's army, so the expected
                    // text uses army 2 as well.
                    d.Squadron(2);
                    string phase = (string)d.Call("BattlePhaseName", 2);
                    Assert.NotEqual("", phase);
                    Assert.Equal(campaigns.Items[i] + ", " + phase + " " + d.Call("DateToText", d.Get<DateTime>("gameDateTime")), d.Ctl<Label>("lmisFile").Text);
                }
            }
        }

        [Fact]
        public void ChoosingASquadronWritesThePicturesAndEnablesStart()
        {
            using (Driver d = new Driver())
            {
                d.Campaign(1);
                // Start stays off after a campaign loads until a squadron is chosen.
                Assert.False(d.Ctl<Button>("bnStart").Enabled);
                d.Squadron(1);
                Assert.True(d.Ctl<Button>("bnStart").Enabled);
                Assert.True(File.Exists(d.MissionFile("main.jpg")));
                Assert.True(File.Exists(d.MissionFile("thin.jpg")));
            }
        }

        [Fact]
        public void StartWritesTheMissionForEachSideOfEachCampaignAndStopEndsTheRun()
        {
            using (Driver d = new Driver())
            {
                Button start = d.Ctl<Button>("bnStart");
                // Seven campaigns times two armies gives fourteen missions written in one window.
                for (int i = 0; i < 7; i++)
                    for (int army = 1; army <= 2; army++)
                    {
                        d.Campaign(i);
                        string key = d.Squadron(army);
                        start.PerformClick();
                        Assert.Equal("Stop", start.Text);
                        string mis = File.ReadAllText(d.MissionFile(".mis"));
                        Assert.Contains("  player " + key, mis);
                        string briefing = File.ReadAllText(d.MissionFile(".briefing"));
                        DynamicMissionForm.MissionMarker target = d.Get<DynamicMissionForm.MissionMarker>("mmTarget");
                        string situation = briefing.Substring(briefing.IndexOf("\tSituation"));
                        // When there is no target marker, the target is named by TargetDescr
                        // instead.
                        Assert.Contains(target != null ? target.name : d.Get<string>("TargetDescr"), situation);
                        Assert.True(File.Exists(d.MissionFile(".cs")));
                        Assert.True(File.Exists(d.IniFile));
                        // The second click only sets the text back; d.Stop then waits for the
                        // worker to finish.
                        start.PerformClick();
                        Assert.Equal("Start", start.Text);
                        d.Stop();
                        Assert.Equal("Mission to start", d.Ctl<Label>("lmisStart").Text);
                        // Without this, the second army's selection of the same campaign would
                        // continue from the saved .ini rather than start a new campaign.
                        File.Delete(d.IniFile);
                    }
                // Any message box closed by the watchdog during the fourteen runs fails the test.
                Assert.Empty(d.MessageBoxes);
            }
        }

        [Fact]
        public void StartWritesThePlayerAircraftIntoUserIni()
        {
            using (Driver d = new Driver())
            {
                // Replaces the Driver's user.ini with one that has no aircraft section, so every
                // aircraft line checked below was added by Start.
                File.WriteAllText(Path.Combine(d.Folder, "user.ini"), "[rts]\n  mouse 1\n");
                Directory.CreateDirectory(Path.Combine(d.Folder, "PaintSchemes", "Skins", "HurricaneMkI_100oct"));
                File.WriteAllText(Path.Combine(d.Folder, "PaintSchemes", "Skins", "HurricaneMkI_100oct", "Type_B.jpg"), "");
                d.Ctl<CheckBox>("cbUserINI").Checked = true;
                d.Campaign(1);
                d.Squadron(1, "Hurricane");
                d.Ctl<Button>("bnStart").PerformClick();
                d.Stop();
                DynamicMissionForm.Aircraft player = d.Get<DynamicMissionForm.Aircraft>("PlayerAircraft");
                string[] user = File.ReadAllLines(Path.Combine(d.Folder, "user.ini"));
                int section = Array.IndexOf(user, "[" + player.classAir + "]");
                // Greater than 1 means the section comes after the two lines the file started
                // with.
                Assert.True(section > 1);
                Assert.Contains("  serialNumber " + player.serial, user.Skip(section));
                Assert.Contains(user.Skip(section), l => l.StartsWith("  aging "));
                Assert.Contains("  skin " + player.skin, user.Skip(section));
                Assert.Contains(player.skin, new[] { "Type_A.jpg", "Type_B.jpg" });   // the game's skin of a 1940 Hurricane
                // The backup holds user.ini as it was before Start changed it.
                Assert.Equal("[rts]\n  mouse 1\n", File.ReadAllText(Path.Combine(d.Folder, "backup_user.ini")));
            }
        }

        private static string PlayerGroup(Driver d)
        {
            string mis = File.ReadAllText(d.MissionFile(".mis"));
            // Substring(9) skips the nine characters of "  player ".
            string player = mis.Split('\n').First(l => l.StartsWith("  player ")).Substring(9).Trim();
            // The player key without its last two characters, after "[", opens the player's air
            // group header.
            string group = "[" + player.Substring(0, player.Length - 2);
            int at = mis.IndexOf("\n" + group) + 1;
            // Everything from that header up to the section that follows the first "_Way]" header
            // after it, so the group's section and its waypoints are both included.
            return mis.Substring(at, mis.IndexOf("\n[", mis.IndexOf("_Way]", at)) - at);
        }

        [Fact]
        public void TakeoffChoiceAndStrikeFlightsReachTheMission()
        {
            using (Driver d = new Driver())
            {
                d.Campaign(1);
                d.Squadron(1);
                Func<string, string> flown = takeoff =>
                {
                    d.Ctl<ComboBox>("cboxTakeoff").SelectedItem = takeoff;
                    // CreateMission(true) rewrites the mission directly, without starting the
                    // worker.
                    d.Call("CreateMission", true);
                    return PlayerGroup(d);
                };
                string group = flown("Runway");
                Assert.DoesNotContain("SetOnPark", group);
                Assert.Contains("  TAKEOFF ", group);
                group = flown("Parking Cold");
                Assert.Contains("  SetOnPark 1", group);
                Assert.DoesNotContain("Scramble", group);
                group = flown("Parking Hot");
                Assert.Contains("  SetOnPark 1", group);
                Assert.Contains("  Scramble 1", group);
                Assert.Contains("  TAKEOFF ", group);
                group = flown("Airstart");
                Assert.DoesNotContain("SetOnPark", group);
                Assert.DoesNotContain("TAKEOFF", group);

                int[] attackers = new int[2];
                foreach (int flights in new int[] { 1, 5 })
                {
                    // The same seed before each build leaves the strike count as the only
                    // difference. flights / 5 maps 1 to slot 0 and 5 to slot 1.
                    d.Set("rnd", new Random(3));
                    d.Ctl<ComboBox>("cbStrikeSqns").SelectedItem = flights.ToString();
                    d.Call("CreateMission", true);
                    attackers[flights / 5] = File.ReadAllText(d.MissionFile(".mis")).Split('\n').Count(l => l.StartsWith("  GATTACK_"));
                }
                Assert.True(attackers[1] > attackers[0]);
            }
        }
    

        /// <summary>Starts campaign 1 (an air war) with an RAF squadron, stops, and reopens the window on the same folder.</summary>
        private static Driver Reopened(out DateTime saved)
        {
            string folder;
            using (Driver first = new Driver())
            {
                first.Campaign(1);
                first.Squadron(1);
                first.Ctl<Button>("bnStart").PerformClick();
                first.Stop();
                saved = first.Get<DateTime>("gameDateTime");
                folder = Path.Combine(Path.GetTempPath(), "dynmis" + Guid.NewGuid().ToString("N"));
                // Moving the folder out before Dispose keeps its files, since Dispose deletes
                // Folder.
                Directory.Move(first.Folder, folder);
            }
            // A different seed from the first run means anything that matches the first run came
            // from the .ini.
            Driver d = new Driver(2, folder);
            d.Campaign(1);
            return d;
        }

        [Fact]
        public void ReopeningContinuesTheCampaignFromItsIniAndADamagedIniIsIgnored()
        {
            DateTime saved;
            using (Driver d = Reopened(out saved))
            {
                Assert.StartsWith("Continuing Battle of Britain, ", d.Ctl<Label>("lmisFile").Text);
                Assert.Equal(saved.Date, d.Get<DateTime>("gameDateTime").Date);
                Assert.False(d.Get<bool>("CreateNewMission"));
                Assert.True(d.Ctl<Button>("bnRestart").Enabled);
                Assert.Equal(d.Get<string>("PlayerSqnKey"), d.Get<List<DynamicMissionForm.Squadron>>("flyableSqn")[d.Ctl<ComboBox>("cbSquadrons").SelectedIndex].key);

                // The date cannot be parsed. Switching to campaign 0 and back makes the window
                // read this file again, and it must fall back to the template.
                File.WriteAllText(d.IniFile, "CampaignIndex,1\nGameDateTime,garbage\n");
                d.Campaign(0);
                Assert.True(d.Get<bool>("CreateNewMission"));
                d.Campaign(1);
                Assert.Equal(new DateTime(1940, 7, 10), d.Get<DateTime>("gameDateTime").Date);
                Assert.True(d.Get<bool>("CreateNewMission"));
                Assert.DoesNotContain("Continuing", d.Ctl<Label>("lmisFile").Text);
            }
        }

        [Fact]
        public void RebuildWritesTheSameTurnsMissionAgain()
        {
            DateTime saved;
            using (Driver d = Reopened(out saved))
            {
                // The log is copied first, because Restart must not append to it.
                string log = File.ReadAllText(d.LogFile);
                File.Delete(d.MissionFile(".mis"));
                DateTime turn = d.Get<DateTime>("gameDateTime");
                d.Ctl<Button>("bnRestart").PerformClick();
                Assert.Contains("  player " + d.Get<string>("PlayerSqnKey"), File.ReadAllText(d.MissionFile(".mis")));
                Assert.Equal(turn, d.Get<DateTime>("gameDateTime"));
                Assert.Equal(log, File.ReadAllText(d.LogFile));   // no "New Mission" line
            }
        }

        [Fact]
        public void ResetDeletesTheIniAndLoadsTheCampaignFromItsTemplate()
        {
            DateTime saved;
            using (Driver d = Reopened(out saved))
            {
                // Moving the date away from the saved one makes the reset's reload visible.
                d.Set("gameDateTime", new DateTime(1940, 8, 20));
                d.Ctl<Button>("bnReset").PerformClick();
                Assert.False(File.Exists(d.IniFile));
                Assert.True(d.Get<bool>("CreateNewMission"));
                Assert.Equal(new DateTime(1940, 7, 10), d.Get<DateTime>("gameDateTime").Date);
                Assert.DoesNotContain("Continuing", d.Ctl<Label>("lmisFile").Text);
            }
        }
    }
}
