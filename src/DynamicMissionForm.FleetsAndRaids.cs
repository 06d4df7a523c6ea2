/*
 * Builds the naval and air parts of a generated mission: an amphibious landing group of ships with
 * two waypoints each, cruise routes and stations for naval fleets (with carrier squadrons moved
 * onto their carriers), and three kinds of strike on enemy ground targets. Each strike builder
 * clears targetKeys, picks an enemy target near the given point, and sets playerTarget2d,
 * TargetDescr and MainTargetDescr. It then adds the target's static objects to misStationary and
 * their keys to targetKeys. Finally it calls CreatePackage for an attacking package and for any
 * number of fighter sweeps. CreatePackage finds a squadron, builds its airgroup and sometimes an
 * escort airgroup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Media;


namespace il2dover
{
    public partial class DynamicMissionForm : Form
    {
        #region Convoy Escort Maritime Ops -------------------------------- Convoy Escort Maritime Ops

        //=========================================================
        void CreateAmphLanding(StationaryPos sp)
        //=========================================================
        {
            // landing craft formation ahead of amphibious landing support ships
            Point2d pt2d = calcPos(sp.Pos2d(), 5000, 180 + sp.Direction);
            // dst ends up 4000 astern of sp (5000 back along 180+Direction, then 1000 forward
            // again). It is the starting row for the landing craft; each later group starts
            // further astern.
            Point2d dst = calcPos(pt2d, 1000, sp.Direction);
            // Nineteen landing craft (n = 1..19), spaced 100 apart sideways, so the row is 1900
            // wide.
            for (int n = 1; n < 20; n++)
            {
                string chiefKey = ChiefIndex++ + "_LCA";
                amphKeys.Add(chiefKey);
                // Start and end get the same sideways offset, -100*n along 90+Direction. Each
                // craft therefore runs parallel to the others from the row at dst to a matching
                // row abeam sp; for n = 3 the offset is -300 at both ends.
                Point2d pt = calcPos(dst, -100 * n, 90 + sp.Direction);
                Point2d dt = calcPos(sp.Pos2d(), -100 * n, 90 + sp.Direction);
                Ship M = new Ship(chiefKey, "Ship.MotorBarge_Large1", pt.x, pt.y, 0);
                // AttackSide 2 takes a country from ArmyBlue and any other value takes one from
                // ArmyRed. The same choice is repeated for every ship below.
                M.country = (AttackSide == 2) ? ArmyBlue[rnd.Next(ArmyBlue.Count)] : ArmyRed[rnd.Next(ArmyRed.Count)];
                // Speed is set on the first waypoint only; the arrival waypoint carries speed 0.
                M.waypoints.Add(new Waypoint(0, "", pt, 0, 2.78, "", ""));
                M.waypoints.Add(new Waypoint(1, "", dt, 0, 0, "", ""));
                ConvoyShips.Add(M);
            }

            // Merchant row starts 300 further astern, 4300 behind sp.
            dst = calcPos(dst, 300, 180 + sp.Direction);
            //merchants
            for (int n = 1; n < 5; n++)
            {
                string chiefKey = ChiefIndex++ + "_Ship";
                amphKeys.Add(chiefKey);
                // Four tankers spaced 400 apart sideways, at offsets -400 to -1600.
                Point2d pt = calcPos(dst, -400 * n, 90 + sp.Direction);
                Point2d dt = calcPos(sp.Pos2d(), -400 * n, 90 + sp.Direction);
                Ship M = new Ship(chiefKey, (AttackSide == 2) ? "Ship.Tanker_Medium2" : "Ship.Tanker_Medium1", pt.x, pt.y, 0);
                M.country = (AttackSide == 2) ? ArmyBlue[rnd.Next(ArmyBlue.Count)] : ArmyRed[rnd.Next(ArmyRed.Count)];
                M.waypoints.Add(new Waypoint(0, "", pt, 0, 0.78, "", ""));
                M.waypoints.Add(new Waypoint(1, "", dt, 0, 0, "", ""));
                // M is passed by ref so SetTankerMisc can change or replace the ship object before
                // it is stored in ConvoyShips.
                SetTankerMisc(ref M, AttackSide);
                ConvoyShips.Add(M);
            }

            // Destroyer row starts 4600 behind sp. There are three destroyers, spaced 500 apart
            // sideways.
            dst = calcPos(dst, 300, 180 + sp.Direction);
            //destroyers (international or snd)
            for (int n = 1; n < 4; n++)
            {
                string chiefKey = ChiefIndex++ + "_Ship";
                amphKeys.Add(chiefKey);
                Point2d pt = calcPos(dst, -500 * n, 90 + sp.Direction);
                Point2d dt = calcPos(sp.Pos2d(), -500 * n, 90 + sp.Direction);
                Ship M = new Ship(chiefKey, (AttackSide == 2) ? "Ship.tobruk:1936_DD" : "Ship.tobruk:Tribal_DD", pt.x, pt.y, 0);
                M.country = (AttackSide == 2) ? ArmyBlue[rnd.Next(ArmyBlue.Count)] : ArmyRed[rnd.Next(ArmyRed.Count)];
                M.waypoints.Add(new Waypoint(0, "", pt, 0, 0.1, "", ""));
                M.waypoints.Add(new Waypoint(1, "", dt, 0, 0, "", ""));
                ConvoyShips.Add(M);
            }

            // The single cruiser starts 5100 behind sp, offset -1000 sideways.
            dst = calcPos(dst, 500, 180 + sp.Direction);
            //cruiser
            string chiefKey2 = ChiefIndex++ + "_Ship";
            amphKeys.Add(chiefKey2);
            Point2d pt2 = calcPos(dst, -1000, 90 + sp.Direction);
            Point2d dt2 = calcPos(sp.Pos2d(), -1000, 90 + sp.Direction);
            Ship M2 = new Ship(chiefKey2, (AttackSide == 2) ? "Ship.tobruk:Leipzig_CL" : "Ship.tobruk:Leander_CL", pt2.x, pt2.y, 0);
            M2.country = (AttackSide == 2) ? ArmyBlue[rnd.Next(ArmyBlue.Count)] : ArmyRed[rnd.Next(ArmyRed.Count)];
            M2.waypoints.Add(new Waypoint(0, "", pt2, 0, 0.1, "", ""));
            M2.waypoints.Add(new Waypoint(1, "", dt2, 0, 0, "", ""));
            ConvoyShips.Add(M2);

            // The whole amphKeys list is appended, so any keys already in it before this call are
            // added again. AttackSide 2 makes the group a Red target and AttackSide 1 makes it a
            // Blue target; other values add it to neither list.
            if (AttackSide == 2)
            {
                RedTargets.AddRange(amphKeys);
            }
            if (AttackSide == 1)
            {
                BlueTargets.AddRange(amphKeys);
            }
            return;
        }

        //========================================================
        void ArrangeFleets()
        //========================================================
        {
            // Gives each fleet a speed, a station and a heading, then assigns every ship two
            // CRUISE waypoints in a ring formation. NavalPositions must not be empty, because
            // sps[n] is indexed without a check.
            foreach (NavalFleet nf in NavalFleets)
            {
                //speed
                double minSpeed = 999;
                bool anyCarrier = false;
                foreach (Ship s in nf.Ships)
                {
                    // The fleet moves at half its slowest ship's top speed. An empty fleet keeps
                    // the 999 start value and gets speed 499.5.
                    minSpeed = Math.Min(minSpeed, ShipMaxSpeed(s.type));
                    if (s.isCarrier()) anyCarrier = true;
                }
                nf.speed = minSpeed / 2;

                //course
                Point2d tgt2d = mmTarget.Pos2d();
                // Naval positions sorted by distance to the mission target; index 0 is the
                // nearest.
                List<StationaryPos> sps = SortedStationaryPositions(tgt2d, NavalPositions);
                int n = 0; //nearest
                if (sps.Count > 1) n = 1; //second nearest?
                // For r = 2..4, when position r is closer to the target than the fleet is, n is
                // redrawn from 1..r-1. A later r overrides an earlier one: if position 4
                // qualifies, n is 1, 2 or 3.
                for (int r = 2; r < 5; r++)
                    if (sps.Count > r)
                        if (sps[r].Pos2d().distance(ref tgt2d) < nf.Pos2d().distance(ref tgt2d)) n = rnd.Next(1, r);
                StationaryPos sp = sps[n];

                // With more than one day per turn, the route starts at the neighbouring position:
                // the next farther one (n+1) if it exists, otherwise the nearer one (n-1). With
                // one day per turn it starts at the fleet's own position.
                Point2d start = nf.Pos2d();
                //look ahead if we are on a time turn of > 1 day
                if ((DaysPerTurn > 1) && (n < sps.Count - 1))
                    start = sps[n + 1].Pos2d();
                else if ((DaysPerTurn > 1) && (n > 0))
                    start = sps[n - 1].Pos2d();

                nf.Station = sp;
                Point2d end = sp.Pos2d();

                // A fleet without a carrier is re-routed only when the marker nearest the closest
                // naval position is the mission target itself. It then runs from that naval
                // position halfway toward the town nearest the target, and the naval position
                // nearest that start becomes its station.
                if (!anyCarrier)
                {
                    sp = SortedStationaryPositions(tgt2d, Towns)[0];
                    MissionMarker mm = SortedMissionMarkers(sps[0].Pos2d(), 0)[0];
                    if (mm.key.Equals(mmTarget.key))
                    {
                        start = sps[0].Pos2d();
                        end = calcPos(start, sp.Pos2d().distance(ref start) / 2, calcDir(start, sp.Pos2d()));
                        nf.Station = SortedStationaryPositions(start, NavalPositions)[0];
                    }
                }
                nf.heading = calcDir(start, end);

                //set waypoints
                double i_deg = 45;
                double wp = 1;
                int j = 1;
                // Formation centre for the start waypoints: 3000 from start, on a bearing drawn
                // from heading-69 to heading+70.
                Point2d v = calcPos(start, 3000, nf.heading + 70 - rnd.Next(140));
                foreach (Ship s in nf.Ships)
                {
                    // Ships sit on rings of radius 800*wp, at bearings j*i_deg around both the
                    // start centre v and the end point. Each ship keeps the same slot at both
                    // ends.
                    Point2d oa = calcPos(v, 800 * wp, j * i_deg);
                    Point2d ob = calcPos(end, 800 * wp, j++ * i_deg);

                    // Clearing first makes the two new waypoints indices 0 and 1.
                    s.waypoints.Clear();
                    s.waypoints.Add(new Waypoint(s.waypoints.Count, "CRUISE", oa, 0, nf.speed, "", ""));
                    s.waypoints.Add(new Waypoint(s.waypoints.Count, "CRUISE", ob, 0, nf.speed, "", ""));

                    // Moves to the next, wider ring once the next bearing would pass 359. Ring 1
                    // holds 7 ships at 45..315 degrees, radius 800. Ring 2 holds 8 ships at
                    // 40..320 degrees, radius 1600. Ring 3 holds 10 ships at 35..350 degrees,
                    // radius 2400.
                    if (j * i_deg > 359)
                    {
                        j = 1;
                        i_deg -= 5;
                        wp++;
                    }

                    //is squadron carrier
                    double o = 0;
                    // Every squadron based on this ship is placed 50 from its start waypoint.
                    // Successive squadrons use bearings 0, 55, 110 and so on, so they do not share
                    // a spot.
                    foreach (Squadron sqn in Squadrons)
                        if ((sqn.carrier.Length > 0) && (s.key.Equals(sqn.carrier)))
                        {
                            // set wind dir for player mission start
                            if (sqn.key.Equals(PlayerSqnKey)) WindDirection = nf.heading;

                            Point2d pt2d = calcPos(oa, 50, o++ * 55);
                            sqn.x = pt2d.x;
                            sqn.y = pt2d.y;
                        }

                }
            }
            return;
        }

        #endregion

        #region Static Targets and Targeted Sqn Creation -------------------------- Static Targets and Targeted Sqn Creation

        //=========================================================
        bool CreateCircusRodeo(int army, Point2d pt2d, int strikes)
        //=========================================================
        {
            // Picks one enemy airfield, scatters vehicles and parked aircraft on its parkings as
            // ground targets, then builds the attacking package and the fighter sweeps. Returns
            // false if there is no enemy airfield or no package of size 9, 6 or 3 can be formed.
            targetKeys.Clear();

            // Army 2 attacks side 1 airfields; any other army attacks side 2.
            List<Airport> airfields = SortedAirports((army == 2) ? 1 : 2, pt2d, false);
            if (airfields.Count == 0) return false;
            Airport af = airfields[0];
            // With four or more candidates the target is drawn at random from the nearest four;
            // otherwise it is the nearest.
            if (airfields.Count > 3) af = airfields[rnd.Next(4)];
            playerTarget2d = af.Pos2d();

            string classAir = "Aircraft.Bf-108B-2";
            if (army == 2)
                classAir = (rnd.Next(100) >= 66) ? "Aircraft.GladiatorMkII" : "Aircraft.DH82A";
            string country = (AttackSide == 1) ? ArmyBlue[rnd.Next(ArmyBlue.Count)] : ArmyRed[rnd.Next(ArmyRed.Count)];
            int lossLimit = 10;
            TargetSquadron = null;
            // If squadrons are based at this airfield, the last one in the list sets aircraft
            // class, country and TargetSquadron. Its stock not in use (inventory - inAirgroup)
            // caps how many parked aircraft are placed.
            foreach (Squadron sqn in Squadrons)
                if (sqn.airportKey.Equals(af.key))
                {
                    classAir = sqn.classAir;
                    country = sqn.country;
                    lossLimit = sqn.inventory - sqn.inAirgroup;
                    TargetSquadron = sqn;
                }

            //airfield
            List<string> vehTypes = af.AirfieldVehicleTypes(country);
            vehTypes.Add("Environment.FuelDrum_UK1_9");
            vehTypes.Add("Environment.FuelDrum_GER1_9");
            foreach (StationaryPos sp in af.parkings)
            {
                if (rnd.Next(100) < 50)
                {
                    // Vehicle 30..34 behind the parking spot along 180+Direction, with a random
                    // heading.
                    Point2d pt = calcPos(sp.Pos2d(), (30 + rnd.Next(5)), 180 + sp.Direction);
                    StationaryPos sp1 = new StationaryPos("AirfieldVehicle", pt.x, pt.y, rnd.Next(360), af.army);

                    // The key is built from StaticIndex before the increment in the
                    // StationaryVehicle call, so it names the same object.
                    targetKeys.Add("StatVeh" + StaticIndex.ToString());
                    if (AttackSide == 1)
                        RedTargets.Add("StatVeh" + StaticIndex.ToString());
                    if (AttackSide == 2)
                        BlueTargets.Add("StatVeh" + StaticIndex.ToString());
                    misStationary.Add(sp1.StationaryVehicle(StaticIndex++, vehTypes[rnd.Next(vehTypes.Count)], country));

                    //some times a second vehicle close by
                    if (33 > rnd.Next(100))
                    {
                        // The optional second vehicle is 10..14 from the first in any direction.
                        // It is not added to targetKeys or the target lists.
                        pt = calcPos(pt, (10 + rnd.Next(5)), rnd.Next(360));
                        StationaryPos sp2 = new StationaryPos("AirfieldVehicle", pt.x, pt.y, rnd.Next(360), af.army);
                        misStationary.Add(sp2.StationaryVehicle(StaticIndex++, vehTypes[rnd.Next(vehTypes.Count)], country));
                    }
                }
                //user loss limit respected
                else if (rnd.Next(100) < 33)
                {
                    // Post-decrement: a limit of 0 or less places no aircraft. A limit of 2 allows
                    // exactly two.
                    if (lossLimit-- > 0)
                    {
                        targetKeys.Add("Aircraft" + StaticIndex.ToString());
                        if (AttackSide == 1)
                            RedTargets.Add("Aircraft" + StaticIndex.ToString());
                        if (AttackSide == 2)
                            BlueTargets.Add("Aircraft" + StaticIndex.ToString());
                        misStationary.Add(sp.StationaryAircraft(StaticIndex++, classAir, country));
                    }
                }
            }

            TargetDescr = af.name + " airfield (Circus)";
            MainTargetDescr = TargetDescr;

            //cap for circus
            PlaneType CAPtype = PlaneType.BOMBER;
            // An even draw: a bomber package makes the mission a Circus, a fighter package makes
            // it a Rodeo.
            if (rnd.Next(100) < 50) {
                CAPtype = PlaneType.FIGHTER;
            	TargetDescr = af.name + " airfield (Rodeo)";
                MainTargetDescr = TargetDescr; 
            }

            // Package size falls back from 9 to 6 to 3. Failure of all three returns false, as in
            // the Ramrod methods.
            if (!CreatePackage(CAPtype, 9, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army))
                if (!CreatePackage(CAPtype, 6, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army))
                    if (!CreatePackage(CAPtype, 3, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army))
                        return false;

            // Fighter sweeps of 12 over the target with no target keys. Their results are ignored,
            // so a failed sweep does not fail the mission.
            for (int n = 0; n < strikes; n++)
            {
                CreatePackage(PlaneType.FIGHTER, 12, "HUNTING", playerTarget2d, new string[] { }, army);
            }

            return true;
        }

        //========================================================
        bool CreateRamrodWotanStrike(int army, Point2d pt2d, int strikes)
        //========================================================
        {
            // Candidates are enemy Wotan stations and enemy ports that have not been bombed,
            // sorted by distance to pt2d. Returns false when none remain or no bomber package of
            // size 9, 6 or 3 can be formed.
            targetKeys.Clear();
            List<StationaryPos> wotan = new List<StationaryPos>();
            wotan.AddRange(WotanStations.FindAll(delegate(StationaryPos w) { return (w.army != army); }));
            wotan.AddRange(Ports.FindAll(delegate(StationaryPos p) { return (p.army != army); }));

            List<StationaryPos> wotanOrNaval = SortedStationaryPositions(pt2d, wotan).FindAll(
                delegate(StationaryPos p) { return (p.bombed == 0); });
            if (wotanOrNaval.Count == 0) return false;
            StationaryPos sp = wotanOrNaval[0];
            // Choice widens with supply: the nearest if there are at most 2, a random one of the
            // nearest 3 if there are 3..9, and a random one of the nearest 10 if there are more.
            if (wotanOrNaval.Count > 2) sp = wotanOrNaval[rnd.Next(3)];
            if (wotanOrNaval.Count > 9) sp = wotanOrNaval[rnd.Next(10)];
            playerTarget2d = sp.Pos2d();

            spTarget = sp;
            // The description names the mission marker nearest the chosen site.
            MissionMarker mm = SortedMissionMarkers(sp.Pos2d(), 0)[0];
            TargetDescr = "Wotan Site near " + mm.name + " (Ramrod)";
            MainTargetDescr = TargetDescr;

            targetKeys.Add(spTarget.key);
            // The chosen position is added through WotanStation whether it came from WotanStations
            // or from Ports.
            misStationary.Add(sp.WotanStation());

            PlaneType CAPtype = PlaneType.BOMBER;

            if (!CreatePackage(CAPtype, 9, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army))
                if (!CreatePackage(CAPtype, 6, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army))
                    if (!CreatePackage(CAPtype, 3, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army))
                        return false;

            for (int n = 0; n < strikes; n++)
            {
                CreatePackage(PlaneType.FIGHTER, 12, "HUNTING", playerTarget2d, new string[] { }, army);
            }
            return true;
        }
        //========================================================
        bool CreateRamrodPortStrike(int army, Point2d pt2d, int strikes)
        //========================================================
        {
            // Enemy ports with bombed == 0, nearest first; the choice rule matches the Wotan
            // strike.
            targetKeys.Clear();
            List<StationaryPos> ramrod = SortedStationaryPositions(pt2d, Ports).FindAll(
                delegate(StationaryPos p) { return (p.army != army && p.bombed == 0); });
            if (ramrod.Count == 0) return false;
            StationaryPos sp = ramrod[0];
            if (ramrod.Count > 2) sp = ramrod[rnd.Next(3)];
            if (ramrod.Count > 9) sp = ramrod[rnd.Next(10)];
            playerTarget2d = sp.Pos2d();

            spTarget = sp;
            TargetDescr = PortDockName(sp.Pos2d()) + " (Ramrod)";
            MainTargetDescr = TargetDescr;

            targetKeys.Add(spTarget.key);
            // The port crane uses the next StaticIndex, while the target key is the port
            // position's own key.
            misStationary.Add(sp.PortCraneDE(StaticIndex++));

            PlaneType CAPtype = PlaneType.BOMBER;
            if (!CreatePackage(CAPtype, 9, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army))
                if (!CreatePackage(CAPtype, 6, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army))
                    if (!CreatePackage(CAPtype, 3, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army))
                        return false;

            for (int n = 0; n < strikes; n++)
            {
                CreatePackage(PlaneType.FIGHTER, 12, "HUNTING", playerTarget2d, new string[] { }, army);
            }
            return true;
        }

        #endregion

        //=========================================================
        bool CreatePackage(PlaneType type, int size, string action, Point2d tgt2d, string[] targetKeys, int army)
        //=========================================================
        {
            // Returns false only when no suitable squadron is found. Once the main airgroup exists
            // it returns true, with or without an escort.
            Squadron sqn = SuitableSquadron(type, 0, tgt2d, size, army, false);
            if (sqn == null) return false;
            double alt = RecommendedAltitude(sqn.classAir);
            AirGroup ag = CreateAirgroup(sqn, action, tgt2d, alt, targetKeys, size);

            // 50% chance for an escort: to large will not find bombers over the target
            if (action.Contains("GATTACK_") && size > 4 && (50 > rnd.Next(100)))
            {
                // TargetDescr holds the escorted squadron's name only while the escort is looked
                // up and created, and is restored at the end of the block.
                string defTargetDescr = TargetDescr;
                TargetDescr = ag.OwnerSquadron.name;
                Squadron sqnEscort = null;
                switch (sqn.type)
                {
                    // Fighter-type attackers are only ever escorted by FIGHTER squadrons, with no
                    // fallback type.
                    case PlaneType.FIGHTER:
                    case PlaneType.FIGHTERBOMBER:
                    case PlaneType.HEAVYFIGHTER:
                        sqnEscort = FindNearbySquadron(PlaneType.FIGHTER, ag.OwnerSquadron.maxSpeed, tgt2d, 12, army, (playerID.Length == 0));
                        // The escort flies 300 above the package, targets the package's airgroup
                        // key and uses size 12.
                        if (sqnEscort != null) ag.escort = CreateAirgroup(sqnEscort, "ESCORT", tgt2d, alt + 300, new string[] { ag.key }, 12);
                        break;

                    default:
                        // Bombers and other types draw heavy fighter or fighter evenly. If no
                        // squadron of the drawn type is found, the other type is tried once.
                        PlaneType escType = PlaneType.HEAVYFIGHTER;
                        if (rnd.Next(100) < 50)
                            escType = PlaneType.FIGHTER;
                        sqnEscort = FindNearbySquadron(escType, ag.OwnerSquadron.maxSpeed, tgt2d, 12, army, (playerID.Length == 0));
                        if (sqnEscort != null)
                        {
                            ag.escort = CreateAirgroup(sqnEscort, "ESCORT", tgt2d, alt + 300, new string[] { ag.key }, 12);
                        }
                        else
                        {
                            sqnEscort = FindNearbySquadron(escType.Equals(PlaneType.HEAVYFIGHTER) ? PlaneType.FIGHTER : PlaneType.HEAVYFIGHTER, ag.OwnerSquadron.maxSpeed, tgt2d, 12, army, (playerID.Length == 0));
                            if (sqnEscort != null) ag.escort = CreateAirgroup(sqnEscort, "ESCORT", tgt2d, alt + 300, new string[] { ag.key }, 12);
                        }
                        break;
                }

                TargetDescr = defTargetDescr;
            }
            return true;
        }
    }
}
