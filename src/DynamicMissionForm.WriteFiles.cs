/*
 * Builds the text and image files for one generated mission and saves the campaign state alongside
 * them. CreateBriefing fills the shared briefingLines list from squadron inventories, the current
 * target, bombed facilities and the order of battle. WriteMissionFiles writes the state .ini
 * through UpdateDynMisINI, writes briefingLines unchanged to the .briefing file, and builds the
 * .mis text through AddMissionLines, so CreateBriefing has to run first. AddMissionLines also adds
 * enemy chief and fleet ship names to RedTargets and BlueTargets as it goes. WritePictureFiles
 * saves embedded images under the file names the briefing slides point to, and UpdateUserINI
 * writes the player aircraft's serial, skin and aging into user.ini.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace il2dover
{
    public partial class DynamicMissionForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Clears and refills briefingLines. It writes an [Info] block with two title slides, then
        /// a [Mission] block whose description holds the situation text, the player army's flight
        /// assignments, a callsign hint, recent events and both sides' order of battle. It ends
        /// with a closing slide captioned with PlayerMission.
        /// </summary>
        private void CreateBriefing()
        {
            // sqr is the player's squadron. Its army selects the phase name and the date-limit
            // operation name, and its airport and name head the mission description.
            Squadron sqr = SquadronByKey(PlayerSqnKey);
            string phaseLine = BattlePhaseName(sqr.army);
            // Each mainEvents entry gets a trailing newline. An empty list leaves the text empty,
            // and the Recent events block is then left out.
            string eventMessage = "";
            foreach (string s in mainEvents) { eventMessage += s + "\n"; }

            // Only active squadrons count. Army 2 adds to the blue total, and every other army
            // value adds to the red total.
            int inventoryRED = 0, inventoryBLUE = 0;
            foreach (Squadron s in Squadrons)
            {
                if (!s.active) continue;
                if (s.army == 2) inventoryBLUE += s.inventory;
                else inventoryRED += s.inventory;
            }
            // The ratio is blue over red by default. When DateLimitArmy is 1 it is red over blue,
            // so with red 120 and blue 80 it shows 1.5.
            double inventoryRatio = (float)inventoryBLUE / (float)inventoryRED;
            if (DateLimitArmy == 1) inventoryRatio = (float)inventoryRED / (float)inventoryBLUE;

            // This is the default headline. When a town target (mmTarget) exists it is replaced
            // with ground-unit wording, and the later checks overwrite the earlier ones: an
            // amphibious landing beats a regained initiative, which beats a plain attack.
            string countryAirforceLine = CountryAirforce(AttackSide == 1 ? CoalitionRed() : CoalitionBlue()) + " targets " + TargetDescr;
            if (mmTarget != null)
            {
                countryAirforceLine = AttackingArmyUnit.name + " attacks " + DefendingArmyUnit.name + " at " + mmTarget.name;
                if(InitiativeChanged) countryAirforceLine = AttackingArmyUnit.parentUnit + " turned initiative and counterattacks " + mmTarget.name;
                if (amphKeys.Count > 0) countryAirforceLine = AttackingArmyUnit.parentUnit + " conducts amphibious landing at " + mmTarget.name;
                countryAirforceLine += "\n";
            }

            // Air-war progress is shown only when VicRatio is set and there is no town target.
            // fromCountry is the DateLimitArmy side and toCountry is the other side. Before
            // AirWarDateLimit the text names the ratio goal and the deadline; after it, the text
            // explains how a landing can be retried. The asset counts follow in both cases.
            if (VicRatio > 0 && mmTarget == null)
            {
                string fromCountry = CountryAirforce(DateLimitArmy == 1 ? CoalitionRed() : CoalitionBlue());
                string toCountry = CountryAirforce(DateLimitArmy != 1 ? CoalitionRed() : CoalitionBlue());
                if (gameDateTime < AirWarDateLimit)
                    countryAirforceLine += "\n\n" + toCountry + " needs to reduce " + fromCountry + " assets below " + VicRatio.ToString() + ":1 before " + DateToText(AirWarDateLimit) + " to stop Operation " + DateLimitPhase[sqr.army];
                else
                    countryAirforceLine += "\n\n" + fromCountry + " needs to keep initiative to retry landings.\n" + toCountry + " have to gain numerical advantage and initiative to attempt landing in Normadie.";
                    
                
                countryAirforceLine += "\n\n\tAirforce Assets";
                countryAirforceLine += "\nRAF: " + inventoryRED.ToString();
                countryAirforceLine += "\nLW: " + inventoryBLUE.ToString();
                // Invariant one-decimal formatting keeps a dot as the separator whatever the
                // system culture is, for example 1.5.
                countryAirforceLine += "\nRatio: " + inventoryRatio.ToString("F1", NumberFormatInfo.InvariantInfo);
                countryAirforceLine += "\n";
            }

            if (mmTarget != null)
            {
                // Towns still held by army 2 are listed only when the target town is itself army 2
                // and fewer than six such towns remain. Underscores in the keys become spaces for
                // display.
                List<StationaryPos> missingRedTowns = Towns.FindAll(t => t.army == 2);
                if (missingRedTowns.Count < 6 && mmTarget.army == 2)
                {
                    countryAirforceLine += "\n" + CountryOwnership(CoalitionRed()) + " needs to capture:";
                    foreach (StationaryPos town in missingRedTowns) countryAirforceLine += "\n\t" + town.key.Replace('_', ' ');
                    countryAirforceLine += "\n";
                }

                // Same rule for towns held by army 1 when the target is an army 1 town.
                List<StationaryPos> missingBlueTowns = Towns.FindAll(t => t.army == 1);
                if (missingBlueTowns.Count < 6 && mmTarget.army == 1)
                {
                    countryAirforceLine += "\n" + CountryOwnership(CoalitionBlue()) + " needs to capture:";
                    foreach (StationaryPos town in missingBlueTowns) countryAirforceLine += "\n\t" + town.key.Replace('_', ' ');
                    countryAirforceLine += "\n";
                }
            }

            // A positive bombed value is a repair time in days from gameDateTime, so bombed 3
            // shows the current game date plus three days. The same rule is applied in turn to
            // radars, industrial areas, ports and airfields.
            foreach (StationaryPos chainHome in ChainHomeRadars)
            {
                if (chainHome.bombed > 0)
                {
                    countryAirforceLine += "\nChain Home " + ChainHomeRadarName(chainHome.Pos2d()) + " under repair until " + DateToText(gameDateTime.AddDays(chainHome.bombed));
                }
            }

            foreach (StationaryPos ip in Industries)
            {
                if (ip.bombed > 0)
                {
                    countryAirforceLine += "\nIndustrial Area in " + IndustryTown(ip.Pos2d()) + " under repair until " + DateToText(gameDateTime.AddDays(ip.bombed));
                }
            }

            foreach (StationaryPos port in Ports)
            {
                if (port.bombed > 0)
                {
                    // The port's owner is named from its army: 1 means the red coalition, and any
                    // other value means blue.
                    countryAirforceLine += "\n" + CountryOwnership(port.army == 1 ? CoalitionRed() : CoalitionBlue()) + " " + PortDockName(port.Pos2d()) + " under repair until " + DateToText(gameDateTime.AddDays(port.bombed));
                }
            }

            foreach (Airport ap in Airports)
            {
                if (ap.bombed > 0)
                {
                    countryAirforceLine += "\n" + ap.name + " airfield under repair until " + DateToText(gameDateTime.AddDays(ap.bombed));
                }
            }

            // The fuel shortage line appears only while dtHighOctane is still later than the
            // current game time.
            if (dtHighOctane > gameDateTime)
            {
                countryAirforceLine += "\n\nRAF is low on 100oct fuel until " + DateToText(dtHighOctane);
            }

            // Clearing first means a repeated call replaces the previous briefing instead of
            // appending to it.
            briefingLines.Clear();
            // Bracketed section names and angle-bracket tags make up the briefing file's layout.
            // The slide images are the main.jpg and thin.jpg files that WritePictureFiles saves
            // with the same BattleFile prefix.
            briefingLines.Add("[Info]");
            briefingLines.Add("Info");
            briefingLines.Add("<Slide>");
            briefingLines.Add(BattleFile + "main.jpg");
            briefingLines.Add("<Caption>");
            briefingLines.Add("DynMis " + BattleName);
            briefingLines.Add("<Slide>");
            briefingLines.Add(BattleFile + "thin.jpg");
            briefingLines.Add("<Caption>");
            briefingLines.Add(BattleName);
            // The phase is appended to the date only when BattlePhaseName returned a non-empty
            // name. The Mission block repeats the same rule.
            if (phaseLine.Length > 0)
                briefingLines.Add(DateToText(gameDateTime) + " - " + phaseLine);
            else
                briefingLines.Add(DateToText(gameDateTime));

            briefingLines.Add("[Mission]");
            briefingLines.Add("<Name>");
            briefingLines.Add("Mission");
            briefingLines.Add("<Description>");
            briefingLines.Add(BattleName);
            if (phaseLine.Length > 0)
                briefingLines.Add(DateToText(gameDateTime) + " - " + phaseLine);
            else
                briefingLines.Add(DateToText(gameDateTime));
            briefingLines.Add(sqr.airportKey.Replace("_", " ") + ", " + sqr.name);
            briefingLines.Add("\n\tSituation");
            briefingLines.Add(countryAirforceLine);

            // Air groups are listed in AirGroups order, and only those whose owner squadron is on
            // the player's army.
            foreach (AirGroup ag in AirGroups)
            {
                if (ag.OwnerSquadron.army != PlayerArmy) continue;
                briefingLines.Add(ag.OwnerSquadron.name + " " + ag.mission);
            }

            briefingLines.Add("\n\tOptional");
            briefingLines.Add("Check your callsign in <Player Plane> and");
            string playerSkin = PlayerAircraft.skin;
            // An empty skin is shown to the player as "Default".
            if (playerSkin.Length == 0) playerSkin = "Default";
            // For every army but 2 the tail number is the abc entry at index bort. For army 2
            // it is the number itself.
            if(PlayerArmy != 2) briefingLines.Add("set tailnumber '" + abc[PlayerAircraft.bort].ToString() + "' (or empty), serialno. '" + PlayerAircraft.serial + "', skin '" + playerSkin + "'");
            else briefingLines.Add("set tailnumber '" + PlayerAircraft.bort.ToString() + "' (or empty), serialno. '" + PlayerAircraft.serial + "', skin '" + playerSkin + "'");
            // Blank entries become empty lines that space out the description.
            briefingLines.Add("");
            briefingLines.Add("");
            if (eventMessage.Length > 0)
            {
                briefingLines.Add("\tRecent events");
                briefingLines.Add(eventMessage);
                briefingLines.Add("");
            }
            briefingLines.Add("");

            briefingLines.Add("\tOrder of Battle");

            // The order of battle lists the player's army first, then a blank line, then every
            // other army. Only squadrons whose InServiceDate is strictly earlier than gameDateTime
            // appear, so one entering service at exactly the current time is left out.
            foreach (Squadron sqn in Squadrons)
            {
                if (sqn.InServiceDate < gameDateTime && sqn.army == PlayerArmy)
                    briefingLines.Add(sqn.name + " (" + sqn.inventory.ToString() + "x " + Designation(sqn.classAir) + " at " + sqn.Airfield.name + ")");
            }
            briefingLines.Add("");
            foreach (Squadron sqn in Squadrons)
            {
                if (sqn.InServiceDate < gameDateTime && sqn.army != PlayerArmy)
                    briefingLines.Add(sqn.name + " (" + sqn.inventory.ToString() + "x " + Designation(sqn.classAir) + " at " + sqn.Airfield.name + ")");
            }
            briefingLines.Add("<Slide>");
            briefingLines.Add(BattleFile + "main.jpg");
            briefingLines.Add("<Caption>");
            briefingLines.Add(PlayerMission);
        }

        /// <summary>
        /// Saves the main (600) and thin (300) slide images into missions\single under DoverFolder
        /// as BattleFile plus main.jpg or thin.jpg. Each target path is logged to eventlog first.
        /// </summary>
        private void WritePictureFiles(string classAir)
        {
            string mainPicFile = Path.Combine(DoverFolder, "missions", "single", BattleFile + "main.jpg");
            File.AppendAllText(eventlog, "Main Picture: " + mainPicFile + "\n");
            // The resource name is the text between the last '/' and the last '.' of the player
            // army's slide path, so "x/bobuk600.jpg" gives "bobuk600". A path without '/', or a
            // name not in the switch, saves nothing, and any existing file at that path is left as
            // it was.
            string shortMain = slideMain[PlayerArmy].Substring(0, slideMain[PlayerArmy].LastIndexOf('.'));
            if (shortMain.Contains('/'))
            {
                string filename = shortMain.Substring(shortMain.LastIndexOf('/') + 1);
                switch (filename)
                {
                    case "bofde600":
                        dynmisDover.Properties.Resources.bofde600.Save(mainPicFile);
                        break;
                    case "boffr600":
                        dynmisDover.Properties.Resources.boffr600.Save(mainPicFile);
                        break;
                    case "bobde600":
                        dynmisDover.Properties.Resources.bobde600.Save(mainPicFile);
                        break;
                    case "bobuk600":
                        dynmisDover.Properties.Resources.bobuk600.Save(mainPicFile);
                        break;
                    case "Crusader600":
                        dynmisDover.Properties.Resources.Crusader600.Save(mainPicFile);
                        break;
                    case "M11600":
                        dynmisDover.Properties.Resources.M11600.Save(mainPicFile);
                        break;
                    case "M13600":
                        dynmisDover.Properties.Resources.M13600.Save(mainPicFile);
                        break;
                    case "matilda600":
                        dynmisDover.Properties.Resources.matilda600.Save(mainPicFile);
                        break;
                    case "PzIIIF600":
                        dynmisDover.Properties.Resources.PzIIIF600.Save(mainPicFile);
                        break;
                    case "PzIIIH600":
                        dynmisDover.Properties.Resources.PzIIIH600.Save(mainPicFile);
                        break;
                    case "Valentine600":
                        dynmisDover.Properties.Resources.Valentine600.Save(mainPicFile);
                        break;
                    default:
                        break;
                }
            }
            string thinPicFile = Path.Combine(DoverFolder, "missions", "single", BattleFile + "thin.jpg");
            File.AppendAllText(eventlog, "Thin Picture: " + thinPicFile + "\n");
            // The thin slide follows the same rule, using the 300-pixel resource names.
            string shortThin = slideThin[PlayerArmy].Substring(0, slideThin[PlayerArmy].LastIndexOf('.'));
            if (shortThin.Contains('/'))
            {
                switch (shortThin.Substring(shortThin.LastIndexOf('/') + 1))
                {
                    case "bofde300":
                        dynmisDover.Properties.Resources.bofde300.Save(thinPicFile);
                        break;
                    case "boffr300":
                        dynmisDover.Properties.Resources.boffr300.Save(thinPicFile);
                        break;
                    case "bobde300":
                        dynmisDover.Properties.Resources.bobde300.Save(thinPicFile);
                        break;
                    case "bobuk300":
                        dynmisDover.Properties.Resources.bobuk300.Save(thinPicFile);
                        break;
                    case "Crusader300":
                        dynmisDover.Properties.Resources.Crusader300.Save(thinPicFile);
                        break;
                    case "M11300":
                        dynmisDover.Properties.Resources.M11300.Save(thinPicFile);
                        break;
                    case "M13300":
                        dynmisDover.Properties.Resources.M13300.Save(thinPicFile);
                        break;
                    case "matilda300":
                        dynmisDover.Properties.Resources.matilda300.Save(thinPicFile);
                        break;
                    case "PzIIIF300":
                        dynmisDover.Properties.Resources.PzIIIF300.Save(thinPicFile);
                        break;
                    case "PzIIIH300":
                        dynmisDover.Properties.Resources.PzIIIH300.Save(thinPicFile);
                        break;
                    case "Valentine300":
                        dynmisDover.Properties.Resources.Valentine300.Save(thinPicFile);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the state .ini first, passing AttackSide as the initiative value. It then writes
        /// the .briefing and .mis files, and the .cs script file, all in missions\single under
        /// DoverFolder with the BattleFile prefix.
        /// </summary>
        private void WriteMissionFiles()
        {
            UpdateDynMisINI(AttackSide);
            string missionFile = DoverFolder + "\\missions\\single\\" + BattleFile + ".mis";
            string briefingFile = DoverFolder + "\\missions\\single\\" + BattleFile + ".briefing";
            string scriptFile = DoverFolder + "\\missions\\single\\" + BattleFile + ".cs";
            // briefingLines is written exactly as CreateBriefing left it. Any existing briefing
            // file is overwritten.
            StreamWriter mf = File.CreateText(briefingFile);
            foreach (string line in briefingLines) mf.WriteLine(line);
            mf.Dispose();

            List<string> lines = new List<string>();
            // Building the lines also adds target names to RedTargets and BlueTargets, so this
            // step is not free of side effects.
            AddMissionLines(ref lines);
            mf = File.CreateText(missionFile);
            foreach (string line in lines)
            {
                mf.WriteLine(line);
            }
            mf.Dispose();

            // The embedded script is written only when no file exists yet, so a script already at
            // that path is kept unchanged across missions.
            if(!File.Exists(scriptFile))
                File.WriteAllText(scriptFile, dynmisDover.Properties.Resources.DynMisCSharp);
        }

        /// <summary>
        /// Appends the whole .mis text in section order: parts, main settings, three wind layers,
        /// air groups, custom chiefs, chiefs with their roads, stationary objects, buildings, front
        /// markers, triggers and actions. It draws from rnd and may change WeatherIndex.
        /// </summary>
        private void AddMissionLines(ref List<string> lines)
        {
            lines.Add("[PARTS]");
            lines.Add("  core.100");
            lines.Add("  bob.100");
            lines.Add("  tobruk.100");
            lines.Add("[MAIN]");
            lines.Add("  MAP " + MapName);
            lines.Add("  DespawnAfterLandingTimeout 600");
            if (BattleArea.Length > 0)
                lines.Add("  BattleArea " + BattleArea);
            // The hour is followed by a dot and a random 0–98 draw, so hour 14 with a draw of 7
            // gives "14.7".
            lines.Add("  TIME " + gameDateTime.Hour + "." + rnd.Next(0, 99));
            lines.Add("  Army 0 " + string.Join(" ", ArmyNone));
            lines.Add("  Army 1 " + string.Join(" ", ArmyRed));
            lines.Add("  Army 2 " + string.Join(" ", ArmyBlue));

            // mission environment
            if (rnd.Next(100) < 50)
            {
                // This branch is reached on about half the runs. Clear weather (0) and
                // MapBadWeather are then equally likely; on the other runs WeatherIndex keeps the
                // value it already had.
                if (rnd.Next(100) < 50)
                    WeatherIndex = 0;
                else
                    WeatherIndex = MapBadWeather;
            }
            // The cloud base lies between 700 and 1999. It is the top of the lowest wind layer,
            // and 50 below it is the bottom of the middle layer.
            double cloudsHeight = 700 + rnd.Next(1300);
            lines.Add("  WeatherIndex " + WeatherIndex.ToString());
            lines.Add("  CloudsHeight " + cloudsHeight.ToString("F0", NumberFormatInfo.InvariantInfo));
            lines.Add("  BreezeActivity 0");
            lines.Add("  ThermalActivity 0");

            lines.Add("  player " + playerID);

            // Wind strength is in [0, 3) and the direction is a whole degree. Both are turned into
            // X and Y components, so power 2 at 90 degrees gives 0.000 and 2.000.
            double power = 3 * rnd.NextDouble();
            double windAngle = rnd.Next(360);
            double windX = power * Math.Cos(windAngle * Math.PI / 180);
            double windY = power * Math.Sin(windAngle * Math.PI / 180);
            lines.Add("[GlobalWind_0]");
            lines.Add("  Power " + windX.ToString("F3", NumberFormatInfo.InvariantInfo) + " " + windY.ToString("F3", NumberFormatInfo.InvariantInfo) + " 0.000");
            lines.Add("  BottomBound 0.00");
            lines.Add("  TopBound " + cloudsHeight.ToString("F2", NumberFormatInfo.InvariantInfo));
            lines.Add("  GustPower 1");
            lines.Add("  GustAngle 0");

            // Each higher layer keeps the same strength but turns 0–14 degrees further. The % 360
            // wraps the angle before the conversion.
            windAngle += rnd.Next(15);
            windX = power * Math.Cos(windAngle % 360 * Math.PI / 180);
            windY = power * Math.Sin(windAngle % 360 * Math.PI / 180);
            lines.Add("[GlobalWind_1]");
            lines.Add("  Power " + windX.ToString("F3", NumberFormatInfo.InvariantInfo) + " " + windY.ToString("F3", NumberFormatInfo.InvariantInfo) + " 0.000");
            // Adjacent layers overlap by 50: the middle layer starts below the cloud base, and the
            // top layer starts at 2450, below the middle layer's 2500 ceiling.
            lines.Add("  BottomBound " + (cloudsHeight - 50).ToString("F2", NumberFormatInfo.InvariantInfo));
            lines.Add("  TopBound 2500.00");
            lines.Add("  GustPower 5");
            lines.Add("  GustAngle 7");

            windAngle += rnd.Next(15);
            windX = power * Math.Cos(windAngle % 360 * Math.PI / 180);
            windY = power * Math.Sin(windAngle % 360 * Math.PI / 180);
            lines.Add("[GlobalWind_2]");
            lines.Add("  Power " + windX.ToString("F3", NumberFormatInfo.InvariantInfo) + " " + windY.ToString("F3", NumberFormatInfo.InvariantInfo) + " 0.000");
            lines.Add("  BottomBound 2450.00");
            lines.Add("  TopBound 8000.00");
            lines.Add("  GustPower 5");
            lines.Add("  GustAngle 7");

            // All air group keys are listed first. Then each group gets its own section followed
            // by its _Way section built from its waypoints.
            lines.Add("[AirGroups]");
            foreach (AirGroup ag in AirGroups)
                lines.Add("  " + ag.key);
            foreach (AirGroup ag in AirGroups)
            {
                lines.Add("[" + ag.key + "]");
                if (ag.flight0.Length > 0) lines.Add("  Flight0  " + ag.flight0);
                if (ag.flight1.Length > 0) lines.Add("  Flight1  " + ag.flight1);
                if (ag.flight2.Length > 0) lines.Add("  Flight2  " + ag.flight2);
                if (ag.flight3.Length > 0) lines.Add("  Flight3  " + ag.flight3);
                lines.Add("  Class " + ag.classAir);
                lines.Add("  Formation " + ag.formation);
                lines.Add("  CallSign " + ag.callSign);
                lines.Add("  Fuel " + ag.fuel);
                lines.Add("  Weapons " + ag.weapons);
                if (ag.detonator.Length > 0) lines.Add("  Detonator " + ag.detonator);
                // Belt, weathering, skin and serial lines are copied as stored, so they must
                // already carry their own key and indentation. Empty weathering, skin and serial
                // entries are skipped, but belt entries are not.
                if (ag.Belt.Count > 0) foreach (string s in ag.Belt) lines.Add(s);
                if (ag.setOnPark.Length > 0) lines.Add("  SetOnPark " + ag.setOnPark);
                if (ag.scramble.Length > 0) lines.Add("  Scramble " + ag.scramble);
                lines.Add("  Skill " + ag.skill);
                if(ag.briefing.Length > 0) lines.Add("  Briefing " + ag.briefing);
                if(ag.spawnFromScript.Length > 0) lines.Add("  SpawnFromScript " + ag.spawnFromScript);

                if (ag.weatherings.Count > 0)
                    foreach (string s in ag.weatherings)
                        if(s.Length > 0) lines.Add(s);
                if (ag.skins.Count > 0)
                    foreach (string s in ag.skins)
                        if (s.Length > 0) lines.Add(s);
                if (ag.serials.Count > 0)
                    foreach (string s in ag.serials)
                        if (s.Length > 0) lines.Add(s);

                lines.Add("[" + ag.key + "_Way]");
                foreach (Waypoint wp in ag.waypoints)
                    lines.Add(wp.MisLineAir());
            }

            // Each custom chief contributes one line to the [CustomChiefs] list, and after that
            // list each chief's own section lines follow.
            if (CustomChiefs.Count > 0)
            {
                lines.Add("[CustomChiefs]");
                foreach (CustomChief c in CustomChiefs) lines.Add(c.misLine());
                foreach (CustomChief c in CustomChiefs) lines.AddRange(c.misSection());
            }

            // Convoy ships come first, then chiefs, then fleet ships.
            if (Chiefs.Count > 0 || ConvoyShips.Count > 0 || NavalFleets.Count > 0)
            {
                lines.Add("[Chiefs]");
                foreach (Ship chief in ConvoyShips)
                {
                    lines.Add(chief.misLine());
                }
                // A chief of army 2 is recorded in RedTargets and one of army 1 in BlueTargets, so
                // each side's target list holds the other side's units. Other army values go to
                // neither list, and a second call adds the names again.
                foreach (Chief chief in Chiefs)
                {
                    if (chief.army == 2) RedTargets.Add(chief.name);
                    if (chief.army == 1) BlueTargets.Add(chief.name);
                    lines.Add(chief.misLine());
                }
                foreach (NavalFleet fleet in NavalFleets)
                {
                    foreach (Ship chief in fleet.Ships)
                    {
                        if (fleet.army == 2) RedTargets.Add(chief.key);
                        if (fleet.army == 1) BlueTargets.Add(chief.key);
                        lines.Add(chief.misLine());
                    }
                }
            }
            // Road sections follow the same order as the [Chiefs] list. Chiefs use their prebuilt
            // misWP lines instead of waypoint objects.
            foreach (Ship chief in ConvoyShips)
            {
                lines.Add("[" + chief.key + "_Road]");
                foreach (Waypoint wp in chief.waypoints)
                    lines.Add(wp.MisLineShip());
            }
            foreach (Chief chief in Chiefs)
            {
                lines.Add("[" + chief.name + "_Road]");
                lines.AddRange(chief.misWP);
            }
            foreach (NavalFleet fleet in NavalFleets)
            {
                foreach (Ship chief in fleet.Ships)
                {
                    lines.Add("[" + chief.key + "_Road]");
                    // Each fleet ship gets a three-point road. It starts at its first waypoint
                    // with the fleet speed, passes its second waypoint, and ends at a point 800
                    // from the second waypoint at the fleet heading plus 90, as computed by
                    // calcPos. Each ship therefore needs at least two waypoints.
                    lines.Add("  " + chief.waypoints[0].x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + chief.waypoints[0].y.ToString("F2", NumberFormatInfo.InvariantInfo) + " 38.40  0 3 " + fleet.speed.ToString("F2", NumberFormatInfo.InvariantInfo));
                    lines.Add("  " + chief.waypoints[1].x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + chief.waypoints[1].y.ToString("F2", NumberFormatInfo.InvariantInfo) + " 38.40");
                    Point2d stern1 = calcPos(chief.waypoints[1].Pos2d(), 800, fleet.heading + 90);
                    lines.Add("  " + stern1.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + stern1.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " 38.40");
                }
            }
            // With no misStationary lines, the whole section is left out, including template lines
            // and stationary ships. A ship is included only when its country equals its origin or
            // its origin is "nn".
            if (misStationary.Count > 0)
            {
                lines.Add("[Stationary]");
                foreach (string s in misStationary)
                    lines.Add(s);
                foreach (string s in templateStaticLines)
                    lines.Add(s);

                foreach (Ship ship in StationaryShips)
                    if (ship.country.Equals(ship.origin) || ship.origin.Equals("nn"))
                        lines.Add(ship.misLineStatic());
            }

            // The [Buildings] header is written even when both building lists are empty.
            lines.Add("[Buildings]");
            foreach (string s in misBuildings)
                lines.Add(s);
            foreach (string s in templateBuildings)
                lines.Add(s);

            if (MissionMarkers.Count > 0)
            {
                lines.Add("[FrontMarker]");
                foreach (MissionMarker m in MissionMarkers)
                {
                    lines.Add(m.misLine());
                }
                // Carrier fleets get extra markers numbered after the mission markers, so with
                // three markers the carriers become FrontMarker3, FrontMarker4 and so on. They are
                // added only when at least one mission marker exists.
                int nMarkers = MissionMarkers.Count;
                foreach (NavalFleet fleet in NavalFleets)
                {
                    if (fleet.carrierFleet)
                    {
                        lines.Add("  FrontMarker" + (nMarkers++) + " " + fleet.Station.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + fleet.Station.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + fleet.army);
                    }
                }
            }
            // The trigger and action sections are written only when their lists have entries.
            if (misTriggers.Count > 0)
            {
                lines.Add("[Trigger]");
                foreach (string s in misTriggers)
                    lines.Add(s);
            }
            if (misActions.Count > 0)
            {
                lines.Add("[Action]");
                foreach (string s in misActions)
                    lines.Add(s);
            }
        }

        /// <summary>
        /// Makes backup_user.ini only when no backup exists yet, so the first copy taken is kept.
        /// It then rebuilds user.ini line by line, setting serialNumber, skin and aging in the
        /// section whose header equals the player's aircraft class, and adding that section when it
        /// is missing.
        /// </summary>
        private void UpdateUserINI(int aging)
        {
            // refresh user.ini, the airplane must be mine
            if (!File.Exists(DoverFolder + "\\backup_user.ini"))
                File.Copy(DoverFolder + "\\user.ini", DoverFolder + "\\backup_user.ini");

            bool seenAirplane = false; // we must either be gone or in our section, once the section header appears
            bool mine = false; // are we in our section?
            bool serialFound = false;
            bool agingFound = false;
            bool skinFound = false;
            string line = "";
            List<string> user = new List<string>();
            // Aging is scaled by 2.55 and rounded, so aging 40 gives "102" and aging 100 gives
            // "255".
            string agingText = (2.55 * aging).ToString("F0");
            string[] userLines = System.IO.File.ReadAllLines(DoverFolder + "\\user.ini");

            foreach (string l in userLines)
            {
                // A header line closes the previous section. If that section was the player's, any
                // missing keys are added before the new header is copied.
                if (l.StartsWith("["))
                {
                    // add settings for player aircraft if missing
                    if (mine)
                    {
                        if (!serialFound) user.Add("  serialNumber " + PlayerAircraft.serial);
                        if (!agingFound) user.Add("  aging " + agingText);
                        if (!skinFound) user.Add("  skin " + PlayerAircraft.skin);
                    }
                    mine = l.Equals("[" + PlayerAircraft.classAir + "]");
                    seenAirplane = seenAirplane || mine;
                    user.Add(l);
                }
                else if (mine)
                {
                    // Inside the player's section, a line whose lowercase text contains a key name
                    // followed by a space is replaced. The checks run serial, then skin, then
                    // aging, so a line matching more than one key takes the last replacement.
                    // Other lines pass through unchanged.
                    line = l;
                    if (l.ToLower().Contains("serialnumber "))
                    {
                        line = "  serialNumber " + PlayerAircraft.serial;
                        serialFound = true;
                    }
                    if (l.ToLower().Contains("skin "))
                    {
                        line = "  skin " + PlayerAircraft.skin;
                        skinFound = true;
                    }
                    if (l.ToLower().Contains("aging "))
                    {
                        line = "  aging " + agingText;
                        agingFound = true;
                    }
                    user.Add(line);
                }
                else
                {
                    user.Add(l);
                }
            }
            // Our section may be the last one, with no header after it.
            if (mine)
            {
                if (!serialFound) user.Add("  serialNumber " + PlayerAircraft.serial);
                if (!agingFound) user.Add("  aging " + agingText);
                if (!skinFound) user.Add("  skin " + PlayerAircraft.skin);
            }
            // When no matching header was found, a new section with all three keys is added at the
            // end.
            if (!seenAirplane)
            {
                user.Add("[" + PlayerAircraft.classAir + "]");
                user.Add("  serialNumber " + PlayerAircraft.serial);
                user.Add("  skin " + PlayerAircraft.skin);
                user.Add("  aging " + agingText);
            }
            // The rebuilt lines replace the whole of user.ini.
            File.WriteAllLines(DoverFolder + "\\user.ini", user.ToArray());
        }

        /// <summary>
        /// Writes the campaign state to BattleFile.ini in DoverFolder, replacing any earlier file,
        /// as comma-separated records keyed by their first field. The order is scalar values,
        /// optional unit and target names, each SQN record followed by its AC records, markers,
        /// bombed facilities with their day counts, and each fleet followed by its ships.
        /// </summary>
        private void UpdateDynMisINI(int hasInitiative)
        {
            StreamWriter dmt = File.CreateText(DoverFolder + "\\" + BattleFile + ".ini");
            // With AutoFlush off, output stays buffered until Close writes it out.
            dmt.AutoFlush = false;

            dmt.WriteLine("CampaignIndex," + cbTemplates.SelectedIndex.ToString());
            dmt.WriteLine("GameDateTime," + DateToText(gameDateTime));
            dmt.WriteLine("OctaneDateTime," + DateToText(dtHighOctane));
            dmt.WriteLine("Initiative," + hasInitiative.ToString());
            dmt.WriteLine("PlayerSqn," + PlayerSqnKey);
            dmt.WriteLine("Player," + PlayerAircraft.bort.ToString("F0"));
            dmt.WriteLine("TotalRedAKills," + TotalRedAKills.ToString());
            dmt.WriteLine("TotalRedGKills," + TotalRedGKills.ToString());
            dmt.WriteLine("TotalBlueAKills," + TotalBlueAKills.ToString());
            dmt.WriteLine("TotalBlueGKills," + TotalBlueGKills.ToString());
            dmt.WriteLine("TotalRedBombsOnTarget," + TotalBombsOnTargetRed.ToString());
            dmt.WriteLine("TotalBlueBombsOnTarget," + TotalBombsOnTargetBlue.ToString());
            dmt.WriteLine("TotalRedSorties," + TotalRedSorties.ToString());
            dmt.WriteLine("TotalBlueSorties," + TotalBlueSorties.ToString());
            dmt.WriteLine("TotalRedVictories," + TotalRedVictories.ToString());
            dmt.WriteLine("TotalBlueVictories," + TotalBlueVictories.ToString());
            // These records appear only when the object exists, so a reader has to treat a missing
            // record as "none".
            if(DefendingArmyUnit != null)
                dmt.WriteLine("DefendingArmyName," + DefendingArmyUnit.name);
            if (AttackingArmyUnit != null)
                dmt.WriteLine("AttackingArmyName," + AttackingArmyUnit.name);
            if (spTarget != null)
                dmt.WriteLine("Target," + spTarget.key);
            if (apTarget != null)
                dmt.WriteLine("Airport," + apTarget.key);
            if (mmTarget != null)
                dmt.WriteLine("Town," + mmTarget.key);
            foreach (Squadron sqn in Squadrons)
            {
                dmt.WriteLine("SQN," + sqn.iniLine());
                foreach (Aircraft ae in sqn.aircrafts)
                    dmt.WriteLine("AC," + ae.iniLine());
            }
            foreach (MissionMarker mm in MissionMarkers)
                dmt.WriteLine("MM," + mm.iniLine());
            // Only facilities with a positive repair count are stored. Ports are split into RP for
            // army 1 and BP for any other army.
            foreach (Airport ap in Airports)
                if (ap.bombed > 0)
                    dmt.WriteLine("AP," + ap.key + "," + ap.bombed.ToString());
            foreach (StationaryPos sp in Ports)
                if (sp.bombed > 0)
                {
                    if (sp.army == 1)
                        dmt.WriteLine("RP," + sp.key + "," + sp.bombed.ToString());
                    else
                        dmt.WriteLine("BP," + sp.key + "," + sp.bombed.ToString());
                }
            foreach (StationaryPos radar in ChainHomeRadars)
                if (radar.bombed > 0)
                    dmt.WriteLine("CH," + radar.key + "," + radar.bombed.ToString());
            foreach (NavalFleet fleet in NavalFleets)
            {
                // The NF record holds the key, army and station key. The FS records after it
                // belong to that fleet until the next NF line.
                dmt.WriteLine("NF," + fleet.key + "," + fleet.army.ToString() + "," + fleet.Station.key);
                foreach (Ship ship in fleet.Ships)
                {
                    dmt.WriteLine("FS," + ship.key + "," + ship.type + "," + ship.country + "," + ship.skin + "," + ship.turnsToArrive.ToString() + "," + ship.turnsToWithdraw.ToString());
                }
            }
            dmt.Close();
            dmt.Dispose();

        }
    }
}
