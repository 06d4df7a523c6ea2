/*
 * Builds parts of a generated mission: a reconnaissance flight plan that is appended to an air
 * group's waypoint list, and anti-aircraft gun positions that are written as text lines into
 * misStationary. The recon plan chains start, transit, recon-point and landing waypoints. When the
 * player flies RED, it may move a BLUE group's start near an unbombed CHAIN Home station. The
 * three AA methods share two running counters, AAAIndex for gun names and StaticIndex for support
 * and ammo names. Each gun key is added to targetKeys, BlueTargets or RedTargets before AAAIndex
 * is incremented, so the key matches the name on the emitted line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace il2dover
{
    public partial class DynamicMissionForm : Form
    {
		/// <summary>
		/// Appends waypoints to ag: an optional start, the transit point wp2, one RECON point per
		/// Route entry, wp2 again, then a landing or a fly-over of the home base. Route must hold
		/// at least five entries because Route[4] is read, and Route may be reversed in place.
		/// </summary>
		private void CreateReconPlan(AirGroup ag, Airport ap,  List<StationaryPos> Route, double speed, double alt, string targetKey, Point2d tgt2d)
		{
			Squadron sqn = SquadronByKey(PlayerSqnKey);
			// Numbering continues from the waypoints ag already has, so new waypoints never reuse
			// an existing index.
			int ind = ag.waypoints.Count;
			double tarDist = ap.Pos2d().distance(ref tgt2d);
			double sqnDist = sqn.Pos2d().distance(ref tgt2d);
			double dirToTarget = calcDir(ap.Pos2d(), tgt2d);
			// The distance to the first transit points is a third of the airport-to-target
			// distance, capped at 16093. For example, 30000 gives 10000, while 90000 gives 30000,
			// which is capped to 16093.
			double distForCircle = Math.Min(16093, ap.Pos2d().distance(ref tgt2d) / 3);
			// rnd.Next(60) returns 0 to 59, so the offset from the target bearing lies between -29
			// and +30 degrees.
			double dir30 = 30 - rnd.Next(60);
			double apalt = ap.startAlt;
			Point2d startPos = ap.Pos2d();
			Point2d wp1 = calcPos(ap.Pos2d(), distForCircle / 2, dirToTarget + dir30);
			Point2d wp2 = calcPos(ap.Pos2d(), distForCircle, dirToTarget + dir30);
			// calcPos is given a negative distance of half tarDist along dirToTarget.
			Point2d tgtPre = calcPos(tgt2d, -tarDist / 2, dirToTarget);
			if (mmTarget == null && ag.OwnerSquadron.army == 2 && sqn.army == 1)
			{ // if the player is RED and the group is BLUE - force the BLUE staffel to start south of a CHAIN Home station
				// The count uses the same filter as the FindAll below, so the sorted list passed
				// to the loop is never empty here.
				if (ChainHomeRadars.Count(c => c.bombed == 0 && c.army == 1) > 0) //only the CHAIN HomeStations
				{
					StationaryPos chainHome = null;
					// The first unbombed station in the order returned for tgtPre is taken.
					// tgtPre is used only as that reference point.
					foreach (StationaryPos sp in SortedStationaryPositions(tgtPre, ChainHomeRadars.FindAll(c => c.bombed == 0 && c.army == 1)))
					{ // get a CHAIN HomeStation that is not bombed away
						// Only the first match is kept; later stations fail the null test.
						if (chainHome == null && sp.bombed == 0)
						{
							chainHome = sp;
						}
					}
					if (chainHome != null)
					{ // if we have a CHAIN HomeStation
						// The threshold depends on altitude. An alt of 2000 keeps 132800, an alt
						// of 1000 gives 80000, and an alt of 500 passes both tests, so the second
						// one sets 56000.
						double chDist = 132800;
						if (alt < 1524) chDist = 80000; // below 5000 ft
						if (alt < 609) chDist = 56000; // below 2000 ft
						// If the start is farther than chDist from the station, it is moved to chDist
						// from the station on the line toward the airport. tarDist is recomputed
						// so the distance check below uses the new start, and apalt = alt marks it
						// as an airborne start rather than a carrier.
						if (chainHome.Pos2d().distance(ref startPos) > chDist)
						{ // planes should take of south of CHAIN Home station, so we change the prepositioned waypoints
							startPos = calcPos(chainHome.Pos2d(), chDist, calcDir(chainHome.Pos2d(), ap.Pos2d()));
							// The new wp2 lies 16093 from the moved start, aimed at ag.target2d
							// rather than at tgt2d.
							wp2 = calcPos(startPos, 16093, calcDir(startPos, ag.target2d));
							tarDist = startPos.distance(ref tgt2d);
							apalt = alt;
						}
					}
				}
			}
			// The jitter is applied after any relocation, so wp2 always ends up 2000 away in a
			// random whole-degree direction from its computed spot.
			wp2 = calcPos(wp2, 2000, rnd.Next(360));
			// With PlayerAirstart set, startPos is not jittered and no start waypoints are added,
			// so the group begins at wp2.
			if (!PlayerAirstart)
			{
				// apalt is also positive after a relocation. Setting it to alt makes the check
				// below treat the start as an air start at mission altitude.
				if (apalt > 0)
				{ // airbase is not a carrier
					startPos = calcPos(startPos, 2000, rnd.Next(360));
					apalt = alt;
				}
				// Start waypoints are added only if the target is less than 1.25 times as far from
				// here as from the squadron. For example, sqnDist 40000 gives a limit of 50000.
				// Otherwise the group begins at wp2.
				if (tarDist < sqnDist * 1.25)
				{
					// apalt is still 0 here only when ap.startAlt was 0 and the start was not
					// moved, or when alt itself is 0.
					if (apalt == 0)
					{ // take off from the carrier
						ag.waypoints.Add(new Waypoint(ind++, "TAKEOFF", startPos, 0, 0));
						// After takeoff, the group climbs through wp1 at half the mission altitude
						// before reaching wp2.
						ag.waypoints.Add(new Waypoint(ind++, "NORMFLY", wp1, alt / 2, speed));
					}
					else
					{ // air start
						ag.waypoints.Add(new Waypoint(ind++, "NORMFLY", startPos, alt, speed));
					}
				}
			}
			// fly to the starting point of the reconnaissance route
			ag.waypoints.Add(new Waypoint(ind++, "NORMFLY", wp2, alt, speed));
			// The route is flown from the end nearer the start. Only entry 0 and entry 4 are
			// compared, and Route[4] throws for routes shorter than five entries.
			if (Route[0].Pos2d().distance(ref startPos) > Route[4].Pos2d().distance(ref startPos))
			{ // the closest station of the chainhome-network to the takeoff-point - reverse the Route for our mission
				Route.Reverse();
			}
			foreach (StationaryPos rwp in Route)
			{ // recon-points
				// Each recon point is offset by 2000 in a random direction, so repeated missions
				// over the same stations differ.
				ag.waypoints.Add(new Waypoint(ind++, "RECON", calcPos(rwp.Pos2d(), 2000, rnd.Next(360)), alt, speed));
			}
			// The return leg reuses the same jittered wp2 as the outbound leg.
			ag.waypoints.Add(new Waypoint(ind++, "NORMFLY", wp2, alt, speed));
			//land when we are finished
			if (ap.startAlt > 0)
			{ // airbase is not a carrier - land on a carrier if there is one
				// Only airports of the base's army with startAlt 0 are kept, and the first one in
				// SortedAirports' order is chosen as the landing site.
				List<Airport> CarrierList = SortedAirports(ap.army, ap.Pos2d(), ag.OwnerSquadron.type.Equals(PlaneType.SEARESCUE)).FindAll(a => a.startAlt == 0);
				if (CarrierList.Count > 0)
				{
					ag.waypoints.Add(new Waypoint(ind++, "LANDING", CarrierList[0].Pos2d(), 0, speed));
				}
				else
				{ // fly back over our airbase
					// With no carrier, the plan ends with a fly-over of the home base at its
					// startAlt instead of a landing.
					ag.waypoints.Add(new Waypoint(ind++, "NORMFLY", ap.Pos2d(), ap.startAlt, speed));
				}
			}
			else
			{ // the staffel's carrier is taking part in this mission
				ag.waypoints.Add(new Waypoint(ind++, "LANDING", ap.Pos2d(), ap.startAlt, speed));
			}
		}

		/// <summary>
		/// Places one heavy AA gun and one randomly chosen ammo set at sp's exact position. A
		/// country in neither case list adds nothing and leaves both counters unchanged.
		/// </summary>
		private void CreateHAA(StationaryPos sp, string country, bool isTarget)
		{
			string weapons = "";
			switch (country)
			{
				case "sk":
				case "rz":
				case "pl":
				case "us":
				case "fr":
				case "gb":
					// The key is built from AAAIndex before the increment on the emitted line, so
					// it names this gun.
					if (isTarget) targetKeys.Add("AAAGun" + AAAIndex);
					// A gun of a RED country goes into BlueTargets and a gun of a BLUE country
					// into RedTargets, so each gun becomes a target for the opposing side.
					if (ArmyRed.Contains(country)) BlueTargets.Add("AAAGun" + AAAIndex);
					if (ArmyBlue.Contains(country)) RedTargets.Add("AAAGun" + AAAIndex);
					// The heading written is 90 minus sp.Direction. Invariant F2 formatting always
					// uses a dot and two decimals, so 1234.5 is written as 1234.50 whatever the
					// machine culture.
					misStationary.Add("  AAAGun" + (AAAIndex++) + " Artillery.3_7_inch_QF_Mk_I " + country + " " + sp.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + sp.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + (90 - sp.Direction).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " /timeout 0/radius_hide 0");
					// rnd.Next(3) returns only 0, 1 or 2, and each value has a case, so this first
					// value is always replaced.
					weapons = " Stationary.Ammo_Vehicles.3_7inch_QF_AA_composition1_UK1 " + country;
					switch (rnd.Next(3))
					{
						case 0:
							weapons = " Stationary.Ammo_Vehicles.3_7inch_QF_AA_composition1_UK1 " + country;
							break;
						case 1:
							weapons = " Stationary.Ammo_Vehicles.3_7inch_QF_AA_composition2_UK1 " + country;
							break;
						case 2:
							weapons = " Stationary.Ammo_Vehicles.3_7inch_QF_AA_composition3_UK1 " + country;
							break;
					}
					// The ammo set takes the next StaticIndex and sits at the same point and
					// heading as the gun.
					misStationary.Add("  AmmSet" + (StaticIndex++) + weapons + " " + sp.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + sp.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + (90 - sp.Direction).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));
					break;
				case "it":
				case "ro":
				case "hu":
				case "fi":
				case "ja":
				case "de":
					if (isTarget) targetKeys.Add("AAAGun" + AAAIndex);
					if (ArmyRed.Contains(country)) BlueTargets.Add("AAAGun" + AAAIndex);
					if (ArmyBlue.Contains(country)) RedTargets.Add("AAAGun" + AAAIndex);
					// Italy gets the 3-inch gun and the other countries in this group get the
					// Flak37, but all of them use the Flak18 ammo compositions.
					misStationary.Add("  AAAGun" + (AAAIndex++) + (country.Equals("it") ? " Artillery.3_inch_20_CWT_QF_Mk_I " : " Artillery.Flak37 ") + country + " " + sp.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + sp.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + (90 - sp.Direction).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " /timeout 0/radius_hide 0");
					weapons = " Stationary.Ammo_Vehicles.8_8cm_Flak18_composition1_GER1 " + country;
					switch (rnd.Next(3))
					{
						case 0:
							weapons = " Stationary.Ammo_Vehicles.8_8cm_Flak18_composition1_GER1 " + country;
							break;
						case 1:
							weapons = " Stationary.Ammo_Vehicles.8_8cm_Flak18_composition2_GER1 " + country;
							break;
						case 2:
							weapons = " Stationary.Ammo_Vehicles.8_8cm_Flak18_composition3_GER1 " + country;
							break;
					}
					misStationary.Add("  AmmSet" + (StaticIndex++) + weapons + " " + sp.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + sp.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + (90 - sp.Direction).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));
					break;
			}
		}
		
		/// <summary>
		/// Builds a ring around sp of four support objects and four heavy guns, each gun with its
		/// own ammo set. Support objects and guns alternate at 45-degree steps.
		/// </summary>
		private void CreateHAASite(StationaryPos sp, string country, bool isTarget)
		{
			int ind = 0;
			Point2d sitePos = sp.Pos2d();
			// One random heading is shared by every object of the site.
			double hdir = rnd.Next(360);
			Point2d p2d;
			switch (country)
			{
				case "sk":
				case "rz":
				case "pl":
				case "us":
				case "fr":
				case "gb":
					string[] supportUK = new string[] { " Stationary.Environment.JP3_Generator_15_KW_UK1 " + country, " Searchlight.150_cm_SearchLight_UK1 " + country, " Stationary.Environment.HeightFinder_UK1 " + country, " Stationary.Environment.Predictor " + country };
					foreach (string s in supportUK)
					{
						// Support objects sit 15 from the centre at 0, 90, 180 and 270 degrees.
						p2d = calcPos(sitePos, 15, 90 * ind);
						misStationary.Add("  Support" + (StaticIndex++) + s + " " + p2d.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + p2d.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + (90 - hdir).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " /timeout 0/radius_hide 0");
						// The gun sits 25 out, halfway between support bearings. The increment
						// happens here, so for ind 1 the support is at 90 and the gun at 135.
						p2d = calcPos(sitePos, 25, 45 + 90 * ind++);
						// The HAAGun prefix still draws on the AAAIndex counter shared with AAAGun
						// and LAAGun, so gun numbers never repeat across the three methods.
						if (isTarget) targetKeys.Add("HAAGun" + AAAIndex);
						if (ArmyRed.Contains(country)) BlueTargets.Add("HAAGun" + AAAIndex);
						if (ArmyBlue.Contains(country)) RedTargets.Add("HAAGun" + AAAIndex);
						misStationary.Add("  HAAGun" + (AAAIndex++) + " Artillery.3_7_inch_QF_Mk_I " + country + " " + p2d.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + p2d.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + (90 - hdir).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " /timeout 0/radius_hide 0");
						string weapons = " Stationary.Ammo_Vehicles.3_7inch_QF_AA_composition1_UK1 " + country;
						switch (rnd.Next(3))
						{
							case 0:
								weapons = " Stationary.Ammo_Vehicles.3_7inch_QF_AA_composition1_UK1 " + country;
								break;
							case 1:
								weapons = " Stationary.Ammo_Vehicles.3_7inch_QF_AA_composition2_UK1 " + country;
								break;
							case 2:
								weapons = " Stationary.Ammo_Vehicles.3_7inch_QF_AA_composition3_UK1 " + country;
								break;
						}
						// Each ammo set is placed on its gun's point.
						misStationary.Add("  AmmSet" + (StaticIndex++) + weapons + " " + p2d.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + p2d.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + (90 - hdir).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));
					}
					break;
				case "it":
				case "ro":
				case "hu":
				case "fi":
				case "ja":
				case "de":
					// The German-style support list keeps the same order and layout as the UK
					// list: generator, searchlight, height finder, predictor.
					string[] supportGER = new string[] { "  Stationary.Environment.Maschinensatz_15_KW_GER1 " + country, "  Searchlight.150_cm_Flakscheinwerfer_GER1 " + country, "  Stationary.Environment.Em_4m_R(H)34_GER1 " + country, "  Stationary.Environment.Kdo_Hi_Ger35_GER1 " + country };
					foreach (string s in supportGER)
					{
						p2d = calcPos(sitePos, 15, 90 * ind);
						misStationary.Add("  Support" + (StaticIndex++) + s + " " + p2d.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + p2d.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + (90 - hdir).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " /timeout 0/radius_hide 0");
						p2d = calcPos(sitePos, 25, 45 + 90 * ind++);
						if (isTarget) targetKeys.Add("HAAGun" + AAAIndex);
						if (ArmyRed.Contains(country)) BlueTargets.Add("HAAGun" + AAAIndex);
						if (ArmyBlue.Contains(country)) RedTargets.Add("HAAGun" + AAAIndex);
						misStationary.Add("  HAAGun" + (AAAIndex++) + (country.Equals("it") ? " Artillery.3_inch_20_CWT_QF_Mk_I " : " Artillery.Flak37 ") + country + " " + p2d.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + p2d.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + (90 - hdir).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " /timeout 0/radius_hide 0");
						string weapons = " Stationary.Ammo_Vehicles.8_8cm_Flak18_composition1_GER1 " + country;
						switch (rnd.Next(3))
						{
							case 0:
								weapons = " Stationary.Ammo_Vehicles.8_8cm_Flak18_composition1_GER1 " + country;
								break;
							case 1:
								weapons = " Stationary.Ammo_Vehicles.8_8cm_Flak18_composition2_GER1 " + country;
								break;
							case 2:
								weapons = " Stationary.Ammo_Vehicles.8_8cm_Flak18_composition3_GER1 " + country;
								break;
						}
						misStationary.Add("  AmmSet" + (StaticIndex++) + weapons + " " + p2d.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + p2d.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + (90 - hdir).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));
					}
					break;
			}
		}

		/// <summary>
		/// Builds a light AA site of two support objects and two guns with ammo sets. Supports sit
		/// at 0 and 180 degrees, 15 from the centre, and guns at 90 and 270 degrees, 25 out.
		/// </summary>
		private void CreateLAASite(StationaryPos sp, string country, bool isTarget)
		{
			int ind = 0;
			// The 3-inch choice is made once per site, so both guns and their ammo agree. Only the
			// UK branch reads it.
			bool threeInch = (rnd.Next(100) < 50);
			Point2d sitePos = sp.Pos2d();
			double hdir = rnd.Next(360);
			Point2d p2d;
			switch (country)
			{
				case "sk":
				case "rz":
				case "pl":
				case "us":
				case "fr":
				case "gb":
					string[] supportUK = new string[] { " Stationary.Environment.JP3_Generator_15_KW_UK1 " + country, " Searchlight.150_cm_SearchLight_UK1 " + country };
					foreach (string s in supportUK)
					{
						p2d = calcPos(sitePos, 15, 180 * ind);
						misStationary.Add("  Support" + (StaticIndex++) + s + " " + p2d.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + p2d.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + (90 - hdir).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " /timeout 0/radius_hide 0");
						// The increment here moves the next support to 180 and places the second
						// gun at 270.
						p2d = calcPos(sitePos, 25, 90 + 180 * ind++);
						if (isTarget) targetKeys.Add("LAAGun" + AAAIndex);
						if (ArmyRed.Contains(country)) BlueTargets.Add("LAAGun" + AAAIndex);
						if (ArmyBlue.Contains(country)) RedTargets.Add("LAAGun" + AAAIndex);
						misStationary.Add("  LAAGun" + (AAAIndex++) + (threeInch ? " Artillery.3_inch_20_CWT_QF_Mk_I " : " Artillery.Bofors ") + country + " " + p2d.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + p2d.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + (90 - hdir).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " /timeout 0/radius_hide 0");
						// The Bofors default is replaced in both branches below, because each
						// switch covers every value rnd.Next(3) returns.
						string weapons = " Stationary.Ammo_Vehicles.40mm_Bofors_composition1_UK1 " + country;
						if (threeInch)
						{
							#region weapons = AAT QF 3 Wtih Searchlight 40mm Bofors 4 LAA
							switch (rnd.Next(3))
							{
								case 0:
									weapons = " Stationary.Ammo_Vehicles.3inch_QF_AA_composition1_UK1 " + country;
									break;
								case 1:
									weapons = " Stationary.Ammo_Vehicles.3inch_QF_AA_composition2_UK1 " + country;
									break;
								case 2:
									weapons = " Stationary.Ammo_Vehicles.3inch_QF_AA_composition3_UK1 " + country;
									break;
							}
							#endregion
						}
						else
						{
							#region weapons = AAT Bofors With 40mm Bofors 4 LAA
							switch (rnd.Next(3))
							{
								case 0:
									weapons = " Stationary.Ammo_Vehicles.40mm_Bofors_composition1_UK1 " + country;
									break;
								case 1:
									weapons = " Stationary.Ammo_Vehicles.40mm_Bofors_composition2_UK1 " + country;
									break;
								case 2:
									weapons = " Stationary.Ammo_Vehicles.40mm_Bofors_composition3_UK1 " + country;
									break;
							}
							#endregion
						}
						misStationary.Add("  AmmSet" + (StaticIndex++) + weapons + " " + p2d.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + p2d.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + (90 - hdir).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));
					}
					break;
				case "ro":
				case "hu":
				case "fi":
				case "ja":
				case "it":
				case "de":
					// Italy falls in this group here, unlike in the heavy AA methods where it gets
					// its own gun type.
					string[] supportGER = new string[] { "  Stationary.Environment.Maschinensatz_15_KW_GER1 " + country, "  Searchlight.150_cm_Flakscheinwerfer_GER1 " + country };
					foreach (string s in supportGER)
					{
						p2d = calcPos(sitePos, 15, 180 * ind);
						misStationary.Add("  Support" + (StaticIndex++) + s + " " + p2d.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + p2d.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + (90 - hdir).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " /timeout 0/radius_hide 0");
						p2d = calcPos(sitePos, 25, 90 + 180 * ind++);
						if (isTarget) targetKeys.Add("LAAGun" + AAAIndex);
						if (ArmyRed.Contains(country)) BlueTargets.Add("LAAGun" + AAAIndex);
						if (ArmyBlue.Contains(country)) RedTargets.Add("LAAGun" + AAAIndex);
						// Every gun in this branch is a 20 mm Flak 38, whatever the country.
						misStationary.Add("  LAAGun" + (AAAIndex++) + " Artillery.20_mm_Flak_38 " + country + " " + p2d.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + p2d.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + (90 - hdir).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " /timeout 0/radius_hide 0");
						string weapons = " Stationary.Ammo_Vehicles.2cmFlack38_composition1 " + country;
						switch (rnd.Next(3))
						{
							case 0:
								weapons = " Stationary.Ammo_Vehicles.2cmFlack38_composition1 " + country;
								break;
							case 1:
								weapons = " Stationary.Ammo_Vehicles.2cmFlack38_composition2 " + country;
								break;
							case 2:
								weapons = " Stationary.Ammo_Vehicles.2cmFlack38_composition3 " + country;
								break;
						}
						// The ammo set shares the gun's position and the site heading.
						misStationary.Add("  AmmSet" + (StaticIndex++) + weapons + " " + p2d.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + p2d.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo) + " " + (90 - hdir).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));
					}
					break;
			}
		}
	}
}
