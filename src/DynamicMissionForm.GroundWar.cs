/*
 * Generates ground-war targets for a dynamic mission: a bombing run on an unbombed industry site,
 * an interdiction strike on a town's defences with an optional amphibious landing, vehicle columns
 * on template routes near a mission marker, and the check that decides on a landing. The methods
 * share form state: targetKeys, playerTarget2d, TargetDescr and MainTargetDescr, the misStationary
 * and misBuildings text lists, the running StaticIndex and ChiefIndex counters, Chiefs, and the
 * AttackingArmyUnit and DefendingArmyUnit fields. CreateInterdictionMission chooses the two army
 * units, and CreateColumns reads them for its descriptions and unit preferences. Flights are
 * requested through CreatePackage, usually retried with 9, then 6, then 3 aircraft until a size
 * succeeds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace il2dover
{
    public partial class DynamicMissionForm : Form
    {
        /// <summary>
        /// Picks an unbombed industry site from the list SortedStationaryPositions builds around
        /// pt2d, makes it the player target, adds its stationary line, and requests `strikes`
        /// bomber packages. Returns false when no industry is left or the first strike gets no
        /// package at any size, and true otherwise, including when strikes is 0.
        /// </summary>
        private bool CreateFactoryStrike(int army, Point2d pt2d, int strikes)
        {
            // Cleared first so the packages below carry only this factory's key.
            targetKeys.Clear();
            List<StationaryPos> industries = SortedStationaryPositions(pt2d, Industries).FindAll(
                p => p.bombed == 0);
            if (industries.Count == 0)
            {
                return false;
            }
            StationaryPos factory = industries[0];
            // With more than three candidates one of the first four is chosen at random, since
            // rnd.Next(4) gives 0 to 3. With five candidates the fifth can never be picked, and
            // with one to three candidates the first is always used.
            if (industries.Count > 3)
            {
                factory = industries[rnd.Next(4)];
            }
            playerTarget2d = factory.Pos2d();
            spTarget = factory;
            TargetDescr = IndustryTown(playerTarget2d);
            MainTargetDescr = TargetDescr;
            targetKeys.Add(spTarget.key);
            // Army 2 passes "gb" to Industry and any other army passes "de".
            misStationary.Add(factory.Industry(army == 2 ? "gb" : "de"));
            // Each strike tries flights of 9, 6 and 3 bombers in turn. If all three fail on strike
            // i, the loop stops. Example with strikes = 3: failure on the third strike still
            // returns true, while failure on the first returns false.
            for(int i = 0; i < strikes; i++)
            {
                if (!CreatePackage(PlaneType.BOMBER, 9, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(),army))
                {
                    if (!CreatePackage(PlaneType.BOMBER, 6, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(),army))
                    {
                        if (!CreatePackage(PlaneType.BOMBER, 3, "GATTACK_POINT", playerTarget2d, targetKeys.ToArray(),army))
                        {
                            return (i > 0); // success if at least one package is assigned.
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Fills the town nearest the marker with defences and requests bomber strikes against it.
        /// Also tries an amphibious landing and sends any strikes beyond the number of sites
        /// against airports. Returns false only when there are no towns or the first strike package
        /// fails at every size.
        /// </summary>
        private bool CreateInterdictionMission(MissionMarker mm)
        {
            List<ArmyUnit> blueDefenders;
            List<ArmyUnit> redUnits;
            List<ArmyUnit> blueAttackers;
            bool amphStrike = false;
            targetKeys.Clear();
            List<StationaryPos> sortedTownList = SortedStationaryPositions(mm.Pos2d(), Towns);
            if (sortedTownList.Count == 0)
            {
                return false;
            }

            TargetTown = sortedTownList[0];
            // The side test reads the mmTarget field, not the mm parameter. Each pool prefers
            // arrived units tied to the target town and widens to all arrived units when that
            // finds none. The random pick needs at least one unit in each final pool.
            if (mmTarget.army == 2)
            {
                // Defenders must have an empty equipmentKey. On this side the town match is a
                // substring test: the unit's town only has to occur inside the town key.
                blueDefenders = BlueArmyUnits.FindAll(
                    a => a.arrivalDate <= this.gameDateTime && a.equipmentKey.Length == 0 &&
                    TargetTown.key.Contains(a.town));
                if (blueDefenders.Count == 0)
                {
                    blueDefenders = BlueArmyUnits.FindAll(
                        a => a.arrivalDate <= this.gameDateTime && a.equipmentKey.Length == 0);
                }

                redUnits = RedArmyUnits.FindAll(
                            a => a.arrivalDate <= this.gameDateTime && TargetTown.key.Contains(a.town));
                if (redUnits.Count == 0)
                {
                    redUnits = RedArmyUnits.FindAll(
                        a => a.arrivalDate <= this.gameDateTime);
                }

                this.AttackingArmyUnit = redUnits[rnd.Next(redUnits.Count)];
                this.DefendingArmyUnit = blueDefenders[rnd.Next(blueDefenders.Count)];
            }
            else
            {
                // On this side the town match uses Equals, so the unit's town must equal the town
                // key exactly.
                redUnits = RedArmyUnits.FindAll(
                    a => a.arrivalDate <= this.gameDateTime && a.equipmentKey.Length == 0 &&
                    TargetTown.key.Equals(a.town));
                if (redUnits.Count == 0)
                {
                    redUnits = RedArmyUnits.FindAll(
                        a => a.arrivalDate <= this.gameDateTime && a.equipmentKey.Length == 0);
                }

                blueAttackers = BlueArmyUnits.FindAll(
                            a => a.arrivalDate <= this.gameDateTime && TargetTown.key.Equals(a.town));
                if (blueAttackers.Count == 0)
                {
                    blueAttackers = BlueArmyUnits.FindAll(
                        a => a.arrivalDate <= this.gameDateTime);
                }

                this.AttackingArmyUnit = blueAttackers[rnd.Next(blueAttackers.Count)];
                this.DefendingArmyUnit = redUnits[rnd.Next(redUnits.Count)];
            }

            // Each site draws from rnd.Next(8). A 0 places heavy AA (1 in 8), a 1 places light AA
            // (1 in 8), and 2 to 7 place an army site (6 in 8).
            foreach (StationaryPos p in this.TargetTown.sites)
            {
                int defence = rnd.Next(8);

                switch (defence)
                {
                    case 0:
                        {
                            CreateHAASite(p, TargetTown.country, true);
                        }
                        break;
                    case 1:
                        {
                            CreateLAASite(p, TargetTown.country, true);
                        }
                        break;
                    default:
                        {
                            CreateArmySite(p.Pos2d(), TargetTown);
                        }
                        break;
                }
            }

            // Every fortress position gets a camouflage net. A quarter of them, where
            // rnd.Next(100) is below 25, also get an anti-tank gun that becomes a strike target.
            foreach (StationaryPos p in this.TargetTown.fortressPositions)
            {
                string type = GetAntiTankAndCountry(TargetTown.country);

                if (25 > rnd.Next(100))
                {
                    // The net uses StaticIndex N and then increments it, so the gun's key and name
                    // both use N+1, and the second increment leaves N+2. Example with N = 10:
                    // CamoNet10 and AT_Gun11, and the next free index is 12. Coordinates and
                    // angles use invariant two-decimal formatting, so the mission text always has
                    // '.' as the separator.
                    misStationary.Add("  CamoNet" + StaticIndex++ + " Stationary.Environment.CamoNetAT " +
                    TargetTown.country + " " + p.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " +
                    p.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " " +
                    (-(180 + p.Direction)).ToString("F2", NumberFormatInfo.InvariantInfo));
                    targetKeys.Add("AT_Gun" + StaticIndex);
                    // The gun key goes to RedTargets for army 2 and BlueTargets for army 1. Any
                    // other army value adds it to neither list.
                    if (mm.army == 2)
                    {
                        this.RedTargets.Add("AT_Gun" + StaticIndex);
                    }
                    else if (mm.army == 1)
                    {
                        this.BlueTargets.Add("AT_Gun" + StaticIndex);
                    }

                    misStationary.Add("  AT_Gun" + StaticIndex++ + type + " " +
                        p.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " +
                        p.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " " +
                        (90 - p.Direction).ToString("F2", NumberFormatInfo.InvariantInfo) + " /timeout 0/radius_hide 1000");
                }
                else
                {
                    // The unarmed branch still uses and advances StaticIndex, so object names stay
                    // unique.
                    misStationary.Add("  CamoNet" + StaticIndex + " Stationary.Environment.CamoNetAT " +
                    TargetTown.country + " " + p.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " +
                    p.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " " +
                    (-(180 + p.Direction)).ToString("F2", NumberFormatInfo.InvariantInfo));
                    StaticIndex++;
                }
            }
            // Each fortress AA site gets a blast pen rotated by -(90 + Direction) and a heavy AA
            // gun at the same position.
            foreach (StationaryPos p in this.TargetTown.fortressAAsites)
            {
                misBuildings.Add("  BlastPen" + StaticIndex + " buildings.House$BlastPen04 1 " +
                    p.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " +
                    p.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " " +
                    (-(90 + p.Direction)).ToString("F2", NumberFormatInfo.InvariantInfo));
                    StaticIndex++;
                CreateHAA(p,this.TargetTown.country, true);
            }

            // A landing is only attempted when bordersRestored is set or VicRatio is 0.
            if (this.bordersRestored || this.VicRatio == 0)
            {
                if (this.TryAddAmphLanding(mm))
                {
                    this.TargetDescr = "amph. landingships";
                    amphStrike = true;
                    // Dive bombers attack the landing ships in amphKeys. They are flown by the
                    // army opposite AttackSide: 1 when AttackSide is 2, and 2 otherwise.
                    // amphStrike stays true if the 9 or 6 flight succeeds. If both fail, it takes
                    // the result of the 3 flight.
                    if (!this.CreatePackage(PlaneType.DIVEBOMBER, 9, "GATTACK_TARG", mm.Pos2d(),
                        amphKeys.ToArray(), (AttackSide == 2)?1:2))
                    {
                        if (!this.CreatePackage(PlaneType.DIVEBOMBER, 6, "GATTACK_TARG", mm.Pos2d(),
                        amphKeys.ToArray(),(AttackSide == 2) ? 1 : 2))
                        {
                            amphStrike = this.CreatePackage(PlaneType.DIVEBOMBER, 3, "GATTACK_TARG", mm.Pos2d(),
                                amphKeys.ToArray(),(AttackSide == 2) ? 1 : 2);
                        }

                    }
                }
            }

            // This overwrites the landing-ship description set above.
            TargetDescr = DefendingArmyUnit.name + " positions at " + mm.name;
            MainTargetDescr = TargetDescr;

            PlaneType planeType = PlaneType.BOMBER;
            List<StationaryPos> strikeSites = new List<StationaryPos>();
            strikeSites.AddRange(this.TargetTown.sites);
            strikeSites.AddRange(this.TargetTown.fortressAAsites);
            strikeSites.AddRange(this.TargetTown.fortressPositions);
            // A successful landing strike leaves one bomber strike. Otherwise StrikeSquadrons − 1
            // strikes are made, with at least 1. Strikes beyond the site count go to airports.
            // Example: StrikeSquadrons 5 and two sites give 4 strikes, 2 airport strikes and 2
            // site strikes. With no sites, every strike goes to airports.
            int strikeCount = amphStrike?1:Math.Max(1,StrikeSquadrons-1);
            int airportStrikes = strikeCount - strikeSites.Count;
            strikeCount = Math.Min(strikeCount, strikeSites.Count);
            // Each attempt, including each smaller retry, draws a fresh random site. A retry may
            // therefore aim at a different site, and several packages may hit the same site.
            for (int i = 0; i < strikeCount; i++)
            {
                if (!this.CreatePackage(planeType, 9, "GATTACK_POINT", strikeSites[rnd.Next(strikeSites.Count)].Pos2d(),
                    targetKeys.ToArray(), AttackSide))
                {
                    if (!this.CreatePackage(planeType, 6, "GATTACK_POINT", strikeSites[rnd.Next(strikeSites.Count)].Pos2d(),
                        targetKeys.ToArray(), AttackSide))
                    {
                        if (!this.CreatePackage(planeType, 3, "GATTACK_POINT", strikeSites[rnd.Next(strikeSites.Count)].Pos2d(),
                            targetKeys.ToArray(), AttackSide))
                        {
                            return (i > 0); // success if at least one package is assigned.
                        }
                    }
                }
            }
            // The airport strike's result is ignored, so the method still returns true.
            if (airportStrikes > 0) // try to use the airports also
            {
                this.CreateAirportStrike(AttackSide, mm.Pos2d(), airportStrikes);
            }

            // Reassigned after the package and airport calls, so these fields end with this
            // description.
            TargetDescr = DefendingArmyUnit.name + " positions at " + mm.name;
            MainTargetDescr = TargetDescr;
            // The player target is the marker itself, not one of the struck sites.
            playerTarget2d = mm.Pos2d();
            return true;
        }

        /// <summary>
        /// Adds vehicle columns on template routes that end near the town nearest mm, each with a
        /// ground-attack package against it. A route qualifies when its end lies within half the
        /// distance from that town to the second entry of the town list sorted around it. Example:
        /// a second entry 4000 away gives a radius of 2000. Indexing needs at least two towns and
        /// one marker of the opposing army.
        /// </summary>
        private void CreateColumns(MissionMarker mm)
        {
            Point2d pt2d;
            double distance = 0;
            {
                StationaryPos town = SortedStationaryPositions(mm.Pos2d(), Towns)[0];
                pt2d = town.Pos2d();
                StationaryPos town2 = SortedStationaryPositions(pt2d, Towns)[1];
                distance = town2.Pos2d().distance(ref pt2d) / 2;
                List<Chief> routes = new List<Chief>();
                // Only template chiefs of type "Vehicle.MG_TA" serve as routes. Their waypoints
                // are copied into the new columns.
                foreach (Chief candidate in TemplateChiefs.FindAll(c => c.type.Equals("Vehicle.MG_TA")))
                {
                    if (candidate.End2d().distance(ref pt2d) < distance)
                    {
                        routes.Add(candidate);
                    }
                }
                if (routes.Count != 0)
                {
                    List<Chief> sameCountry = TemplateChiefs.FindAll(c => c.country == town.country);
                    List<Chief> sameArmy = TemplateChiefs.FindAll(c => c.army == town.army);
                    // Uses the first marker of the other army: 2 when the town's army is 1, and 1
                    // otherwise.
                    MissionMarker m = SortedMissionMarkers(pt2d, town.army != 1 ? 1: 2)[0];
                    bool supplied = false;
                    foreach (Chief route in routes)
                    {
                        // The route start is farther from that marker than the town is, so it gets
                        // a defender column. The first such route gets a supply column and later
                        // ones get reserve armor. Other routes get attacker armor, but only when
                        // there are no amphibious keys.
                        if (m.Pos2d().distance(ref pt2d) < m.Pos2d().distance(ref route.start2d))
                        {
                            if (!supplied)
                            {
                                // Supply templates of the town's country come first, then those of
                                // its army. If neither exists, supplied stays false and the next
                                // qualifying route tries again.
                                List<Chief> supplies = sameCountry.FindAll(c => c.type.Contains("Supply"));
                                if (supplies.Count == 0)
                                {
                                    supplies = sameArmy.FindAll(c => c.type.Contains("Supply"));
                                }
                                if (supplies.Count > 0)
                                {
                                    Chief cSupply = supplies[rnd.Next(supplies.Count)];
                                    // A custom template's CustomChief definition is added to
                                    // CustomChiefs once per name, so columns of the same type
                                    // share one entry.
                                    if (cSupply.customChief)
                                    {
                                        CustomChief cc = TemplateCustomChiefs.Find(c => c.name.Equals(cSupply.type));
                                        if (!CustomChiefs.Exists(c => c.name.Equals(cc.name)))
                                        {
                                            CustomChiefs.Add(cc);
                                        }
                                    }
                                    Chief c3 = new Chief("SupplyColumn" + ChiefIndex++, cSupply.type, cSupply.country);
                                    c3.customChief = cSupply.customChief;
                                    c3.army = town.army;
                                    // The column's first waypoint is placed 100 units from
                                    // route.start2d along calcDir(route.End2d(), route.start2d).
                                    // The route's own waypoints follow it.
                                    double direction = calcDir(route.End2d(), route.start2d);
                                    Point2d pt2d2 = calcPos(route.start2d, 100.0, direction);
                                    c3.misWP.Add("  " + pt2d2.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " +
                                        pt2d2.y.ToString("F2", NumberFormatInfo.InvariantInfo) +
                                        " 38.40  0 2 4.17");
                                    c3.misWP.AddRange(route.misWP);
                                    c3.misParams = cSupply.misParams;
                                    c3.quantity = cSupply.quantity;
                                    c3.start2d = route.start2d;
                                    c3.x = route.x;
                                    c3.y = route.y;
                                    Chiefs.Add(c3);
                                    supplied = true;
                                    string[] targetKeys = new string[] { c3.name };
                                    // The attack point is the midpoint of the straight line from
                                    // start to end. Example: ends 3000 apart give a point 1500
                                    // along.
                                    Point2d ptd = calcPos(c3.start2d, c3.End2d().distance(ref c3.start2d) / 2,
                                        calcDir(c3.start2d, c3.End2d()));
                                    this.TargetDescr = this.DefendingArmyUnit.parentUnit + " supply column at " + mm.name;
                                    // The package's result is not checked.
                                    CreatePackage(PlaneType.FIGHTERBOMBER, 4, "GATTACK_TARG", ptd, targetKeys, AttackSide);
                                }
                            }

                            else
                            {
                                ArmyUnit defendingUnit = this.DefendingArmyUnit;
                                // Armor templates of the town's country are filtered by the
                                // defending unit's preferredUnits. If any HQ type is present, a
                                // random HQ is chosen, and the text after its first '.' up to "HQ"
                                // filters the list. Example: "Armor.FooHQ1" keeps types containing
                                // "Foo".
                                List<Chief> possibleChiefs 
                                    = defendingUnit.preferredUnits
                                    (TemplateChiefs.FindAll(c =>
                                    c.country.Equals(town.country) && c.type.StartsWith("Armor.")));
                                if (possibleChiefs.Count > 0)
                                {
                                    List<Chief> hqChiefs = possibleChiefs.FindAll(c => c.type.Contains("HQ"));
                                    if (hqChiefs.Count > 0)
                                    {
                                        Chief c4 = hqChiefs[this.rnd.Next(hqChiefs.Count)];
                                        string typeFilter = c4.type.Substring(c4.type.IndexOf('.') + 1);
                                        possibleChiefs = possibleChiefs.FindAll(c => c.type.Contains(typeFilter.Substring(0, typeFilter.IndexOf("HQ"))));
                                    }
                                }
                                else
                                {
                                    // Without preferred armor, two random armor templates of the
                                    // town's army are added, and they may be the same. At least
                                    // one must exist.
                                    List<Chief> armyArmor = TemplateChiefs.FindAll(
                                        c => c.army == town.army && c.type.StartsWith("Armor."));
                                    possibleChiefs.Add(armyArmor[rnd.Next(armyArmor.Count)]);
                                    possibleChiefs.Add(armyArmor[rnd.Next(armyArmor.Count)]);
                                }

                                if (possibleChiefs.Count > 0)
                                {
                                    possibleChiefs.Reverse();
                                    double spacing = 100;
                                    Chief templateChief = possibleChiefs[rnd.Next(possibleChiefs.Count)];
                                    if (templateChief.customChief)
                                    {
                                        CustomChief cc = 
                                            TemplateCustomChiefs.Find(c => c.name.Equals(templateChief.type));
                                        if (!CustomChiefs.Exists(c => c.name.Equals(cc.name)))
                                        {
                                            CustomChiefs.Add(cc);
                                        }
                                    }

                                    // Reserves take their army from the template, not from the
                                    // town.
                                    Chief c3 = new Chief("Reserve" + ChiefIndex++, templateChief.type,
                                        templateChief.country);
                                    c3.customChief = templateChief.customChief;
                                    c3.army = templateChief.army;
                                    double direction = calcDir(route.End2d(), route.start2d);
                                    Point2d pt2d2 = calcPos(route.start2d, spacing, direction);
                                    c3.misWP.Add("  " + pt2d2.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " +
                                        pt2d2.y.ToString("F2", NumberFormatInfo.InvariantInfo) +
                                         " 38.40  0 2 4.17");
                                    c3.misWP.AddRange(route.misWP);
                                    c3.misParams = templateChief.misParams;
                                    c3.quantity = templateChief.quantity;
                                    c3.start2d = route.start2d;
                                    c3.x = route.x;
                                    c3.y = route.y;
                                    Chiefs.Add(c3);
                                    string[] targetKeys = new string[] { c3.name };
                                    Point2d ptd = calcPos(c3.start2d, c3.End2d().distance(ref c3.start2d) / 2, calcDir(c3.start2d, c3.End2d()));
                                    this.TargetDescr = this.DefendingArmyUnit.parentUnit + " reinforcements at " + mm.name;
                                    CreatePackage(PlaneType.DIVEBOMBER, 4, "GATTACK_TARG", ptd, targetKeys, AttackSide);
                                    spacing += 200.0;
                                }
                            }
                        }
                        else if (this.amphKeys.Count == 0)
                        {
                            ArmyUnit attackingUnit = this.AttackingArmyUnit;
                            List<Chief> attackerChiefs = attackingUnit.preferredUnits(this.TemplateChiefs.FindAll(c => c.army != town.army && c.type.StartsWith("Armor.")));
                            if (attackerChiefs.Count > 0)
                            {
                                List<Chief> attackerHqs = attackerChiefs.FindAll(c => c.type.Contains("HQ"));
                                if (attackerHqs.Count > 0)
                                {
                                    Chief c5 = attackerHqs[this.rnd.Next(attackerHqs.Count)];
                                    string typeFilter = c5.type.Substring(c5.type.IndexOf('.') + 1);
                                    attackerChiefs = attackerChiefs.FindAll(c => c.type.Contains(typeFilter.Substring(0, typeFilter.IndexOf("HQ"))));
                                }
                            }
                            else
                            {
                                List<Chief> enemyArmor = this.TemplateChiefs.FindAll(
                                    c => c.army != town.army && c.type.StartsWith("Armor."));
                                attackerChiefs.Add(enemyArmor[this.rnd.Next(enemyArmor.Count)]);
                                attackerChiefs.Add(enemyArmor[this.rnd.Next(enemyArmor.Count)]);
                            }
                            if (attackerChiefs.Count > 0)
                            {
                                attackerChiefs.Reverse();
                                double spacing = 100.0;
                                Chief templateChief = attackerChiefs[this.rnd.Next(attackerChiefs.Count)];
                                if (templateChief.customChief)
                                {
                                    CustomChief cc = TemplateCustomChiefs.Find(c => c.name.Equals(templateChief.type));
                                    if (!CustomChiefs.Exists(c => c.name.Equals(cc.name)))
                                    {
                                        CustomChiefs.Add(cc);
                                    }
                                }
                                Chief c3 = new Chief("Assault" + (ChiefIndex++).ToString(),
                                    templateChief.type, templateChief.country);
                                c3.customChief = templateChief.customChief;
                                c3.army = templateChief.army;
                                double direction = this.calcDir(route.End2d(), route.start2d);
                                Point2d pt2d2 = this.calcPos(route.start2d, spacing, direction);
                                c3.misWP.Add(
                                    "  " + pt2d2.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " +
                                    pt2d2.y.ToString("F2", NumberFormatInfo.InvariantInfo) +
                                     " 38.40  0 2 4.17");
                                c3.misWP.AddRange(route.misWP);
                                c3.misParams = templateChief.misParams;
                                c3.quantity = templateChief.quantity;
                                c3.start2d = route.start2d;
                                c3.x = route.x;
                                c3.y = route.y;
                                Chiefs.Add(c3);
                                Point2d ptd = this.calcPos(c3.start2d, c3.End2d().distance(ref c3.start2d) / 2, this.calcDir(c3.start2d, c3.End2d()));
                                this.TargetDescr = this.AttackingArmyUnit.parentUnit + " armor column at " + mm.name;
                                // The package flies for mm.army, not AttackSide.
                                this.CreatePackage(
                                    PlaneType.FIGHTERBOMBER, 4, "GATTACK_TARG", ptd, new string[] { c3.name }, mm.army);
                                spacing += 200.0;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places landing ships at the amphibious position nearest mm, provided that position is
        /// closer to mm than the nearest marker of the opposing army. Returns true only when the
        /// landing is created, and false when there are no positions or the marker is closer.
        /// </summary>
        private bool TryAddAmphLanding(MissionMarker mm)
        {

            if (AmphPositions.Count > 0)
            {
                Point2d pt1 = mm.Pos2d();
                StationaryPos aSp = this.SortedStationaryPositions(mm.Pos2d(), this.AmphPositions)[0];

                MissionMarker m = this.SortedMissionMarkers(mm.Pos2d(), mm.army==2?1:2)[0];
                if (aSp.Pos2d().distance(ref pt1) < m.Pos2d().distance(ref pt1))
                {
                    this.CreateAmphLanding(aSp);
                    return true;
                }
            }

            return false;
        }
    }
}
