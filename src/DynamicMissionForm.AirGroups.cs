/*
 * Builds AI and player air groups for a generated mission and lays out their routes.
 * CreateAirgroup picks formation and flight sizes from the squadron's key and group name, splits
 * the planes into up to four flights with FlightSlots, and assigns aircraft, skins, serials and
 * aging. It then chooses a loadout by action and altitude and hands the group to CreateFlightPlan,
 * CreateEscortPlan or CreateReconPlan. Calls share form state: activatedAirports, the squadron's
 * flights and inAirgroup counters, playerID, PlayerAircraft and the AirGroups list. An escort gets
 * no route if its escorted group is not yet in AirGroups, and an intercept with target keys reads
 * its target group's waypoints from that list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

namespace il2dover
{
    public partial class DynamicMissionForm : Form
    {
        /// <summary>
        /// Creates one air group from sqn, adds it to AirGroups and returns it. prefQty is the
        /// wanted plane count. The result may hold more, when the count is raised to a full flight,
        /// or fewer, when it is capped by inventory and rounded down to whole flights. The
        /// squadron's flights counter is advanced here and not reset, so it carries over between
        /// calls for the same squadron.
        /// </summary>
        private AirGroup CreateAirgroup(Squadron sqn, string action, Point2d tgt2d, double alt, string[] targetKeys, int prefQty)
        {
            Squadron playerSqn = SquadronByKey(PlayerSqnKey);
            string gruppe = sqn.gruppe;
            // Groups that share the player's airfield start parked, and so do all groups when the
            // takeoff choice names Parking.
            bool usePark = sqn.Airfield.key.Equals(playerSqn.Airfield.key) || (cboxTakeoff.Text.Contains("Parking"));
            // The check comes before the add, so the first group from a ground-level field
            // (startAlt 0) takes the normal start and every later group from that field is parked.
            if (activatedAirports.Contains(sqn.Airfield.key)) usePark = true;
            if (sqn.Airfield.startAlt == 0) activatedAirports.Add(sqn.Airfield.key);
            double speed = sqn.CruiseSpeed();
            // Formation is settled in layers. The type switch sets a base, the name checks below
            // override it in order so the last match wins, and a coin flip may then turn it into
            // ECHELONRIGHT.
            string formation = "VIC3";
            switch (sqn.type) {
			case PlaneType.FIGHTER:
			case PlaneType.FIGHTERBOMBER:
			case PlaneType.HEAVYFIGHTER:
                if (gruppe.Contains("LW_")) formation = "FINGERFOUR";
                if (gruppe.Contains("Late")) formation = "FINGERFOUR";
                // For fighter types with named targets, a point attack becomes an attack on those
                // targets; dive bombers get the same change below.
                if (action.Equals("GATTACK_POINT") && targetKeys.Length > 0) action = "GATTACK_TARG";
                break;
            case PlaneType.RECON:
                formation = "LINEABREAST";
                break;
            case PlaneType.DIVEBOMBER:
                if (action.Equals("GATTACK_POINT") && targetKeys.Length > 0) action = "GATTACK_TARG";
                break;
            }
            if (gruppe.Contains("_Early")) formation = "VIC3";
            if (gruppe.Contains("RA_")) formation = "VIC3";
            if (gruppe.Contains("RAF_B_")) formation = "VIC";
            if (sqn.classAir.Contains("Ju-87")) formation = "VIC";
            if (gruppe.Contains("BoB_LW_LG2_II")) formation = "VIC3";
            string formationFinal = formation;
            // Half of the non-FINGERFOUR groups fly echelon right instead. A recon group's
            // LINEABREAST can be replaced here, but the Aufkl/RECON check below sets it back.
            if (!formationFinal.Equals("FINGERFOUR") && rnd.Next(100) < 50) formationFinal = "ECHELONRIGHT";
            // maxFlights caps how many flights the group gets and maxSlots caps the planes in
            // each. Later checks override earlier ones, so a key matching several patterns takes
            // the last match's values.
            int maxFlights = 3, maxSlots = 3;
            if (sqn.key.Contains("RAF_B")) { maxFlights = 4; maxSlots = 10; }
            if (sqn.key.Contains("_Early")) { maxFlights = 2; maxSlots = 6; }
            if (sqn.key.Contains("_Late")) { maxFlights = 2; maxSlots = 4; }
            if (sqn.key.Contains("Channel_RAF_F")) { maxFlights = 2; maxSlots = 4; }
            if (sqn.key.Contains("Channel_CAF_F")) { maxFlights = 2; maxSlots = 4; }
            if (sqn.key.Contains("Tobruk_RAF_F")) { maxFlights = 2; maxSlots = 4; }
            if (sqn.key.Contains("Tobruk_RAAF_F")) { maxFlights = 2; maxSlots = 4; }
            if (sqn.key.Contains("Tobruk_SAAF_F")) { maxFlights = 2; maxSlots = 4; }
            if (sqn.key.Contains("Tobruk_SAAF_R_40Sqn")) { maxFlights = 2; maxSlots = 1; }
            if (sqn.key.Contains("_GCI3_")) { maxFlights = 2; maxSlots = 6; }
            if (sqn.key.Contains("_USAAF_F_")) { maxFlights = 3; maxSlots = 4; }
            if (sqn.key.Contains("LW_JG")) maxSlots = 4;
            if (sqn.key.Contains("LW_ZG")) maxSlots = 4;
            if (sqn.gruppe.Contains("LW_LG1_V")) maxSlots = 4;
            if (sqn.gruppe.Contains("LW_LG1_12")) maxSlots = 4;
            if (sqn.gruppe.Contains("LW_LG2_I")) maxSlots = 4;
            if (sqn.gruppe.Contains("LW_LG2_II")) maxSlots = 3;
            if (sqn.key.Contains("ErprGr")) maxSlots = 4;
            // Reconnaissance goes out as up to four single-plane flights in line abreast.
            if (sqn.key.Contains("Aufkl") || action.Equals("RECON")) { maxFlights = 4; maxSlots = 1; formationFinal = "LINEABREAST"; }
            if (sqn.key.Contains("LW_StG") && sqn.gruppe.Contains("LW_LG1_IV")) { maxFlights = 3; maxSlots = 3; }
            // A wish smaller than one flight is raised to a full flight, except that a flight
            // larger than 3 and more than twice the wish is halved first. Example: maxSlots 10 and
            // prefQty 4 gives 10 > 8, so maxSlots becomes 5 and prefQty 5. With maxSlots 4 and
            // prefQty 2, 4 > 4 fails, so prefQty becomes 4.
            if (maxSlots > prefQty)
            {
                if (maxSlots > 3 && maxSlots > 2 * prefQty) { maxSlots = maxSlots / 2; }
                prefQty = maxSlots;
            }
            // Inventory is the hard cap. With inventory 0, total and maxSlots are 0 and every
            // flight string comes out empty.
            int total = Math.Min(prefQty, sqn.inventory);
            prefQty = total;
            maxSlots = Math.Min(maxSlots, total);   // no flight larger than the planes there are
            // Sortie totals count the capped wish, before the leftover planes that fill no whole
            // flight are taken off below.
            if (sqn.army == 1) TotalRedSorties += total;
            else TotalBlueSorties += total;
            // Four flight strings, one per possible flight; an empty string marks an unused
            // flight. The index is read before the post-increment, so flight n is stored in
            // slots[n].
            string[] slots = { "", "", "", "" };
            // The first flight is always built. More are added while a full flight's worth of
            // planes remains and maxFlights allows it. Example: prefQty 7, maxSlots 3, maxFlights
            // 3 and flights starting at 0 give "1 2 3" twice and leave prefQty 1.
            slots[sqn.flights] = FlightSlots(sqn.flights++, maxSlots, ref prefQty);
            while (prefQty >= maxSlots && maxFlights > sqn.flights) slots[sqn.flights] = FlightSlots(sqn.flights++, maxSlots, ref prefQty);
            // prefQty now holds the planes that fit no whole flight, so subtracting them leaves
            // the planes actually placed: 6 in the example above.
            total = total - prefQty;
            // Bit n is set when flight n is used, and the hex of that mask becomes the group key's
            // suffix. Flights 0 and 1 give 3, so the key is gruppe + "3".
            double flightBits = 0;
            if (slots[0].Length > 0) flightBits += Math.Pow(2, 0);
            if (slots[1].Length > 0) flightBits += Math.Pow(2, 1);
            if (slots[2].Length > 0) flightBits += Math.Pow(2, 2);
            if (slots[3].Length > 0) flightBits += Math.Pow(2, 3);
            string subid = ((int)flightBits).ToString("X");
            if (sqn.key.Equals(PlayerSqnKey))
            {
                // Only the first group created for the player's squadron picks the player's seat,
                // and that group is not parked.
                if (playerID.Length == 0)
                {
                    string subplayerid = "";
                    // Later checks override earlier ones, so the seat lands in the
                    // highest-numbered used flight. In flights 0 and 1 the string length picks the
                    // plane: "1" gives index 0, "1 2" (length 3) gives index 1, and "1 2 3" or
                    // longer gives index 2. Flights 2 and 3 always use plane 0.
                    if (slots[0] != "") subplayerid = "00";
                    if (slots[0].Length > 1) subplayerid = "01";
                    if (slots[0].Length > 3) subplayerid = "02";
                    if (slots[1] != "") subplayerid = "10";
                    if (slots[1].Length > 1) subplayerid = "11";
                    if (slots[1].Length > 3) subplayerid = "12";
                    if (slots[2] != "") subplayerid = "20";
                    if (slots[3] != "") subplayerid = "30";
                    // This has the same form as the ac.key built below (gruppe + flight + plane),
                    // which is how the aircraft loop finds the player's plane.
                    playerID = gruppe + subplayerid;
                    usePark = false;
                    playerTarget2d = tgt2d;
                    // The first town SortedStationaryPositions returns for the target names the
                    // player's briefing area, with underscores turned into spaces.
                    string playerTgtName = SortedStationaryPositions(tgt2d, Towns)[0].key.Replace('_', ' ');
                    if (PlayerMission.Length == 0)
                        switch (action)
                        {
                            case ("AATTACK_FIGHTERS"):
                            case ("AATTACK_BOMBERS"):
                                PlayerMission = "Intercept enemy formation detected near " + playerTgtName;
                                break;
                            case ("HUNTING"):
                            case ("COVER"):
                                PlayerMission = "Patrol area over " + playerTgtName;
                                break;
                            case ("GATTACK_POINT"):
                            case ("GATTACK_TARG"):
                                PlayerMission = "Attack " + TargetDescr;
                                break;
                            case ("ESCORT"):
                                PlayerMission = "Escort flight to target in " + playerTgtName + " area";
                                break;
                            case ("RECON"):
                                PlayerMission = "Aerial reconnaissance on " + TargetDescr;
                                break;
                            case ("FOLLOW"):
                                PlayerMission = "Join flight to target in " + playerTgtName + " area";
                                break;
                        }
                }
            }
            // The key is gruppe plus the hex flight mask.
            AirGroup ag = new AirGroup(gruppe + subid);
            ag.OwnerSquadron = sqn;
            switch (action)
            {
                case ("AATTACK_FIGHTERS"):
                case ("AATTACK_BOMBERS"):
                    ag.mission = "intercepts enemy formation";
                    break;
                case ("HUNTING"):
                case ("COVER"):
                    ag.mission = "flies CAP over " + TargetDescr;
                    break;
                case ("GATTACK_POINT"):
                case ("GATTACK_TARG"):
                    ag.mission = "attacks " + TargetDescr;
                    break;
                case ("ESCORT"):
                    ag.mission = "escorts " + TargetDescr;
                    break;
                case ("RECON"):
                    ag.mission = "recons " + TargetDescr;
                    break;
                case ("FOLLOW"):
                    ag.mission = "joins " + TargetDescr;
                    break;
                case ("NORMFLY"):
                case ("TAKEOFF"):
                case ("LANDING"):
                    ag.mission = TargetDescr;
                    break;
            }
			
			// Special Cases, 100 oct variants
			ag.classAir = sqn.classAir;
			// From dtHighOctane on, these four classes switch to their _100oct variant. That class
			// is also the one used below for fuel range and default skins.
			switch(sqn.classAir){
				case "Aircraft.HurricaneMkI":
				case "Aircraft.HurricaneMkI_dH5-20":
				case "Aircraft.SpitfireMkI":
				case "Aircraft.SpitfireMkIa":
					if(dtHighOctane <= gameDateTime)
						ag.classAir += "_100oct";
					break;					
			}
			
            ag.target2d = tgt2d;
            ag.planes = total;             
            ag.formation = formationFinal;
            // Random call sign number from 0 to 34, because the upper bound of Next is exclusive.
            ag.callSign = "" + rnd.Next(0, 35);
            AircraftData adForFuel = new AircraftData(ag.classAir, LoadoutType.Default, rnd.Next(100));
            // Groups starting on the map carry full fuel. Off-map fields first spend offmap out of
            // the aircraft's range: range 1000 and offmap 400 give 60, and any result of 15 or
            // less becomes 15.
            if (sqn.Airfield.offmap == 0)
                ag.fuel = "100";
            else
            {
                double fuel = 100d * (adForFuel.range - sqn.Airfield.offmap) / adForFuel.range;
                if (fuel > 15) ag.fuel = fuel.ToString("F0"); else ag.fuel = "15";
            }
            GetLoadout(ag.OwnerSquadron, LoadoutType.Default, ref ag.weapons, ref ag.detonator);
            // Parking applies only when the player is not air-started.
            if (usePark && !PlayerAirstart) ag.setOnPark = "1";
            ag.SetDefaultSkill();
            switch (sqn.skill)
            {
                case (Skill.Rookie): ag.SetRookie(); break;
                case (Skill.Veteran): ag.SetVeteran(); break;
                case (Skill.Ace): ag.SetAce(); break;
            }
            // The player's squadron always flies as aces, overriding its own skill.
            if (PlayerSqnKey.Equals(sqn.key)) ag.SetAce();
            string DSkin = DefaultSkins(ag.classAir, gruppe);
            // Type B skin names map to their Type A counterparts; a name without these markers
            // stays the same for both.
            string DSkin_TypeA = DSkin.Replace("Type_B", "Type_A");
            DSkin_TypeA = DSkin_TypeA.Replace("_39B", "_39A");
            DSkin_TypeA = DSkin_TypeA.Replace("_41B", "_41A");
            foreach (Aircraft ac in sqn.aircrafts)
            {
                // Aircraft whose serial ends in an odd digit get the Type A skin and the rest get
                // the default. The last character is read, so each serial must be non-empty.
                if ("13579".Contains(ac.serial[ac.serial.Length-1]))
                    ac.skin = DSkin_TypeA;
                else
                    ac.skin = DSkin;
            }
            // acIndex runs across all flights, so aircraft are handed out from sqn.aircrafts in
            // list order, one per slot.
            int acIndex = 0;
            for (int i = 0; i < 4; i++)
            {
                if (slots[i].Length > 0)
                {
                    string flightID = gruppe;
                    int flightPlaneNo = 0;
                    string[] ss = slots[i].Split(' ');
                    foreach (string s in ss)
                    {
                        Aircraft ac = sqn.aircrafts[acIndex++];
                        // In the player's squadron, a flight of one or two planes takes its first
                        // aircraft from list index 2, and the running index jumps to 3, when the
                        // list holds two more than the group's planes.
                        if (acIndex < 3 && ss.Length < 3 && sqn.key.Equals(PlayerSqnKey) && sqn.aircrafts.Count > total + 1)
                        {
                            ac = sqn.aircrafts[2];
                            acIndex = 3;
                        }
                        // The plane key is gruppe, flight number and plane number; for example,
                        // flight 1 plane 2 gives gruppe + "12".
                        ac.key = flightID + i + flightPlaneNo;
                        // Each slot number in the flight string is replaced by the aircraft's
                        // bort, and the rejoined string becomes the flight line.
                        ss[flightPlaneNo] = ac.bort.ToString();
                        // When PlayerAircraft is already set, a matching bort moves playerID to
                        // this plane, overriding the seat picked from the flight layout.
                        if (sqn.key.Equals(PlayerSqnKey))
                        if (PlayerAircraft != null)
                        if (PlayerAircraft.bort == ac.bort)
                        playerID = ac.key;
                        string skin = " " + ac.skin;
                        string serial = " " + ac.serial;
                        // Aging grows by one for every three days in service and is capped at 99:
                        // 150 days gives 50.
                        int iCondition = (gameDateTime - ac.InServiceDate).Days / 3;
                        if (iCondition > 99) iCondition = 99;
                        string condition = " " + iCondition;
                        if (skin.Length > 1)
                        {
                            // Flight 0 entries use only the plane number and later flights prefix
                            // the flight number, so flight 0 plane 1 is Skin1 and flight 2 plane 1
                            // is Skin21. Because of the leading space, a length of 1 means the
                            // value was empty.
                            if (i == 0)
                                ag.skins.Add("  Skin" + flightPlaneNo + skin);
                            else
                                ag.skins.Add("  Skin" + i + flightPlaneNo + skin);
                        }
                        if (serial.Length > 1)
                        {
                            if (i == 0)
                                ag.serials.Add("  Serial" + flightPlaneNo + serial);
                            else
                                ag.serials.Add("  Serial" + i + flightPlaneNo + serial);
                        }
                        if (i == 0)
                            ag.weatherings.Add("  Aging" + flightPlaneNo + condition);
                        else
                            ag.weatherings.Add("  Aging" + i + flightPlaneNo + condition);
                        // Records the aircraft the player flies and, when the option is checked,
                        // passes its aging to UpdateUserINI.
                        if (playerID.Equals(ac.key))
                        {
                            PlayerAircraft = ac;
                            if (cbUserINI.Checked)
                                UpdateUserINI(iCondition);
                        }
                        flightPlaneNo++;
                    }
                    slots[i] = string.Join(" ", ss);
                }
            }
            if (slots[0].Length > 0) ag.flight0 = slots[0];
            if (slots[1].Length > 0) ag.flight1 = slots[1];
            if (slots[2].Length > 0) ag.flight2 = slots[2];
            if (slots[3].Length > 0) ag.flight3 = slots[3];
            
            // An empty attackType means a level attack. Ground attacks may set DIVE, TOP_MAST or
            // SHALLOW_DIVE before the route is built.
            string attackType = "";
            switch (action)
            {
                case ("AATTACK_FIGHTERS"):
                case ("AATTACK_BOMBERS"):
                case ("HUNTING"):
                case ("COVER"):
                    CreateFlightPlan(ag, sqn.Airfield, tgt2d, speed, alt, action, targetKeys, attackType);
                    break;
                case ("GATTACK_POINT"):
                case ("GATTACK_TARG"):
                    // Fighter types dive only on named targets from above 1000, while dive bombers
                    // always dive.
                    if (targetKeys.Length > 0 && alt > 1000)
                        switch (sqn.type)
                        {
                            case PlaneType.FIGHTER:
							case PlaneType.FIGHTERBOMBER:
							case PlaneType.HEAVYFIGHTER:
                                attackType = "DIVE";
                                break;
                            default: 
                                attackType = "";
                                break;
                        }
                    if (sqn.type.Equals(PlaneType.DIVEBOMBER)) attackType = "DIVE";
                    // GetLoadout reports whether the squadron has the requested loadout, so a dive
                    // falls back from Dive to Bomb to Default.
                    if (attackType.Equals("DIVE")
                        && !GetLoadout(ag.OwnerSquadron, LoadoutType.Dive, ref ag.weapons, ref ag.detonator)
                        && !GetLoadout(ag.OwnerSquadron, LoadoutType.Bomb, ref ag.weapons, ref ag.detonator))
                        GetLoadout(ag.OwnerSquadron, LoadoutType.Default, ref ag.weapons, ref ag.detonator);
                    // Ship targets, recognised by _Ship in the first key, prefer an antiship
                    // loadout and attack at mast height below 1000. Without one, attacks above
                    // 1500 become a shallow dive with bombs or default stores.
                    if (targetKeys.Length > 0 && targetKeys[0].Contains("_Ship"))
                        {
                            if (GetLoadout(ag.OwnerSquadron, LoadoutType.Antiship, ref ag.weapons, ref ag.detonator))
                            {
                                if (alt < 1000) attackType = "TOP_MAST";
                            }
                            else
                            {
                                if (alt > 1500) attackType = "SHALLOW_DIVE";
                                if (!GetLoadout(ag.OwnerSquadron, LoadoutType.Bomb, ref ag.weapons, ref ag.detonator))
                                    GetLoadout(ag.OwnerSquadron, LoadoutType.Default, ref ag.weapons, ref ag.detonator);
                            }
                        }
                    // Sets the final loadout by attack type. TOP_MAST keeps the antiship stores.
                    // DIVE picks Dive, Bomb or Default again, replacing any loadout chosen above.
                    // Everything else, SHALLOW_DIVE included, takes LowLevel below 1000 and
                    // otherwise Bomb or Default.
                    switch (attackType)
                    {
                        case ("TOP_MAST"):
                            break;
                        case ("DIVE"):
                            if (!GetLoadout(ag.OwnerSquadron, LoadoutType.Dive, ref ag.weapons, ref ag.detonator))
                                if (!GetLoadout(ag.OwnerSquadron, LoadoutType.Bomb, ref ag.weapons, ref ag.detonator))
                                    GetLoadout(ag.OwnerSquadron, LoadoutType.Default, ref ag.weapons, ref ag.detonator);
                            break;
                        default:
                            if (alt < 1000)
                                GetLoadout(ag.OwnerSquadron, LoadoutType.LowLevel, ref ag.weapons, ref ag.detonator);
                            else
                                if (!GetLoadout(ag.OwnerSquadron, LoadoutType.Bomb, ref ag.weapons, ref ag.detonator))
                                    GetLoadout(ag.OwnerSquadron, LoadoutType.Default, ref ag.weapons, ref ag.detonator);
                            break;
                    }
                    CreateFlightPlan(ag, sqn.Airfield, tgt2d, speed, alt, action, targetKeys, attackType);
                    break;
                case ("ESCORT"):
                    CreateEscortPlan(ag, sqn.Airfield, tgt2d, speed, alt, targetKeys[0]);
                    break;
                case ("RECON"):
                    // A recon route, when one exists, replaces the standard flight plan.
                    if (ReconRoute.Count > 0)
                        CreateReconPlan(ag, sqn.Airfield, ReconRoute, speed, alt, targetKeys[0], tgt2d);
                    else
                        CreateFlightPlan(ag, sqn.Airfield, tgt2d, speed, alt, action, targetKeys, attackType);
                    break;
                case ("FOLLOW"):
                case ("NORMFLY"):
                case ("TAKEOFF"):
                case ("LANDING"):
                    CreateFlightPlan(ag, sqn.Airfield, tgt2d, speed, alt, action, targetKeys, attackType);
                    break;
                default:
                    CreateFlightPlan(ag, sqn.Airfield, tgt2d, speed, alt, action, targetKeys, attackType);
                    break;
            }
            // Counts on the squadron the planes now committed to air groups.
            sqn.inAirgroup += ag.planes;
            AirGroups.Add(ag);
            return ag;
        }
        
        /// <summary>
        /// Returns the plane numbers "1 2 ... slots" for one flight and takes slots off the running
        /// total. A slots value of 0 gives an empty string and leaves total unchanged. Example:
        /// slots 3 gives "1 2 3", and total 7 becomes 4.
        /// </summary>
        private string FlightSlots(int flight, int slots, ref int total)
        {
            string result = "";
            int plane = 1;
            for (int i = 0; i < slots; i++)
            {
                if (result.Length == 0) 
                    result = "" + (plane++);
                else
                    result = result + " " + (plane++);
            }
            total = total - slots;
            return result;
        }
        
        /// <summary>
        /// Appends a route to ag: a start or join point, climb-out, approach, the action waypoints
        /// at the target, egress and a return to land. Start and egress points are offset by a
        /// random angle from the field-to-target bearing. Far-off AI groups are air-started on that
        /// bearing at a distance tied to the player's. For TOP_MAST, alt drops to 300 only on the
        /// legs around the target.
        /// </summary>
        private void CreateFlightPlan(AirGroup ag, Airport ap, Point2d tgt2d, double speed, double alt, string action, string[] targetKeys, string attackType)
        {
            Squadron playerSqn = SquadronByKey(PlayerSqnKey);
            // Waypoint indices continue from any waypoints already on the group.
            int globalWaypointIndex = ag.waypoints.Count;
            double tgtDist = ap.Pos2d().distance(ref tgt2d);
            // The player's distance to the target is the yardstick for AI placement, and a parked
            // player start counts as 32186 further.
            double tgtDistPlayer = playerSqn.Pos2d().distance(ref tgt2d);
            if (cboxTakeoff.Text.Contains("Parking")) tgtDistPlayer = tgtDistPlayer + 32186;
            double tgtDir = calcDir(ap.Pos2d(), tgt2d);
            // apDist is a third of the field-to-target distance, capped at 16093. apDelta is a
            // random offset from -29 to 30 added to the bearing.
            double apDist = Math.Min(16093, ap.Pos2d().distance(ref tgt2d) / 3);
            double apDelta = 30 - rnd.Next(60);
            double altitude = ap.startAlt;
            Point2d apPos2d = ap.Pos2d();
            Point2d wp1 = calcPos(ap.Pos2d(), apDist / 2, (tgtDir + apDelta));
            Point2d wp2 = calcPos(ap.Pos2d(), apDist, (tgtDir + apDelta));
            // Negative distances step back from the target toward the field. tgtPre sits halfway
            // back, and tgtPst sits apDist back on a bearing offset the other way by apDelta.
            Point2d tgtPre = calcPos(tgt2d, -tgtDist / 2, tgtDir);
            Point2d tgtPst = calcPos(tgt2d, -apDist, (tgtDir - apDelta));
            if (!ag.OwnerSquadron.key.Equals(PlayerSqnKey))
            {
                // A distant AI group starts on the target's bearing line, at the larger of 1.5
                // times the player's distance and 80465 from the target. Example: a player 60000
                // away gives -90000 against -80465, so the group starts 90000 out. Setting
                // altitude to 1 marks this as an air start.
                if (tgtDist > 80465 && tgtDist > tgtDistPlayer * 1.25)
                {
                    apPos2d = calcPos(tgt2d, Math.Min((tgtDistPlayer * -1.5), -80465), tgtDir);
                    wp1 = calcPos(apPos2d, apDist / 2, (tgtDir + apDelta));
                    wp2 = calcPos(apPos2d, apDist, (tgtDir + apDelta));
                    tgtPre = calcPos(tgt2d, -tgtDist / 2, tgtDir);
                    altitude = 1;
                }
            }
            else
                switch (cboxTakeoff.Text)
                {
                    // Only the player's group reads the takeoff choice: parked cold, parked hot
                    // (scramble), or an air start at alt. Any other choice keeps the parking flag
                    // set earlier and, if that flag is set, starts the group at altitude.
                    case "Parking Cold":
                        ag.setOnPark = "1";
                        ag.scramble = "";
                        break;
                    case "Parking Hot":
                        ag.setOnPark = "1";
                        ag.scramble = "1";
                        break;
                    case "Airstart":
                        ag.setOnPark = "";
                        ag.scramble = "";
                        altitude = alt;
                        break;
                    default:
                        if (ag.setOnPark.Length > 0) altitude = alt;
                        break;
                }
            // With no mmTarget set, a blue group attacking a red player is placed relative to
            // Chain Home coverage. The reference is the first unbombed red radar that
            // SortedStationaryPositions returns for tgtPre.
            if (mmTarget == null)
            {
                if (AttackSide == 2 && ag.OwnerSquadron.army == 2 && playerSqn.army == 1)
                {
                    if (ChainHomeRadars.Count(c => c.bombed == 0 && c.army == 1) > 0)
                    {
                        StationaryPos stPos = null;
                        foreach (StationaryPos c in SortedStationaryPositions(tgtPre, ChainHomeRadars.FindAll(r => r.bombed == 0 && r.army == 1)))
                            if (stPos == null && c.bombed == 0)
                                stPos = c;
                        if (stPos != null)
                        {
                            // Detection range shrinks with altitude: 132800 at or above 1524,
                            // 80000 below that, and 56000 below 609.
                            double chDist = 132800;
                            if(alt < 1524)   chDist =  80000; // 80 km
                            if(alt < 609)  chDist =  56000;
                            // A start further out than that range is pulled in to exactly that
                            // distance from the radar, on the bearing toward the group's home
                            // field. It becomes an air start at alt, and its approach begins at
                            // that point.
                            if (stPos.Pos2d().distance(ref apPos2d) > chDist)
                            {
                                apPos2d = calcPos(stPos.Pos2d(), chDist, calcDir(stPos.Pos2d(), ap.Pos2d()));
                                tgtPre = apPos2d;
                                wp2 = calcPos(apPos2d, 16093, calcDir(apPos2d, ag.target2d));
                                tgtDist = apPos2d.distance(ref tgt2d);
                                altitude = alt;
                            }
                        }
                    }
                }
            }
            // Moves the climb-out point 2000 in a random direction.
            wp2 = calcPos(wp2, 2 * 1000, rnd.Next(360));
            // Any air start, and every start from Desvres, is moved 2000 at random and placed 500
            // above cruise altitude, so only altitude 0 left here means a takeoff.
            if (altitude > 0d || ap.name.Equals("Desvres")) 
            {
                apPos2d = calcPos(apPos2d, 2 * 1000, rnd.Next(360));
                altitude = alt + 500;
            }
            // Start legs are added only when the target is within 1.25 times the player's distance
            // or the action is an air attack; otherwise the route begins at wp2. When
            // PlayerAirstart is set, every group's route instead begins at tgtPre.
            if (!PlayerAirstart)
            {
                if (tgtDist < tgtDistPlayer * 1.25 || action.Contains("AATTACK_")) 
                {
                    if (altitude == 0)
                    {
                        ag.waypoints.Add(new Waypoint(globalWaypointIndex++, "TAKEOFF", apPos2d, 0, 0, "", ""));
                        ag.waypoints.Add(new Waypoint(globalWaypointIndex++, "NORMFLY", wp1, alt / 2, speed, "", ""));
                    }
                    else
                        ag.waypoints.Add(new Waypoint(globalWaypointIndex++, "NORMFLY", apPos2d, alt, speed, "", ""));
                }
                ag.waypoints.Add(new Waypoint(globalWaypointIndex++, "NORMFLY", wp2, alt, speed, "", ""));
            }
            else
            {
                ag.waypoints.Add(new Waypoint(globalWaypointIndex++, "NORMFLY", tgtPre, alt, speed, "", ""));
            }
            // safeAlt keeps the requested altitude for the approach and egress legs after alt is
            // lowered for a mast-height run.
            double safeAlt = alt;
            if (attackType.Equals("TOP_MAST"))
            {
                alt = 300;
            }
            switch (action)
            {
                case("AATTACK_FIGHTERS"):
                case("AATTACK_BOMBERS"):
                case ("HUNTING"):
                case ("COVER"):
                    // With a target group, the interceptor aims at that group's waypoint nearest
                    // its target point. Its first waypoint references the waypoint before that
                    // one, and its second sits 500 off the target point at that waypoint's
                    // altitude plus 300. Without targets, the group circles seven random points
                    // 8046 from tgt2d.
                    if (targetKeys.Length > 0)
                    {
                        AirGroup targetAg = AirGroups.Find(g => g.key.Equals(targetKeys[0]));
                        Waypoint targetAwp = targetAg.waypoints[0];
                        double targetAwpDist = targetAg.waypoints[0].Pos2d().distance(ref targetAg.target2d);
                        foreach (Waypoint awp in targetAg.waypoints)
                            if (targetAwpDist > awp.Pos2d().distance(ref targetAg.target2d))
                            {
                                targetAwpDist = awp.Pos2d().distance(ref targetAg.target2d);
                                targetAwp = awp;
                            }
                        ag.waypoints.Add(new Waypoint(globalWaypointIndex++, action, tgt2d, alt, speed, targetAg.key, (targetAwp.index - 1).ToString()));
                        ag.waypoints.Add(new Waypoint(globalWaypointIndex++, action, calcPos(targetAg.target2d, 0.5 * 1000, rnd.Next(360)), targetAwp.alt + 300, speed, targetAg.key, targetAwp.index.ToString()));
                    }
                    else
                    {
                        for (int loop = 0; loop < 7; loop++)
                            ag.waypoints.Add(new Waypoint(globalWaypointIndex++, action, calcPos(tgt2d, 8046, rnd.Next(360)), alt, speed, "", ""));
                    }
                    ag.waypoints.Add(new Waypoint(globalWaypointIndex++, "NORMFLY", tgtPst, safeAlt, speed, "", ""));
                    ag.waypoints.Add(new Waypoint(globalWaypointIndex++, "NORMFLY", wp2, alt, speed, "", ""));
                    break;
                default:
                    // Ground attacks fly tgtPst, the attack waypoint at safeAlt, tgtPst again and
                    // then wp2. GATTACK_TARG names one of the target keys at random.
                    ag.waypoints.Add(new Waypoint(globalWaypointIndex++, "NORMFLY", tgtPst, alt, speed, "", ""));
                    if (targetKeys.Length > 0)
                    {
                        if(action.Equals("GATTACK_TARG"))
                            ag.waypoints.Add(new Waypoint(globalWaypointIndex++, action, tgt2d, safeAlt, speed, targetKeys[rnd.Next(targetKeys.Length)], attackType));
                        else
                            ag.waypoints.Add(new Waypoint(globalWaypointIndex++, action, tgt2d, safeAlt, speed, "", attackType));
                    } 
                    else
                        ag.waypoints.Add(new Waypoint(globalWaypointIndex++, action, tgt2d, safeAlt, speed, "", attackType));
                    ag.waypoints.Add(new Waypoint(globalWaypointIndex++, "NORMFLY", tgtPst, safeAlt, speed, "", ""));
                    ag.waypoints.Add(new Waypoint(globalWaypointIndex++, "NORMFLY", wp2, alt, speed, "", ""));
                    break;
            }
            // Groups from a field with startAlt above 0 land at the first field with startAlt 0
            // that SortedAirports returns for their side. If there is none, they fly back over the
            // start field at its altitude.
            if (ap.startAlt > 0)
            {
                // mid air start case
                List<Airport> lAp = SortedAirports(ap.army, ap.Pos2d(), ag.OwnerSquadron.type.Equals(PlaneType.SEARESCUE)).FindAll(a => a.startAlt == 0);
                if (lAp.Count > 0)
                    ag.waypoints.Add(new Waypoint(ag.waypoints.Count, "LANDING", lAp[0].Pos2d(), 0, speed, "", ""));
                else
                    ag.waypoints.Add(new Waypoint(ag.waypoints.Count, "NORMFLY", ap.Pos2d(), ap.startAlt, speed, "", ""));
            }
            else
                ag.waypoints.Add(new Waypoint(ag.waypoints.Count, "LANDING", ap.Pos2d(), ap.startAlt, speed, "", "")); // last waypoint when not mid air start
        }

        /// <summary>
        /// Appends an escort route to ag that meets the group keyed targetKey along its path,
        /// sweeps the target and returns to land. It returns with no waypoints added when that
        /// group is not in AirGroups.
        /// </summary>
        private void CreateEscortPlan(AirGroup ag, Airport ap, Point2d tgt2d, double speed, double alt, string targetKey)
        {
            AirGroup escortedAg = AirGroups.Find(g => g.key.Equals(targetKey));
            if (escortedAg == null) return;
            double tgtDir = calcDir(ap.Pos2d(), tgt2d);
            double apDist = Math.Min(16093, ap.Pos2d().distance(ref tgt2d) / 3);
            double apDelta = 30 - rnd.Next(60);
            Point2d wp1 = calcPos(ap.Pos2d(), apDist, (tgtDir + apDelta));
            Point2d atkP = escortedAg.waypoints[0].Pos2d();
            double atkDir = calcDir(atkP, escortedAg.target2d);
            // The escorted group's path from its first waypoint toward its target is sampled every
            // 8046. The first sample nearer the escort's field than to that first waypoint becomes
            // the meeting point. Example: FlightDistance 40000 gives 4 segments, so samples at
            // 8046, 16092 and 24138 are tested; with no match, wp1 stays apDist from the field.
            int segments = (int)(escortedAg.FlightDistance() / 8046d);
            for (int i = 1; i < segments; i++)
            {
                Point2d segP = calcPos(atkP, 8046 * i, atkDir);
                if (ap.Pos2d().distance(ref segP) < atkP.distance(ref segP))
                {
                    wp1 = segP;
                    break;
                }
            }
            // The takeoff point is a random spot at 0.8 of the field radius from its centre.
            Point2d wp2 = calcPos(ap.Pos2d(), ap.fieldR * .8, rnd.Next(360));
            double altitude = ap.startAlt;
            Point2d wp0 = calcPos(ap.Pos2d(), apDist / 2, (tgtDir + apDelta));
            // Under a player air start, the escort has no start legs and begins at the meeting
            // point.
            if (!PlayerAirstart) 
            {
                if (altitude == 0)
                {
                    ag.waypoints.Add(new Waypoint(ag.waypoints.Count, "TAKEOFF", wp2, 0, 0, "", ""));
                    ag.waypoints.Add(new Waypoint(ag.waypoints.Count, "NORMFLY", wp0, alt / 2, speed, "", ""));
                }
                else
                    ag.waypoints.Add(new Waypoint(ag.waypoints.Count, "NORMFLY", wp2, alt, speed, "", ""));
            }
            // Escorts the group from the meeting point, sweeps the target and back for fighters,
            // then drops to half altitude on the way home.
            ag.waypoints.Add(new Waypoint(ag.waypoints.Count, "ESCORT", wp1, alt, speed, escortedAg.key, ""));
            ag.waypoints.Add(new Waypoint(ag.waypoints.Count, "AATTACK_FIGHTERS", tgt2d, alt, speed, "", ""));
            ag.waypoints.Add(new Waypoint(ag.waypoints.Count, "AATTACK_FIGHTERS", wp1, alt, speed, "", ""));
            ag.waypoints.Add(new Waypoint(ag.waypoints.Count, "NORMFLY", wp0, alt / 2, speed, "", ""));
            if (ap.startAlt > 0)
            {
                // mid air start case
                List<Airport> lAp = SortedAirports(ap.army, ap.Pos2d(), ag.OwnerSquadron.type.Equals(PlaneType.SEARESCUE)).FindAll(a => a.startAlt == 0);
                if (lAp.Count > 0)
                    ag.waypoints.Add(new Waypoint(ag.waypoints.Count, "LANDING", lAp[0].Pos2d(), 0, speed, "", ""));
                else
                    ag.waypoints.Add(new Waypoint(ag.waypoints.Count, "NORMFLY", ap.Pos2d(), ap.startAlt, speed, "", ""));
            }
            else
                ag.waypoints.Add(new Waypoint(ag.waypoints.Count, "LANDING", ap.Pos2d(), ap.startAlt, speed, "", "")); // last waypoint when not mid air start
        }

    }
}
