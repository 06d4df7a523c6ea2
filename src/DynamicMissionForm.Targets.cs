/*
 * Builds the ground content of a generated mission around its targets: anti-aircraft sites along
 * the attacking flight's path and at nearby airfields, parked aircraft and vehicles at activated
 * airfields, tanker convoys, and strike packages against ports, airfields and radars. The target
 * pickers set shared form state (playerTarget2d, TargetDescr, MainTargetDescr, spTarget or
 * apTarget) and add target keys to targetKeys and the side lists before copying targetKeys into
 * each CreatePackage call, so every object meant as a target must be spawned before the packages.
 * Spawned objects accumulate in misStationary, misTriggers, misActions and ConvoyShips, and
 * StaticIndex and ChiefIndex are post-incremented per object so keys stay distinct.
 * CalculateBattleArea and CheckNextTargetForCampaignVictory work separately, on the player's
 * target box and on the campaign's mission markers.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace il2dover
{
    public partial class DynamicMissionForm : Form
    {
        // similar to campaign routine - generates all HAAA & LAAA positions
        void ActivateAirdefences()
        {
            // Heavy sites are town positions and light sites are ground-level airports, each
            // within 16093 of the attacking group's target or of probe points on its route. The
            // player's airfield is put in lightsites first; after the later Reverse it sits last,
            // so it only gets defences if the 3 * StrikeSquadrons cap is not used up before it.
            Squadron pSqn = SquadronByKey(PlayerSqnKey);
            List<StationaryPos> heavysites = new List<StationaryPos>();
            List<Airport> lightsites = new List<Airport>() { pSqn.Airfield };
            String towncheck = "";
            // When a target town is set, its key goes into towncheck so that town is skipped as a
            // heavy site in both search loops.
            if (TargetTown != null)
            {
                towncheck = TargetTown.key;
            }
            // Only the first air group whose owner squadron belongs to AttackSide is used. If
            // there is none, no heavy sites are gathered and lightsites holds only the player's
            // airfield.
            AirGroup airgroupTarget = AirGroups.Find(delegate(AirGroup a) { return (a.OwnerSquadron.army == AttackSide); });
            if (airgroupTarget != null)
            {
                foreach (StationaryPos sPs in SortedStationaryPositions(airgroupTarget.target2d, Towns))
                {
                    if ((!sPs.key.Equals(towncheck)) && (sPs.Pos2d().distance(ref airgroupTarget.target2d) < 16093.0))
                    {
                        // The key check keeps a town from being added twice, because one town can
                        // lie within range of the target and of several probe points.
                        if (!heavysites.Exists(delegate(StationaryPos a) { return (a.key.Equals(sPs.key)); }))
                        {
                            heavysites.Add(sPs);
                        }
                    }
                }
                foreach (Airport ap in SortedAirports(0, airgroupTarget.target2d, false))
                {
                    // Only airports whose startAlt is 0 qualify. They are compared by key, like
                    // towns, so an airfield near several probes is listed once.
                    if ((ap.startAlt == 0) && (ap.Pos2d().distance(ref airgroupTarget.target2d) < 16093.0))
                    {
                        if (!lightsites.Exists(delegate(Airport a) { return (a.key.Equals(ap.key)); }))
                        {
                            lightsites.Add(ap);
                        }
                    }
                }
                // Probes run in a straight line from the first waypoint toward target2d, every
                // 8046, which is half the 16093 search radius, so neighbouring circles overlap.
                // Example: FlightDistance 40000 gives 40000 / 8046 = 4.97, truncated to 4, so i
                // runs 1..3 with probes at 8046, 16092 and 24138.
                Point2d start = airgroupTarget.waypoints[0].Pos2d();
                double angle = calcDir(start, airgroupTarget.target2d);
                for (int i = 1; i < (int)(airgroupTarget.FlightDistance() / 8046.0); i++)
                {
                    Point2d probe = calcPos(start, i * 8046, angle);
                    foreach (StationaryPos sP in SortedStationaryPositions(probe, Towns))
                    {
                        if ((!sP.key.Equals(towncheck)) && (sP.Pos2d().distance(ref probe) < 16093.0))
                        {
                            if (!heavysites.Exists(delegate(StationaryPos a) { return (a.key.Equals(sP.key)); }))
                            {
                                heavysites.Add(sP);
                            }
                        }
                    }
                    foreach (Airport ap in SortedAirports(0, probe, false))
                    {
                        if ((ap.startAlt == 0) && (ap.Pos2d().distance(ref probe) < 16093.0))
                        {
                            if (!lightsites.Exists(delegate(Airport a) { return (a.key.Equals(ap.key)); }))
                            {
                                lightsites.Add(ap);
                            }
                        }
                    }
                }
            }
            // Each heavy site is a group: every sub-position in its sites list becomes a separate
            // AAA site, and the parent town is passed with it.
            for (int i = 0; i < heavysites.Count; i++)
            {
                foreach (StationaryPos site in heavysites[i].sites)
                {
                    CreateAAASite(site.Pos2d(), heavysites[i], false);
                }
            }
            // Reversing puts the airports found last, near the far probes, first and moves the
            // seeded player airfield to the end before the cap below is applied.
            lightsites.Reverse();
            Squadron struck = this.TargetSquadron;   // ActivateAirport below overwrites it
            // The post-decrement tests the count before lowering it. Example: StrikeSquadrons 2
            // allows 6 airports; the loop keeps iterating after that but does nothing.
            int airportsLeft = 3 * StrikeSquadrons;
            foreach (Airport ap in lightsites)
            {
                if (airportsLeft-- > 0)
                {
                    // The country starts as a random pick from the airport's side, and any
                    // squadron based there overrides it; with several based squadrons, the last
                    // one listed wins.
                    String country = (ap.army == 2) ? ArmyBlue[rnd.Next(ArmyBlue.Count)] : ArmyRed[rnd.Next(ArmyRed.Count)];
                    if (ap.army == 1)
                    {
                        rnd.Next(100);
                    }
                    foreach (Squadron sqn in Squadrons)
                    {
                        if (sqn.airportKey.Equals(ap.key))
                        {
                            country = sqn.country;
                        }
                    }
                    // ActivateAirport runs for every capped airport except the struck squadron's
                    // airfield. That airfield still gets its AA sites in the loop below.
                    if (struck == null)
                    {
                        ActivateAirport(ap);
                    }
                    else if (!struck.Airfield.key.Equals(ap.key))
                    {
                        ActivateAirport(ap);
                    }
                    foreach (StationaryPos site in ap.sites)
                    {
                        // rnd.Next(100) < 25 is true for 25 of the 100 values, so about a quarter
                        // of an airfield's sites get heavy AA and the rest light AA.
                        if (rnd.Next(100) < 25)
                        {
                            CreateHAASite(site, country, false);
                        }
                        else
                        {
                            CreateLAASite(site, country, false);
                        }
                    }
                }
            }
            // The struck squadron saved earlier is put back, because each ActivateAirport call in
            // the loop reset TargetSquadron.
            this.TargetSquadron = struck;
        }
        // similar to campaign routine to activate an airfield if a player is based here or a mission airgroup attacks the airport
        void ActivateAirport(Airport ap)
        {

            // The key is added with no duplicate check, so one airport activated twice is listed
            // twice.
            populatedAirports.Add(ap.key);
            String classAir = "Aircraft.Bf-108B-2";
            // Army 2 keeps the Bf-108 default. Army 1 gets a Gladiator when the roll is 66..99,
            // which is 34 of 100 values, and a DH82A otherwise. A squadron based here replaces
            // both choices.
            if (ap.army == 1)
            {
                classAir = (rnd.Next(100) >= 66) ? "Aircraft.GladiatorMkII" : "Aircraft.DH82A";
            }
            String country = (ap.army == 2) ? ArmyBlue[rnd.Next(ArmyBlue.Count)] : ArmyRed[rnd.Next(ArmyRed.Count)];
            // At most 15 parked aircraft by default. A based squadron sets the limit to its
            // inventory minus the aircraft already assigned to air groups.
            int planesLeft = 15;
            // This field is reset on every call and ends up holding the last squadron based at
            // this airport, or null if none is. ActivateAirdefences keeps the struck squadron
            // aside and puts it back after its loop.
            TargetSquadron = null;
            foreach (Squadron sqn in Squadrons)
            {
                if (sqn.airportKey.Equals(ap.key))
                {
                    classAir = sqn.classAir;
                    country = sqn.country;
                    planesLeft = sqn.inventory - sqn.inAirgroup;
                    TargetSquadron = sqn;
                }
            }
            // Two fuel drum types are added to the country's vehicle list, and every vehicle below
            // is drawn uniformly from the combined list.
            List<String> avt = ap.AirfieldVehicleTypes(country);
            avt.Add("Environment.FuelDrum_UK1_9");
            avt.Add("Environment.FuelDrum_GER1_9");
            foreach (StationaryPos pos in ap.parkings)
            {
                // Each parking spot gets a vehicle with chance 33/100. Otherwise it gets an
                // aircraft or camo net with chance 33/100 of the rest, about 22% overall, and the
                // remaining spots stay empty.
                if (rnd.Next(100) < 33)
                {
                    // The vehicle stands 30 to 34 away from the parking spot, because rnd.Next(5)
                    // gives 0..4, on a bearing of 270 minus the spot's direction.
                    Point2d pt = calcPos(pos.Pos2d(), 30 + rnd.Next(5), 270.0 - pos.Direction);
                    StationaryPos s = new StationaryPos("AirfieldVehicle", pt.x, pt.y, rnd.Next(360), ap.army);
                    // The key uses StaticIndex before the post-increment in StationaryVehicle
                    // below, so it names this vehicle. Vehicle keys go to the list of AttackSide,
                    // while aircraft keys below depend on the airport's army.
                    targetKeys.Add("StatVeh" + StaticIndex);
                    if (AttackSide == 1)
                    {
                        RedTargets.Add("StatVeh" + StaticIndex);
                    }
                    if (AttackSide == 2)
                    {
                        BlueTargets.Add("StatVeh" + StaticIndex);
                    }
                    misStationary.Add(s.StationaryVehicle(StaticIndex++, avt[rnd.Next(avt.Count)], country));
                    // A second vehicle may stand 10 to 14 from the first in a random direction. It
                    // is spawned but added to no target list.
                    if (33 > rnd.Next(100))
                    {
                        pt = calcPos(pt, 10 + rnd.Next(5), rnd.Next(360));
                        StationaryPos s2 = new StationaryPos("AirfieldVehicle", pt.x, pt.y, rnd.Next(360), ap.army);
                        misStationary.Add(s2.StationaryVehicle(StaticIndex++, avt[rnd.Next(avt.Count)], country));
                    }
                }
                else
                {
                    if (rnd.Next(100) < 33)
                    {
                        // Once planesLeft has counted down to zero, every later aircraft slot at
                        // this airport gets a camo net instead.
                        if (planesLeft-- > 0)
                        {
                            targetKeys.Add("Aircraft" + StaticIndex.ToString());
                            // Aircraft on an army 2 airfield become Red targets and those on army
                            // 1 become Blue targets.
                            if (ap.army == 2)
                            {
                                RedTargets.Add("Aircraft" + StaticIndex.ToString());
                            }
                            if (ap.army == 1)
                            {
                                BlueTargets.Add("Aircraft" + StaticIndex.ToString());
                            }
                            misStationary.Add(pos.StationaryAircraft(StaticIndex++, classAir, country));
                        }
                        else
                        {
                            // Every Contains test runs in turn, so a later match overrides an
                            // earlier one. A class matching none of them, such as the default
                            // Bf-108, gets the small net. Example: a class containing "Do-215"
                            // gets "mid".
                            String airCamoNetSize = "small";
                            if (classAir.Contains("Wellington"))
                            {
                                airCamoNetSize = "big";
                            }
                            if (classAir.Contains("BR-20"))
                            {
                                airCamoNetSize = "big";
                            }
                            if (classAir.Contains("He-111"))
                            {
                                airCamoNetSize = "big";
                            }
                            if (classAir.Contains("Ju-88"))
                            {
                                airCamoNetSize = "big";
                            }
                            if (classAir.Contains("Beaufighter"))
                            {
                                airCamoNetSize = "mid";
                            }
                            if (classAir.Contains("Blenheim"))
                            {
                                airCamoNetSize = "mid";
                            }
                            if (classAir.Contains("Walrus"))
                            {
                                airCamoNetSize = "mid";
                            }
                            if (classAir.Contains("Sunderland"))
                            {
                                airCamoNetSize = "big";
                            }
                            if (classAir.Contains("Anson"))
                            {
                                airCamoNetSize = "mid";
                            }
                            if (classAir.Contains("Ju-87"))
                            {
                                airCamoNetSize = "mid";
                            }
                            if (classAir.Contains("FW-200"))
                            {
                                airCamoNetSize = "big";
                            }
                            if (classAir.Contains("Bf-110"))
                            {
                                airCamoNetSize = "mid";
                            }
                            if (classAir.Contains("Do-17"))
                            {
                                airCamoNetSize = "mid";
                            }
                            if (classAir.Contains("Do-215"))
                            {
                                airCamoNetSize = "mid";
                            }
                            // The net is placed with StationaryAircraft at the parking spot and
                            // uses up a StaticIndex, but no key is added to any target list.
                            switch (airCamoNetSize)
                            {
                                case "big":
                                    misStationary.Add(pos.StationaryAircraft(StaticIndex++, "Stationary.Environment.CamoNetPlaneBig", country));
                                    break;
                                case "mid":
                                    misStationary.Add(pos.StationaryAircraft(StaticIndex++, "Stationary.Environment.CamoNetPlaneMid", country));
                                    break;
                                default:
                                    misStationary.Add(pos.StationaryAircraft(StaticIndex++, "Stationary.Environment.CamoNetPlaneSmall", country));
                                    break;
                            }
                        }
                    }
                }
            }
        }
        // calculate Battle Area based on dist between ownAG & target loc, Map Dimension and MapName
        void CalculateBattleArea()
        {
            // Builds a square-cell grid around the player squadron and playerTarget2d, padded by
            // one cell on every side, and writes it to BattleArea as five integers: lower-left x
            // and y, width, height and cell size.
            Squadron pSqn = SquadronByKey(PlayerSqnKey);
            double minStep = 16093.0;
            double xTotal = 1.0;
            double yTotal = 1.0;
            // Map names not listed keep both totals at 1.0.
            switch (MapName)
            {
                case "Land$English_Channel_1940":
                case "Land$English_Channel_1940_Autumn":
                case "Land$English_Channel_1940_Winter":
                    xTotal = 360579;
                    yTotal = 311060;
                    break;
                case "tobruk:Land$Tobruk":
                    xTotal = 376200;
                    yTotal = 375600;
                    break;
            }
            // Army 2 uses cells of 20000 instead of 16093.
            if (pSqn.army == 2) minStep = 20000;
            Point2d ll = new Point2d(Math.Min(playerTarget2d.x, pSqn.x) - minStep, Math.Min(playerTarget2d.y, pSqn.y) - minStep);
            Point2d tr = new Point2d(Math.Max(playerTarget2d.x, pSqn.x) + minStep, Math.Max(playerTarget2d.y, pSqn.y) + minStep);
            // Example with army 1: squadron at (100000,100000) and target at (130000,120000) give
            // ll (83907,83907) and tr (146093,136093). Width is ceil((62186 + 16093) / 16093) = 5
            // and height is ceil(68279 / 16093) = 5. Both then become 9, so BattleArea is "83907
            // 83907 144837 144837 16093".
            int steps_width = (int)Math.Ceiling((tr.x - ll.x + 16093.0) / minStep);
            int steps_height = (int)Math.Ceiling((tr.y - ll.y + 16093.0) / minStep);
            // A side under 5 cells first moves the origin back by 3 * 16093 = 48279, even when
            // cells are 20000, so the widening to 9 cells grows on both sides and not only right
            // or up.
            if (steps_width < 5) ll.x -= 3 * 16093.0;
            if (steps_height < 5) ll.y -= 3 * 16093.0;
            steps_width = Math.Max(steps_width, 9);
            steps_height = Math.Max(steps_height, 9);
            // Clamping the lower edge to 8400 runs first and the upper-edge shift runs second, so
            // on a map smaller than the area the upper-edge shift decides.
            if (ll.x < 8400) ll.x = 8400;
            if (ll.y < 8400) ll.y = 8400;
            if (ll.x + (minStep * steps_width) > xTotal) ll.x = xTotal - (minStep * steps_width);
            if (ll.y + (minStep * steps_height) > yTotal) ll.y = yTotal - (minStep * steps_height);
            BattleArea = ll.x.ToString("F0") + " " + ll.y.ToString("F0") + " " + (steps_width * minStep).ToString("F0")
                                + " " + (steps_height * minStep).ToString("F0") + " " + minStep.ToString("F0");
        }
        bool CheckNextTargetForCampaignVictory()
        {
            // Borders count as restored only when every marker's army equals its owner. One
            // mismatch clears the flag.
            bordersRestored = true;
            foreach (MissionMarker sBorder in MissionMarkers)
            {
                if (sBorder.army != sBorder.owner)
                {
                    bordersRestored = false;
                }
            }
            // This branch returns false in every case and only sets or clears mmTarget. Otherwise
            // the next marker is chosen from the current one, and true is returned when none is
            // left.
            if ((VicRatio > 0) && (bordersRestored == true))
            {
                // Before AirWarDateLimit the branch leaves mmTarget unchanged and still returns
                // false.
                if (gameDateTime > AirWarDateLimit)
                {
                    int red = 0;
                    int blue = 0;
                    // Only active squadrons count. Army 2 inventory is blue, and every other army
                    // value counts as red.
                    foreach (Squadron sqn in Squadrons)
                    {
                        if (sqn.active == true)
                        {
                            if (sqn.army == 2)
                            {
                                blue += sqn.inventory;
                            }
                            else
                            {
                                red += sqn.inventory;
                            }
                        }
                    }
                    // The ratio is blue over red unless DateLimitArmy is 1, in which case it is
                    // red over blue. Example: blue 300, red 200 and DateLimitArmy 2 give 1.5.
                    double aircraftRatio = (float)blue / red;
                    if (DateLimitArmy == 1)
                    {
                        aircraftRatio = (float)red / blue;
                    }
                    // With odenDebug set, the ratio is forced just below VicRatio, or to 0.9 after
                    // a fixed game time, so the branches below can be exercised.
                    if (odenDebug) { aircraftRatio = VicRatio - 0.10; DateTime timings = new DateTime(1940, 10, 5, 5, 30, 0); if (gameDateTime > timings) { aircraftRatio = 0.9; } }
                    if ((aircraftRatio > VicRatio) && (AttackSide == DateLimitArmy))
                    {
                        // bordersRestored is already true at this point, so the marker-based path
                        // runs only when InvasionOptions is empty. Underscores are turned into
                        // spaces to match marker names, and Find gives null when no name matches.
                        if (bordersRestored == true && InvasionOptions.Count > 0)
                        {
                            String missionMarkerName = InvasionOptions[rnd.Next(InvasionOptions.Count)].Replace('_', ' ');
                            mmTarget = MissionMarkers.Find(delegate(MissionMarker m) { return m.name.Equals(missionMarkerName); });
                        }
                        else
                        {
                            // A random marker not yet held by DateLimitArmy is chosen, and the
                            // target becomes the nearest DateLimitArmy marker to it that is not
                            // flagged nonTarget.
                            List<MissionMarker> unfinishedMarkers = MissionMarkers.FindAll(delegate(MissionMarker m) { return (m.army != DateLimitArmy); });
                            MissionMarker mm = unfinishedMarkers[rnd.Next(unfinishedMarkers.Count)];
                            List<MissionMarker> completionMarkers = SortedMissionMarkers(mm.Pos2d(), DateLimitArmy).FindAll(delegate(MissionMarker m) { return !m.nonTarget; });
                            if (completionMarkers.Count > 0)
                            {
                                this.mmTarget = completionMarkers[0];
                            }
                            else
                            {
                                this.mmTarget = null;
                            }
                        }
                    }
                    else
                    {
                        this.mmTarget = null;
                        // If the ratio is not above VicRatio or the attacker is the other side,
                        // mmTarget is cleared. It is only set again below when the ratio is under
                        // 1.0 and AttackSide is not DateLimitArmy.
                        if ((aircraftRatio < 1.0) && (AttackSide != DateLimitArmy))
                        {
                            List<StationaryPos> AmphibiousPositions = new List<StationaryPos>();
                            if (bordersRestored == true)
                            {
                                foreach (StationaryPos sSp in AmphPositions)
                                {
                                    // An amphibious position is kept when the nearest marker found
                                    // with army argument 0 belongs to DateLimitArmy. The target is
                                    // then the nearest DateLimitArmy marker to a random kept
                                    // position.
                                    if (SortedMissionMarkers(sSp.Pos2d(), 0)[0].army == DateLimitArmy)
                                    {
                                        AmphibiousPositions.Add(sSp);
                                    }
                                }
                            }
                            if (AmphibiousPositions.Count > 0)
                            {
                                this.mmTarget = SortedMissionMarkers(AmphibiousPositions[rnd.Next(AmphibiousPositions.Count)].Pos2d(), DateLimitArmy)[0];
                            }
                            else
                            {
                                List<MissionMarker> unfinishedMarkers = MissionMarkers.FindAll(delegate(MissionMarker m) { return (m.army != DateLimitArmy); });
                                MissionMarker mm = unfinishedMarkers[rnd.Next(unfinishedMarkers.Count)];
                                List<MissionMarker> completionMarkers = SortedMissionMarkers(mm.Pos2d(), DateLimitArmy).FindAll(delegate(MissionMarker m) { return !m.nonTarget; });
                                if (completionMarkers.Count > 0)
                                {
                                    this.mmTarget = completionMarkers[0];
                                }
                                else
                                {
                                    this.mmTarget = null;
                                }
                            }
                        }
                    }
                }
                return (false);
            }
            // Outside the victory branch, the campaign advances from the current marker, and it is
            // reported finished when no next marker exists.
            mmTarget = SelectNextMissionMarker(mmTarget);
            return (mmTarget == null);
        }
        /// <summary>
        /// This picks the next marker of the opposing army, skipping nonTarget markers. min is 1.5
        /// times the distance from mm to the nearest candidate, and the others are measured from
        /// that candidate. It returns the nearest when the second is farther than min from it, and
        /// otherwise picks at random among the nearest two or three.
        /// </summary>
        MissionMarker SelectNextMissionMarker(MissionMarker mm)
        {
            if (mm == null)
            {
                return (null);
            }
            List<MissionMarker> orderedMMs;
            // Candidates belong to the other army: army 2 searches army 1, and every other value
            // searches army 2.
            orderedMMs = SortedMissionMarkers(mm.Pos2d(), (mm.army == 2) ? 1 : 2).FindAll(delegate(MissionMarker m) { return !m.nonTarget; });
            if (orderedMMs.Count == 0)
            {
                return (null);
            }
            Point2d x = orderedMMs[0].Pos2d();
            double dist1 = mm.Pos2d().distance(ref x);
            // The 32186 floor sets min whenever 1.5 * dist1 is smaller. Example: dist1 10000 gives
            // min 32186. A second candidate 40000 from the nearest returns the nearest. A second
            // at 20000 with a third at 50000 picks one of the first two.
            double min = Math.Max(1.5 * dist1, 32186);
            if ((orderedMMs.Count > 1) && (orderedMMs[1].Pos2d().distance(ref x) > min))
            {
                return (orderedMMs[0]);
            }
            if (orderedMMs.Count <= 2)
            {
                return (orderedMMs[0]);
            }
            if (orderedMMs[2].Pos2d().distance(ref x) > min)
            {
                return (orderedMMs[rnd.Next(2)]);
            }
            return (orderedMMs[rnd.Next(3)]);
        }
        void CreateTriggerAction(String key, Point2d pt2d, double radius, AirGroup ag, AirGroup tgtAG)
        {
            // The group is marked to be spawned by script and scrambled. Its trigger fires when
            // tgtAG comes within radius of pt2d, and the action line shares the same key.
            ag.spawnFromScript = "1";
            ag.scramble = "1";
            misTriggers.Add(ag.MisLineTriggerGroup(key, pt2d, radius, tgtAG.key));
            misActions.Add(ag.MisLineActionAirGroup(key));
        }
        bool CreateConvoyReconMission(int army, Point2d pt2d)
        {
            // Army 1 uses the blue convoy route and every other army uses the red route. At least
            // 10 route points are needed in total and at least 10 within 80 * 1609.3 of pt2d.
            List<StationaryPos> route = new List<StationaryPos>();
            if (army == 1)
            {
                route.AddRange(ConvoyRouteBlue);
            }
            else
            {
                route.AddRange(ConvoyRouteRed);
            }
            if (route.Count < 10)
            {
                return (false);
            }
            // The hour is set back to 0 and then 9 or 10 hours are added, because the upper bound
            // of Next(9, 11) is excluded. Minutes and date are kept.
            gameDateTime = gameDateTime.AddHours(-gameDateTime.Hour);
            gameDateTime = gameDateTime.AddHours(rnd.Next(9, 11));
            ReconRoute.Clear();
            TargetDescr = "reconnaissance flight";
            MainTargetDescr = TargetDescr;
            List<StationaryPos> filteredRoute = new List<StationaryPos>();
            foreach (StationaryPos sSp in route)
            {
                if (sSp.Pos2d().distance(ref pt2d) < (80 * 1609.3))
                {
                    filteredRoute.Add(sSp);
                }
            }
            if (filteredRoute.Count < 10)
            {
                return (false);
            }
            StationaryPos startSp = filteredRoute[rnd.Next(filteredRoute.Count)];
            int index = route.IndexOf(startSp);
            // If the start lies past the middle, the route is reversed and the index mirrored so
            // that index + 4 stays in range. Example: 12 points with index 8 become index 3,
            // covering points 3..7; with 10 points, index 5 stays and reaches point 9.
            if (index > (route.Count / 2))
            {
                route.Reverse();
                index = route.Count - 1 - index;
            }
            for (int i = 0; i < 5; i++)
            {
                ReconRoute.Add(route[index + i]);
            }
            // An index of 0..2 keeps index + 2 within the five-point recon route.
            index = rnd.Next(3);
            ConvoyMission.Clear();
            ConvoyMission.Add(ReconRoute[index]);
            ConvoyMission.Add(ReconRoute[index + 1]);
            // The convoy sails the first leg for the opposing army. ConvoyMission is then refilled
            // with the next leg and left holding it.
            playerTarget2d = CreateConvoy(ConvoyMission, (army == 2) ? 1 : 2);
            ConvoyMission.Clear();
            ConvoyMission.Add(ReconRoute[index + 1]);
            ConvoyMission.Add(ReconRoute[index + 2]);
            // If no recon squadron is found, false is returned, but the convoy ships and targets
            // already added remain.
            Squadron pSqn = SuitableSquadron(PlaneType.RECON, 0.0, playerTarget2d, 1, army, true);
            if (pSqn == null)
            {
                return (false);
            }
            // The recon group flies at 1000 to 1999, and a trigger of radius 2000 on its own key
            // is placed at the convoy point.
            AirGroup ag = CreateAirgroup(pSqn, "RECON", playerTarget2d, 1000 + rnd.Next(1000), targetKeys.ToArray(), 1);
            misTriggers.Add(ag.MisLineTriggerGroup("RECON", playerTarget2d, 2000.0, ag.key));
            return (true);
        }
        bool CreateConvoyStrikeMission(List<StationaryPos> ConvoySPs)
        {
            // The convoy belongs to army 1 and the packages are built for army 2.
            playerTarget2d = CreateConvoy(ConvoySPs, 1);
            TargetDescr = "Ship Convoy";
            MainTargetDescr = TargetDescr;
            PlaneType pt = PlaneType.BOMBER;
            if (BattlePhase.Equals("FighterBomber"))
            {
                pt = PlaneType.FIGHTERBOMBER;
            }
            // Each of StrikeSquadrons packages tries 9, then 6, then 3 aircraft. If all three
            // sizes fail, the result is true only when an earlier package was created. Example: a
            // failure on the second of three gives true.
            for (int i = 0; i < StrikeSquadrons; i++)
            {
                if ((!CreatePackage(pt, 9, "GATTACK_TARG", playerTarget2d, targetKeys.ToArray(), 2)) &&
                    (!CreatePackage(pt, 6, "GATTACK_TARG", playerTarget2d, targetKeys.ToArray(), 2)) &&
                    (!CreatePackage(pt, 3, "GATTACK_TARG", playerTarget2d, targetKeys.ToArray(), 2)))
                {
                    return (i > 0);
                }
            }
            return (true);
        }
        Point2d CreateConvoy(List<StationaryPos> route, int army)
        {
            TargetDescr = "Convoy";
            StationaryPos sp_origin = route[0];
            StationaryPos sp_dest = route[1];
            String tanker = "Ship.Tanker_Medium1";
            if (army == 2)
            {
                tanker = "Ship.Tanker_Medium2";
            }
            Point2d origin = sp_origin.Pos2d();
            Point2d dest = sp_dest.Pos2d();
            double angle = calcDir(origin, dest);
            double length = origin.distance(ref dest);
            // Three columns start 700 from the route ends: one ahead along the heading and two at
            // 135 degrees to either side.
            double[] offset = new double[] { angle, angle - 135, angle + 135 };
            for (int j = 0; j < 3; j++)
            {
                origin = calcPos(sp_origin.Pos2d(), 700, offset[j]);
                dest = calcPos(sp_dest.Pos2d(), 700, offset[j]);
                for (int i = 0; i < 3; i++)
                {
                    // The key takes ChiefIndex before incrementing it. Every ship key goes into
                    // targetKeys and into the list of the opposing side.
                    String key = ChiefIndex++ + "_Ship";
                    targetKeys.Add(key);
                    Ship convoyShip = new Ship(key, tanker, origin.x, origin.y, 0.0);
                    if (army == 2)
                        RedTargets.Add(key);
                    if (army == 1)
                        BlueTargets.Add(key);
                    convoyShip.army = army;
                    convoyShip.country = (army == 2) ? ArmyBlue[rnd.Next(ArmyBlue.Count)] : ArmyRed[rnd.Next(ArmyRed.Count)];
                    // The first waypoint carries speed 2.78 and the second carries 0.
                    convoyShip.waypoints.Add(new Waypoint(0, "", origin, 0, 2.78, "", ""));
                    convoyShip.waypoints.Add(new Waypoint(1, "", dest, 0, 0, "", ""));
                    SetTankerMisc(ref convoyShip, army);
                    ConvoyShips.Add(convoyShip);
                    // Each following ship in a column is placed 700 back along the heading plus 5
                    // degrees, so three columns of three give nine ships.
                    origin = calcPos(origin, -700, angle + 5.0);
                    dest = calcPos(dest, -700, angle + 5.0);
                }
            }
            // The returned point lies a tenth of the way from the origin to the destination, and
            // the callers use it as the player target.
            return (calcPos(sp_origin.Pos2d(), length / 10, angle));
        }
        void SetTankerMisc(ref Ship tanker, int army)
        {
            switch (army)
            {
                case 1:
                    // Every roll is independent with chance 5/10, and a later hit overrides an
                    // earlier one. Of the two gun rolls, the second gun is chosen half the time
                    // and the first only a quarter of the time.
                    if (rnd.Next(10) < 5)
                    {
                        tanker.skin = "materialsSummer1_gray";
                    }
                    if (rnd.Next(10) < 5)
                    {
                        tanker.pax = "materials_RAF";
                    }
                    if (rnd.Next(10) < 5)
                    {
                        tanker.pax = "mixed";
                    }
                    if (rnd.Next(10) < 5)
                    {
                        tanker.aaa = "Artillery.Bofors_StandAlone";
                    }
                    if (rnd.Next(10) < 5)
                    {
                        tanker.aaa = "Artillery.3_inch_20_CWT_QF_Mk_I_StandAlone1";
                    }
                    break;
                case 2:
                    if (rnd.Next(10) < 5)
                    {
                        tanker.skin = "Army_gray";
                    }
                    if (rnd.Next(10) < 5)
                    {
                        tanker.pax = "materials_LW";
                    }
                    if (rnd.Next(10) < 5)
                    {
                        tanker.pax = "mixed";
                    }
                    if (rnd.Next(10) < 5)
                    {
                        tanker.aaa = "Artillery.Flak30";
                    }
                    if (rnd.Next(10) < 5)
                    {
                        tanker.aaa = "Artillery.4_cm_Flak_28";
                    }
                    break;
                default:
                    break;
            }
            // A non-empty aaa becomes a stationary line with the tanker's country at zero
            // coordinates, and aaa is then replaced by that object's key.
            if (tanker.aaa.Length > 0)
            {
                String keyS = StaticIndex++ + "_Static";
                misStationary.Add("  " + keyS + " " + tanker.aaa + " " + tanker.country + " 0.00 0.00 0.00");
                tanker.aaa = keyS;
            }
        }
        bool CreatePortStrike(int army, Point2d pt2d, int strikes)
        {
            // Both lists are cleared so that only this port's keys reach the packages.
            targetKeys.Clear();
            ReconRoute.Clear();
            if (BattlePhase.Equals("Coastal"))
            {
                // In the Coastal phase the search is recentred on the army 2 marker nearest to
                // pt2d.
                MissionMarker closestmm = SortedMissionMarkers(pt2d, 2)[0];
                pt2d = closestmm.Pos2d();
            }
            // Only ports that are not of the attacking army and have not been bombed are
            // candidates, sorted by distance. With more than two, one of the nearest three is
            // chosen at random.
            List<StationaryPos> filteredPorts = SortedStationaryPositions(pt2d, Ports.FindAll(delegate(StationaryPos p) { return (p.army != army) && (p.bombed == 0); }));
            if (filteredPorts.Count == 0)
            {
                return (false);
            }
            StationaryPos sp = filteredPorts[0];
            if (filteredPorts.Count > 2)
            {
                sp = filteredPorts[rnd.Next(3)];
            }
            playerTarget2d = sp.Pos2d();
            TargetDescr = PortDockName(playerTarget2d);
            MainTargetDescr = TargetDescr;
            spTarget = sp;
            targetKeys.Add(spTarget.key);
            // An army 2 attack places the UK crane and every other army places the German crane,
            // so the crane belongs to the defending side.
            if (army == 2)
            {
                misStationary.Add(sp.PortCraneUK(StaticIndex++));
            }
            else
            {
                misStationary.Add(sp.PortCraneDE(StaticIndex++));
            }
            PlaneType pt = PlaneType.BOMBER;
            if (BattlePhase.Equals("FighterBomber"))
            {
                pt = PlaneType.FIGHTERBOMBER;
            }
            for (int i = 0; i < strikes; i++)
            {
                if ((!CreatePackage(pt, 9, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army)) &&
                    (!CreatePackage(pt, 6, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army)) &&
                    (!CreatePackage(pt, 3, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army)))
                {
                    return (i > 0);
                }
            }
            return (true);
        }
        bool CreateAirportStrike(int army, Point2d pt2d, int strikes)
        {
            targetKeys.Clear();
            if (BattlePhase.Equals("Coastal"))
            {
                MissionMarker closestmm = SortedMissionMarkers(pt2d, 2)[0];
                pt2d = closestmm.Pos2d();
            }
            // Only airports of the opposing army are candidates. With more than three, one of the
            // nearest four is chosen at random.
            List<Airport> filteredAirports = SortedAirports(((army == 2) ? 1 : 2), pt2d, false);
            if (filteredAirports.Count == 0)
            {
                return (false);
            }
            Airport targetAirport = filteredAirports[0];
            if (filteredAirports.Count > 3)
            {
                targetAirport = filteredAirports[rnd.Next(4)];
            }
            TargetDescr = targetAirport.name;
            MainTargetDescr = TargetDescr;
            apTarget = AirportByKey(targetAirport.key);
            playerTarget2d = targetAirport.Pos2d();
            // Activating before the packages matters, because ActivateAirport adds the
            // parked-aircraft keys to targetKeys before they are copied into each package. It also
            // sets TargetSquadron to the squadron based at the target airfield.
            ActivateAirport(targetAirport);
            PlaneType planeType = PlaneType.BOMBER;
            if (BattlePhase.Equals("FighterBomber"))
            {
                planeType = PlaneType.FIGHTERBOMBER;
            }
            for (int i = 0; i < strikes; i++)
            {
                if ((!CreatePackage(planeType, 9, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army)) &&
                    (!CreatePackage(planeType, 6, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army)) &&
                    (!CreatePackage(planeType, 3, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army)))
                {
                    return (i > 0);
                }
            }
            return (true);
        }
        bool CreateChainHomeStrike(int army, Point2d pt2d, int strikes)
        {
            targetKeys.Clear();
            // Only unbombed radars of army 1 are candidates, whatever army attacks. With more than
            // three, one of the nearest four is chosen at random.
            List<StationaryPos> filteredRadars = SortedStationaryPositions(pt2d, ChainHomeRadars).FindAll(delegate(StationaryPos p) { return (p.bombed == 0) && (p.army == 1); });
            if (filteredRadars.Count == 0)
            {
                return (false);
            }
            StationaryPos sp = filteredRadars[0];
            if (filteredRadars.Count > 3)
            {
                sp = filteredRadars[rnd.Next(4)];
            }
            playerTarget2d = sp.Pos2d();
            spTarget = sp;
            TargetDescr = ChainHomeRadarName(playerTarget2d);
            MainTargetDescr = TargetDescr;
            targetKeys.Add(spTarget.key);
            // The radar object is spawned at the chosen position, and its key is already in
            // targetKeys when the packages copy that list.
            misStationary.Add(sp.ChainHomeRadar());
            PlaneType pt = PlaneType.BOMBER;
            if (BattlePhase.Equals("FighterBomber"))
            {
                pt = PlaneType.FIGHTERBOMBER;
            }
            for (int i = 0; i < strikes; i++)
            {
                if ((!CreatePackage(pt, 9, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army)) &&
                    (!CreatePackage(pt, 6, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army)) &&
                    (!CreatePackage(pt, 3, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(), army)))
                {
                    return (i > 0);
                }
            }
            return (true);
        }
    }
}
