/*
 * Checks the campaign form's rules one at a time by calling its private methods and reading its
 * fields by name through a Driver. The areas covered are geometry and dates, template and briefing
 * parsing, the saved ini round trip, serials, loadouts, altitudes and air groups, log scoring,
 * turn advance, front-line changes, squadron upgrades, mission building, target choice and the
 * user.ini rewrite. Tests built on Driver.Started begin with a campaign and squadron already
 * chosen; the others start from a bare form and feed it text. Where a method takes ref arguments,
 * one args array is passed and read back after the call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using il2dover;
using Xunit;
using Airport = il2dover.DynamicMissionForm.Airport;
using MissionMarker = il2dover.DynamicMissionForm.MissionMarker;
using Point2d = il2dover.DynamicMissionForm.Point2d;
using Squadron = il2dover.DynamicMissionForm.Squadron;
using Stage = il2dover.DynamicMissionForm.Stage;
using StationaryPos = il2dover.DynamicMissionForm.StationaryPos;

namespace dynmisDover.Tests
{
    /// <summary>The rules that the jobs rest on, through the form's own methods.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Joins lines with the platform newline, the same separator the template test substitutes
        /// for its bars.
        /// </summary>
        private static string Lines(params string[] lines) { return string.Join(Environment.NewLine, lines); }

        // ---------------- geometry and dates ----------------

        [Fact]
        public void BearingsRunClockwiseFromNorthAndDistancesAreStraight()
        {
            using (Driver d = new Driver())
            {
                Point2d o = new Point2d(1000, 1000);
                // Bearings are degrees clockwise from north, and y grows northward. From (1000,
                // 1000), bearing 90 adds 500 to x, bearing 180 takes 500 from y, and a negative
                // distance at bearing 0 also moves south.
                Point2d east = (Point2d)d.Call("calcPos", o, 500.0, 90.0);
                Assert.Equal(1500, east.x, 6);
                Assert.Equal(1000, east.y, 6);
                Point2d south = (Point2d)d.Call("calcPos", o, 500.0, 180.0);
                Assert.Equal(500, south.y, 6);
                Point2d back = (Point2d)d.Call("calcPos", o, -500.0, 0.0);
                Assert.Equal(500, back.y, 6);
                Assert.Equal(90, (double)d.Call("calcDir", o, east), 6);
                Assert.Equal(180, (double)d.Call("calcDir", o, south), 6);
                Assert.Equal(270, (double)d.Call("calcDir", o, new Point2d(0, 1000)), 6);
                // calcDir inverts calcPos: a point placed 800 away on bearing 37 reads back as 37.
                Assert.Equal(37, (double)d.Call("calcDir", o, (Point2d)d.Call("calcPos", o, 800.0, 37.0)), 6);
                Point2d far = new Point2d(4000, 5000);
                // distance is straight-line: dx 3000 and dy 4000 give 5000. The other point goes
                // by ref.
                Assert.Equal(5000, o.distance(ref far), 6);
            }
        }

        [Fact]
        public void DatesAreReadInTemplateAndBriefingForm()
        {
            using (Driver d = new Driver())
            {
                // Template dates are YYMM.DD in the 1900s: 4007.15 is 15 July 1940, and a day of
                // 00 reads as the first of the month.
                Assert.Equal(new DateTime(1940, 7, 15), d.Call("YYMM2Date", "4007.15"));
                Assert.Equal(new DateTime(1941, 12, 1), d.Call("YYMM2Date", "4112.00"));
                // Briefing dates are day, three-letter month and year. Without a day the first of
                // the month is used, and an unknown month name throws an ArgumentException or a
                // subclass.
                Assert.Equal(new DateTime(1940, 8, 15), d.Call("GetDateTime", "15aug1940"));
                Assert.Equal(new DateTime(1942, 11, 8), d.Call("GetDateTime", "8nov1942"));
                Assert.Equal(new DateTime(1941, 4, 1), d.Call("GetDateTime", "apr1941"));
                Assert.ThrowsAny<ArgumentException>(() => d.Call("GetDateTime", "15xyz1940"));
            }
        }

        [Fact]
        public void ThePhaseFollowsTheStagesAndChangesPastTheDateLimit()
        {
            using (Driver d = new Driver())
            {
                d.Campaign(1);   // stages Coastal 10 Jul, Eagle 13 Aug, Blitz 7 Sep; limit 15 Sep, army 2
                // The phase is the last stage whose date the game date has reached: 12 August
                // still falls under Coastal, while 10:00 on 13 August is Eagle. BattlePhaseName
                // gives each army its own name for the same phase.
                d.Set("gameDateTime", new DateTime(1940, 8, 12, 14, 0, 0));
                Assert.Equal("Coastal", d.Call("BattlePhaseKey"));
                Assert.Equal("Kanalkampf", d.Call("BattlePhaseName", 2));
                d.Set("gameDateTime", new DateTime(1940, 8, 13, 10, 0, 0));
                Assert.Equal("Eagle", d.Call("BattlePhaseKey"));
                Assert.Equal("Battle of Britain", d.Call("BattlePhaseName", 1));
                Assert.Equal("Adlerangriff", d.Call("BattlePhaseName", 2));

                // After the 15 September limit, with Red attacking, army 1 sees the date-limit
                // phase name.
                d.Set("gameDateTime", new DateTime(1940, 9, 20, 10, 0, 0));
                d.Set("AttackSide", 1);
                Assert.Equal("The Blitz", d.Call("BattlePhaseName", 1));
                MissionMarker dover = d.Get<List<MissionMarker>>("MissionMarkers").First(m => m.name == "Dover");
                d.Set("mmTarget", dover);
                d.Squadron(1);
                // Once a target marker and the player squadron are set, the name carries the
                // target's battle. The Sealion prefix goes when Dover's owner is changed to 2.
                Assert.Equal("Sealion: Battle of Dover", d.Call("BattlePhaseName", 1));
                dover.owner = 2;
                Assert.Equal("Battle of Dover", d.Call("BattlePhaseName", 1));
            }
        }

        // ---------------- template and briefing parsing ----------------

        private const string MiniTemplate =
            "[MAIN]|  MAP Land$English_Channel_1940|  WeatherIndex 4|  army 0 nn|  army 1 gb pl|  army 2 de|" +
            "[AirGroups]|  BoB_RAF_F_85Sqn.01|  BoB_LW_KG2_I.07|" +
            "[BoB_RAF_F_85Sqn.01]|  Class Aircraft.HurricaneMkI_100oct|  Fuel 14|[BoB_RAF_F_85Sqn.01_Way]|  NORMFLY 270100 219100 4002.01 480|" +
            "[BoB_LW_KG2_I.07]|  Class Aircraft.Do-17Z-2|  Fuel 11|  Skill 0.7|[BoB_LW_KG2_I.07_Way]|  NORMFLY 266100 92100 4107.01 410|" +
            "[FrontMarker]|  FrontMarker1 281500 216500 1|  FrontMarker2 268500 97500 2|  FrontMarker3 281000 232000 1|" +
            "[Trigger]|  Dover TPassThrough 3 281000 216000 3000|  Abbeville TPassThrough 3 268000 97000 3000|  Calais TPassThrough 3 301000 178000 3000|" +
            "[Stationary]|  Static0 Stationary.Radar.EnglishRadar3 gb 271500 217500 0|" +
            "  Static1 Stationary.Environment.PortCrane1_FRA1 de 300000 180000 0|  Static2 Stationary.Environment.PortCrane1_FRA1 fr 300000 181000 0|" +
            "  Static3 Artillery.Flak37 de 268600 97400 0|  Static4 Artillery.Bofors gb 270300 218700 45|" +
            "  Static5 Stationary.Industrial.Oxygen_Facility gb 229000 240000 0|  Static6 Stationary.Environment.CamoNetAT de 268000 96000 0|" +
            "[CustomChiefs]|  Supply_de Vehicle.custom_chief_emb_01|[Supply_de]|  Vehicle.Opel_Blitz_cargo de|" +
            "[Chiefs]|  0_Chief Armor.Pz_IIIF de /num_units 3|  1_Chief Supply_de de /num_units 4|  2_Chief Vehicle.MG_TA nn|" +
            "[2_Chief_Road]|  260000 90000 38.40  0 2 4.17|  S 0 0 0|  268200 96800 38.40  0 0 4.17|" +
            "[StaticCamera]|  Camera 268000 97000 500";

        [Fact]
        public void TemplateSectionsAreRead()
        {
            using (Driver d = new Driver())
            {
                // Bars in the template text become line breaks. Reading twice still leaves one
                // industry and one fortress, so each read starts its lists afresh rather than
                // appending.
                d.Call("ReadTemplate", MiniTemplate.Replace("|", Environment.NewLine));
                d.Call("ReadTemplate", MiniTemplate.Replace("|", Environment.NewLine));   // read again, nothing doubles
                Assert.Single(d.Get<List<StationaryPos>>("Industries"));
                Assert.Single(d.Get<List<StationaryPos>>("FortressPositions"));
                // MAIN supplies the map, the weather index and the country codes per army: army 1
                // is Red (gb, pl), army 2 is Blue (de), and army 0 is not kept in either list.
                Assert.Equal("Land$English_Channel_1940", d.Get<string>("MapName"));
                Assert.Equal(4, d.Get<int>("MapBadWeather"));
                Assert.Equal(new[] { "gb", "pl" }, d.Get<List<string>>("ArmyRed"));
                Assert.Equal(new[] { "de" }, d.Get<List<string>>("ArmyBlue"));

                List<Squadron> squadrons = d.Get<List<Squadron>>("Squadrons");
                Squadron raf = squadrons.Single(s => s.army == 1);
                // The class loses its _100oct suffix. Fuel 14 becomes the inventory. The
                // waypoint's 4002.01 gives 1 February 1940 as the in-service date, and its last
                // field 480 gives the top speed.
                Assert.Equal("Aircraft.HurricaneMkI", raf.classAir);
                Assert.Equal(14, raf.inventory);
                Assert.Equal(new DateTime(1940, 2, 1), raf.InServiceDate);
                Assert.Equal(480, raf.maxSpeed);
                Assert.Equal("Hawkinge", raf.Airfield.key);
                Squadron lw = squadrons.Single(s => s.army == 2);
                // Skill 0.7 reads as Veteran, and the Do-17 class is typed as a bomber; its field
                // resolves to Abbeville from the group data.
                Assert.Equal(DynamicMissionForm.Skill.Veteran, lw.skill);
                Assert.Equal(DynamicMissionForm.PlaneType.BOMBER, lw.type);
                Assert.Equal("Abbeville", lw.Airfield.key);

                List<MissionMarker> markers = d.Get<List<MissionMarker>>("MissionMarkers");
                // Front markers are named from the triggers around them. FrontMarker3 lies 16000
                // north of the Dover trigger, outside every 3000 radius, and reads as a non-target
                // City. Each owner starts equal to its army, and the first target is Abbeville.
                Assert.Equal(new[] { "Dover", "Abbeville", "City" }, markers.Select(m => m.name));
                Assert.Equal(new[] { false, false, true }, markers.Select(m => m.nonTarget));
                Assert.All(markers, m => Assert.Equal(m.army, m.owner));
                Assert.Equal("Abbeville", d.Get<MissionMarker>("mmTarget").name);

                // Stationary objects are sorted by class: the English radar goes to
                // ChainHomeRadars; the two cranes go to Ports, de as army 2 and fr as army 1; the
                // camo net becomes a site of the Abbeville town; one object lands in ADSites.
                Assert.Single(d.Get<List<StationaryPos>>("ChainHomeRadars"));
                Assert.Equal(new[] { 2, 1 }, d.Get<List<StationaryPos>>("Ports").Select(p => p.army));
                Assert.Single(d.Get<List<StationaryPos>>("Towns").First(t => t.key == "Abbeville").sites);
                Assert.Single(d.Get<List<StationaryPos>>("ADSites"));

                // Chiefs keep template order. 0_Chief is de (army 2) with three units. 1_Chief
                // refers to the custom chief, whose single vehicle line is read as its units.
                // 2_Chief starts at the first road point and sits at the last, with all three road
                // lines, the S line included, kept as waypoints.
                List<DynamicMissionForm.Chief> chiefs = d.Get<List<DynamicMissionForm.Chief>>("TemplateChiefs");
                Assert.Equal(2, chiefs[0].army);
                Assert.Equal(3, chiefs[0].quantity);
                Assert.True(chiefs[1].customChief);
                Assert.Single(d.Get<List<DynamicMissionForm.CustomChief>>("TemplateCustomChiefs")[0].units);
                Assert.Equal(260000, chiefs[2].start2d.x);
                Assert.Equal(268200, chiefs[2].x);
                Assert.Equal(3, chiefs[2].misWP.Count);
            }
        }

        [Fact]
        public void SquadronNamesArmiesAndStrengthComeFromTheirKeys()
        {
            // The key alone gives name, army, country and default inventory: an RAF fighter
            // squadron has 16. With the second argument true, the Tobruk form of the key is named,
            // so RAF 85 there reads RAN 805.
            Squadron s = new Squadron("BoB_RAF_F_85Sqn.01", false);
            Assert.Equal(new object[] { "RAF 85 Sqn", 1, "gb", 16 }, new object[] { s.name, s.army, s.country, s.inventory });
            Assert.Equal("RAN 805 Sqn", new Squadron("Tobruk_RAF_F_85Sqn.01", true).name);
            Assert.Equal("RAAF 3 Sqn", new Squadron("Tobruk_RAAF_F_3Sqn.01", true).name);
            s = new Squadron("Tobruk_USAAF_F_64Sqn.01", true);
            Assert.Equal(new object[] { "USAAF 64 Sqn", 1, "us" }, new object[] { s.name, s.army, s.country });
            s = new Squadron("BoB_LW_JG26_I.21", false);
            Assert.Equal(new object[] { "2./JG26", 2, "de", 12 }, new object[] { s.name, s.army, s.country, s.inventory });
            Assert.Equal("1./JG26", new Squadron("BoB_LW_JG26_I.01", false).name);
            Assert.Equal("1./JG26", new Squadron("BoB_LW_JG26_I.11", false).name);
            Assert.Equal("3./JG26", new Squadron("BoB_LW_JG26_I.31", false).name);
            s = new Squadron("BoB_LW_KG2_II.21", false);
            Assert.Equal(new object[] { "5./KG2", 9 }, new object[] { s.name, s.inventory });
            Assert.Equal("9./StG77", new Squadron("BoB_LW_StG77_III.31", false).name);
            // An Italian Gruppo key gives a Squadriglia of nine, army 2. The tobruk: prefixed
            // Channel key gives a French escadrille on the Red side.
            s = new Squadron("Tobruk_RA_2Gr_150Sq.01", true);
            Assert.Equal(new object[] { "150 Squadriglie", 2, "it", 9 }, new object[] { s.name, s.army, s.country, s.inventory });
            s = new Squadron("tobruk:Channel_AA_GCI3_SPA88.01", false);
            Assert.Equal(new object[] { "GC I/3 1.Escadrille", 1, "fr" }, new object[] { s.name, s.army, s.country });
        }

        [Fact]
        public void ChiefAndShipOptionsGiveArrivalAndUnits()
        {
            using (Driver d = new Driver())
            {
                // /sleep 3725 is seconds turned into whole minutes, 3725 / 60 = 62, in the first
                // ref slot, and /num_units sets the third.
                object[] args = { "  3_Chief Armor.Pz_IIIF de /sleep 3725/num_units 4", 0, 0, 1 };
                d.Call("ParseAwesomeStructure", args);   // ref values come back in args
                Assert.Equal(62, args[1]);
                Assert.Equal(4, args[3]);
                args = new object[] { "  3_Chief Armor.Pz_IIIF de /num_units 12", 0, 0, 1 };
                d.Call("ParseAwesomeStructure", args);
                Assert.Equal(12, args[3]);
                // With no options, all three ref values come back unchanged.
                args = new object[] { "  3_Chief Armor.Pz_IIIF de", 5, 6, 1 };
                d.Call("ParseAwesomeStructure", args);   // ref values come back in args
                Assert.Equal(new object[] { 5, 6, 1 }, args.Skip(1));
            }
        }

        [Fact]
        public void BriefingSettingsStagesUnitsAndSlidesAreRead()
        {
            using (Driver d = new Driver())
            {
                // Underscores in phase, alternative and stage names become spaces, and the number
                // after the phases sets both DateLimitArmy and AttackSide. In an army's
                // description, unindented lines are divisions under the army name and indented
                // lines are brigades under the last division. A '>' line gives the next unit its
                // town, a ':' line gives the next unit its arrival date, and $ separates the
                // equipment key.
                string briefing = Lines("[Mission]", "<Name>", "Test Battle", "<Description>", "date 2jun1941", "filename DynMisTest",
                    "daysperturn 2", "", "ratio 1.5", "datelimit 20jun1941 Red_Phase Blue_Phase 1 Later_On", "stages 2jun1941.One,10jun1941.Two",
                    "Two Second_Red Second_Blue", "invasion Dover,Calais_Port", "prodraf 7", "prodlw 3",
                    "[Army Red]", "<Name>", "Red Army", "<Description>", "1st Division", " 1st Brigade", ">Dover", " 2nd Brigade",
                    ":5jun1941", "2nd Division$Matilda", "", "<Slide>", "x/matilda600.jpg", "x/a.jpg", "", "x/matilda300.jpg", "<Caption>", "Red",
                    "[Army Blue]", "<Name>", "Blue Army", "<Description>", "Blue Corps", "", "<Slide>", "x/M11600.jpg", "<Caption>", "Blue", "");
                Assert.True((bool)d.Call("ReadBriefing", briefing));
                Assert.Equal("Test Battle", d.Get<string>("BattleName"));
                Assert.Equal("DynMisTest", d.Get<string>("BattleFile"));
                Assert.Equal(new DateTime(1941, 6, 2), d.Get<DateTime>("gameDateTime"));
                Assert.Equal(2, d.Get<int>("DaysPerTurn"));
                Assert.Equal(1.5, d.Get<double>("VicRatio"));
                Assert.Equal(new DateTime(1941, 6, 20), d.Get<DateTime>("AirWarDateLimit"));
                Assert.Equal(new[] { "", "Red Phase", "Blue Phase" }, d.Get<string[]>("DateLimitPhase"));
                Assert.Equal(1, d.Get<int>("DateLimitArmy"));
                Assert.Equal(1, d.Get<int>("AttackSide"));
                Assert.Equal("Later On", d.Get<string>("DateLimitAlternative"));
                Assert.Equal(new[] { "Dover", "Calais_Port" }, d.Get<List<string>>("InvasionOptions"));
                Assert.Equal(7, d.Get<int>("ProdRAF"));
                List<Stage> stages = d.Get<List<Stage>>("Stages");
                Assert.Equal(new[] { "One", "Two" }, stages.Select(s => s.key));
                Assert.Equal(new DateTime(1941, 6, 10), stages[1].Date);
                Assert.Equal("Second Blue", stages[1].name[2]);

                List<DynamicMissionForm.ArmyUnit> red = d.Get<List<DynamicMissionForm.ArmyUnit>>("RedArmyUnits");
                Assert.Equal(new[] { "1st Division", "1st Brigade", "2nd Brigade", "2nd Division" }, red.Select(u => u.name));
                Assert.Equal(new[] { "Red Army", "1st Division", "1st Division", "Red Army" }, red.Select(u => u.parentUnit));
                Assert.Equal(new[] { "", "", "Dover", "" }, red.Select(u => u.town));
                Assert.Equal(new DateTime(1941, 6, 5), red[3].arrivalDate);
                Assert.Equal("Matilda", red[3].equipmentKey);
                Assert.Equal("Blue Army", d.Get<List<DynamicMissionForm.ArmyUnit>>("BlueArmyUnits")[0].parentUnit);
                // The first slide path becomes the army's main slide and the one after the blank
                // line its thin slide. Index 0 is left empty because armies count from 1.
                Assert.Equal(new[] { "", "x/matilda600.jpg", "x/M11600.jpg" }, d.Get<string[]>("slideMain"));
                Assert.Equal("x/matilda300.jpg", d.Get<string[]>("slideThin")[1]);

                // Without a <Name> entry the briefing is rejected.
                Assert.False((bool)d.Call("ReadBriefing", Lines("[Mission]", "<Description>", "date 2jun1941")));
            }
        }

        // ---------------- the saved campaign ----------------

        [Fact]
        public void TheSavedCampaignReadsBackAsItWasWritten()
        {
            // A squadron, a marker, bomb damage, totals and a new fleet are changed and written.
            // The template is then read again to reset the form before the ini is read back over
            // it.
            using (Driver d = Driver.Started(1, 1))
            {
                List<Squadron> squadrons = d.Get<List<Squadron>>("Squadrons");
                Squadron kg = squadrons.First(s => s.key.StartsWith("BoB_LW_KG2"));
                kg.inventory = 7;
                kg.skill = DynamicMissionForm.Skill.Ace;
                kg.SetAirfield(d.Get<List<Airport>>("Airports").First(a => a.key == "Amiens"));
                string[] serials = kg.aircrafts.Select(a => a.serial + "/" + a.bort).ToArray();
                MissionMarker dover = d.Get<List<MissionMarker>>("MissionMarkers").First(m => m.name == "Dover");
                dover.army = 2;
                d.Get<List<Airport>>("Airports").First(a => a.key == "Manston").bombed = 3;
                d.Get<List<StationaryPos>>("Ports")[0].bombed = 2;
                d.Get<List<StationaryPos>>("ChainHomeRadars")[1].bombed = 4;
                d.Set("TotalBlueAKills", 11);
                d.Set("TotalRedSorties", 23);
                d.Set("TotalBombsOnTargetBlue", 5);
                StationaryPos route = new StationaryPos("BlueRoute0", 290000, 190000, 0, 2);
                d.Get<List<StationaryPos>>("NavalPositions").Add(route);
                DynamicMissionForm.NavalFleet fleet = new DynamicMissionForm.NavalFleet(route, 2);
                DynamicMissionForm.Ship ship = new DynamicMissionForm.Ship("5_Chief", "Ship.Tanker_Medium2", 0, 0, 0);
                ship.country = "de";
                fleet.Ships.Add(ship);
                d.Get<List<DynamicMissionForm.NavalFleet>>("NavalFleets").Add(fleet);
                DateTime date = d.Get<DateTime>("gameDateTime");
                d.Call("UpdateDynMisINI", 2);

                d.Call("ReadTemplate", DynamicMissionForm.CampaignList[1]);
                // The route is added again after the template read so the saved fleet can find its
                // station by key.
                d.Get<List<StationaryPos>>("NavalPositions").Add(new StationaryPos("BlueRoute0", 290000, 190000, 0, 2));
                d.Call("ReadDynMisINI");

                kg = d.Get<List<Squadron>>("Squadrons").First(s => s.key.StartsWith("BoB_LW_KG2"));
                Assert.Equal(7, kg.inventory);
                Assert.Equal(DynamicMissionForm.Skill.Ace, kg.skill);
                Assert.Equal("Amiens", kg.Airfield.key);
                Assert.Equal(serials, kg.aircrafts.Select(a => a.serial + "/" + a.bort));
                Assert.Equal(2, d.Get<List<MissionMarker>>("MissionMarkers").First(m => m.name == "Dover").army);
                Assert.False(d.Get<bool>("bordersRestored"));
                Assert.Equal(3, d.Get<List<Airport>>("Airports").First(a => a.key == "Manston").bombed);
                Assert.Equal(2, d.Get<List<StationaryPos>>("Ports")[0].bombed);
                Assert.Equal(4, d.Get<List<StationaryPos>>("ChainHomeRadars")[1].bombed);
                Assert.Equal(new[] { 11, 23, 5 }, new[] { d.Get<int>("TotalBlueAKills"), d.Get<int>("TotalRedSorties"), d.Get<int>("TotalBombsOnTargetBlue") });
                Assert.Equal(2, d.Get<int>("AttackSide"));
                // Only the date part of the game time comes back from the ini.
                Assert.Equal(date.Date, d.Get<DateTime>("gameDateTime"));
                DynamicMissionForm.NavalFleet read = d.Get<List<DynamicMissionForm.NavalFleet>>("NavalFleets").Single();
                Assert.Equal("BlueRoute0", read.Station.key);
                Assert.Equal(new[] { "5_Chief/Ship.Tanker_Medium2/de" }, read.Ships.Select(x => x.key + "/" + x.type + "/" + x.country));
                Assert.NotNull(d.Get<DynamicMissionForm.Aircraft>("PlayerAircraft"));

                // no initiative, a player squadron that is gone, a squadron the campaign lacks
                string[] ini = File.ReadAllLines(d.IniFile).Select(l => l.StartsWith("Initiative,") ? "Initiative,0" : l.StartsWith("PlayerSqn,") ? "PlayerSqn,Gone" : l).ToArray();
                // With Initiative 0 and an unknown player squadron, the read resets the campaign,
                // as the label shows. The KG2 inventory still reads 7, and the appended lines for
                // a squadron outside the campaign do not stop the read.
                File.WriteAllLines(d.IniFile, ini.Concat(new[] { "SQN,BoB_LW_JG99_I.01,Amiens,Aircraft.Bf-109E-4,Average,,,12,2", "AC,Aircraft.Bf-109E-4,1,W1234,,1940-07," }));
                d.Call("ReadDynMisINI");
                Assert.StartsWith("Reset Battle of Britain", d.Ctl<Label>("lmisFile").Text);
                Assert.Equal(7, d.Get<List<Squadron>>("Squadrons").First(s => s.key.StartsWith("BoB_LW_KG2")).inventory);
            }
        }

        // ---------------- serials and loadouts ----------------

        private static Squadron Hurricanes(Driver d, int inventory)
        {
            // An 85 Sqn Hurricane squadron in service from 1 September 1939, with the inventory
            // asked for.
            Squadron s = new Squadron("BoB_RAF_F_85Sqn.01", false);
            s.classAir = "Aircraft.HurricaneMkI";
            s.inventory = inventory;
            s.InServiceDate = new DateTime(1939, 9, 1);
            return s;
        }

        [Fact]
        public void SerialsComeFromTheNewestPoolOfTheTypeThatTheDateAllows()
        {
            using (Driver d = new Driver())
            {
                // Serial pools are loaded for the map. On 15 August the July 1940 pool is the
                // newest allowed, so sixteen serials come from it, the pool shrinks by sixteen,
                // and borts run from 1 to 16.
                d.Set("MapName", "Land$English_Channel_1940");
                d.Call("LoadSerials");
                List<string> jul40 = new List<string>(d.Get<List<string>>("HurrMkIjul1940"));
                d.Set("gameDateTime", new DateTime(1940, 8, 15));
                Squadron s = Hurricanes(d, 16);
                d.Call("UpdateSerials", s);
                Assert.Equal(16, s.aircrafts.Count);
                Assert.All(s.aircrafts, a => Assert.Contains(a.serial, jul40));
                Assert.Equal(Enumerable.Range(1, 16), s.aircrafts.Select(a => a.bort));
                Assert.Equal(jul40.Count - 16, d.Get<List<string>>("HurrMkIjul1940").Count);

                // In January 1940 the November 1939 pool is used. The squadron's own serials are
                // added to the check because taken serials leave the pool, and each plane carries
                // the squadron's in-service date.
                d.Set("gameDateTime", new DateTime(1940, 1, 10));
                Squadron early = Hurricanes(d, 5);
                d.Call("UpdateSerials", early);
                Assert.All(early.aircrafts, a => Assert.Contains(a.serial, d.Get<List<string>>("HurrMkInov1939").Concat(early.aircrafts.Select(x => x.serial)).Where(x => x.StartsWith("P"))));
                Assert.All(early.aircrafts, a => Assert.Equal(new DateTime(1939, 9, 1), a.InServiceDate));

                // losses are replaced in the bort gaps, dated to the game date
                early.aircrafts.RemoveAt(1);
                // Removing index 1 and then index 2 of the shifted list drops borts 2 and 4.
                // UpdateSerials refills exactly those two, and bort 2 is now dated 10 January
                // 1940.
                early.aircrafts.RemoveAt(2);
                d.Call("UpdateSerials", early);
                Assert.Equal(new[] { 1, 2, 3, 4, 5 }, early.aircrafts.Select(a => a.bort));
                Assert.Equal(new DateTime(1940, 1, 10), early.aircrafts[1].InServiceDate);

                Squadron other = new Squadron("BoB_LW_KG2_I.01", false);
                other.classAir = "Aircraft.He-111H-2";
                // A bomber squadron left at its default inventory gets nine aircraft, each with a
                // six-character serial.
                d.Call("UpdateSerials", other);
                Assert.Equal(9, other.aircrafts.Count);
                Assert.All(other.aircrafts, a => Assert.Equal(6, a.serial.Length));
            }
        }

        [Fact]
        public void ALoadoutNeedsTheRangeForTheRoundTripOffTheMap()
        {
            using (Driver d = new Driver())
            {
                Squadron s = new Squadron("BoB_LW_KG2_I.01", false);
                s.classAir = "Aircraft.He-111H-2";   // range 2300
                Airport ap = new Airport("Far");
                s.SetAirfield(ap);
                object[] args = { s, DynamicMissionForm.LoadoutType.Bomb, "", "" };
                Func<bool> loadout = () => (bool)d.Call("GetLoadout", args);
                // offmap is the leg beyond the map edge. At 1100 the loadout fits the 2300 range
                // and a loadout string comes back in args[2]; at 1150 the two legs reach the range
                // itself and the call fails.
                ap.offmap = 1100;
                Assert.True(loadout());
                Assert.NotEqual("", args[2]);
                ap.offmap = 1150;
                Assert.False(loadout());
                s.classAir = "Aircraft.WellingtonMkIc_Torpedo";   // torpedoes against ships
                ap.offmap = 0;
                // For antiship work, the torpedo Wellington and the plain Wellington both return
                // the same loadout. Designation turns the class into its display name.
                args[1] = DynamicMissionForm.LoadoutType.Antiship;
                Assert.True(loadout());
                Assert.Equal("1 1 5 1 1", args[2]);
                s.classAir = "Aircraft.WellingtonMkIc";
                Assert.True(loadout());
                Assert.Equal("1 1 5 1 1", args[2]);
                Assert.Equal("Wellington MkIc", d.Call("Designation", s.classAir));
                args[1] = DynamicMissionForm.LoadoutType.Bomb;
                s.classAir = "Aircraft.GladiatorMkII";
                // A failed search also resets the loadout string in args[2] to empty.
                Assert.False(loadout());   // no bombs
                Assert.Equal("", args[2]);
            }
        }

        [Fact]
        public void AltitudesFollowTheAircraftsRole()
        {
            using (Driver d = new Driver())
            {
                // RecommendedAltitude is random, so 200 draws per class check its bands: He-115
                // from 100 to 299, Bf-109E-4B from 300 to 599, Ju-87 from 2500 to 4199, and He-111
                // from 1500 to 4499. The Do-17 is drawn both under 800 and at 1500 or more.
                Func<string, int[]> alts = c => Enumerable.Range(0, 200).Select(i => (int)d.Call("RecommendedAltitude", c)).ToArray();
                Assert.All(alts("Aircraft.He-115B-2"), a => Assert.InRange(a, 100, 299));
                Assert.All(alts("Aircraft.Bf-109E-4B"), a => Assert.InRange(a, 300, 599));
                Assert.All(alts("Aircraft.Ju-87B-2"), a => Assert.InRange(a, 2500, 4199));
                Assert.All(alts("Aircraft.He-111H-2"), a => Assert.InRange(a, 1500, 4499));
                int[] dornier = alts("Aircraft.Do-17Z-2");
                Assert.Contains(dornier, a => a < 800);
                Assert.Contains(dornier, a => a >= 1500);
            }
        }

        [Fact]
        public void AnAirGroupFliesNoMorePlanesThanItsSquadronHas()
        {
            using (Driver d = Driver.Started(1, 2))
            {
                Squadron blenheims = d.Get<List<Squadron>>("Squadrons").First(s => s.key.StartsWith("BoB_RAF_B_107Sqn"));
                blenheims.inventory = 4;
                blenheims.aircrafts.RemoveRange(4, blenheims.aircrafts.Count - 4);
                blenheims.flights = 0;
                // Asking for four planes from a squadron of four gives a group of four, borts 1 to
                // 4 in the first flight.
                DynamicMissionForm.AirGroup ag = (DynamicMissionForm.AirGroup)d.Call("CreateAirgroup", blenheims, "GATTACK_POINT", new Point2d(300000, 180000), 1000.0, new string[0], 4);
                Assert.Equal(4, ag.planes);
                Assert.Equal("1 2 3 4", ag.flight0);
                blenheims.inventory = 12;
                d.Call("UpdateSerials", blenheims);
                blenheims.flights = 0;
                // With twelve aircraft, a request for nine fills the first flight with ten borts
                // and leaves the second empty.
                ag = (DynamicMissionForm.AirGroup)d.Call("CreateAirgroup", blenheims, "GATTACK_POINT", new Point2d(300000, 180000), 1000.0, new string[0], 9);
                Assert.Equal(new[] { "1 2 3 4 5 6 7 8 9 10", "" }, new[] { ag.flight0, ag.flight1 });   // a bomber flight holds ten
                Squadron player = d.Get<List<Squadron>>("Squadrons").First(s => s.key == d.Get<string>("PlayerSqnKey"));
                player.aircrafts.RemoveRange(3, player.aircrafts.Count - 3);
                player.inventory = 3;
                player.flights = 0;
                ag = (DynamicMissionForm.AirGroup)d.Call("CreateAirgroup", player, "NORMFLY", new Point2d(300000, 180000), 700.0, new string[0], 1);
                Assert.Equal(player.aircrafts[0].bort + " " + player.aircrafts[1].bort, ag.flight0);   // a flight of two from three planes
                blenheims.flights = 4;   // all four flights are in the air
                blenheims.inAirgroup = 0;
                // A bomber squadron with all its flights out is not offered by SortedSquadrons.
                Assert.DoesNotContain(blenheims, (List<Squadron>)d.Call("SortedSquadrons", DynamicMissionForm.PlaneType.BOMBER, 0.0, new Point2d(300000, 180000), 1, 1, true));
            }
        }

        // ---------------- log scoring ----------------

        private static string KeyOfAircraftInTheAir(Driver d, int army)
        {
            // Returns the key of the first aircraft of the given army whose key is non-empty,
            // meaning one already placed in the mission.
            return d.Get<List<Squadron>>("Squadrons").Where(s => s.army == army).SelectMany(s => s.aircrafts).First(a => a.key.Length > 0).key;
        }

        [Fact]
        public void KillsCountForTheSideThatMadeThem()
        {
            using (Driver d = Driver.Started(1, 1))
            {
                string lost = KeyOfAircraftInTheAir(d, 2);
                Squadron owner = d.Get<List<Squadron>>("Squadrons").First(s => s.aircrafts.Any(a => a.key == lost));
                string serial = owner.aircrafts.First(a => a.key == lost).serial;
                int inventory = owner.inventory;
                DateTime octane = d.Get<DateTime>("dtHighOctane");
                // '== n' names the army that lost the actor, and the kill goes to the other side;
                // army 0 counts for nobody. 'AAAGun2 = de' names the loser by country. Air kills
                // score 2 and ground kills 1, so Red has 2×2+2 = 6 and Blue 2+1 = 3.
                d.Score("PlayerWasAirborne", "destroyedActor: " + lost + " == 2", "destroyedActor: BoB_LW_JG3_I.011 == 2", "destroyedActor: " + KeyOfAircraftInTheAir(d, 1) + " == 1",
                    "destroyedActor: AAAGun2 = de", "destroyedActor: 12_Ship == 2", "destroyedActor: StatVeh3 == 1", "destroyedActor: Tree1 == 0");
                Assert.Equal(new[] { 2, 1, 2, 1 }, new[] { d.Get<int>("RedAKills"), d.Get<int>("BlueAKills"), d.Get<int>("RedGKills"), d.Get<int>("BlueGKills") });
                Assert.Equal(new[] { 2, 1, 2, 1 }, new[] { d.Get<int>("TotalRedAKills"), d.Get<int>("TotalBlueAKills"), d.Get<int>("TotalRedGKills"), d.Get<int>("TotalBlueGKills") });
                Assert.Equal(new[] { 4 + 2, 2 + 1 }, d.Scores);
                // The lost aircraft costs its squadron one from the inventory.
                Assert.Equal(inventory - 1, owner.inventory);
                Assert.DoesNotContain(owner.aircrafts, a => a.serial == serial);   // removed before the next mission
                Assert.Equal(octane.AddDays(3), d.Get<DateTime>("dtHighOctane"));   // a ship was sunk
                // With 6 against 3, the turn's victory goes to Red.
                Assert.Equal(1, d.Get<int>("TotalRedVictories"));
            }
        }

        [Fact]
        public void BombsReconAndTheLandingAddPoints()
        {
            using (Driver d = Driver.Started(1, 2))
            {
                StationaryPos target = d.Get<List<StationaryPos>>("Ports").First(p => p.army == 1);
                d.Set("spTarget", target);
                DateTime octane = d.Get<DateTime>("dtHighOctane");
                // The player is on army 2 here. Bombs on target give 3 points for 2500 and 1 for
                // 400, recon success gives 5, and a landing at a friendly base gives 2.
                d.Score("PlayerWasAirborne", "BombsOnTargetBlue: 2500", "BombsOnTargetRed: 400", "Recon success", "PlayerLandedAt 3 4");
                Assert.Equal(new[] { 1, 3 + 5 + 2 }, d.Scores);   // bombs, recon and landing
                Assert.Equal(3, d.Get<int>("TotalBombsOnTargetBlue"));
                Assert.Equal(3 + 1 - 1, target.bombed);   // one repair day per day of the turn
                Assert.Equal(octane.AddDays(3), d.Get<DateTime>("dtHighOctane"));   // a bombed British port holds the fuel up
                Assert.Equal(1, d.Get<int>("TotalBlueVictories"));
            }
        }

        /// <summary>
        /// Counts the markers that army 1 holds.
        /// </summary>
        private static int RedMarkers(Driver d) { return d.Get<List<MissionMarker>>("MissionMarkers").Count(m => m.army == 1); }

        [Fact]
        public void ABreakthroughNeedsMoreThanTenPointsAndMoreThanDouble()
        {
            // Red downs six army-2 aircraft for 12 points, and Blue scores 2 per kill. With three
            // kills it is 12 against 6, only double, so Red captures one marker. With two kills it
            // is 12 against 4, over ten and more than double, so a second marker is overrun.
            foreach (int blueKills in new[] { 3, 2 })
                using (Driver d = Driver.Started(2, 1))
                {
                    int red = RedMarkers(d);
                    List<string> log = new List<string> { "PlayerWasAirborne" };
                    for (int i = 0; i < 6; i++) log.Add("destroyedActor: Tobruk_RA_9Gr_73Sq.00" + i + " == 2");
                    for (int i = 0; i < blueKills; i++) log.Add("destroyedActor: Tobruk_RAF_F_33Sqn.00" + i + " == 1");
                    d.Score(log.ToArray());
                    Assert.Equal(new[] { 12, 2 * blueKills }, d.Scores);
                    Assert.Equal(blueKills == 3 ? red + 1 : red + 2, RedMarkers(d));
                    Assert.Contains(blueKills == 3 ? " captured " : " overran ", File.ReadAllText(d.MissionFile(".briefing")));
                }
        }

        [Fact]
        public void ATieGoesToEitherSide()
        {
            // An empty log scores 0 to 0, yet each of the twelve seeded turns gives one victory to
            // someone, and the range check shows each side won at least once.
            int red = 0, blue = 0;
            using (Driver d = Driver.Started(1, 1))
                for (int seed = 0; seed < 12; seed++)
                {
                    d.Set("rnd", new Random(seed));
                    d.Score("PlayerWasAirborne");
                    red = d.Get<int>("TotalRedVictories");
                    blue = d.Get<int>("TotalBlueVictories");
                }
            Assert.Equal(12, red + blue);
            Assert.InRange(red, 1, 11);
        }

        [Fact]
        public void ATurnMovesTheDateProducesAndRepairsAndWithoutTakeOffIsFlownAgain()
        {
            using (Driver d = Driver.Started(1, 1))
            {
                DateTime day = d.Get<DateTime>("gameDateTime");
                // Without the airborne line, the turn does not move the date.
                d.Score("PlayerLandedAt 1 2");   // never took off
                Assert.Equal(day, d.Get<DateTime>("gameDateTime"));

                d.Set("DaysPerTurn", 3);
                d.Set("Stages", new List<Stage>());
                StationaryPos port = d.Get<List<StationaryPos>>("Ports").First(p => p.army == 1);
                StationaryPos industry = d.Get<List<StationaryPos>>("Industries")[0];
                Airport field = d.Get<List<Airport>>("Airports")[0];
                port.bombed = 5;
                industry.bombed = 2;
                field.bombed = 4;
                d.Set("RedProd", 0);
                d.Set("BlueProd", 0);
                // A three-day turn with no stages takes three days of damage off each object and
                // stops at zero: port 5 to 2, industry 2 to 0, field 4 to 1. Blue production grows
                // by three days of ProdLW.
                d.Score("PlayerWasAirborne");
                Assert.Equal(day.Date.AddDays(3), d.Get<DateTime>("gameDateTime").Date);
                Assert.Equal(new[] { 2, 0, 1 }, new[] { port.bombed, industry.bombed, field.bombed });
                Assert.Equal(3 * d.Get<int>("ProdRAF") - 2, d.Get<int>("RedProd"));
                Assert.Equal(3 * d.Get<int>("ProdLW"), d.Get<int>("BlueProd"));

                // the turn stops at the next stage
                Stage next = new Stage("Next", d.Get<DateTime>("gameDateTime").Date.AddDays(2));
                // A stage two days ahead cuts the three-day turn short on the stage date.
                d.Set("Stages", new List<Stage> { next });
                d.Score("PlayerWasAirborne");
                Assert.Equal(next.Date, d.Get<DateTime>("gameDateTime").Date);
            }
        }

        [Fact]
        public void HalfDayTurnsGoFromMorningToAfternoonToTheNextMorning()
        {
            using (Driver d = Driver.Started(1, 1))
            {
                // DaysPerTurn 0 means half-day turns. From 9:00 the turn moves to an afternoon
                // hour between 12 and 17 on the same day with no production; the next turn moves
                // to a morning hour between 6 and 11 on the next day and adds one day of ProdRAF.
                d.Set("DaysPerTurn", 0);
                DateTime day = d.Get<DateTime>("gameDateTime").Date;
                d.Set("gameDateTime", day.AddHours(9));
                d.Set("RedProd", 0);
                d.Score("PlayerWasAirborne");
                DateTime afternoon = d.Get<DateTime>("gameDateTime");
                Assert.Equal(day, afternoon.Date);
                Assert.InRange(afternoon.Hour, 12, 17);
                Assert.Equal(0, d.Get<int>("RedProd"));
                d.Score("PlayerWasAirborne");
                DateTime morning = d.Get<DateTime>("gameDateTime");
                Assert.Equal(day.AddDays(1), morning.Date);
                Assert.InRange(morning.Hour, 6, 11);
                Assert.Equal(d.Get<int>("ProdRAF"), d.Get<int>("RedProd"));
            }
        }

        // ---------------- front line and squadrons ----------------

        [Fact]
        public void ANewFrontLineHandsAirfieldsOverAndMovesTheirSquadrons()
        {
            using (Driver d = Driver.Started(1, 1))
            {
                Squadron hawkinge = d.Get<List<Squadron>>("Squadrons").First(s => s.army == 1 && s.Airfield.key == "Hawkinge");
                foreach (MissionMarker m in d.Get<List<MissionMarker>>("MissionMarkers").Where(m => m.name == "Dover" || m.name == "Folkstone" || m.name == "Canterbury"))
                    m.army = 2;
                // Dover, Folkstone and Canterbury are moved to Blue, so Hawkinge and Dover town go
                // to army 2. The Hawkinge squadron moves to a field still held by army 1, and
                // reallocs records the move.
                d.Call("OnNewFrontLine", true);
                Assert.Equal(2, d.Get<List<Airport>>("Airports").First(a => a.key == "Hawkinge").army);
                Assert.Equal(2, d.Get<List<StationaryPos>>("Towns").First(t => t.key == "Dover").army);
                Assert.NotEqual("Hawkinge", hawkinge.Airfield.key);
                Assert.Equal(1, hawkinge.Airfield.army);
                Assert.Contains(hawkinge.name + " reallocated to " + hawkinge.Airfield.name, d.Get<List<string>>("reallocs"));
            }
        }

        [Fact]
        public void NewSquadronsArriveOrReplaceTheOlderOnesOfTheirKey()
        {
            using (Driver d = Driver.Started(1, 1))
            {
                List<Squadron> squadrons = d.Get<List<Squadron>>("Squadrons");
                Squadron old = squadrons.First(s => s.army == 1 && s.classAir == "Aircraft.SpitfireMkI");
                Squadron mk2 = new Squadron(old.id, false);
                mk2.classAir = "Aircraft.SpitfireMkIIa";
                mk2.InServiceDate = new DateTime(1940, 7, 1);
                mk2.SetAirfield(old.Airfield);
                Squadron fresh = new Squadron("BoB_RAF_F_19Sqn.01", false);
                fresh.classAir = "Aircraft.SpitfireMkI";
                fresh.InServiceDate = new DateTime(1940, 7, 1);
                fresh.SetAirfield(old.Airfield);
                Squadron later = new Squadron("BoB_RAF_F_66Sqn.01", false);
                later.InServiceDate = new DateTime(1940, 8, 1);
                later.SetAirfield(old.Airfield);
                squadrons.AddRange(new[] { mk2, fresh, later });
                d.Set("gameDateTime", new DateTime(1940, 7, 29, 10, 0, 0));
                d.Get<List<string>>("reallocs").Clear();
                d.Call("UpgradeSquadrons");
                Assert.True(mk2.active && fresh.active && !later.active);
                Assert.DoesNotContain(old, squadrons);
                Assert.Contains(mk2.name + " upgraded to Spitfire MkIIa", d.Get<List<string>>("reallocs"));
                Assert.Contains(fresh.name + " arrived with Spitfire MkI", d.Get<List<string>>("reallocs"));

                Squadron winter = new Squadron("BoB_RAF_F_74Sqn.01", false);   // in service late in the year before
                winter.InServiceDate = new DateTime(1940, 12, 1);
                winter.SetAirfield(old.Airfield);
                squadrons.Add(winter);
                d.Set("gameDateTime", new DateTime(1941, 1, 30));
                d.Call("UpgradeSquadrons");
                // A squadron dated December 1940 is active by 30 January 1941.
                Assert.True(winter.active);

                Squadron hurricane = squadrons.First(s => s.classAir == "Aircraft.HurricaneMkI");
                d.Set("gameDateTime", new DateTime(1940, 11, 2));
                // By 2 November 1940, Mk I Hurricanes switch to the fighter-bomber class and type.
                d.Call("UpgradeSquadrons");
                Assert.Equal("Aircraft.HurricaneMkI_FB", hurricane.classAir);
                Assert.Equal(DynamicMissionForm.PlaneType.FIGHTERBOMBER, hurricane.type);
            }
        }

        [Fact]
        public void AirDefencesLeaveTheStruckAirfieldAndItsSquadronToTheStrike()
        {
            using (Driver d = Driver.Started(1, 1))
            {
                Squadron player = d.Get<List<Squadron>>("Squadrons").First(s => s.key == d.Get<string>("PlayerSqnKey"));
                Airport other = d.Get<List<Airport>>("Airports").First(a => a.army == 1 && a.startAlt == 0 && a.key != player.Airfield.key);
                // The attack side's first group is aimed at another Red field with a zero start
                // altitude. ActivateAirdefences then lists that field in populatedAirports, keeps
                // the player's field out of the list, and leaves TargetSquadron in place.
                d.Get<List<DynamicMissionForm.AirGroup>>("AirGroups").First(a => a.OwnerSquadron.army == d.Get<int>("AttackSide")).target2d = other.Pos2d();
                d.Set("TargetSquadron", player);
                d.Set("StrikeSquadrons", 5);
                List<string> populated = d.Get<List<string>>("populatedAirports");
                populated.Clear();
                d.Call("ActivateAirdefences");
                Assert.Contains(other.key, populated);
                Assert.DoesNotContain(player.Airfield.key, populated);
                Assert.Same(player, d.Get<Squadron>("TargetSquadron"));
            }
        }

        [Fact]
        public void TheBackupMissionFliesFromTheBaseWhenItsSideHasNoOtherGroups()
        {
            using (Driver d = Driver.Started(1, 1))
            {
                List<DynamicMissionForm.AirGroup> groups = d.Get<List<DynamicMissionForm.AirGroup>>("AirGroups");
                groups.RemoveAll(g => g.OwnerSquadron.army == 1);
                d.Set("playerID", "");
                // With every Red group gone and no player ID, the backup mission adds a group for
                // the player's squadron and sets playerID.
                d.Call("BackupPlayerMission");
                Assert.Contains(groups, g => g.OwnerSquadron.key == d.Get<string>("PlayerSqnKey"));
                Assert.NotEqual("", d.Get<string>("playerID"));
            }
        }

        [Fact]
        public void AStruckLandingLeavesOneStrikeOnTheTown()
        {
            using (Driver d = Driver.Started(1, 1))
            {
                MissionMarker folkstone = d.Get<List<MissionMarker>>("MissionMarkers").First(m => m.name == "Folkstone");
                // Blue attacks Folkstone with four strike squadrons. Every squadron is cleared of
                // flights and group places before the mission is built.
                d.Set("mmTarget", folkstone);
                d.Set("AttackSide", 2);
                d.Set("StrikeSquadrons", 4);
                foreach (Squadron s in d.Get<List<Squadron>>("Squadrons"))
                {
                    s.flights = 0;
                    s.inAirgroup = 0;
                    if (s.army == 1) s.inventory = 4;   // only the three-plane package flies
                }
                List<DynamicMissionForm.AirGroup> groups = d.Get<List<DynamicMissionForm.AirGroup>>("AirGroups");
                groups.Clear();
                d.Call("CreateInterdictionMission", folkstone);
                // The interdiction yields exactly one Red group against the landing ships and one
                // Blue attack group.
                Assert.Single(groups, g => g.mission == "attacks amph. landingships");   // the three-plane package
                Assert.Single(groups, g => g.OwnerSquadron.army == 2 && g.mission.StartsWith("attacks "));
            }
        }

        [Fact]
        public void FleetShipsAreListedAsChiefsWithoutColumnsOrConvoys()
        {
            using (Driver d = Driver.Started(1, 1))
            {
                // Chiefs and convoy ships are cleared first, so the fleet ship's line is the first
                // entry under [Chiefs]. Its two waypoints go into its own _Road section.
                d.Get<List<DynamicMissionForm.Chief>>("Chiefs").Clear();
                d.Get<List<DynamicMissionForm.Ship>>("ConvoyShips").Clear();
                DynamicMissionForm.NavalFleet fleet = new DynamicMissionForm.NavalFleet(new StationaryPos("BlueRoute0", 290000, 190000, 0, 2), 2);
                DynamicMissionForm.Ship ship = new DynamicMissionForm.Ship("5_Chief", "Ship.Tanker_Medium2", 0, 0, 0);
                ship.country = "de";
                for (int i = 0; i < 2; i++) ship.waypoints.Add(new DynamicMissionForm.Waypoint(i, "NORMFLY", new Point2d(290000, 190000 + 1000 * i), 0, 5));
                fleet.Ships.Add(ship);
                d.Get<List<DynamicMissionForm.NavalFleet>>("NavalFleets").Add(fleet);
                d.Call("WriteMissionFiles");
                List<string> mis = File.ReadAllLines(d.MissionFile(".mis")).ToList();
                Assert.Equal(ship.misLine(), mis[mis.IndexOf("[Chiefs]") + 1]);
                Assert.Contains("[5_Chief_Road]", mis);
            }
        }

        [Fact]
        public void TheNextTargetIsANearEnemyMarkerAndNoneLeftWinsTheCampaign()
        {
            using (Driver d = Driver.Started(2, 1))   // Compass: the Allies attack Sidi Barrani
            {
                List<MissionMarker> markers = d.Get<List<MissionMarker>>("MissionMarkers");
                MissionMarker sidiBarrani = d.Get<MissionMarker>("mmTarget");
                Assert.Equal("Sidi Barrani", sidiBarrani.name);
                sidiBarrani.army = 1;
                Point2d at = sidiBarrani.Pos2d();
                // These are the three Blue target markers nearest the captured Sidi Barrani. For
                // every seed, the random pick falls among them.
                List<MissionMarker> nearest = markers.Where(m => m.army == 2 && !m.nonTarget).OrderBy(m => m.Pos2d().distance(ref at)).Take(3).ToList();
                for (int seed = 0; seed < 10; seed++)
                {
                    d.Set("rnd", new Random(seed));
                    Assert.Contains((MissionMarker)d.Call("SelectNextMissionMarker", sidiBarrani), nearest);
                }
                // While Blue markers remain there is no victory, and the new target is a Blue
                // marker. Once every marker is Red, the check reports victory and clears mmTarget.
                Assert.False((bool)d.Call("CheckNextTargetForCampaignVictory"));
                Assert.Equal(2, d.Get<MissionMarker>("mmTarget").army);

                foreach (MissionMarker m in markers) m.army = 1;
                d.Set("mmTarget", sidiBarrani);
                Assert.True((bool)d.Call("CheckNextTargetForCampaignVictory"));
                Assert.Null(d.Get<MissionMarker>("mmTarget"));
            }
        }

        [Fact]
        public void AnAirWarIsNotWonByTheFrontWhileItsBordersStand()
        {
            using (Driver d = Driver.Started(1, 1))
            {
                // In the air war there is no front target, and bordersRestored holds. After the
                // date limit, with Blue attacking and a 0.1 ratio, the check picks an invasion
                // target among the three coastal markers.
                Assert.False((bool)d.Call("CheckNextTargetForCampaignVictory"));
                Assert.Null(d.Get<MissionMarker>("mmTarget"));
                Assert.True(d.Get<bool>("bordersRestored"));
                d.Set("gameDateTime", d.Get<DateTime>("AirWarDateLimit").AddDays(1));
                d.Set("AttackSide", 2);
                d.Set("VicRatio", 0.1);
                Assert.False((bool)d.Call("CheckNextTargetForCampaignVictory"));
                Assert.Contains(d.Get<MissionMarker>("mmTarget").name, new[] { "Folkstone", "Dover", "Hastings" });   // the invasion

                // with the borders broken, the date limit army's own markers are no targets
                List<MissionMarker> markers = d.Get<List<MissionMarker>>("MissionMarkers");
                // Dover is handed to army 2 and bordersRestored cleared. From Calais,
                // SortedMissionMarkers for army 2 then returns Dover alone.
                MissionMarker dover = markers.First(m => m.name == "Dover");
                dover.army = 2;
                d.Set("bordersRestored", false);
                Assert.Equal(new[] { dover }, d.Call("SortedMissionMarkers", markers.First(m => m.name == "Calais").Pos2d(), 2));
            }
        }

        // ---------------- user.ini ----------------

        [Fact]
        public void UserIniKeysAreReplacedInThePlayersSectionOnly()
        {
            using (Driver d = new Driver())
            {
                string user = Path.Combine(d.Folder, "user.ini");
                // Only the player's aircraft section is rewritten. serialNumber gets the serial,
                // the upper-case SKIN line becomes skin with the new file, and an aging line is
                // added; the other sections keep their skin and aging lines. An argument of 40
                // gives aging 102.
                File.WriteAllText(user, "[rts]\n  skin a\n[Aircraft.HurricaneMkI]\n  serialNumber X\n  SKIN old\n[other]\n  aging 5\n");
                DynamicMissionForm.Aircraft ac = new DynamicMissionForm.Aircraft { classAir = "Aircraft.HurricaneMkI", serial = "P3039", skin = "Type_B.jpg" };
                d.Set("PlayerAircraft", ac);
                d.Call("UpdateUserINI", 40);
                Assert.Equal(new[] { "[rts]", "  skin a", "[Aircraft.HurricaneMkI]", "  serialNumber P3039", "  skin Type_B.jpg", "  aging 102", "[other]", "  aging 5" },
                    File.ReadAllLines(user));
                string backup = File.ReadAllText(Path.Combine(d.Folder, "backup_user.ini"));

                ac.classAir = "Aircraft.SpitfireMkI";
                // A class with no section gets a new one appended after the existing lines, with
                // aging 26 for an argument of 10. The backup from the first call is left as it
                // was.
                d.Call("UpdateUserINI", 10);
                Assert.Equal(new[] { "[Aircraft.SpitfireMkI]", "  serialNumber P3039", "  skin Type_B.jpg", "  aging 26" }, File.ReadAllLines(user).Skip(8));
                Assert.Equal(backup, File.ReadAllText(Path.Combine(d.Folder, "backup_user.ini")));
            }
        }
    }
}
