/*
 * Parses a mission template's text into the form's collections, then derives links between the
 * parsed objects. ReadTemplate first resets every list and counter it fills, then reads the text
 * line by line, tracking the current bracketed section and routing each line by section name.
 * After the loop it sorts squadrons, names front markers after nearby towns, groups ship chiefs
 * into fleets at convoy route points, assigns gun sites to towns or radars, and gives each
 * squadron its type, active flag and airfield. DefaultSkins separately picks a date-dependent skin
 * file name for some RAF fighters on the Channel map.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;

namespace il2dover
{
public partial class DynamicMissionForm : Form
{
    private void ReadTemplate(String resTemplate)
    {
        // All collections and kill and sortie totals are reset so that reading a second template
        // does not mix its objects with the previous one.
        ChainHomeRadars.Clear();
        WotanStations.Clear();
        MissionMarkers.Clear();
        Towns.Clear();
        TownSites.Clear();
        ConvoyRouteRed.Clear();
        ConvoyRouteBlue.Clear();
        Squadrons.Clear();
        NavalFleets.Clear();
        FleetShips.Clear();
        TemplateCustomChiefs.Clear();
        TemplateChiefs.Clear();
        AmphPositions.Clear();
        InvasionBarges.Clear();
        StationaryShips.Clear();
        Ports.Clear();
        templateStaticLines.Clear();
        templateBuildings.Clear();
        Airports.Clear();
        ADSites.Clear();
        Parkings.Clear();
        Industries.Clear();
        FortressPositions.Clear();
        FortressAAsites.Clear();
        SupplySources.Clear();
        TotalBlueAKills = 0;
        TotalBlueGKills = 0;
        TotalBlueSorties = 0;
        TotalBlueVictories = 0;
        TotalBombsOnTargetBlue = 0;
        TotalRedAKills = 0;
        TotalRedGKills = 0;
        TotalRedSorties = 0;
        TotalRedVictories = 0;
        TotalBombsOnTargetRed = 0;
        // Left null unless the template supplies a static camera with a positive x, see the end of
        // this method.
        mmTarget = null;
        bordersRestored = true;   // every marker starts with its owner
        // Filled only from a StaticCamera section; while x stays 0 no target marker is chosen.
        Point2d camera = new Point2d(0, 0);
        // Ids from the AirGroups section; later sections whose names match one of these are read
        // as that group's details.
        List<String> airGroupIds = new List<String>();

		String section = "";
		// Lines are split on the platform newline only, so the text's line breaks must match it
		// for lines to separate.
		String[] lines = resTemplate.Split(new String[] { Environment.NewLine }, StringSplitOptions.None);
		char[] sep = new char[2];
		sep[0] = '[';
		sep[1] = ']';
		foreach (String line in lines)
		{
			if (line.Length > 0)
			{
                String[] values = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // A header such as "[Chiefs]" is trimmed of both brackets to "Chiefs", and every
                // later line is read under that name until the next header.
                if (values[0].StartsWith("["))
                {
                    // This is a section title
                    section = values[0].Trim(sep);
                }
                else
                {
                    switch (section)
                    {
                        case "PARTS":
                            break;
                        case "MAIN":
                            // Keys are lowercased, so "Map" and "map" are handled alike.
                            switch (values[0].ToLower())
                            {
                                case "map":
                                    MapName = values[1];
                                    break;
                                case "weatherindex":
                                    MapBadWeather = int.Parse(values[1]);
                                    break;
                                // The second token is the army number and the rest are country
                                // codes; a repeated line for the same army replaces the earlier
                                // list. These lists must be read before Chiefs and Stationary,
                                // which look countries up in them.
                                case "army":
                                    switch (values[1])
                                    {
                                        case "0":
                                            ArmyNone.Clear();
                                            for (int l = 2; l < values.Length; l++) ArmyNone.Add(values[l]);
                                            break;
                                        case "1":
                                            ArmyRed.Clear();
                                            for (int l = 2; l < values.Length; l++) ArmyRed.Add(values[l]);
                                            break;
                                        case "2":
                                            ArmyBlue.Clear();
                                            for (int l = 2; l < values.Length; l++) ArmyBlue.Add(values[l]);
                                            break;
                                    }
                                    break;
                            }
                            break;

                        case "AirGroups":
                            airGroupIds.Add(values[0]);
                            // The Tobruk flag depends on MapName, so the MAIN section has to come
                            // before AirGroups.
                            Squadron sqn = new Squadron(values[0], MapName.Contains("Tobruk"));
                            Squadrons.Add(sqn);
                            break;
                        case "CustomChiefs":
                            TemplateCustomChiefs.Add(new CustomChief(values[0], values[1]));
                            break;
                        case "Chiefs":
                            Chief tc = new Chief(values[0], values[1], values[2]);
                            // Blue is checked after red, so a country listed in both armies ends
                            // up as army 2; a country in neither leaves the army as the
                            // constructor set it.
                            if (ArmyRed.Contains(tc.country)) tc.army = 1;
                            if (ArmyBlue.Contains(tc.country)) tc.army = 2;
                            // True when an entry of the same name was read from CustomChiefs, so
                            // that section must precede Chiefs.
                            tc.customChief = TemplateCustomChiefs.Exists(c => c.name.Equals(values[1]));
                            // Keeps everything from the first '/' onward, slash included.
                            if (line.Contains('/')) tc.misParams = line.Substring(line.IndexOf('/'));
                            // The turn and quantity fields are passed by reference to be filled
                            // from the whole line.
                            ParseAwesomeStructure(line, ref tc.turnsToArrive, ref tc.turnsToWithdraw, ref tc.quantity);
                            TemplateChiefs.Add(tc);
                            break;
                        case "Stationary":
                            double x = double.Parse(values[3], NumberFormatInfo.InvariantInfo);
                            double y = double.Parse(values[4], NumberFormatInfo.InvariantInfo);
                            // Converts the heading as (90 - value) % 360; C# keeps the sign of the
                            // dividend, so 30 gives 60 and 180 gives -90.
                            double h = (90 - double.Parse(values[5], NumberFormatInfo.InvariantInfo)) % 360;
                            // Class names are matched by substring, so one line can be added to
                            // more than one list; the final number is the army given to the
                            // position (1, 2, or 0 for none).
                            if (values[1].Contains("EnglishRadar3")) ChainHomeRadars.Add(new StationaryPos(values[0], x, y, h, 1));
                            if (values[1].Contains("Wotan_II"))      WotanStations.Add(new StationaryPos(values[0], x, y, h, 2));
                            if (values[1].Contains("PortCrane1_UK")) Ports.Add(new StationaryPos(values[0], x, y, h, 1));
                            if (values[1].Contains("PortCrane1_FRA1"))
                            {
                                // A French crane whose country token is "fr" counts for army 1;
                                // any other country puts it in army 2.
                                if (values[2].Equals("fr")) Ports.Add(new StationaryPos(values[0], x, y, h, 1));
                                else Ports.Add(new StationaryPos(values[0], x, y, h, 2));
                            }
                            if (values[1].Contains("Oxygen_Facility")) Industries.Add(new StationaryPos(values[0], x, y, h, 1));
                            // These guns become town sites, later attached to the nearest town or
                            // Chain Home radar.
                            if (values[1].Contains("Artillery.Flak37")) TownSites.Add(new StationaryPos(values[0], x, y, h, 0));
                            if (values[1].Contains("Artillery.3_7_inch_QF_Mk_I")) TownSites.Add(new StationaryPos(values[0], x, y, h, 0));
                            if (values[1].Contains("Artillery.20_mm_Flak_38")) ADSites.Add(new StationaryPos(values[0], x, y, h, 0));
                            if (values[1].Contains("Artillery.Bofors")) ADSites.Add(new StationaryPos(values[0], x, y, h, 0));
                            if (values[1].Contains("Environment.JerryCan")) SupplySources.Add(new StationaryPos(values[0], x, y, h, 0));
                            // The landing craft and the large barge are matched exactly and kept
                            // as plain positions; every other ship unit becomes a Ship.
                            if (values[1].Contains("ShipUnit."))
                            {
                                switch (values[1])
                                {
                                    case "ShipUnit.HMS_LCA": AmphPositions.Add(new StationaryPos(values[0], x, y, h, 0)); break;
                                    case "ShipUnit.MotorBarge_Large1": InvasionBarges.Add(new StationaryPos(values[0], x, y, h, 0)); break;
                                    default:
                                        Ship ss = new Ship(values[0], values[1], x, y, h);
                                        ss.country = values[2];
                                        ss.origin = ss.country;
                                        // Here red is tested last, so a country in both armies
                                        // gives army 1, the reverse of the Chiefs case.
                                        if (ArmyBlue.Contains(ss.origin)) ss.army = 2;
                                        if (ArmyRed.Contains(ss.origin)) ss.army = 1;
                                        ParseAwesomeStructure(line, ref ss.turnsToArrive, ref ss.turnsToWithdraw, ref ss.quantity);
                                        StationaryShips.Add(ss);
                                        break;
                                }
                            }
                            // These statics are kept verbatim as whole lines rather than parsed
                            // into positions.
                            if (values[1].Contains("Radar.EnglishRadar1")) templateStaticLines.Add(line);
                            if (values[1].Contains("Radar.EnglishRadar2")) templateStaticLines.Add(line);
                            // Exact match, unlike the substring tests around it.
                            if (values[1].Equals("Stationary.Environment.CamoNetAT")) FortressPositions.Add(new StationaryPos(values[0], x, y, h, 0));
                            if (values[1].Equals("Stationary.Environment.CamoNetHowitizer")) FortressAAsites.Add(new StationaryPos(values[0], x, y, h, 0));
                            if (values[1].Contains("AnsonMkI")) templateStaticLines.Add(line);
                            if (values[1].Contains("Bf-108B-2")) templateStaticLines.Add(line);
                            if (values[1].Contains("CR42")) templateStaticLines.Add(line);
                            if (values[1].Contains("D520_")) templateStaticLines.Add(line);
                            break;
                        case "Buildings":
                            templateBuildings.Add(line);
                            break;
                        case "StaticCamera":
                            // Only x and y are taken; the first token is skipped.
                            camera.x = double.Parse(values[1], NumberFormatInfo.InvariantInfo);
                            camera.y = double.Parse(values[2], NumberFormatInfo.InvariantInfo);
                            break;
                        case "FrontMarker":
                            MissionMarker mm = new MissionMarker(values[0]);
                            mm.x = double.Parse(values[1], NumberFormatInfo.InvariantInfo);
                            mm.y = double.Parse(values[2], NumberFormatInfo.InvariantInfo);
                            mm.army = int.Parse(values[3]);
                            // Owner starts equal to the marker's army, which is what
                            // bordersRestored above records.
                            mm.owner = mm.army;
                            MissionMarkers.Add(mm);
                            break;
                        case "Trigger":
                            // Trigger lines become towns, with position and direction read from
                            // tokens 3 to 5.
                            StationaryPos sp = new StationaryPos(values[0], 0d, 0d, 0d, 0);
                            sp.x = double.Parse(values[3], NumberFormatInfo.InvariantInfo);
                            sp.y = double.Parse(values[4], NumberFormatInfo.InvariantInfo);
                            sp.Direction = double.Parse(values[5], NumberFormatInfo.InvariantInfo);
                            Towns.Add(sp);
                            break;
                        case "BirthPlace":
                            Airport ap = new Airport(values[0]);
                            ap.army = int.Parse(values[1]);
                            ap.x = double.Parse(values[2], NumberFormatInfo.InvariantInfo);
                            ap.y = double.Parse(values[3], NumberFormatInfo.InvariantInfo);
                            ap.startAlt = int.Parse(values[4]);
                            // The off-map height is the start altitude minus 1000, so a start
                            // altitude of 1500 gives 500.
                            ap.offmap = ap.startAlt - 1000;
                            Airports.Add(ap);
                            break;
                        default:
                            // A chief with the matching name must already have been read from
                            // Chiefs, because its type picks how each route line is used.
                            if (section.Contains("_Road"))
                            {
                                // Convoys have roads
                                Chief c = TemplateChiefs.Find(delegate(Chief ch) { return section.Equals(ch.name + "_Road"); });
                                switch (c.type)
                                {
                                    // Route points are keyed by the list's current count, so the
                                    // first red point is "RedRoute0", the next "RedRoute1".
                                    case "Ship.Tanker_Medium1": ConvoyRouteRed.Add(new StationaryPos("RedRoute" + ConvoyRouteRed.Count.ToString(), double.Parse(values[0], NumberFormatInfo.InvariantInfo), double.Parse(values[1], NumberFormatInfo.InvariantInfo), 0d, 1)); break;
                                    case "Ship.Tanker_Medium2": ConvoyRouteBlue.Add(new StationaryPos("BlueRoute" + ConvoyRouteBlue.Count.ToString(), double.Parse(values[0], NumberFormatInfo.InvariantInfo), double.Parse(values[1], NumberFormatInfo.InvariantInfo), 0d, 2)); break;
                                    // Every waypoint line is stored; the first sets the start
                                    // point, and each later line not starting with "S" overwrites
                                    // x and y, so the last such line wins.
                                    case "Vehicle.MG_TA":
                                        c.misWP.Add(line);
                                        if (c.misWP.Count > 1)
                                        {
                                            if (values[0] == "S") break;
                                            c.x = double.Parse(values[0], NumberFormatInfo.InvariantInfo);
                                            c.y = double.Parse(values[1], NumberFormatInfo.InvariantInfo);
                                        }
                                        else c.start2d = new Point2d(double.Parse(values[0], NumberFormatInfo.InvariantInfo), double.Parse(values[1], NumberFormatInfo.InvariantInfo));
                                        break;
                                    default:
                                        // Any other chief takes its start point from lines with
                                        // more than four tokens that do not begin with "S"; when
                                        // several qualify, the last one is kept.
                                        if ((values.Length > 4) && (values[0] != "S")) c.start2d = new Point2d(double.Parse(values[0], NumberFormatInfo.InvariantInfo), double.Parse(values[1], NumberFormatInfo.InvariantInfo));
                                        break;
                                }
                            }
                            else if (airGroupIds.Contains(section) || section.EndsWith("_Way"))
                            {
                                // if at least one entry per mission
                                Squadron s = Squadrons.Find(delegate(Squadron sq) { return section.StartsWith(sq.id); });
                                switch (values[0])
                                {
                                    // Drops the suffix from the first "_100" on, so "X_100oct" is
                                    // stored as "X".
                                    case "Class": if (values[1].EndsWith("_100oct")) s.classAir = values[1].Substring(0, values[1].IndexOf("_100")); else s.classAir = values[1]; break;
                                    case "Fuel": s.inventory = int.Parse(values[1]); break;
                                    case "GATTACK_TARG":
                                    case "NORMFLY":
                                        s.x = double.Parse(values[1], NumberFormatInfo.InvariantInfo);
                                        s.y = double.Parse(values[2], NumberFormatInfo.InvariantInfo);
                                        // A seven-character token is read as a date; otherwise the
                                        // date is set 0 to 11 months before the game date at
                                        // random.
                                        if (values[3].Length == 7) s.InServiceDate = YYMM2Date(values[3]);
                                        else s.InServiceDate = gameDateTime.AddMonths(-rnd.Next(12));
                                        s.maxSpeed = double.Parse(values[4], NumberFormatInfo.InvariantInfo);
                                        // The carrier is an optional sixth token.
                                        if (values.Length > 5) s.carrier = values[5];
                                        break;
                                    case "Idle": s.isRecon = values[1].Equals("1"); break;
                                    case "Skill":
                                        // Only the exact strings "0", "0.7" and "1" set a skill;
                                        // any other value leaves the squadron's skill as it was.
                                        switch (values[1])
                                        {
                                            case "0": s.skill = Skill.Rookie; break;
                                            case "0.7": s.skill = Skill.Veteran; break;
                                            case "1": s.skill = Skill.Ace; break;
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                // if at least one entry for custom details
                                CustomChief cc = TemplateCustomChiefs.Find(delegate(CustomChief c) { return c.name.Equals(section); });
                                if (cc != null) cc.units.Add(line);
                            }
                            break;
                    }
                }
			}
		}

        // Sorted by name once all squadrons are parsed; the section lookups above depended on the
        // unsorted order.
        Squadrons.Sort(delegate(Squadron a, Squadron b) { return a.name.CompareTo(b.name); });

        foreach (MissionMarker mis in MissionMarkers)
        {
            Point2d p = mis.Pos2d();
            // Indexing [0] needs at least one town from a Trigger section whenever markers exist.
            StationaryPos ctownNear = SortedStationaryPositions(p, Towns)[0];
            // A marker within 8045 map units of its nearest town takes that town's name with
            // underscores as spaces, so "North_Gate" becomes "North Gate"; farther markers are
            // flagged as non-targets.
            if (ctownNear.Pos2d().distance(ref p) < 8045d)
            {
                mis.name = ctownNear.key.Replace('_', ' ');
            }
            else
            {
                mis.nonTarget = true;
            }
        }

        // Loaded only after the whole template is read, once MapName holds its final value.
        LoadMap(MapName);

        // Blue route points are added before red ones; fleets can only be formed when at least one
        // route point exists.
        NavalPositions.Clear();
        NavalPositions.AddRange(ConvoyRouteBlue);
        NavalPositions.AddRange(ConvoyRouteRed);
        if (NavalPositions.Count > 0)
        {
            // Ship chiefs with a country other than "nn" join the fleet at their nearest route
            // point; the first chief at a point creates the fleet and gives it that chief's army.
            foreach (Chief anchored in TemplateChiefs.FindAll(delegate(Chief tc) { return (tc.type.StartsWith("Ship.") && !tc.country.Equals("nn")); }))
            {
                StationaryPos routeNear = SortedStationaryPositions(anchored.start2d, NavalPositions)[0];
                NavalFleet nf = NavalFleets.Find(delegate(NavalFleet x) { return x.Station.key == routeNear.key; });
                if (nf == null)
                {
                    nf = new NavalFleet(routeNear, anchored.army);
                    NavalFleets.Add(nf);
                }
                // insert this unit into a naval.fleet object
                Ship s = new Ship(anchored.name, anchored.type, 0d, 0d, 0d);
                s.army = anchored.army;
                s.country = anchored.country;
                s.quantity = anchored.quantity;
                s.turnsToArrive = anchored.turnsToArrive;
                s.turnsToWithdraw = anchored.turnsToWithdraw;
                FleetShips.Add(s);
                nf.Ships.Add(s);
            }
        }

        // Write shore batteries to nearby towns
        foreach (StationaryPos sp in TownSites)
        {
            Point2d pt = sp.Pos2d();
            StationaryPos twn = SortedStationaryPositions(pt, Towns)[0];
            List<StationaryPos> ccs = SortedStationaryPositions(pt, ChainHomeRadars);
            // A site joins its nearest town unless a radar is at least as close; with a town 3000
            // away and a radar 2000 away, the site goes to the radar.
            if (ccs.Count == 0) twn.sites.Add(sp);
            else if (twn.Pos2d().distance(ref pt) < ccs[0].Pos2d().distance(ref pt)) twn.sites.Add(sp);
            else ccs[0].sites.Add(sp);
        }

        // Write each squadron's full type name and active
        foreach (Squadron s in Squadrons)
        {
            // active before basedate
            s.active = s.InServiceDate < gameDateTime;
            // Keeps the text after the last '.', so "Aircraft.X" gives "X"; with no dot the whole
            // name is used.
            string acType = s.classAir.Substring(s.classAir.LastIndexOf('.') + 1);
            // The third argument is a random value from 0 to 99.
            AircraftData acData = new AircraftData(acType, LoadoutType.Default, rnd.Next(100));
            s.type = acData.Plane;

            // Applied after the type lookup so the recon flag overrides it, which also means a
            // recon squadron never requests the sea-rescue airport choice below.
            if (s.isRecon) s.type = PlaneType.RECON;

            // Takes the nearest airport from the sorted list, passing true only for sea-rescue
            // squadrons.
            Airport abNear = SortedAirports(0, s.Pos2d(), s.type.Equals(PlaneType.SEARESCUE))[0];
            s.SetAirfield(abNear);
        }

        // fill in some blanks
        foreach (StationaryPos chn in ChainHomeRadars) chn.army = 1;
        foreach (StationaryPos wot in WotanStations) wot.army = 2;
        // The target marker is the one nearest the static camera, chosen only when the camera's x
        // is positive.
        if (camera.x > 0) mmTarget = SortedMissionMarkers(camera, 0)[0];
    }

    /// <summary>
    /// Returns a skin file name for some RAF fighter classes on maps whose name starts with
    /// "Land$English_Channel", or an empty string for every other map or type. The base Hurricane
    /// and Spitfire classes return a name chosen by date alone, while the _100oct and similar
    /// variants first check that the file exists in that class's skin folder and return "" when the
    /// fallback file is also missing.
    /// </summary>
    private string DefaultSkins(string type, string sqnName) {
        // For input "Aircraft.SpitfireMkI" this leaves "SpitfireMkI", which also names the skin
        // folder.
        type = type.Substring(type.LastIndexOf('.') + 1);   // the class without "Aircraft."
        String skinFolder = DoverFolder + @"\PaintSchemes\Skins\" + type;

        if (MapName.StartsWith("Land$English_Channel")) {
          switch (type) {
            case "HurricaneMkI":
            case "HurricaneMkI_dH5-20":
              // Black and white is used before dtBlackWhiteEnd and again after dtBlackWhiteRAF;
              // between those dates the plain scheme is returned.
              if (gameDateTime < dtBlackWhiteEnd) return "Type_B_Black&White.jpg";
              if (gameDateTime > dtBlackWhiteRAF) return "Type_B_Black&White.jpg";
              return "Type_B.jpg";
            case "HurricaneMkI_100oct":
            case "HurricaneMkI_dH5-20_100oct":
            case "HurricaneMkI_FB":
              // Each date-based choice is taken only when its file is present; otherwise the code
              // falls through to the plain scheme.
              if (File.Exists(skinFolder + @"\Type_B_Black&White.jpg")) {
                if (gameDateTime < dtBlackWhiteEnd) return "Type_B_Black&White.jpg";
                if (gameDateTime > dtBlackWhiteRAF) return "Type_B_Black&White.jpg";
              }

              if (File.Exists(skinFolder + @"\Type_B.jpg")) return "Type_B.jpg";
              return "";
            case "SpitfireMkI":
            case "SpitfireMkIa":
            case "SpitfireMkIIa":
              // The grey camouflage check comes first, so after dtGreyCamoRAF41 it wins over both
              // black-and-white cases.
              if (gameDateTime > dtGreyCamoRAF41) return "Standard_41B.jpg";
              if (gameDateTime < dtBlackWhiteEnd) return "LEFTWING_BLACK.jpg";
              if (gameDateTime > dtBlackWhiteRAF) return "BlackWhite_LATE.jpg";
              return "Standard_39B.jpg";
            case "SpitfireMkI_100oct":
            case "SpitfireMkIa_100oct":
              if (gameDateTime > dtGreyCamoRAF41 && File.Exists(skinFolder + @"\Standard_41B.jpg")) return "Standard_41B.jpg";
              // Before dtBlackWhiteEnd with no left-wing file, the else branch is skipped and the
              // standard scheme is tried next.
              if (gameDateTime < dtBlackWhiteEnd) {
                if (File.Exists(skinFolder + @"\LEFTWING_BLACK.jpg")) return "LEFTWING_BLACK.jpg";
              }
              else if (gameDateTime > dtBlackWhiteRAF && File.Exists(skinFolder + @"\BlackWhite_LATE.jpg")) return "BlackWhite_LATE.jpg";
              if (File.Exists(skinFolder + @"\Standard_39B.jpg")) return "Standard_39B.jpg";
              return "";
          }
        }

        // Reached for other maps and for any class not listed above.
        return "";
    }
}
}
