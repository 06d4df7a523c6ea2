/*
 * Provides lookups and nearest-first searches for the mission form. Key lookups scan the Airports,
 * ChainHomeRadars, Ports and Squadrons collections linearly and return the first match or null.
 * SortedSquadrons filters squadrons by army, type, free aircraft, airfield damage and speed, then
 * orders them by distance from a point; FindNearbySquadron and SuitableSquadron choose from that
 * list, preferring the player's squadron and otherwise picking at random among the four closest.
 * The other sorted builders rank airports, mission markers and radar or port positions the same
 * way, building a new list on each call.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Media;

namespace il2dover
{
  public partial class DynamicMissionForm : Form
  {
    // --------------------Radars, Airfields, Squadrons----------------------------
    private Airport AirportByKey(String key)
    {
      // With duplicate keys, the airport earliest in Airports is returned.
      foreach (Airport airport in Airports) {
        if (airport.key.Equals(key))
          return airport;
      }
      return null;  // not found
    }

    private StationaryPos ChainHomeRadarByKey(String key)
    {
      // key must be non-null because Equals is called on it, unlike AirportByKey, which calls
      // Equals on the stored key.
      foreach (StationaryPos radar in ChainHomeRadars) {
        if (key.Equals(radar.key))
          return radar;
      }
      return null;  // not found
    }

    private StationaryPos PortByKey(String key)
    {
      foreach (StationaryPos port in Ports) {
        if (key.Equals(port.key))
          return port;
      }
      return null;  // not found
    }

    private Squadron SquadronByKey(String key)
    {
      foreach (Squadron sqn in Squadrons) {
        // A squadron matches only if its InServiceDate is strictly before gameDateTime, so a
        // matching key for a squadron not yet in service gives null.
        if (sqn.InServiceDate < gameDateTime && key.Equals(sqn.key))
          return sqn;
      }
      return null;  // not found
    }

    private Chief FindSupplyChief(Point2d mm2d, double dist, Point2d supply2d)
    {
      List<Chief> chiefs = new List<Chief>();
      // Keeps "Vehicle.MG_TA" template chiefs whose end point lies closer to mm2d than dist, then
      // picks the one whose start is nearest supply2d. The comparison is strict, so on a tie the
      // earliest candidate wins.
      foreach (Chief c in TemplateChiefs.FindAll(c => c.type.Equals("Vehicle.MG_TA"))) {
        if (c.End2d().distance(ref mm2d) < dist)
          chiefs.Add(c);
      }
      if (chiefs.Count == 0)
        return null;
      Chief closest = chiefs[0];
      foreach(Chief c in chiefs) {
        if (c.start2d.distance(ref supply2d) < closest.start2d.distance(ref supply2d))
          closest = c;
      }
      return closest;
    }

    private Squadron FindNearbySquadron(PlaneType type, double minSpeed, Point2d pt2d,
              int minSize, int army, bool inclPlayer)
    {
      List<Squadron> squadrons = SortedSquadrons(type, minSpeed, pt2d, minSize, army, inclPlayer);
      if (squadrons.Count == 0)
        return null;
      // If the player's squadron qualifies, it is returned whatever its distance. Otherwise
      // rnd.Next(4) chooses index 0 to 3 when more than three qualify.
      if (inclPlayer && squadrons.Exists(s => s.key.Equals(PlayerSqnKey))) // bias towards player
        return squadrons.Find(s => s.key.Equals(PlayerSqnKey));
      // randomize closest 4
      if (squadrons.Count > 3)
        return squadrons[rnd.Next(4)];
      else
        return squadrons[0];
    }

    private Squadron SuitableSquadron(PlaneType type, double minSpeed, Point2d pt2d, int minSize, int army, bool inclPlayer)
    {
      List<Squadron> squadrons = SortedSquadrons(type, minSpeed, pt2d, minSize, army, inclPlayer);
      // Each fallback chain stops at the first non-empty list. For example, FIGHTER tries
      // FIGHTERBOMBER, then HEAVYFIGHTER. Types reaching the default case keep the empty list and
      // return null.
      if (squadrons.Count == 0) {    // try to find suitable subtitute from other types
        switch (type) {
          case PlaneType.FIGHTER:
            squadrons = SortedSquadrons(PlaneType.FIGHTERBOMBER, minSpeed, pt2d, minSize, army, inclPlayer);
            if (squadrons.Count == 0)
              squadrons = SortedSquadrons(PlaneType.HEAVYFIGHTER, minSpeed, pt2d, minSize, army, inclPlayer);
            break;
          case PlaneType.HEAVYFIGHTER:
            squadrons = SortedSquadrons(PlaneType.FIGHTERBOMBER, minSpeed, pt2d, minSize, army, inclPlayer);
            if (squadrons.Count == 0)
              squadrons = SortedSquadrons(PlaneType.FIGHTER, minSpeed, pt2d, minSize, army, inclPlayer);
            break;
          case PlaneType.FIGHTERBOMBER:
            squadrons = SortedSquadrons(PlaneType.DIVEBOMBER, minSpeed, pt2d, minSize, army, inclPlayer);
            if (squadrons.Count == 0)
              squadrons = SortedSquadrons(PlaneType.HEAVYFIGHTER, minSpeed, pt2d, minSize, army, inclPlayer);
            if (squadrons.Count == 0)
              squadrons = SortedSquadrons(PlaneType.BOMBER, minSpeed, pt2d, minSize, army, inclPlayer);
            break;
          case PlaneType.BOMBER:
            squadrons = SortedSquadrons(PlaneType.DIVEBOMBER, minSpeed, pt2d, minSize, army, inclPlayer);
            if (squadrons.Count == 0)
              squadrons = SortedSquadrons(PlaneType.FIGHTERBOMBER, minSpeed, pt2d, minSize, army, inclPlayer);
            if (squadrons.Count == 0)
              squadrons = SortedSquadrons(PlaneType.HEAVYBOMBER, minSpeed, pt2d, minSize, army, inclPlayer);
            break;
          case PlaneType.DIVEBOMBER:
          case PlaneType.TORPEDOBOMBER:
          case PlaneType.HEAVYBOMBER:
          case PlaneType.RECON:
          case PlaneType.MARITIME:
            squadrons = SortedSquadrons(type, minSpeed, pt2d, minSize, army, inclPlayer);
            if (squadrons.Count == 0)
              squadrons = SortedSquadrons(PlaneType.FIGHTERBOMBER, minSpeed, pt2d, minSize, army, inclPlayer);
            if (squadrons.Count == 0)
              squadrons = SortedSquadrons(PlaneType.BOMBER, minSpeed, pt2d, minSize, army, inclPlayer);
            if (squadrons.Count == 0)
              squadrons = SortedSquadrons(PlaneType.HEAVYFIGHTER, minSpeed, pt2d, minSize, army, inclPlayer);
            if (squadrons.Count == 0)
              squadrons = SortedSquadrons(PlaneType.FIGHTER, minSpeed, pt2d, minSize, army, inclPlayer);
            break;
          default:
            break;
        }
      }
      // The player bias is checked after the fallbacks, so it can return the player's squadron of
      // a substitute type. It also comes before the RECON rule, so a recon request prefers the
      // player over the closest squadron.
      if (inclPlayer && squadrons.Exists(s => s.key.Equals(PlayerSqnKey))) // bias towards player
        return squadrons.Find(s => s.key.Equals(PlayerSqnKey));
      if (squadrons.Count == 0)
        return null;
      // recon always uses the closest squadron
      if (type.Equals(PlaneType.RECON))
        return squadrons[0];
      // randomize closest 4
      if (squadrons.Count > 3)
        return squadrons[rnd.Next(4)];
      else
        return squadrons[0];
    }

    private List<Squadron> SortedSquadrons(PlaneType type, double minSpeed, Point2d pt2d, int minSize, int army, bool inclPlayer)
    {
      List<Squadron> squadrons = new List<Squadron>();
      foreach (Squadron s in Squadrons) {   // return the SQN, sorted by distance from pt2d
        if (s.active) {
          // An army of 0 accepts squadrons of every army.
          bool ok = s.army == army || army == 0;
          if (ok) {
            if (!s.type.Equals(type))
              ok = false;
            // A FIGHTER request also accepts FIGHTERBOMBER squadrons.
            if (type.Equals(PlaneType.FIGHTER) && s.type.Equals(PlaneType.FIGHTERBOMBER))
              ok = true;
            // These two rules tie "AufklGr" groups to recon. A RECON request accepts only such
            // groups, and only for army 2. Such a group is rejected for any other type or army,
            // whatever the earlier checks decided.
            if (type.Equals(PlaneType.RECON))
              ok = s.gruppe.Contains("AufklGr") && army == 2;
            if (s.gruppe.Contains("AufklGr"))
              ok = type.Equals(PlaneType.RECON) && army == 2;
            // Free aircraft are counted as the inventory capped at 12, minus those already in air
            // groups. For example, inventory 15 with inAirgroup 6 gives 12 - 6 = 6, so a minSize
            // of 8 rejects the squadron.
            if (Math.Min(12, s.inventory) - s.inAirgroup < minSize)
              ok = false;
            // All four flights of the squadron are already in air groups.
            if (s.flights > 3)
              ok = false;
            if (!inclPlayer && s.key.Equals(PlayerSqnKey))
              ok = false;
            if (ok) {
              // The home airfield is looked up only for squadrons still eligible. Any bombed value
              // above zero excludes the squadron.
              Airport ap = AirportByKey(s.Airfield.key);
              if (ap.bombed > 0)
                ok = false;
            }
            if (s.maxSpeed < minSpeed)
              ok = false;
            if (ok) {
              // This is an insertion sort: s goes before the first entry farther from pt2d. An
              // entry at equal distance stays ahead of s, so input order is kept among ties.
              // Example distances 5, 2, 8 give [5], then [2, 5], then [2, 5, 8].
              int i = 0;
              foreach (Squadron s2 in squadrons) {
                if (s2.Pos2d().distance(ref pt2d) > s.Pos2d().distance(ref pt2d)) {
                  squadrons.Insert(i, s);
                  break;
                }
                i++;
              }
              // The squadron is appended when no farther entry was found, including when the list
              // is empty.
              if (!squadrons.Contains(s))
                squadrons.Add(s);
            }
          }
        }
      }
      return squadrons;
    }

    private List<Airport> SortedAirports(int army, Point2d pt2d, bool seaplanes)
    {
      List<Airport> sortedAirports = new List<Airport>();
      foreach (Airport ap in Airports) {   // return airport sorted by distance from pt2d
        // The seaplane flag must match exactly, so a false argument excludes seaplane bases and a
        // true one returns only seaplane bases.
        if (ap.seaplane == seaplanes) {
          if (ap.army == army || army == 0) {
            int i = 0;
            foreach (Airport ap2 in sortedAirports) {
              if (ap2.Pos2d().distance(ref pt2d) > ap.Pos2d().distance(ref pt2d)) {
                sortedAirports.Insert(i, ap);
                break;
              }
              i++;
            }
            if (!sortedAirports.Contains(ap))
              sortedAirports.Add(ap);
          }
        }
      }
      return sortedAirports;
    }

    private List<MissionMarker> SortedMissionMarkers(Point2d pt2d, int army)
    {
      List<MissionMarker> MMs = new List<MissionMarker>();
      foreach (MissionMarker mm in MissionMarkers) {  // return MM sorted by distance from pt2d
        bool ok = false;
        // With a nonzero army, markers flagged nonTarget are skipped. While VicRatio is positive
        // and bordersRestored is false, markers owned by DateLimitArmy are skipped too. An army of
        // 0 skips none and accepts markers of every army.
        if (army > 0 && VicRatio > 0 && !bordersRestored)
          ok = mm.owner == DateLimitArmy;
        if (army > 0)
          ok = ok || mm.nonTarget;
        if (!ok) {
          if (mm.army == army || army == 0) {
            int i = 0;
            foreach (MissionMarker mm2 in MMs) {
              if (mm2.Pos2d().distance(ref pt2d) > mm.Pos2d().distance(ref pt2d)) {
                MMs.Insert(i, mm);
                break;
              }
              i++;
            }
            // The check is by key, so a marker whose key is already in the list, and which was not
            // inserted above, is not added again.
            if (!MMs.Exists(m => m.key == mm.key))
              MMs.Add(mm);
          }
        }
      }
      return MMs;
    }

    private List<StationaryPos> SortedStationaryPositions(Point2d pt2d, List<StationaryPos> StationaryPositions)
    {
      List<StationaryPos> SPs = new List<StationaryPos>();
      // The same insertion sort as above, with no filtering. A position whose key is already
      // present and which was not inserted is dropped.
      foreach (StationaryPos sp in StationaryPositions) {  // return SP (Radar/port) sorted by distance from pt2d
        int i = 0;
        foreach (StationaryPos sp2 in SPs) {
          if (sp2.Pos2d().distance(ref pt2d) > sp.Pos2d().distance(ref pt2d)) {
            SPs.Insert(i, sp);
            break;
          }
          i++;
        }
        if (!SPs.Exists(s => s.key == sp.key))
          SPs.Add(sp);
      }
      return SPs;
    }
  }
}
