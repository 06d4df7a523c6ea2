/*
 * Loads a campaign template into the form, derives which army holds each map object from the
 * nearest mission marker or town, and keeps squadrons on fields that suit the front.
 * cbTemplates_SelectedIndexChanged does the first full load, and cbSquadrons_SelectedIndexChanged
 * records the player's pick from flyableSqn. OnNewFrontLine reruns the ownership pass after the
 * front moves and can then move squadrons through TryReallocateSquadron and ReallocateSquadron.
 * Messages for the player's army gather in reallocs. UpgradeSquadrons swaps and activates
 * squadrons by date, and RunDynMis polls the event log for the end of a mission.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Threading;

namespace il2dover
{
  public partial class DynamicMissionForm : System.Windows.Forms.Form
  {
    /// <summary>
    /// Resets the start controls and target, then reloads from scratch. BriefingList and
    /// CampaignList are indexed by the same combo index, so they must stay parallel to the
    /// cbTemplates items.
    /// </summary>
    private void cbTemplates_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.bnStart.Enabled = false;
      this.lmisStart.ForeColor = Color.Blue;
      this.lmisStart.Text = "Select a Squadron/Staffel";
      this.mmTarget = null;
      this.flyableSqn.Clear();
      this.cbSquadrons.Items.Clear();
      using (new WaitCursor())
      {
        // DoEvents processes pending messages so the cleared controls and wait cursor show before
        // the long load starts.
        System.Windows.Forms.Application.DoEvents();
        Thread.Sleep(100);
        this.ReadBriefing(DynamicMissionForm.BriefingList[this.cbTemplates.SelectedIndex]);
        this.ReadTemplate(DynamicMissionForm.CampaignList[this.cbTemplates.SelectedIndex]);
        // Takes the template's date before any saved .ini is read.
        this.dtHighOctane = this.gameDateTime;
        this.LoadCallsigns(this.MapName);
        this.LoadSerials();
        string continued = "";   // "Continuing …" as ReadDynMisINI shows it
        this.CreateNewMission = true;   // unless the .ini is read
        // A saved state named after BattleFile in DoverFolder continues the campaign, and its
        // label text is kept so it can replace the generated one below.
        if (File.Exists(this.DoverFolder + "\\" + this.BattleFile + ".ini"))
        {
          try
          {
            this.ReadDynMisINI();
            continued = this.lmisFile.Text;
          }
          catch
          {
            // The .ini may be read only in part, so the campaign is loaded from its template again.
            this.CreateNewMission = true;   // ReadDynMisINI set it false before it failed
            this.ReadBriefing(DynamicMissionForm.BriefingList[this.cbTemplates.SelectedIndex]);
            this.ReadTemplate(DynamicMissionForm.CampaignList[this.cbTemplates.SelectedIndex]);
            this.dtHighOctane = this.gameDateTime;
          }
        }
        // Picks the Channel map variant by month: February gives Winter, November gives Autumn,
        // and April to September give the base map.
        if (this.MapName.Contains("English_Channel_1940"))
        {
          switch (this.gameDateTime.Month)
          {
            case 1:
            case 2:
            case 3:
            case 12:
              this.MapName = "Land$English_Channel_1940_Winter";
              break;
            case 10:
            case 11:
              this.MapName = "Land$English_Channel_1940_Autumn";
              break;
            default:
              this.MapName = "Land$English_Channel_1940";
              break;
          }
        }
        // Sets the hour to zero, then adds a random start hour. rnd.Next(7, 18) gives 7 to 17 on
        // other maps, and rnd.Next(9, 14) gives 9 to 13 on the winter and autumn maps.
        this.gameDateTime = this.gameDateTime.AddHours(-this.gameDateTime.Hour);
        if (this.MapName != "Land$English_Channel_1940_Winter" && this.MapName != "Land$English_Channel_1940_Autumn")
        {
          if (this.MapName == "tobruk:Land$Tobruk")
          {
            // On Tobruk the trench object names are switched to that map's set.
            this.Trench10d = "tobruk:buildings.House$Trench03-D10";
            this.Trench6d = "tobruk:buildings.House$Trench03-D6";
            this.TrenchT = "tobruk:buildings.House$Trench02-T";
            this.Trench25m = "tobruk:buildings.House$Trench00-25";
            this.gameDateTime = this.gameDateTime.AddHours(this.rnd.Next(7, 18));
          }
          else
            this.gameDateTime = this.gameDateTime.AddHours(this.rnd.Next(7, 18));
        }
        else
          this.gameDateTime = this.gameDateTime.AddHours(this.rnd.Next(9, 14));
        // Replaces the minutes with a random 0 to 59. For example, 10:37 with Next returning 5
        // becomes 10:05.
        this.gameDateTime = this.gameDateTime.AddMinutes(this.rnd.Next(60) - this.gameDateTime.Minute);
        // Must run before the ship loop, because ships copy their army and country from the
        // nearest town.
        this.UpdateTowns();
        foreach (Airport airport in this.Airports)
          airport.army = this.SortedMissionMarkers(airport.Pos2d(), 0)[0].army;
        foreach (StationaryPos adSite in this.ADSites)
        {
          Point2d point2d = adSite.Pos2d();
          Airport airport = this.SortedAirports(0, point2d, false)[0];
          // Each AA site joins the first airport in SortedAirports' order and gets the airport key
          // plus the number of sites it already had. The third site at an airport keyed "X"
          // becomes "X2". OnNewFrontLine later updates these sites through airport.sites.
          adSite.key = airport.key + airport.sites.Count.ToString();
          adSite.army = airport.army;
          airport.sites.Add(adSite);
        }
        foreach (StationaryPos fortressPosition in this.FortressPositions)
        {
          // Fortress positions and fortress AA sites are attached to the first town in sorted
          // order, while supply sources and ships copy that town's army.
          StationaryPos stationaryPos = this.SortedStationaryPositions(fortressPosition.Pos2d(), this.Towns)[0];
          stationaryPos.fortressPositions.Add(fortressPosition);
        }
        foreach (StationaryPos fortressAaSite in this.FortressAAsites)
        {
          StationaryPos stationaryPos = this.SortedStationaryPositions(fortressAaSite.Pos2d(), this.Towns)[0];
          stationaryPos.fortressAAsites.Add(fortressAaSite);
        }
        foreach (StationaryPos supplySource in this.SupplySources)
        {
          StationaryPos stationaryPos = this.SortedStationaryPositions(supplySource.Pos2d(), this.Towns)[0];
          supplySource.army = stationaryPos.army;
        }
        foreach (Ship stationaryShip in this.StationaryShips)
        {
          StationaryPos stationaryPos = this.SortedStationaryPositions(stationaryShip.Pos2d(), this.Towns)[0];
          stationaryShip.army = stationaryPos.army;
          stationaryShip.country = stationaryPos.country;
        }
        this.cbSquadrons.Items.Clear();
        // Only active squadrons with a flyable class are listed. flyableSqn is filled in the same
        // order, so a combo index is also a flyableSqn index. UpdateSerials runs for every
        // squadron, listed or not.
        foreach (Squadron squadron in this.Squadrons)
        {
          if (squadron.active && this.IsFlyable(squadron.classAir))
          {
            this.cbSquadrons.Items.Add(squadron.name + " (" + squadron.inventory.ToString() + "x " + this.Designation(squadron.classAir) + " at " + squadron.Airfield.name + ")");
            this.flyableSqn.Add(squadron);
          }
          this.UpdateSerials(squadron);
        }
        Squadron playerSqn = this.SquadronByKey(this.PlayerSqnKey);
        if (playerSqn != null)
        {
          // Setting SelectedIndex raises cbSquadrons_SelectedIndexChanged, which overwrites
          // lmisFile. The label is therefore set afterwards, keeping the saved "Continuing" text
          // when there is one.
          this.cbSquadrons.SelectedIndex = this.flyableSqn.FindIndex(s => s.key.Equals(this.PlayerSqnKey));
          this.lmisFile.Text = continued.Length > 0 ? continued : this.BattleName + ", " + this.BattlePhaseName(playerSqn.army) + " " + this.DateToText(this.gameDateTime);
        }
      }
      this.bnStart.Text = "Start";
    }

    private void cbSquadrons_SelectedIndexChanged(object sender, EventArgs e)
    {
      // While skipSqnUpdate is set, selection changes leave the player state untouched.
      if (this.skipSqnUpdate)
        return;
      this.lmisStart.ForeColor = Color.Black;
      this.lmisStart.Text = "Press Start";
      Squadron squadron = this.flyableSqn[this.cbSquadrons.SelectedIndex];
      this.PlayerSqnKey = squadron.key;
      this.PlayerArmy = squadron.army;
      this.PlayerAircraft = null;
      this.lmisFile.Text = this.BattleName + ", " + this.BattlePhaseName(squadron.army) + " " + this.DateToText(this.gameDateTime);
      // Writes picture files for the chosen aircraft class, and only then is Start enabled.
      this.WritePictureFiles(squadron.classAir);
      this.bnStart.Enabled = true;
    }

    /// <summary>
    /// Re-derives ownership after the front moves. Only airports with startAlt 0 change army. Their
    /// country is a random pick for that army unless a squadron of the same army is based there,
    /// and the last such squadron's country wins. That country and army are copied onto all of the
    /// airport's sites.
    /// </summary>
    private void OnNewFrontLine(bool reallocate)
    {
      this.UpdateTowns();
      foreach (Airport airport in this.Airports)
      {
        if (airport.startAlt == 0)
        {
          MissionMarker missionMarker = this.SortedMissionMarkers(airport.Pos2d(), 0)[0];
          airport.army = missionMarker.army;
          string country = airport.army == 2 ? this.ArmyBlue[this.rnd.Next(this.ArmyBlue.Count)] : this.ArmyRed[this.rnd.Next(this.ArmyRed.Count)];
          foreach (Squadron squadron in this.Squadrons)
          {
            if (squadron.army == airport.army && squadron.airportKey.Equals(airport.key))
              country = squadron.country;
          }
          foreach (StationaryPos site in airport.sites)
          {
            site.country = country;
            site.army = airport.army;
          }
        }
      }
      foreach (StationaryPos chainHomeRadar in this.ChainHomeRadars)
        chainHomeRadar.army = this.SortedMissionMarkers(chainHomeRadar.Pos2d(), 0)[0].army;
      foreach (StationaryPos ws in this.WotanStations)
        ws.army = this.SortedMissionMarkers(ws.Pos2d(), 0)[0].army;
      foreach (StationaryPos port in this.Ports)
        port.army = this.SortedMissionMarkers(port.Pos2d(), 0)[0].army;
      foreach (StationaryPos industry in this.Industries)
        industry.army = this.SortedMissionMarkers(industry.Pos2d(), 0)[0].army;
      foreach (Ship stationaryShip in this.StationaryShips)
      {
        StationaryPos stationaryPos = this.SortedStationaryPositions(stationaryShip.Pos2d(), this.Towns)[0];
        stationaryShip.army = stationaryPos.army;
        stationaryShip.country = stationaryPos.country;
      }
      // Without reallocate, only ownership changes and no squadron moves.
      if (!reallocate)
        return;
      // The player's squadron moves first, so other squadrons see its new field as occupied. If
      // its field still belongs to another army after the move, it is forced to the nearest field
      // of its own army.
      Squadron playerSqn = this.SquadronByKey(this.PlayerSqnKey);
      this.TryReallocateSquadron(playerSqn);
      if (playerSqn.Airfield.army != playerSqn.army)
        this.ReallocateSquadron(playerSqn, null);
      // Fighter types move in this first pass and all other types in the pass below, so bombers
      // search after fighters have taken fields. A squadron whose army has no airport left gets
      // inventory 0.
      foreach (Squadron sqn in this.Squadrons)
      {
        if (!sqn.key.Equals(this.PlayerSqnKey))
        {
          switch (sqn.type)
          {
            case PlaneType.FIGHTER:
            case PlaneType.FIGHTERBOMBER:
            case PlaneType.DIVEBOMBER:
              if (!sqn.key.Equals(this.PlayerSqnKey))
              {
                if (sqn.Airfield.army != sqn.army)
                {
                  if (!this.ReallocateSquadron(sqn, null))
                  {
                    sqn.inventory = 0;
                    continue;
                  }
                  if (sqn.army == this.PlayerArmy)
                  {
                    this.reallocs.Add(sqn.name + " reallocated to " + sqn.Airfield.name);
                    continue;
                  }
                  continue;
                }
                this.TryReallocateSquadron(sqn);
                continue;
              }
              continue;
            default:
              continue;
          }
        }
      }
      foreach (Squadron sqn in this.Squadrons)
      {
        if (!sqn.key.Equals(this.PlayerSqnKey))
        {
          switch (sqn.type)
          {
            case PlaneType.FIGHTER:
            case PlaneType.FIGHTERBOMBER:
            case PlaneType.DIVEBOMBER:
              continue;
          }
          if (!sqn.key.Equals(this.PlayerSqnKey))
          {
            if (sqn.Airfield.army != sqn.army)
            {
              if (!this.ReallocateSquadron(sqn, null))
                sqn.inventory = 0;
              else if (sqn.army == this.PlayerArmy)
                this.reallocs.Add(sqn.name + " reallocated to " + sqn.Airfield.name);
            }
            else
              this.TryReallocateSquadron(sqn);
          }
        }
      }
    }

    private void UpdateTowns()
    {
      foreach (StationaryPos town in this.Towns)
      {
        // Army 2 gets a random ArmyBlue country, and every other result becomes army 1 with a
        // random ArmyRed country. Countries are drawn again on each call.
        if (this.SortedMissionMarkers(town.Pos2d(), 0)[0].army == 2)
        {
          town.army = 2;
          town.country = this.ArmyBlue[this.rnd.Next(this.ArmyBlue.Count)];
        }
        else
        {
          town.army = 1;
          town.country = this.ArmyRed[this.rnd.Next(this.ArmyRed.Count)];
        }
      }
    }

    /// <summary>
    /// Given an airport, it only assigns it. Given null, it sorts its own army's airports from the
    /// squadron's position and drops any hosting a squadron at a startAlt-0 field whose offmap
    /// times 3 exceeds this aircraft's range. With offmap 400 and range 1000, 1200 &gt; 1000 drops
    /// it. If that empties the list, the full list is used again. It returns false only when the
    /// army has no airport.
    /// </summary>
    private bool ReallocateSquadron(Squadron sqn, Airport ap)
    {
      if (ap == null)
      {
        AircraftData aircraftData = new AircraftData(sqn.classAir, LoadoutType.Bomb, this.rnd.Next(100));
        List<Airport> airportList = this.SortedAirports(sqn.army, sqn.Pos2d(), sqn.type.Equals(PlaneType.SEARESCUE));
        if (airportList.Count == 0)
          return false;
        foreach (Squadron sq in this.Squadrons)
        {
          if (sq.Airfield != null && sq.Airfield.startAlt == 0 && sq.Airfield.offmap * 3 > aircraftData.range && airportList.Exists(a => a.key.Equals(sq.Airfield.key)))
            airportList.Remove(sq.Airfield);
        }
        if (airportList.Count == 0)
          airportList = this.SortedAirports(sqn.army, sqn.Pos2d(), sqn.type.Equals(PlaneType.SEARESCUE));
        ap = airportList[0];
      }
      sqn.SetAirfield(ap);
      return true;
    }

    private void TryReallocateSquadron(Squadron sqn)
    {
      // Carrier squadrons are never moved, and nothing moves until mmTarget is set.
      if (sqn.carrier.Length > 0 || this.mmTarget == null)
        return;
      Point2d p1 = sqn.Airfield.Pos2d();
      // The reference point is the first marker of the opposing army in the list sorted from the
      // target. Army 1 looks at army 2's markers, and any other army looks at army 1's.
      List<MissionMarker> missionMarkerList = this.SortedMissionMarkers(this.mmTarget.Pos2d(), sqn.army != 1 ? 1 : 2);
      if (missionMarkerList.Count == 0)
        return;
      MissionMarker missionMarker = missionMarkerList[0];
      if (missionMarker == null)
        return;
      Point2d p2 = missionMarker.Pos2d();
      double currentDist = p1.distance(ref p2) + sqn.Airfield.offmap;
      int minFieldR = 0;
      double minDist = 32186.0;
      switch (sqn.type)
      {
        case PlaneType.BOMBER:
        case PlaneType.HEAVYBOMBER:
        case PlaneType.MARITIME:
          // Bombers, heavy bombers and maritime squadrons need fieldR of at least 700 and twice
          // the minimum distance.
          minFieldR = 700;
          minDist = 64372.0;
          break;
      }
      // Candidates are own-army airports sorted from the reference marker, minus any already
      // hosting a squadron at a startAlt-0 field.
      List<Airport> airportList = this.SortedAirports(sqn.army, p2, sqn.type.Equals(PlaneType.SEARESCUE));
      foreach (Squadron sq in this.Squadrons)
      {
        if (sq.Airfield != null && sq.Airfield.startAlt == 0 && airportList.Exists(a => a.key.Equals(sq.Airfield.key)))
          airportList.Remove(sq.Airfield);
      }
      if (airportList.Count == 0)
        return;
      AircraftData aircraftData = new AircraftData(sqn.classAir, LoadoutType.Bomb, this.rnd.Next(100));
      foreach (Airport airport in airportList)
      {
        Point2d p = this.SortedMissionMarkers(airport.Pos2d(), sqn.army != 1 ? 1 : 2)[0].Pos2d();
        double frontDist = airport.Pos2d().distance(ref p) + airport.offmap;
        double moveDist = airport.Pos2d().distance(ref p1);
        // The first candidate in sorted order that passes every test is taken. Its front distance
        // must be less than the current one and more than minDist, and the move must exceed
        // minDist. With currentDist 80000 and a fighter's minDist 32186, a field at 50000
        // qualifies if it lies more than 32186 away.
        if (frontDist < currentDist && frontDist > minDist && (airport.fieldR >= minFieldR && airport.offmap * 3 < aircraftData.range) && moveDist > minDist)
        {
          sqn.SetAirfield(airport);
          if (sqn.army == this.PlayerArmy)
          {
            this.reallocs.Add(sqn.name + " reallocated to " + sqn.Airfield.name);
            break;
          }
          break;
        }
      }
    }

    private void UpgradeSquadrons()
    {
      foreach (Squadron sqn in this.Squadrons)
      {
        if (sqn.active)
        {
          if (this.gameDateTime.Year > 1939 && this.gameDateTime.Month > 10)
          {
            string classAir = sqn.classAir;
            string type = classAir.Substring(classAir.LastIndexOf('.') + 1);
            if (classAir != null && (type == "HurricaneMkI_dH5-20" || type == "HurricaneMkI_dH5-20_100oct" || (type == "HurricaneMkI" || type == "HurricaneMkI_100oct")))
            {
              sqn.classAir = "Aircraft.HurricaneMkI_FB";
              sqn.type = PlaneType.FIGHTERBOMBER;
            }
          }
        }
        else if (sqn.InServiceDate.Year * 12 + sqn.InServiceDate.Month <= this.gameDateTime.Year * 12 + this.gameDateTime.Month && this.rnd.Next(29) < this.gameDateTime.Day)
        {
          sqn.active = true;
          // Older entries with the same key are marked and then removed after the loop, which
          // avoids changing the list during the foreach.
          foreach (Squadron squadron in this.Squadrons.FindAll(s => s.key.Equals(sqn.key) && s.InServiceDate < sqn.InServiceDate))
            squadron.skin = "REMOVE";
          bool upgraded = this.Squadrons.Exists(s => s.key.Equals(sqn.key) && s.skin.Equals("REMOVE"));
          if (sqn.army == this.PlayerArmy)
          {
            if (upgraded)
              this.reallocs.Add(sqn.name + " upgraded to " + this.Designation(sqn.classAir));
            else
              this.reallocs.Add(sqn.name + " arrived with " + this.Designation(sqn.classAir));
          }
          // A newly active squadron at an enemy-held field tries to move toward the target.
          if (sqn.Airfield.army != sqn.army)
            this.TryReallocateSquadron(sqn);
        }
      }
      this.Squadrons.RemoveAll(s => s.skin.Equals("REMOVE"));
    }

    private void RunDynMis()
    {
      // Once missionEnd is set, the log is not read again. The whole file is scanned each time, so
      // the last matching line decides: "dynmis stop" sets missionEnd and "new mission:" clears
      // it, without regard to letter case.
      if (File.Exists(this.eventlog) && !this.missionEnd)
      {
        try
        {
          // FileShare.ReadWrite allows the log to be opened while another process holds it for
          // writing. Read errors are swallowed, leaving missionEnd unchanged.
          Stream stream = File.Open(this.eventlog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
          StreamReader streamReader = new StreamReader(stream);
          for (string str = streamReader.ReadLine(); str != null; str = streamReader.ReadLine())
          {
            if (str.ToLower().Contains("dynmis stop"))
              this.missionEnd = true;
            if (str.ToLower().Contains("new mission:"))
              this.missionEnd = false;
          }
          stream.Dispose();
        }
        catch
        {
        }
      }
      // Each call waits 500 ms, whether or not the log was read.
      Thread.Sleep(500);
    }
  }
}
