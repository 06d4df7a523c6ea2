/*
 * Restores a saved dynamic campaign from a comma-separated INI file, and turns a briefing text
 * into battle settings, stages and army units for both sides. ReadDynMisINI dispatches each INI
 * line on its first field to fill totals, targets, squadrons and their aircraft, mission markers,
 * damage levels and naval fleets. It then derives the player's aircraft, the border state and the
 * button states. ReadBriefing is a line-driven state machine: header lines set the current section
 * and category, and later lines are read in that context. The INI path comes from BattleFile, and
 * the army lookups search RedArmyUnits and BlueArmyUnits, all of which ReadBriefing sets.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace il2dover
{
    public partial class DynamicMissionForm : System.Windows.Forms.Form
    {
        #region Procedures
        /// <summary>
        /// Rebuilds campaign state from the INI file, then derives the values that depend on the
        /// whole file, so the loop must finish before the post-processing below runs.
        /// </summary>
        private void ReadDynMisINI()
        {
            // Totals are zeroed first so that any key missing from the file reads as zero instead
            // of keeping a value from an earlier load.
            CreateNewMission = false;
            // Holds the key from a Town line; it is resolved to a mission marker only after every
            // MM line has been read.
            string currentTarget = "";
            int PlayerBort = 0;
            TotalBlueAKills = 0;
            TotalBlueGKills = 0;
            TotalBlueSorties = 0;
            TotalBlueVictories = 0;
            TotalBombsOnTargetBlue = 0;
            TotalRedAKills = 0;
            TotalRedGKills = 0;
            TotalRedSorties = 0;
            TotalRedVictories = 0;
            TotalBombsOnTargetRed = 0;
            mmTarget = null;
            // nfDyn and sqnDynMis carry context between lines: each FS line joins the most recent
            // NF fleet, and each AC line joins the most recent SQN squadron.
            NavalFleet nfDyn = null;
            Squadron sqnDynMis = null;
            string[] content = System.IO.File.ReadAllLines(DoverFolder + "\\" + BattleFile + ".ini");
            foreach (string line in content)
            {
                // fields[0] is the record key and the remaining fields are its values; a key not
                // listed below falls to default and is ignored.
                string[] fields = line.Split(',');

                switch (fields[0])
                {
                    case "CampaignIndex":
                        // Every squadron is marked "REMOVE" here, and an SQN line overwrites that
                        // skin, so squadrons not mentioned in the file are dropped after the loop.
                        // The clears also mean MM, NF and FS lines must come after this line or
                        // they would be wiped.
                        cbTemplates.SelectedIndex = Int32.Parse(fields[1]);
                        foreach (Squadron s in Squadrons) s.skin = "REMOVE";
                        MissionMarkers.Clear();
                        NavalFleets.Clear();
                        FleetShips.Clear();
                        break;
                    case "GameDateTime":
                        gameDateTime = System.DateTime.Parse(fields[1]);
                        break;
                    case "OctaneDateTime":
                        dtHighOctane = DateTime.Parse(fields[1]);
                        break;
                    case "Initiative":
                        AttackSide = Int32.Parse(fields[1]);
                        break;
                    case "PlayerSqn":
                        PlayerSqnKey = fields[1];
                        break;
                    case "Player":
                        PlayerBort = Int32.Parse(fields[1]);
                        break;
                    case "TotalRedAKills":
                        TotalRedAKills = Int32.Parse(fields[1]);
                        break;
                    case "TotalRedGKills":
                        TotalRedGKills = Int32.Parse(fields[1]);
                        break;
                    case "TotalBlueAKills":
                        TotalBlueAKills = Int32.Parse(fields[1]);
                        break;
                    case "TotalBlueGKills":
                        TotalBlueGKills = Int32.Parse(fields[1]);
                        break;
                    case "TotalRedSorties":
                        TotalRedSorties = Int32.Parse(fields[1]);
                        break;
                    case "TotalBlueSorties":
                        TotalBlueSorties = Int32.Parse(fields[1]);
                        break;
                    case "TotalRedBombsOnTarget":
                        TotalBombsOnTargetRed = Int32.Parse(fields[1]);
                        break;
                    case "TotalBlueBombsOnTarget":
                        TotalBombsOnTargetBlue = Int32.Parse(fields[1]);
                        break;
                    case "TotalRedVictories":
                        TotalRedVictories = Int32.Parse(fields[1]);
                        break;
                    case "TotalBlueVictories":
                        TotalBlueVictories = Int32.Parse(fields[1]);
                        break;
                    case "DefendingArmyName":
                        // Red units are searched first, then blue; if neither list has the name,
                        // the field ends up null.
                        DefendingArmyUnit = RedArmyUnits.Find(delegate(ArmyUnit a) { return a.name.Equals(fields[1]); });
                        if (DefendingArmyUnit == null) DefendingArmyUnit = BlueArmyUnits.Find(delegate(ArmyUnit a) { return a.name.Equals(fields[1]); });
                        break;
                    case "AttackingArmyName":
                        AttackingArmyUnit = RedArmyUnits.Find(delegate(ArmyUnit a) { return a.name.Equals(fields[1]); });
                        if (AttackingArmyUnit == null) AttackingArmyUnit = BlueArmyUnits.Find(delegate(ArmyUnit a) { return a.name.Equals(fields[1]); });
                        break;

                    case "Town":
                        currentTarget = fields[1];
                        break;
                    case "Target":
                        // Later matches override earlier ones: a radar or harbour suffix is
                        // checked first, then a Wotan station key, then an industry key. If
                        // nothing matches, spTarget keeps its previous value.
                        if (fields[1].EndsWith("_CHRadar")) spTarget = ChainHomeRadarByKey(fields[1]);
                        if (fields[1].EndsWith("_Harbour")) spTarget = PortByKey(fields[1]);
                        StationaryPos wotan = WotanStations.Find(delegate(StationaryPos w) { return w.key.Equals(fields[1]); });
                        if (wotan != null) spTarget = wotan;
                        StationaryPos industry = Industries.Find(delegate(StationaryPos w) { return w.key.Equals(fields[1]); });
                        if (industry != null) spTarget = industry;
                        break;
                    case "Airport":
                        apTarget = AirportByKey(fields[1]);
                        break;
                    case "SQN":
                        // The second argument tells the Squadron constructor whether the map name
                        // contains "Tobruk".
                        Squadron iniSqn = new Squadron(fields, MapName.Contains("Tobruk"));
                        sqnDynMis = Squadrons.Find(delegate(Squadron s) { return s.id.Equals(iniSqn.id); });
                        // An id that is not a known squadron leaves sqnDynMis null, so the AC
                        // lines that follow are dropped.
                        if (sqnDynMis == null) break;
                        // The airfield is reassigned only when the saved airport key differs from
                        // the current one.
                        if (!sqnDynMis.airportKey.Equals(iniSqn.airportKey)) sqnDynMis.SetAirfield(AirportByKey(iniSqn.airportKey));
                        sqnDynMis.carrier = iniSqn.carrier;
                        sqnDynMis.classAir = iniSqn.classAir;
                        sqnDynMis.inventory = iniSqn.inventory;
                        sqnDynMis.skill = iniSqn.skill;
                        // Copying the saved skin replaces the "REMOVE" marker set on the
                        // CampaignIndex line, which keeps this squadron in the list.
                        sqnDynMis.skin = iniSqn.skin;
                        // The aircraft list is emptied so the AC lines that follow rebuild it
                        // rather than append to old entries.
                        sqnDynMis.aircrafts.Clear();
                        break;
                    case "AC":
                        Aircraft ac = new Aircraft(fields);
                        if (sqnDynMis != null) sqnDynMis.aircrafts.Add(ac);   // not for an ignored SQN
                        break;
                    case "MM":
                        MissionMarker marker = new MissionMarker(fields);
                        MissionMarkers.Add(marker);
                        break;
                    case "AP":
                        Airport airport = AirportByKey(fields[1]);
                        // The third field is stored as the airport's integer bombed level; RP and
                        // BP below do the same for ports, and CH for radars.
                        airport.bombed = int.Parse(fields[2]);
                        break;
                    case "RP":
                    case "BP":
                        StationaryPos port = PortByKey(fields[1]);
                        port.bombed = int.Parse(fields[2]);
                        break;
                    case "CH":
                        StationaryPos radar = ChainHomeRadarByKey(fields[1]);
                        radar.bombed = int.Parse(fields[2]);
                        break;
                    case "NF":
                        // fields[1] is the key of the fleet's position, fields[2] is an integer
                        // passed to the fleet constructor, and fields[3] is the key of its
                        // station.
                        StationaryPos position = NavalPositions.Find(delegate(StationaryPos n) { return n.key.Equals(fields[1]); });
                        nfDyn = new NavalFleet(position, int.Parse(fields[2]));
                        nfDyn.Station = NavalPositions.Find(delegate(StationaryPos n) { return n.key.Equals(fields[3]); });
                        NavalFleets.Add(nfDyn);
                        break;
                    case "FS":
                        // A ship is added both to the global FleetShips list and to the fleet from
                        // the most recent NF line.
                        Ship ship = new Ship(fields[1], fields[2], 0, 0, 0);
                        ship.country = fields[3];
                        ship.skin = fields[4];
                        ship.turnsToArrive = Int32.Parse(fields[5]);
                        ship.turnsToWithdraw = Int32.Parse(fields[6]);
                        FleetShips.Add(ship);
                        nfDyn.Ships.Add(ship);
                        break;
                    default:
                        break;
                }
            }

            // Runs once, after all mission markers are loaded.
            OnNewFrontLine(false);

            // mmTarget stays null when the file has no Town line or no marker has that key.
            mmTarget = MissionMarkers.Find(delegate(MissionMarker m)
                {
                    return m.key.Equals(currentTarget);
                });
            // Drops squadrons whose skin is still "REMOVE", meaning no SQN line matched them.
            Squadrons.RemoveAll(delegate(Squadron s)
            {
                return s.skin.Equals("REMOVE");
            });
            // inAirgroup counts only aircraft with a non-empty key; for example, 12 aircraft of
            // which 9 have keys gives 9.
            foreach (Squadron sqn in Squadrons)
                sqn.inAirgroup = sqn.aircrafts.FindAll(delegate(Aircraft a)
                    {
                        return a.key.Length > 0;
                    }).Count;

            // PlayerAircraft is the aircraft whose bort equals the Player value; it becomes null
            // if none matches.
            Squadron sqnPlayer = SquadronByKey(this.PlayerSqnKey);
            if (sqnPlayer != null)
            {
                PlayerAircraft = sqnPlayer.aircrafts.Find(delegate(Aircraft a)
                {
                    return a.bort == PlayerBort;
                });
                PlayerArmy = sqnPlayer.army;
                lmisFile.Text = "Continuing " + BattleName + ", " + BattlePhaseName(sqnPlayer.army) + " " + DateToText(gameDateTime);
            }
            // Borders count as restored only when every marker's army equals its owner; an empty
            // marker list leaves this true.
            bordersRestored = true;
            foreach (MissionMarker mm in MissionMarkers)
                if (mm.army != mm.owner)
                    bordersRestored = false;

            // Battle in progress or not 

            if (AttackSide != 0)
            {
                // A non-zero AttackSide means a battle is in progress, so both reset and restart
                // are offered.
                bnReset.Enabled = true;
                bnRestart.Enabled = true;
            }
            else
            {
                // Only reset is enabled on this path; restart keeps its prior state. Without a
                // player squadron the phase name falls back to RAF.
                bnReset.Enabled = true;
                lmisFile.Text = "Reset " + BattleName + ", " + BattlePhaseName((sqnPlayer == null) ? RAF : sqnPlayer.army) + " " + DateToText(gameDateTime);
            }
 
        }
        /// <summary>
        /// Returns true only if the [Mission] section's Name block produced a non-empty battle
        /// name; every setting it owns is reset first.
        /// </summary>
        private bool ReadBriefing(string resBriefing)
        {
            Stages.Clear();
            InvasionOptions.Clear();
            RedArmyUnits.Clear();
            BlueArmyUnits.Clear();
            // Defaults apply when the briefing omits a keyword; the date limit starts at the
            // current game date.
            DaysPerTurn = 1;
            VicRatio = 0;
            AirWarDateLimit = gameDateTime;
            DateLimitPhase[1] = "";
            DateLimitPhase[2] = "";
            DateLimitAlternative = "";
            DateLimitArmy = 0;
            ProdLW = 1;
            ProdRAF = 1;

            BattleName = "";
            BattleFile = "";
            slideMain[1] = "";
            slideMain[2] = "";
            slideThin[1] = "";
            slideThin[2] = "";
            string zSection = "";
            string zCategory = "";
            string zName = "";
            string zUnit = "";
            string zTarget = "";
            DateTime zDate = gameDateTime;
            // Lines are split on the platform newline, so text with any other line ending is read
            // as a single line.
            string[] content = resBriefing.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            foreach (string line in content)
            {
                // The header line itself also passes through the category switch below. For
                // example, "<Name>" sets zCategory and is then briefly taken as the name until the
                // next line overwrites it.
                switch (line)
                {
                    case "[Mission]":
                        zCategory = "";
                        zSection = "Mission";
                        break;
                    case "[Army Red]":
                        zCategory = "";
                        zSection = "Army Red";
                        // Each army section starts with the current game date and no target, so
                        // units do not inherit context from the other side.
                        zDate = gameDateTime;
                        zTarget = "";
                        break;
                    case "[Army Blue]":
                        zCategory = "";
                        zSection = "Army Blue";
                        zDate = gameDateTime;
                        zTarget = "";
                        break;
                    case "<Name>":
                        zCategory = "Name";
                        zDate = gameDateTime;
                        zTarget = "";
                        break;
                    case "<Description>":
                        zCategory = "Description";
                        zDate = gameDateTime;
                        zTarget = "";
                        break;
                    // Slide and Caption keep the current date and target, unlike Name and
                    // Description.
                    case "<Slide>":
                        zCategory = "Slide";
                        break;
                    // No branch below handles the Caption category, so caption lines are skipped.
                    case "<Caption>":
                        zCategory = "Caption";
                        break;
                    default:
                        break;
                }
                switch (zCategory)
                {
                    case "Name":
                        // Every line in a Name block overwrites the name, so the block's last line
                        // before the next header wins; zName is later passed to top-level army
                        // units.
                        if (zSection.Equals("Mission")) BattleName = line;
                        zName = line;
                        zTarget = "";
                        break;
                    case "Description":
                        // Skipping blank lines also guards the line[0] reads in the army branches
                        // below.
                        if (line.Trim().Length == 0) break;   // a blank line
                        if (zSection.Equals("Mission"))
                        {
                            // Mission lines are keyword and values separated by spaces, and
                            // keywords are matched case-insensitively.
                            string[] values = line.Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
                            switch (values[0].ToLower())
                            {
                                case "date":
                                    this.gameDateTime = GetDateTime(values[1]);
                                    break;
                                case "daysperturn":
                                    DaysPerTurn = int.Parse(values[1]);
                                    break;
                                case "filename":
                                    BattleFile = values[1];
                                    break;
                                case "ratio":
                                    VicRatio = double.Parse(values[1]);
                                    break;
                                case "datelimit":
                                    AirWarDateLimit = GetDateTime(values[1]);
                                    // Underscores stand for spaces inside a single space-separated
                                    // token, so phase names are restored here.
                                    DateLimitPhase[1] = values[2].Replace('_', ' ');
                                    DateLimitPhase[2] = values[3].Replace('_', ' ');
                                    DateLimitArmy = int.Parse(values[4]);
                                    // The date-limit army also becomes the attacking side.
                                    AttackSide = DateLimitArmy;
                                    DateLimitAlternative = values[5].Replace('_', ' ');
                                    break;
                                case "invasion":
                                    // Invasion options form one comma-separated token, and empty
                                    // entries are discarded.
                                    string[] options = values[1].Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
                                    foreach (string option in options)
                                        InvasionOptions.Add(option);
                                    break;
                                case "highoctane":
                                    this.dtHighOctane = GetDateTime(values[1]);
                                    break;
                                case "prodraf":
                                    this.ProdRAF = Int32.Parse(values[1]);
                                    break;
                                case "prodlw":
                                    this.ProdLW = Int32.Parse(values[1]);
                                    break;
                                case "stages":
                                    string[] stageEntries = values[1].Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
                                    foreach(string entry in stageEntries)
                                        Stages.Add(new Stage(entry.Substring(entry.IndexOf('.') + 1), GetDateTime(entry.Substring(0, entry.IndexOf('.')))));
                                    break;
                                default:
                                    // Any other keyword is looked up as a stage key, so stage
                                    // names only apply after the stages line has created the
                                    // stages. values[1] and values[2] become the names for sides 1
                                    // and 2.
                                    Stage stage = Stages.Find(delegate(Stage s) {return s.key.Equals(values[0]);});
                                    if (stage != null)
                                    {
                                        stage.name[1] = values[1].Replace('_', ' ');
                                        stage.name[2] = values[2].Replace('_', ' ');
                                    }
                                    break;
                            }
                        }
                        // The first character sets the role of the line: '<' is the header, '>'
                        // sets the target for the following units, and ':' sets a new date and
                        // clears the target. A leading space adds a sub-unit under the last
                        // top-level unit, and any other line is a top-level unit.
                        if (zSection.Equals("Army Blue"))
                        {
                            switch (line[0])
                            {
                                case '<':
                                    break;
                                case '>':
                                    zTarget = (line.Substring(1));
                                    break;
                                case ':':
                                    zDate = GetDateTime(line.Substring(1));
                                    zTarget = "";
                                    break;
                                case ' ':
                                    // The sub-unit gets its name without the leading space and the
                                    // last top-level line as its parent, along with the current
                                    // target and date.
                                    BlueArmyUnits.Add(new ArmyUnit(line.Substring(1), zUnit, zTarget, zDate));
                                    break;
                                case ';':
                                case '=':
                                default:
                                    // The line is remembered as zUnit so the space-indented lines
                                    // that follow attach to it; ';' and '=' are treated the same
                                    // as any other character.
                                    zUnit = line;
                                    BlueArmyUnits.Add(new ArmyUnit(line, zName, zTarget, zDate));
                                    break;
                            }
                        }
                        // Same parsing as the blue section, but the units go into RedArmyUnits.
                        if (zSection.Equals("Army Red"))
                        {
                            switch (line[0])
                            {
                                case '<':
                                    break;
                                case '>':
                                    zTarget = (line.Substring(1));
                                    break;
                                case ':':
                                    zDate = GetDateTime(line.Substring(1));
                                    zTarget = "";
                                    break;
                                case ' ':
                                    RedArmyUnits.Add(new ArmyUnit(line.Substring(1), zUnit, zTarget, zDate));
                                    break;
                                case ';':
                                case '=':
                                default:
                                    zUnit = line;
                                    RedArmyUnits.Add(new ArmyUnit(line, zName, zTarget, zDate));
                                    break;
                            }
                        }
                        break;
                    case "Slide":
                        // Index 1 is red and index 2 is blue; the first slide line of a side fills
                        // slideMain, and every later one overwrites slideThin.
                        if (line.Length == 0 || line[0] == '<') break;
                        switch (zSection)
                        {
                            case "Army Red":
                                if (slideMain[1].Length == 0)
                                    slideMain[1] = line;
                                else slideThin[1] = line;
                                break;
                            case "Army Blue":
                                if (slideMain[2].Length == 0)
                                    slideMain[2] = line;
                                else slideThin[2] = line;
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
            // A briefing without a Mission name is treated as failed, even though every other
            // setting has already been reset or read.
            return BattleName.Length > 0;
        }
        #endregion
    }
}
