/*
 * Event handlers of the mission window, plus built-in airfield tables for two maps. Load fills the
 * campaign list, sets the default choices and wires a BackgroundWorker. Start writes a mission and
 * runs that worker, which may launch the game and then calls RunDynMis repeatedly. The text on
 * bnStart is the flag that the UI thread and the worker share: "Stop" keeps the worker polling and
 * "Start" ends it. LoadMap builds airfield rows for the chosen map, derives parking rows from them
 * and hands both lists to ParseAirfields and ParseParkings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace il2dover
{
    public partial class DynamicMissionForm : Form
    {
        /// <summary>
        /// A briefing adds an item only when ReadBriefing returns true, and the text added is
        /// BattleName as left by that call.
        /// </summary>
        private void DynMis_Load(object sender, EventArgs e)
        {
            // list index = CampaignList index
            foreach (string briefing in BriefingList)
                if (ReadBriefing(briefing)) cbTemplates.Items.Add(BattleName);
            // Selecting the first items runs the two SelectedIndexChanged handlers below, so
            // PlayerAirstart and StrikeSquadrons get values before any mission is built.
            cboxTakeoff.SelectedIndex = 0;
            cbStrikeSqns.SelectedIndex = 0;
            // The worker is created once per window: DoWork polls the running mission and
            // RunWorkerCompleted hands its end to bgW_Completed.
            bgWorker = new BackgroundWorker();
            bgWorker.DoWork += new DoWorkEventHandler(bgW_DoWork);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgW_Completed);
            // Stays true for a campaign started from its template; reading a saved campaign back
            // from its .ini clears it.
            CreateNewMission = true;
            // wait until a campaign is loaded
            bnStart.Enabled = false;
            bnRestart.Enabled = false;
            bnReset.Enabled = false;
        }

        /// <summary>
        /// DoverFolder and the log path follow every edit of the box, so "C:\x" gives eventlog
        /// "C:\x\missionlog.txt"; the separator is a fixed backslash.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            DoverFolder = textBox1.Text;
            eventlog = DoverFolder + "\\missionlog.txt";
        }

        /// <summary>
        /// Setting textBox1.Text raises TextChanged, so a picked folder reaches DoverFolder through
        /// the handler above; a cancelled dialog changes nothing.
        /// </summary>
        private void bnFind_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.Description = "IL2 Dover user folder (with missions\\single and user.ini)";
                if (fbd.ShowDialog(this) == DialogResult.OK) textBox1.Text = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// The match is exact and case-sensitive; Runway and both Parking choices all give false.
        /// </summary>
        private void cboxTakeoff_SelectedIndexChanged(object sender, EventArgs e)
        {
            PlayerAirstart = cboxTakeoff.Text.Equals("Airstart");
        }

        /// <summary>
        /// The box holds whole numbers such as "1" or "5"; text that is not a number would make
        /// int.Parse throw FormatException.
        /// </summary>
        private void cbStrikeSqns_SelectedIndexChanged(object sender, EventArgs e)
        {
            StrikeSquadrons = int.Parse(cbStrikeSqns.Text);
        }

        /// <summary>
        /// The button text is the run state, with "Start" meaning idle. A new campaign passes false
        /// and a saved one passes true, so the mission is written before the worker's first poll.
        /// </summary>
        private void bnStart_Click(object sender, EventArgs e)
        {
            if (bnStart.Text == "Start")
            {
                // a campaign read back from its .ini rebuilds the saved turn
                CreateMission(!CreateNewMission);
                // Must come before RunWorkerAsync, because the DoWork loop runs only while the
                // text reads "Stop"; otherwise the worker could exit on its first check.
                bnStart.Text = "Stop";
                bgWorker.RunWorkerAsync();
            }
            else bnStart.Text = "Start";   // the worker ends at its next poll
        }

        /// <summary>
        /// Rewrites the current turn's mission without touching the worker or the Start button.
        /// </summary>
        private void bnRestart_Click(object sender, EventArgs e)
        {
            CreateMission(true);
        }

        /// <summary>
        /// Deleting first matters: re-running the campaign selection handler then finds no saved
        /// .ini and loads the template. File.Delete does not throw when the file is already gone.
        /// </summary>
        private void bnReset_Click(object sender, EventArgs e)
        {
            File.Delete(DoverFolder + "\\" + BattleFile + ".ini");
            cbTemplates_SelectedIndexChanged(sender, e);
        }

        // starts new il2 instance, then polls missionlog.txt until the mission ends
        private void bgW_DoWork(object sender, DoWorkEventArgs e)
        {
            if (cbIL2start.Checked)
            {
                // The executable comes from the "IL2Command" app setting and the arguments from
                // tbParams. With UseShellExecute false, it must name a program file and not a
                // document.
                ProcessStartInfo il2 = new ProcessStartInfo(ConfigurationManager.AppSettings["IL2Command"], tbParams.Text);
                il2.UseShellExecute = false;
                // The process is neither kept nor awaited; the mission's end is seen only through
                // the log.
                Process.Start(il2);
            }
            // Each RunDynMis call is one poll. The loop ends when missionEnd turns true or the UI
            // sets the text back to "Start", and returning raises RunWorkerCompleted.
            while (!missionEnd && bnStart.Text == "Stop")
                RunDynMis();
        }

        /// <summary>
        /// Airfield rows are "key,x,y,fieldR,runways", parking rows "airportKey,x,y,z".
        /// </summary>
        private void LoadMap(string map)
        {
            List<string> airfields = new List<string>();
            Parkings.Clear();
            // Map names must match exactly; any other map leaves airfields empty, so no parkings
            // are made and empty lists are parsed.
            switch (map)
            {
                case "Land$English_Channel_1940":
                    airfields.AddRange(new string[] {
                        "Ford,105000,203000,800,2", "Tangmere,112000,208000,900,2", "Kenley,170000,256000,800,2",
                        "Biggin_Hill,186000,258000,900,2", "Wilmington,190000,203000,600,1", "Littlestone,245000,208000,600,1",
                        "Lympne,255000,214000,700,1", "Hawkinge,270000,219000,700,1", "Detling,232000,245000,800,2",
                        "Eastchurch,250000,262000,900,2", "Manston,300000,246000,1000,2", "Rochford,256000,281000,800,2",
                        "Hornchurch,205000,284000,900,2",
                        "Marck,307000,180000,900,2", "Guines,296000,168000,700,1", "Audembert,288000,171000,700,1",
                        "Desvres,287000,142000,700,1", "St_Omer,316000,146000,1000,2", "Le_Touquet,281000,122000,800,1",
                        "Abbeville,266000,92000,1000,2", "Arras,332000,88000,900,2", "Amiens,284000,55000,900,2" });
                    break;
                case "tobruk:Land$Tobruk":
                    airfields.AddRange(new string[] {
                        "Gazala,42000,296000,1000,2", "Tmimi,22000,300000,800,1", "Acroma,78000,290000,800,1",
                        "Tobruk,104000,302000,1000,2", "El_Adem,108000,276000,1200,3", "Gambut,150000,290000,1200,2",
                        "Sidi_Rezegh,132000,262000,800,1", "Bir_Hakeim,62000,196000,800,1", "Menastir,186000,298000,900,1",
                        "Capuzzo,210000,280000,900,1", "Sidi_Azeiz,196000,266000,900,2", "Sollum,226000,292000,800,1",
                        "Sidi_Barrani,300000,300000,1000,2", "Buq_Buq,266000,298000,800,1", "Maaten_Bagush,356000,292000,1200,3",
                        "Sofafi,272000,256000,800,1" });
                    break;
            }
            // four parkings in a line beside each airfield's centre
            foreach (string row in airfields)
            {
                string[] f = row.Split(',');
                // Only the name, x and y are used. "Ford,105000,203000,800,2" gives
                // "Ford,105150,203150,90", then x 105175, 105200 and 105225, each with z 90.
                for (int i = 0; i < 4; i++)
                    Parkings.Add(f[0] + "," + (int.Parse(f[1]) + 150 + 25 * i) + "," + (int.Parse(f[2]) + 150) + ",90");
            }
            // Parkings is filled completely before either parse runs.
            ParseAirfields(airfields);
            ParseParkings(Parkings);
        }
    }
}
