/*
 * Ends a campaign, builds a fallback task for the player's squadron, and adds opposing fighter
 * flights against attacking air groups. CreateEndMission resets the squadrons and every
 * per-mission collection, adds a single return flight for the player, fills briefingLines with the
 * result screen, and calls WriteMissionFiles last. BackupPlayerMission picks a target by the
 * player squadron's PlaneType and falls back to a recon flight when no air group was made.
 * CreateInterceptFlights walks the attacking side's air groups and may add a radar-triggered
 * intercept, an airfield-triggered intercept or a cover flight. All three share fields such as
 * AirGroups, misTriggers and TargetDescr, which is set just before most CreateAirgroup calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Media;
using System.Linq;

namespace il2dover
{
    public partial class DynamicMissionForm : Form
    {
        /// <summary>
        /// vic picks the winner: 1 names the country of CoalitionRed(), any other value the country
        /// of CoalitionBlue(). The steps run in a fixed order: reset state, create the player's
        /// flight, compute the battle area, build the briefing, then write the files.
        /// </summary>
        private void CreateEndMission(int vic)
        {
            Squadron PlayerSquadron = SquadronByKey(PlayerSqnKey);

            foreach (Squadron sqn in Squadrons)
            {
                // Aircraft whose skin is "REMOVE" are dropped from each squadron before the
                // remaining aircraft are processed.
                sqn.aircrafts.RemoveAll(sa => sa.skin.Equals("REMOVE"));

                // The key of every remaining aircraft is reset to an empty string.
                foreach (Aircraft ac in sqn.aircrafts)
                    ac.key = "";

                // Only squadrons that still hold aircraft get reinforcement, serial updates and
                // counter resets; a squadron at zero inventory keeps its flights and inAirgroup
                // values.
                if (sqn.inventory > 0)
                {
                    // rnd.Next(maxProd + 1) returns 0..maxProd inclusive, so maxProd 3 adds 0 to 3
                    // aircraft. The sum is not capped at TOEmax: TOEmax 12, inventory 11 and a
                    // roll of 3 gives 14.
                    if (sqn.maxProd > 0 && sqn.TOEmax > sqn.inventory)
                        sqn.inventory += rnd.Next(sqn.maxProd + 1);

                    // UpdateSerials runs after the inventory change, so it sees the reinforced
                    // count.
                    UpdateSerials(sqn);

                    sqn.flights = 0;
                    sqn.inAirgroup = 0; // eg. in Campaigns after mission force land
                }
            }
            
            // The target town is dropped and the battle phase is recomputed before the briefing
            // reads it through BattlePhaseName.
            TargetTown = null;
            BattlePhase = BattlePhaseKey();

            // Every per-mission target, trigger, ship, static object, airgroup and column list is
            // emptied before the new flight is created. Otherwise objects from the previous
            // mission would be written again.
            targetKeys.Clear();
            RedTargets.Clear();
            BlueTargets.Clear();
            misTriggers.Clear();
            misActions.Clear();
            ConvoyShips.Clear();
            misStationary.Clear();
            misBuildings.Clear();
            
            activatedAirports.Clear();
            AirGroups.Clear();
            amphKeys.Clear();
            CustomChiefs.Clear();            
            Chiefs.Clear(); // Towns are not reset, so that territorial changes carry over to the next mission file
        
            // CreateInterceptFlights tests playerID.Length == 0, so clearing it here changes that
            // flag in later calls.
            playerID = "";
            PlayerMission = "";
            TargetDescr = "";
            // Static and chief counters restart at zero for the new mission file.
            StaticIndex = 0;
            ChiefIndex = 0;

            spTarget = null;

            // Positions from Towns are sorted relative to the player's airfield.
            List<StationaryPos> stSorted = SortedStationaryPositions(PlayerSquadron.Airfield.Pos2d(), Towns);

            // The indexer [2] needs at least three sorted positions; with fewer, List throws
            // ArgumentOutOfRangeException.
            StationaryPos spEnd = stSorted[2]; // return point of player flight

            // One aircraft of the player's squadron flies NORMFLY to spEnd at altitude 700 with no
            // target keys.
            CreateAirgroup(PlayerSquadron, "NORMFLY", spEnd.Pos2d(), 700, new string[]{ }, 1);
            // CalculateBattleArea runs after AirGroups holds the new flight.
            CalculateBattleArea();
            
            // situation may be empty; the date line below then omits the " - " separator.
            string situation = BattlePhaseName(PlayerSquadron.army);
            
            string ev = "";
            
            // Each event is followed by "\n", so two events give "a\nb\n", and an empty list
            // leaves ev empty.
            foreach (string s in mainEvents)
                ev = ev + s + "\n";
            
            string VictoryLine = CountryName(vic == 1 ? CoalitionRed() : CoalitionBlue()) + " won the campaign";

            // create a briefing, which serves as end-of-campaign screen

            briefingLines.Clear();

            // The briefing has an [Info] section with two slide/caption pairs, a blank line, then
            // a [Mission] section whose <Description> holds all remaining text.
            briefingLines.Add("[Info]");
            briefingLines.Add("Info");
            briefingLines.Add("<Slide>");
            // BattleFile is used as a prefix, so it must already end where the image file name
            // begins.
            briefingLines.Add(BattleFile + "main.jpg");
            briefingLines.Add("<Caption>");
            briefingLines.Add("DynMis " + BattleName);
            briefingLines.Add("<Slide>");
            briefingLines.Add(BattleFile + "thin.jpg");
            briefingLines.Add("<Caption>");
            briefingLines.Add(BattleName);
            briefingLines.Add(VictoryLine);
            briefingLines.Add("");
            briefingLines.Add("[Mission]");
            briefingLines.Add("<Name>");
            briefingLines.Add("Mission");
            briefingLines.Add("<Description>");
            briefingLines.Add(BattleName);

            if (situation.Length > 0)
                briefingLines.Add(DateToText(gameDateTime) + " - " + situation);
            else
                briefingLines.Add(DateToText(gameDateTime));

            // Underscores in the airport key become spaces, e.g. "Big_Field" shows as "Big Field".
            briefingLines.Add(PlayerSquadron.airportKey.Replace("_", " ") + ", " + PlayerSquadron.name);
            briefingLines.Add("\n\tSituation");
            briefingLines.Add(VictoryLine);
            briefingLines.Add("Exit game and reset campaign in DynMis GUI");
            briefingLines.Add("\n\tSummary");

            // The player's side is always named first: army 1 reads "Red x : y Blue"; any other
            // army reads "Blue y : x Red" with the counters swapped.
            if (PlayerArmy == 1)
            {
                briefingLines.Add("Airkills\t\tRed \t" + TotalRedAKills.ToString() + " : " + TotalBlueAKills.ToString() + "\t Blue");
                briefingLines.Add("Groundkills\tRed \t" + TotalRedGKills.ToString() + " : " + TotalBlueGKills.ToString() + "\t Blue");
                briefingLines.Add("Bombing\tRed \t" + TotalBombsOnTargetRed.ToString() + " : " + TotalBombsOnTargetBlue.ToString() + "\t Blue");
                briefingLines.Add("Sorties\t\tRed \t" + TotalRedSorties.ToString() + " : " + TotalBlueSorties.ToString() + "\t Blue");
                briefingLines.Add("Victories\t\tRed \t" + TotalRedVictories.ToString() + " : " + TotalBlueVictories.ToString() + "\t Blue");
            }
            else
            {
                briefingLines.Add("Airkills\t\tBlue \t" + TotalBlueAKills.ToString() + " : " + TotalRedAKills.ToString() + "\t Red");
                briefingLines.Add("Groundkills\tBlue \t" + TotalBlueGKills.ToString() + " : " + TotalRedGKills.ToString() + "\t Red");
                briefingLines.Add("Bombing\tBlue \t" + TotalBombsOnTargetBlue.ToString() + " : " + TotalBombsOnTargetRed.ToString() + "\t Red");
                briefingLines.Add("Sorties\t\tBlue \t" + TotalBlueSorties.ToString() + " : " + TotalRedSorties.ToString() + "\t Red");
                briefingLines.Add("Victories\t\tBlue \t" + TotalBlueVictories.ToString() + " : " + TotalRedVictories.ToString() + "\t Red");
            }

            briefingLines.Add("\n\tOptional");
            briefingLines.Add("Check your callsign in <Player Plane> and");            
            
            // An empty skin is shown as "Default" in the callsign hint.
            string strSkin = PlayerAircraft.skin;
            
            if (strSkin.Length == 0)
                strSkin = "Default";
                
            // abc[bort] is evaluated for both armies before the army 2 line overwrites it, so bort
            // must be a valid abc index even for army 2.
            string strTail = "set tailnumber '" + abc[PlayerAircraft.bort] + "' (or empty), serialno. '" + PlayerAircraft.serial + "', skin '" + strSkin + "'";
            
            // For army 2 the tail number is shown as the raw bort number instead of a letter from
            // abc.
            if (PlayerArmy == 2) strTail = "set tailnumber '" + PlayerAircraft.bort.ToString() + "' (or empty), serialno. '" + PlayerAircraft.serial + "', skin '" + strSkin + "'";
            
            briefingLines.Add(strTail);
            briefingLines.Add("");
            briefingLines.Add("");
            
            // The "Recent events" block appears only when mainEvents produced text.
            if (ev.Length > 0)
            {
                briefingLines.Add("\tRecent events");
                briefingLines.Add(ev);
                briefingLines.Add("");
            }

            briefingLines.Add("");
            briefingLines.Add("\tOrder of Battle");

            // The order of battle lists the player's army first, then, after a blank line, every
            // squadron of any other army.
            foreach (Squadron sqn in Squadrons)
            {
                if (sqn.army == PlayerArmy)
                    briefingLines.Add(sqn.name + " (" + sqn.inventory.ToString() + "x " + Designation(sqn.classAir) + " at " + sqn.Airfield.name + ")");
            }

            briefingLines.Add("");

            foreach (Squadron sqn in Squadrons)
            {
                if (sqn.army != PlayerArmy)
                    briefingLines.Add(sqn.name + " (" + sqn.inventory.ToString() + "x " + Designation(sqn.classAir) + " at " + sqn.Airfield.name + ")");
            }

            briefingLines.Add("");

            AttackSide = 0; // to get main frontline
            
            // WriteMissionFiles is called last, after the airgroup, briefing lines and AttackSide
            // are all set.
            WriteMissionFiles();
        }
                
        /// <summary>
        /// The switch on PlaneType chooses a target and group size. TRAINER, and any branch that
        /// leaves ag null, ends in the recon fallback at the bottom, so the player's squadron gets
        /// a flight in every case that reaches the end.
        /// </summary>
        private void BackupPlayerMission() // in case the player doesn't want to fly again, BackupPlayerMission
        {
            Squadron PlayerSquadron = SquadronByKey(PlayerSqnKey);
            
            // The position is held in a local so it can be passed by ref to distance.
            Point2d PlayerPos2d = PlayerSquadron.Pos2d();

            List<Waypoint> waypList = new List<Waypoint>();

            // Waypoints of every airgroup in the player's army are pooled. wStart becomes the one
            // nearest the player's squadron position, e.g. waypoints 30000 and 12000 away give the
            // 12000 one.
            foreach (AirGroup group in AirGroups.FindAll(ga => ga.OwnerSquadron.army == PlayerSquadron.army))
                waypList.AddRange(group.waypoints);

            // With no airgroup of the player's army, the player's own base is taken.
            Waypoint wStart = waypList.Count > 0 ? waypList[0] : new Waypoint(0, "NORMFLY", PlayerPos2d, 0, 0);

            foreach (Waypoint w in waypList)
            {
                if (w.Pos2d().distance(ref PlayerPos2d) < wStart.Pos2d().distance(ref PlayerPos2d))
                    wStart = w;
            }

            // Group size for fighter-type and default flights is 6 for army 1, 8 otherwise, and 12
            // when StrikeSquadrons exceeds 1. Inventory can still lower it through Math.Min.
            int maxplanes = PlayerSquadron.army == 1 ? 6 : 8;

            if (StrikeSquadrons > 1)
                maxplanes = 12;

            // The first opposing army unit gives the default name. When mmTarget is set, the
            // defending unit's name is used, or the attacking unit's when the player's army holds
            // mmTarget.
            string ADefUnit = BlueArmyUnits[0].parentUnit;

            if (PlayerArmy == 2)
                ADefUnit = RedArmyUnits[0].parentUnit;

            if (mmTarget != null)
            {
                ADefUnit = DefendingArmyUnit.name;

                if (mmTarget.army == PlayerArmy)
                    ADefUnit = AttackingArmyUnit.name;
            }

            // Every flight made in the switch uses this altitude.
            double maxalt = RecommendedAltitude(PlayerSquadron.classAir);

            List<StationaryPos> sites = new List<StationaryPos>();

            // Sites, AA sites and fortress positions are collected only from a target town held by
            // another army.
            if (TargetTown != null)
            {
                if (TargetTown.army != PlayerArmy)
                {
                    sites.AddRange(TargetTown.sites);
                    sites.AddRange(TargetTown.fortressAAsites);
                    sites.AddRange(TargetTown.fortressPositions);
                }
            }

            // Ground columns of any army other than the player's are candidate targets.
            List<Chief> missionChiefs = Chiefs.FindAll(ch => ch.army != PlayerArmy);
            AirGroup ag = null;

            switch (PlayerSquadron.type)
            {
            case PlaneType.BOMBER:
            case PlaneType.HEAVYBOMBER:

                // Bombers with no town sites attack an enemy airfield. With more than four
                // candidates, rnd.Next(4) picks one of the first four, index 0..3; with four or
                // fewer, the first entry is taken.
                if (sites.Count == 0)
                {
                    List<Airport> enemyAirports = SortedAirports(PlayerSquadron.army == 2 ? 1 : 2, PlayerSquadron.Pos2d(), PlayerSquadron.type.Equals(PlaneType.SEARESCUE));

                    Airport tAP = enemyAirports[0];

                    if (enemyAirports.Count > 4)
                        tAP = enemyAirports[rnd.Next(4)];

                    // An airport is activated only if its key is listed in populatedAirports.
                    if (populatedAirports.Contains(tAP.key))
                        ActivateAirport(tAP);

                    TargetDescr = tAP.name + " airfield";
                    // Group size is inventory capped at 12, e.g. inventory 7 sends 7.
                    ag = CreateAirgroup(PlayerSquadron, "GATTACK_POINT", tAP.Pos2d(), maxalt, new string[]{ }, Math.Min(PlayerSquadron.inventory, 12));
                }
                else
                {
                    TargetDescr = ADefUnit + " positions at " + mmTarget.name;
                    ag = CreateAirgroup(PlayerSquadron, "GATTACK_POINT", sites[rnd.Next(sites.Count)].Pos2d(), maxalt, new string[]{ }, Math.Min(PlayerSquadron.inventory, 12));
                }

                break;

            case PlaneType.FIGHTERBOMBER:
            case PlaneType.DIVEBOMBER:

                // With main targets set and the player's army attacking, fighter-bombers and dive
                // bombers strike them directly with up to 9 aircraft and skip the cases below.
                if (targetKeys.Count > 0 && AttackSide == PlayerArmy)
                {
                    TargetDescr = MainTargetDescr;
                    ag = CreateAirgroup(PlayerSquadron, "GATTACK_TARG", playerTarget2d, maxalt, targetKeys.ToArray(), Math.Min(PlayerSquadron.inventory, 9)); 
                    break;
                }

                // With no enemy column and no town site, the flight attacks an enemy airfield.
                if (missionChiefs.Count + sites.Count == 0)
                {
                    List<Airport> enemyAirports = SortedAirports(PlayerSquadron.army == 2 ? 1 : 2, PlayerSquadron.Pos2d(), false);

                    Airport tAP = enemyAirports[0];

                    if (enemyAirports.Count > 4)
                        tAP = enemyAirports[rnd.Next(4)];

                    if (populatedAirports.Contains(tAP.key))
                        ActivateAirport(tAP);

                    TargetDescr = tAP.name + " airfield";
                    ag = CreateAirgroup(PlayerSquadron, "GATTACK_POINT", tAP.Pos2d(), maxalt, new string[]{ }, Math.Min(PlayerSquadron.inventory, 9));
                    break;
                }
                else
                {
                    // rnd.Next(100) > 50 holds for 51..99, 49 of 100 values, and a column must
                    // exist.
                    if (50 < rnd.Next(100) && missionChiefs.Count > 0)
                    {
                        Chief ch = missionChiefs[rnd.Next(missionChiefs.Count)];

                        // The aim point lies half the column's start-to-end distance from start2d
                        // along that direction. A route 10000 long gives a point 5000 from the
                        // start.
                        Point2d ch2 = calcPos(ch.start2d, ch.End2d().distance(ref ch.start2d) / 2, calcDir(ch.start2d, ch.End2d()));

                        TargetDescr = ADefUnit + " column" + (mmTarget != null ? " outside " + mmTarget.name : "");

                        ag = CreateAirgroup(PlayerSquadron, "GATTACK_TARG", ch2, maxalt, new string[]{ ch.name }, Math.Min(PlayerSquadron.inventory, 9)); 
                    }
                    else
                    {
                        // When mmTarget is null, this branch creates nothing, and the fallback
                        // recon at the end supplies the flight.
                        if (mmTarget != null)
                        {
                            // On a town held by the player's army, dive bombers hit an enemy
                            // column or, with none, an airfield. Fighter-bombers fly a HUNTING
                            // patrol over the town with up to 12 aircraft.
                            if (mmTarget.army == PlayerArmy)
                            {
                                if (PlayerSquadron.type.Equals(PlaneType.DIVEBOMBER))
                                {
                                    if (missionChiefs.Count > 0)
                                    {
                                        Chief ch = missionChiefs[rnd.Next(missionChiefs.Count)];

                                        Point2d ch2 = calcPos(ch.start2d, ch.End2d().distance(ref ch.start2d) / 2, calcDir(ch.start2d, ch.End2d()));

                                        TargetDescr = ADefUnit + " column outside " + mmTarget.name;

                                        ag = CreateAirgroup(PlayerSquadron, "GATTACK_TARG", ch2, maxalt, new string[]{ ch.name }, Math.Min(PlayerSquadron.inventory, 9));         
                                    }
                                    else
                                    {
                                        List<Airport> enemyAirports = SortedAirports(PlayerSquadron.army == 2 ? 1 : 2, PlayerSquadron.Pos2d(), false);

                                        Airport tAP = enemyAirports[0];

                                        if (enemyAirports.Count > 4)
                                            tAP = enemyAirports[rnd.Next(4)];

                                        if (populatedAirports.Contains(tAP.key))
                                            ActivateAirport(tAP);

                                        TargetDescr = tAP.name + " airfield";
                                        ag = CreateAirgroup(PlayerSquadron, "GATTACK_POINT", tAP.Pos2d(), maxalt, new string[]{ }, Math.Min(PlayerSquadron.inventory, 9));                                          
                                    }
                                }
                                else
                                {
                                    TargetDescr = "CAP over " + mmTarget.name;
                                    ag = CreateAirgroup(PlayerSquadron, "HUNTING", mmTarget.Pos2d(), maxalt, new string[]{ }, Math.Min(PlayerSquadron.inventory, 12));
                                }
                            }
                            else
                            {
                                // On an enemy-held town, dive bombers attack an airfield, while
                                // fighter-bombers attack a random collected site.
                                if (PlayerSquadron.type.Equals(PlaneType.DIVEBOMBER))
                                {
                                    List<Airport> enemyAirports = SortedAirports(PlayerSquadron.army == 2 ? 1 : 2, PlayerSquadron.Pos2d(), false);

                                    Airport tAP = enemyAirports[0];

                                    if (enemyAirports.Count > 4)
                                        tAP = enemyAirports[rnd.Next(4)];

                                    if (populatedAirports.Contains(tAP.key))
                                        ActivateAirport(tAP);

                                    TargetDescr = tAP.name + " airfield";
                                    ag = CreateAirgroup(PlayerSquadron, "GATTACK_POINT", tAP.Pos2d(), maxalt, new string[]{ }, Math.Min(PlayerSquadron.inventory, 9));
                                }
                                else
                                {
                                    TargetDescr = ADefUnit + " positions at " + mmTarget.name;
                                    ag = CreateAirgroup(PlayerSquadron, "GATTACK_POINT", sites[rnd.Next(sites.Count)].Pos2d(), maxalt, new string[]{ }, Math.Min(PlayerSquadron.inventory, 9));
                                }
                            }
                        }
                    }
                }

                break;

            case PlaneType.RECON:

                // With main targets set and the player's army attacking, a single aircraft
                // reconnoitres them. A trigger of radius 2000 is tied to the group's key.
                if (targetKeys.Count > 0 && AttackSide == PlayerArmy)
                {                
                    TargetDescr = "target area";
                    ag = CreateAirgroup(PlayerSquadron, "RECON", playerTarget2d, maxalt, targetKeys.ToArray(), 1);

                    misTriggers.Add(ag.MisLineTriggerGroup("RECON", playerTarget2d, 2000, ag.key));

                    break;
                }
                
                // Otherwise, airports of the AttackSide army are searched. With more than five,
                // rnd.Next(6) picks one of the first six, index 0..5.
                List<Airport> apTask = SortedAirports(AttackSide, PlayerSquadron.Pos2d(), false);
                Airport apSeek = apTask[0];

                if (apTask.Count > 5)
                    apSeek = apTask[rnd.Next(6)];

                TargetDescr = apSeek.name;
                ag = CreateAirgroup(PlayerSquadron, "RECON", apSeek.Pos2d(), maxalt, targetKeys.ToArray(), 1);

                misTriggers.Add(ag.MisLineTriggerGroup("RECON", apSeek.Pos2d(), 2000, ag.key));

                break;
                
            case PlaneType.TORPEDOBOMBER:
            case PlaneType.MARITIME:
            case PlaneType.SEARESCUE:

                // Convoy route points of both sides within 112651 of the player's squadron are
                // candidates.
                List<StationaryPos> sRoute = new List<StationaryPos>();

                foreach (StationaryPos rr in ConvoyRouteBlue)
                {
                    if (rr.Pos2d().distance(ref PlayerPos2d) < 112651)
                        sRoute.Add(rr);
                }

                foreach (StationaryPos rr in ConvoyRouteRed)
                {
                    if (rr.Pos2d().distance(ref PlayerPos2d) < 112651)
                        sRoute.Add(rr);
                }

                // If none are that close, every route point of both sides is used.
                if (sRoute.Count == 0)
                {
                    sRoute.AddRange(ConvoyRouteBlue);
                    sRoute.AddRange(ConvoyRouteRed);
                }

                // A route needs two points. The start is random and the end is the second entry of
                // the list sorted around the start, or the third entry on a 50 percent roll (0..49
                // of rnd.Next(100)) when more than two points exist.
                if (sRoute.Count > 1)
                {
                    StationaryPos cRouteStart = sRoute[rnd.Next(sRoute.Count)];
                    StationaryPos cRouteEnd = SortedStationaryPositions(cRouteStart.Pos2d(), sRoute)[1];
                    
                    if (sRoute.Count > 2 && 50 > rnd.Next(100))
                        cRouteEnd = SortedStationaryPositions(cRouteStart.Pos2d(), sRoute)[2];

                    string weapons = "";
                    string detonator = "";

                    TargetDescr = "Supply Convoy";

                    List<StationaryPos> cRoute = new List<StationaryPos>{ cRouteStart, cRouteEnd };

                    // The convoy is created for the army opposing the player, and its returned
                    // position becomes the flight's target.
                    Point2d endPos = CreateConvoy(cRoute, PlayerArmy == 2 ? 1 : 2);
                    
                    // If an antiship loadout exists, 4 aircraft attack the convoy. Otherwise a
                    // single aircraft with the default loadout reconnoitres it, with a trigger of
                    // radius 2000.
                    if (GetLoadout(PlayerSquadron, LoadoutType.Antiship, ref weapons, ref detonator))
                    {
                        ag = CreateAirgroup(PlayerSquadron, "GATTACK_TARG", endPos, maxalt, targetKeys.ToArray(), 4);
                        break;
                    }
                    
                    GetLoadout(PlayerSquadron, LoadoutType.Default, ref weapons, ref detonator); // PlaneType.SEARESCUE, PlaneType.TORPEDOBOMBER, PlaneType.MARITIME

                    ag = CreateAirgroup(PlayerSquadron, "RECON", endPos, maxalt, targetKeys.ToArray(), 1);                    
                    misTriggers.Add(ag.MisLineTriggerGroup("RECON", endPos, 2000, ag.key));
                    break;
                }

                // With fewer than two route points, a single aircraft reconnoitres playerTarget2d
                // instead.
                TargetDescr = "target area";
                ag = CreateAirgroup(PlayerSquadron, "RECON", playerTarget2d, maxalt, targetKeys.ToArray(), 1);
                
                misTriggers.Add(ag.MisLineTriggerGroup("RECON", playerTarget2d, 2000, ag.key));

                break;

            case PlaneType.FIGHTER:
                // Fighters sweep around wStart, the friendly waypoint nearest their base.
                ag = CreateAirgroup(PlayerSquadron, "AATTACK_FIGHTERS", wStart.Pos2d(), maxalt, new string[]{ }, Math.Min(PlayerSquadron.inventory, maxplanes));
                break;

            case PlaneType.HEAVYFIGHTER:
            case PlaneType.NIGHTFIGHTER:
                ag = CreateAirgroup(PlayerSquadron, "AATTACK_BOMBERS", wStart.Pos2d(), maxalt, new string[]{ }, Math.Min(PlayerSquadron.inventory, maxplanes));
                break;

            case PlaneType.TRAINER:
                // No flight is made here, so ag stays null and the fallback below applies.
                break;

            default:
                ag = CreateAirgroup(PlayerSquadron, "NORMFLY", wStart.Pos2d(), maxalt, new string[]{ }, Math.Min(PlayerSquadron.inventory, maxplanes));
                break;
            }

            // The fallback sends one aircraft to reconnoitre the first entry of the enemy airport
            // list, with a trigger of radius 2000.
            if (ag == null)
            {
                List<Airport> enemyAirports = SortedAirports(PlayerSquadron.army == 2 ? 1 : 2, PlayerSquadron.Pos2d(), PlayerSquadron.type.Equals(PlaneType.SEARESCUE));

                Airport tAP = enemyAirports[0];

                if (populatedAirports.Contains(tAP.key))
                    ActivateAirport(tAP);

                ag = CreateAirgroup(PlayerSquadron, "RECON", tAP.Pos2d(), maxalt, new string[0], 1);
                
                misTriggers.Add(ag.MisLineTriggerGroup("RECON", tAP.Pos2d(), 2000, ag.key));
            }            
        }

        /// <summary>
        /// Each airgroup of the AttackSide army is handled once, and at most one opposing flight is
        /// made for it. Blue attackers may first get a radar intercept. Otherwise a nearby fighter
        /// squadron intercepts at the target or, if it is too far, flies cover there.
        /// </summary>
        private void CreateInterceptFlights() // create manual interceptors
        {
            foreach (AirGroup ag in AirGroups.FindAll(a => a.OwnerSquadron.army == AttackSide))
            {
                AirGroup agIntercept = null;
                // Bombers and unlisted types draw AATTACK_BOMBERS; the listed fighter-like types
                // draw AATTACK_FIGHTERS.
                String strIntercept = "AATTACK_BOMBERS";

                switch (ag.OwnerSquadron.type)
                {
                case PlaneType.TRAINER:
                case PlaneType.FIGHTER:
                case PlaneType.FIGHTERBOMBER:
                case PlaneType.HEAVYFIGHTER:
                case PlaneType.NIGHTFIGHTER:
                  strIntercept = "AATTACK_FIGHTERS";
                  break;
                }

                double flightdistance = ag.FlightDistance();
                // The route direction runs from the first waypoint to the target, so every
                // airgroup here needs at least one waypoint.
                double flightdir = calcDir(ag.waypoints[0].Pos2d(), ag.target2d);

                // toalt ends as the highest waypoint altitude, or 0 if none is higher.
                // Interceptors fly 300 above it.
                double toalt = 0;

                foreach (Waypoint w in ag.waypoints)
                {
                    if (w.alt > toalt)
                        toalt = w.alt;
                }
                
                // The radar intercept is considered only for army 2 attackers, and only while some
                // radar of army 1 exists.
                if (ag.OwnerSquadron.army == 2)
                {
                    if (ChainHomeRadars.Count(r1 => r1.army == 1) > 0)
                    {
                        // air intercept from homebase radar, only enabled for attacker blue and at least one red-operated CH site available

                        double chainhomeRange = 132800;

                        // The range is 132800 by default, 80000 below 1524 and 56000 below 609.
                        // The second test overrides the first, so toalt 1000 gives 80000 and toalt
                        // 500 gives 56000.
                        if (toalt < 1524) chainhomeRange = 80000; // 5,000 ft
                        if (toalt < 609) chainhomeRange = 56000; // 2,000 ft

                        // Only unbombed radars of army 1 are candidates. They are sorted around a
                        // point halfway back along the route from the target, and cha[0] is used.
                        List<StationaryPos> cha = SortedStationaryPositions(calcPos(ag.target2d, -flightdistance / 2, flightdir), ChainHomeRadars.FindAll(c => c.bombed == 0 && c.army == 1));

                        if (cha.Count > 0)
                        {
                            StationaryPos ach = cha[0];

                            // The first search asks for as many fighters as the raid has. If none
                            // is found, the count is halved by integer division (5 becomes 2) and
                            // the search retried. The last argument is true only while playerID is
                            // empty.
                            int numplanes = ag.planes;
                            Squadron intercSquadron = FindNearbySquadron(PlaneType.FIGHTER, ag.OwnerSquadron.maxSpeed, ach.Pos2d(), numplanes, 1, playerID.Length == 0);

                            if (intercSquadron == null)
                            {
                                numplanes /= 2;
                                intercSquadron = FindNearbySquadron(PlaneType.FIGHTER, ag.OwnerSquadron.maxSpeed, ach.Pos2d(), numplanes, 1, playerID.Length == 0);
                            }

                            if (intercSquadron != null)
                            {
                                // The trigger name appends the current trigger count, so triggers
                                // made later in this loop get different suffixes.
                                string t1 = ChainHomeRadarName(ach.Pos2d()) + misTriggers.Count().ToString();

                                Waypoint w3 = ag.waypoints[0];
                                Point2d p3 = w3.Pos2d();
                                
                                // extra distance calculation to intercept arc from base radar standpoint
                                
                                int inter_index = 2;

                                // The intercept point moves closer to the target when the
                                // interceptor's base is farther from the raid's first waypoint
                                // than the target is. FlightDistance 90000 puts it 45000 back from
                                // the target with divisor 2, or 30000 back with divisor 3.
                                if (intercSquadron.Pos2d().distance(ref p3) > ag.target2d.distance(ref p3))
                                    inter_index++;

                                double nearestDistance = ag.waypoints[0].Pos2d().distance(ref ag.target2d);
                                
                                foreach (Waypoint w2 in ag.waypoints)
                                {
                                    if (nearestDistance > w2.Pos2d().distance(ref ag.target2d))
                                    {
                                        nearestDistance = w2.Pos2d().distance(ref ag.target2d);
                                        w3 = w2;
                                    }
                                }
                                
                                double interceptdir = calcDir(ag.waypoints[0].Pos2d(), ag.target2d);
                                Point2d interceptPos = calcPos(ag.target2d, -ag.FlightDistance()/inter_index, interceptdir);
                                
                                TargetDescr = "enemy formation";
                                agIntercept = CreateAirgroup(intercSquadron, strIntercept, interceptPos, toalt + 300, new string[]{ ag.key }, numplanes);

                                // The trigger centre lies half the radar range from the radar
                                // along its Direction, with radius half the range.
                                Point2d ichpos = calcPos(ach.Pos2d(), chainhomeRange / 2, ach.Direction);
                                
                                // A trigger action is made only when the raid starts more than
                                // 1.25 times the range from the radar and the interceptor is not
                                // the player's squadron. Otherwise the intercept flight exists
                                // without one.
                                if (ach.Pos2d().distance(ref p3) > chainhomeRange * 1.25 && !intercSquadron.key.Equals(PlayerSqnKey))
                                    CreateTriggerAction(t1, ichpos, chainhomeRange / 2, agIntercept, ag);
                            }
                        }
                    }
                }

                // Only fighter-type raids can roll low cover. rnd.Next(100) < 50 covers 0..49, so
                // half of them get no second intercept.
                bool lowCover = false;
                
                if (strIntercept == "AATTACK_FIGHTERS")
                    lowCover = rnd.Next(100) < 50; // low cover for 50 percent of the flights
                
                if (agIntercept == null && !lowCover)
                {
                    int t_numplanes = ag.planes;

                    // The second search looks for fighters near the target on the army opposite
                    // the raid: army 1 raids draw army 2, and all others draw army 1.
                    Squadron t_squadron = FindNearbySquadron(PlaneType.FIGHTER, 0, ag.target2d, t_numplanes, ag.OwnerSquadron.army != 1 ? 1 : 2, playerID.Length == 0);

                    if (t_squadron == null)
                    {
                        t_numplanes /= 2;
                        t_squadron = FindNearbySquadron(PlaneType.FIGHTER, 0, ag.target2d, t_numplanes, ag.OwnerSquadron.army != 1 ? 1 : 2, playerID.Length == 0);                    
                    }

                    if (t_squadron != null)
                    {
                        // d_s is raid base to defender base, d_s0 is raid base to target, and d0
                        // is defender base to target. An intercept is flown if the defender sits
                        // closer to the raid's base than the target does, or within 16093 of the
                        // target. For example, d_s 40000 and d_s0 60000 intercept.
                        Point2d s0 = t_squadron.Pos2d();
                        double d_s = ag.OwnerSquadron.Pos2d().distance(ref s0);
                        double d_s0 = ag.OwnerSquadron.Pos2d().distance(ref ag.target2d);
                        double d0 = s0.distance(ref ag.target2d);
                        
                        if (d_s < d_s0 || d0 < 16093)
                        {
                            // The intercept launches from a trigger of radius 16093 around the
                            // defender's airfield, except when the defender is the player's
                            // squadron.
                            string t2 = t_squadron.Airfield.key + misTriggers.Count().ToString();

                            TargetDescr = "enemy formation";
                            agIntercept = CreateAirgroup(t_squadron, strIntercept, ag.target2d, toalt + 300, new string[]{ ag.key }, t_numplanes); // hang around the air battle
                            
                            if (!t_squadron.key.Equals(PlayerSqnKey))
                                CreateTriggerAction(t2, t_squadron.Airfield.Pos2d(), 16093, agIntercept, ag);
                        }
                        else
                        {
                            // no intercepts, so set a normal cover that sweeps around the mission target
                            TargetDescr = SortedStationaryPositions(ag.target2d, Towns)[0].key.Replace('_', ' ');
                            
                            agIntercept = CreateAirgroup(t_squadron, "COVER", ag.target2d, toalt + 300, new string[]{ }, t_numplanes);
                        }
                    }
                }
            }
        }
    }
}
