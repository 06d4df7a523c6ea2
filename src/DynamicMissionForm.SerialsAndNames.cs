/*
 * Fills each squadron's aircraft list up to its inventory with serials drawn from serial pools
 * chosen by aircraft type, country and game date, and gives each new aircraft a side number
 * (bort). It also turns positions, country codes and army numbers into display names, loads radio
 * callsigns for the Channel maps, and parses comma-separated airfield and parking rows.
 * UpdateSerials picks the pools and GetRandomSerials draws from them; drawing removes serials from
 * the pool lists, so they are not handed out twice while those lists live. Both share the form's
 * rnd generator and gameDateTime. Parking rows hang off airports looked up by key, so airfield
 * data must be parsed first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

namespace il2dover
{
    public partial class DynamicMissionForm : Form
    {
        /// <summary>
        /// Tops sqn.aircrafts up to sqn.inventory; the actual adding happens inside
        /// GetRandomSerials, which changes sqn.aircrafts in place.
        /// </summary>
        private void UpdateSerials(Squadron sqn)
        {
            // Stops when the roster is exactly full. A roster larger than inventory passes this
            // check, but every branch below also requires Count < inventory, so nothing is added
            // to it.
            if (sqn.aircrafts.Count == sqn.inventory) return;

            // Uses only the text after the last dot as the type, e.g. "x.y.SpitfireMkIa" gives
            // "SpitfireMkIa". With no dot, LastIndexOf returns -1 and the +1 makes the whole
            // string the type.
            String type = sqn.classAir.Substring(sqn.classAir.LastIndexOf('.')+1);
            switch (type)
            {
                case "HurricaneMkI":
                case "HurricaneMkI_dH5-20":
                case "HurricaneMkI_FB-Trop":
                case "HurricaneMkI_100oct-NF":
                    {
                        // Squadrons whose key contains "RCAF" (case-sensitive) try their own pool
                        // before any dated pool.
                        if (sqn.key.Contains("RCAF") && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkIRCAF,sqn));

                        // Dated pools are tried newest first, each only when gameDateTime is
                        // strictly after its date. GetRandomSerials adds serials only when a pool
                        // can cover the whole shortfall, so an older pool is used only if every
                        // newer one was too small. Example: a mid-August 1940 game with 3 aircraft
                        // missing tries the July 1940 pool first; if it holds only 2 serials, June
                        // 1940 is tried next, and so on. Before December 1937 no Hurricane pool
                        // applies and the roster stays short.
                        if (gameDateTime > new DateTime(1940, 7, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkIjul1940, sqn));
                        if (gameDateTime > new DateTime(1940, 6, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkIjun1940, sqn));
                        if (gameDateTime > new DateTime(1940, 5, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkImay1940, sqn));
                        if (gameDateTime > new DateTime(1940, 2, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkIfeb1940, sqn));
                        if (gameDateTime > new DateTime(1939, 11, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkInov1939, sqn));
                        if (gameDateTime > new DateTime(1939, 9, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkIsep1939, sqn));
                        if (gameDateTime > new DateTime(1937, 12, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkIdec1937, sqn));
                    } break;

                case "SpitfireMkI":
                case "SpitfireMkIa":
                    {
                        if (gameDateTime > new DateTime(1941, 6, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(SpitMkIjun1941, sqn));
                        if (gameDateTime > new DateTime(1940, 12, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(SpitMkIdec1940, sqn));
                        if (gameDateTime > new DateTime(1940, 9, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(SpitMkIsep1940, sqn));
                        if (gameDateTime > new DateTime(1940, 8, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(SpitMkIaug1940, sqn));
                        if (gameDateTime > new DateTime(1940, 7, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(SpitMkIjul1940, sqn));
                        if (gameDateTime > new DateTime(1940, 6, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(SpitMkIjun1940, sqn));
                        if (gameDateTime > new DateTime(1940, 4, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(SpitMkIapr1940, sqn));
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(SpitMkIpre1940, sqn));
                    } break;

                // Before August 1940 none of these pools applies, so a Spitfire IIa roster is left
                // short.
                case "SpitfireMkIIa":
                    {
                        if (gameDateTime > new DateTime(1941, 5, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(SpitMkIImay1941, sqn));
                        if (gameDateTime > new DateTime(1941, 2, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(SpitMkIIfeb1941, sqn));
                        if (gameDateTime > new DateTime(1940, 9, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(SpitMkIIsep1940, sqn));
                        if (gameDateTime > new DateTime(1940, 8, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(SpitMkIIaug1940, sqn));
                    } break;

                case "GladiatorMkII":
                case "GladiatorMkII_trop":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(GladiatorMkII, sqn));
                    } break;

                case "HurricaneMkIIa":
                case "HurricaneMkIIaTrop":
                    {
                        // Before August 1940 no Hurricane IIa pool applies.
                        if (gameDateTime > new DateTime(1940, 9, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkIIAsep1940, sqn));
                        if (gameDateTime > new DateTime(1940, 8, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkIIAaug1940, sqn));
                    } break;

                case "HurricaneMkIIb":
                case "HurricaneMkIIb-Late":
                case "HurricaneMkIIbTrop":
                case "HurricaneMkIIbTrop-Late":
                case "HurricaneMkIIc":
                case "HurricaneMkIIc-Late":
                case "HurricaneMkIIc-Trop":
                case "HurricaneMkIIc-Trop-Late":
                case "HurricaneMkIId":
                case "HurricaneMkIId-Trop":
                    {
                        // Ten type variants share one cascade of pools. A game dated on or before
                        // 1 January 1941 gets no serials for them.
                        if (gameDateTime > new DateTime(1943, 9, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkIIBsep1943, sqn));
                        if (gameDateTime > new DateTime(1943, 4, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkIIBapr1943, sqn));
                        if (gameDateTime > new DateTime(1942, 11, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkIIBnov1942, sqn));
                        if (gameDateTime > new DateTime(1942, 3, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkIIBmar1942, sqn));
                        if (gameDateTime > new DateTime(1941, 11, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkIIBnov1941, sqn));
                        if (gameDateTime > new DateTime(1941, 9, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkIIBsep1941, sqn));
                        if (gameDateTime > new DateTime(1941, 7, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkIIBjul1941, sqn));
                        if (gameDateTime > new DateTime(1941, 4, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkIIBapr1941, sqn));
                        if (gameDateTime > new DateTime(1941, 1, 1) && sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(HurrMkIIBjan1941, sqn));
                    } break;

                case "TomahawkMkII":
                case "TomahawkMkII-Late":
                case "TomahawkMkII-Trop":
                case "TomahawkMkII-Late-Trop":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(TomahawkMkII,sqn));
                    } break;

                case "KittyhawkMkIA":
                    {
                        // Kittyhawks draw from a pool chosen by squadron country code rather than
                        // by date.
                        switch (sqn.country) {
                            case "ca": //Canada
                                {
                                    if (sqn.aircrafts.Count < sqn.inventory)
                                        sqn.aircrafts.AddRange(GetRandomSerials(KittyhawkMkIRCAF,sqn));
                                } break;

                            case "au": //Australia
                                {
                                    if (sqn.aircrafts.Count < sqn.inventory)
                                        sqn.aircrafts.AddRange(GetRandomSerials(KittyhawkMkIAUS,sqn));
                                } break;

                            case "nz":
                            case "rz":
                                {
                                    if (sqn.aircrafts.Count < sqn.inventory)
                                        sqn.aircrafts.AddRange(GetRandomSerials(KittyhawkMkINZ,sqn));
                                } break;

                            case "gb": //Great Britain
                            // "gb" and every code not listed above, null included, fall back to
                            // the general Kittyhawk pool.
                            default:
                                {
                                    if (sqn.aircrafts.Count < sqn.inventory)
                                        sqn.aircrafts.AddRange(GetRandomSerials(KittyhawkMkI,sqn));
                                } break;
                        }
                    } break;

                case "MartletMkIII":
                case "MartletMkIII_Trop":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(MartletIII,sqn));
                    } break;

                case "BeaufighterMkIC":
                case "BeaufighterMkIC_Trop":
                case "BeaufighterMkIF":
                case "BeaufighterMkIF_Late":
                case "BeaufighterMkIF_Late_Trop":
                case "BeaufighterMkINF":
                case "BeaufighterMkINF_Late":
                case "BeaufighterMkINF_Late_Trop":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(BeaufighterMkI,sqn));
                    } break;

                case "BlenheimMkI":
                case "BlenheimMkI_Trop":
                case "BlenheimMkIF":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(BlenheimMkI, sqn));
                    } break;


                case "BlenheimMkIV_Trop":
                case "BlenheimMkIV_Late_Trop":
                case "BlenheimMkIVF_Late_Trop":
                case "BlenheimMkIVNF_Late_Trop":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(BlenheimMkIV,sqn));
                    } break;

                case "WellingtonMkIa":
                case "WellingtonMkIa_trop":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(WellingtonMkIa,sqn));
                    } break;

                case "WellingtonMkIc":
                case "WellingtonMkIc_t":
                case "WellingtonMkIc_Late":
                case "WellingtonMkIc_Torpedo":
                case "WellingtonMkIc_trop":
                case "WellingtonMkIc_Late_trop":
                case "WellingtonMkIc_Torpedo_Trop":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(WellingtonMkIc, sqn));
                    } break;

                case "DefiantMkI":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(DefiantMkI,sqn));
                    } break;

                case "AnsonMkI":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(AnsonMkI,sqn));
                    } break;

                case "WalrusMkI":
                case "WalrusMkI_Trop":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(WalrusMkI,sqn));
                    } break;

                case "DH82A":
                case "DH82A-1":
                case "DH82A-2":
                case "DH82A_1940":
                case "DH82A_Trop":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(TigerMoth,sqn));
                    } break;

                case "D520_Serie1":
                case "D520_Serie1_Trop":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(Dewo520,sqn));
                    } break;

                case "Bf-109E-1":
                case "Bf-109E-1B":
                case "Bf-109E-3":
                case "Bf-109E-3B":
                case "Bf-109E-4":
                case "Bf-109E-4_Late":
                case "Bf-109E-4B":
                case "Bf-109E-4B_Late":
                case "Bf-109E-4N":
                case "Bf-109E-4N_Late":
                case "Bf-109E-7":
                case "Bf-109E-7_Trop":
                case "Bf-109E-7N":
                case "Bf-109E-7N_Trop":
                case "Bf-109E-7Z":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(Bf109E, sqn));
                    } break;

                case "Bf-109F-1":
                case "Bf-109F-2":
                case "Bf-109F-2_Late":
                case "Bf-109F-2_Trop":
                case "Bf-109F-4":
                case "Bf-109F-4_Derated":
                case "Bf-109F-4_trop":
                case "Bf-109F-4_trop_Derated":
                case "Bf-109F-4Z":
                case "Bf-109F-4Z_trop":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(Bf109F, sqn));
                    } break;

                case "Bf-110C-2":
                case "Bf-110C-4":
                case "Bf-110C-4Late":
                case "Bf-110C-4B":
                case "Bf-110C-4B_Trop":
                case "Bf-110C-4-NJG":
                case "Bf-110C-4N-NJG_Trop":
                case "Bf-110C-4N":
                case "Bf-110C-6":
                case "Bf-110C-6_Trop":
                case "Bf-110C-7":
                case "Bf-110C-7_Trop":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(Bf110, sqn));
                    } break;

                case "Ju-87B-2":
                case "Ju-87B-2_Trop":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(Ju87B, sqn));
                    } break;

                case "BR-20M":
                case "BR-20M_Trop":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(BR20Cicogna, sqn));
                    } break;

                case "CR42":
                case "CR42_Trop":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(CR42Falco, sqn));
                    } break;

                case "G50":
                case "G50_Trop":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(G50Freccia, sqn));
                    } break;

                case "Macchi-C202-SeriesIII":
                case "Macchi-C202-SeriesIII-AltoQuota":
                case "Macchi-C202-SeriesVII":
                case "Macchi-C202-SeriesVII-AltoQuota":
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(MC202Folgore, sqn));
                    } break;

                // Any type not matched above draws from defaultSerials.
                default:
                    {
                        if (sqn.aircrafts.Count < sqn.inventory)
                            sqn.aircrafts.AddRange(GetRandomSerials(defaultSerials,sqn));
                    } break;
            }
        }

        /// <summary>
        /// Adds aircraft for the whole shortfall (inventory minus current count) straight into
        /// sqn.aircrafts, or adds none at all. Each serial used is removed from PossibleSerials, so
        /// the pool list passed in shrinks.
        /// </summary>
        private List<Aircraft> GetRandomSerials(List<string> PossibleSerials, Squadron sqn)
        {
            // Nothing is ever added to result, so it returns empty and the caller's AddRange adds
            // no aircraft.
            List<Aircraft> result = new List<Aircraft>();
            // When the pool has fewer serials than are missing, nothing is added. UpdateSerials
            // then moves on to the next pool in its cascade, or leaves the roster short. This
            // check also means the pool can never run empty inside the loop below.
            if (PossibleSerials.Count < sqn.inventory - sqn.aircrafts.Count) return result; //not even a bug, it's a feature: player will create a big hackers map :-)

            // A squadron filled from empty gets its own InServiceDate for every aircraft; aircraft
            // added to an existing roster are dated to the current game date.
            DateTime FirstOperationDate = sqn.InServiceDate;
            if (sqn.aircrafts.Count > 0)
                FirstOperationDate = gameDateTime;
            int totalrequired = sqn.inventory - sqn.aircrafts.Count;
            // The walk starts at a random index; rnd.Next(n) returns 0..n-1.
            int i = rnd.Next(PossibleSerials.Count);
            for (int pilotCount = 0; pilotCount < totalrequired; pilotCount++)
            {
                string sNum = PossibleSerials[i];
                Aircraft ac = new Aircraft();
                ac.classAir = sqn.classAir;
                ac.serial = sNum;
                // Removing the serial shifts later entries down one place, so i now points at the
                // entry that followed the one just used.
                PossibleSerials.Remove(sNum);
                ac.InServiceDate = FirstOperationDate;
                ac.skin = DefaultSkins(sqn.classAir, sqn.name);
                bool keepon = true;
                int squadronRunningBorts = 0;
                // Loops over a copy because the loop may insert into sqn.aircrafts, and changing a
                // list while a foreach runs over it throws.
                List<Aircraft> tmpList = new List<Aircraft>();
                tmpList.AddRange(sqn.aircrafts);
                // Looks for the first gap in side numbers, assuming the roster is in ascending
                // bort order starting at 1. The counter counts the aircraft visited; the first
                // aircraft whose bort is larger than that count marks a free number. Example:
                // borts 1, 2, 4 give counts 1, 2, 3; at the third aircraft 4 > 3, so the new
                // aircraft gets bort 3 and goes in at index 2, leaving 1, 2, 3, 4.
                foreach (Aircraft acInSquadron in tmpList)
                    if (keepon)
                        if (acInSquadron.bort > ++squadronRunningBorts)
                        {
                            // The gap number is used as is; nextBort is not advanced for a filled
                            // gap.
                            ac.bort = squadronRunningBorts;
                            sqn.aircrafts.Insert(squadronRunningBorts - 1,ac);
                            // Only the first gap is filled for each new aircraft; later iterations
                            // do nothing.
                            keepon = false;
                        }
                if (keepon)
                {
                    // With no gap, the aircraft takes the next free number and is appended, which
                    // keeps the list in ascending bort order.
                    ac.bort = sqn.nextBort++;
                    sqn.aircrafts.Add(ac);
                }
                // Moves ahead 1 to 4 places (the upper bound of Next is exclusive), on top of the
                // one-place shift the removal already caused.
                i += rnd.Next(1, 5);
                // Near the end the index is clamped to the last serial, so later draws keep taking
                // the tail of the pool. The all-or-nothing check above keeps Count at 1 or more
                // here.
                if (i >= PossibleSerials.Count) i = PossibleSerials.Count - 1;
            }
            return result;
        }

        /// <summary>
        /// Names a radar site from the first airport SortedAirports returns for the point. Some
        /// airport keys map to fixed site names; any other airport gives its own name.
        /// </summary>
        private string ChainHomeRadarName(Point2d pt2d)
        {
            List<Airport> list = SortedAirports(0, pt2d, false);
            // list[0] requires SortedAirports to return at least one airport.
            Airport airport = list[0];
            switch (airport.key)
            {
                case "Sandown":
                    return "Ventnor";

                case "Ford":
                    return "Poling";

                case "Wilmington":
                    return "Pevensey";

                case "Littlestone":
                    return "Rye";

                case "Hawkinge":
                    return "Dover";

                case "Canterbury":
                    return "Wingham";

                case "Eastchurch":
                    return "Dunkirk";

                case "Rochford":
                    return "Canewdon";
                default:
                    return airport.name;
            }
        }

        /// <summary>
        /// Names a port from the first town SortedStationaryPositions returns for the point. Some
        /// keys get fixed names; Gravesend maps to Tilbury docks.
        /// </summary>
        private string PortDockName(Point2d pt2d)
        {
            List<StationaryPos> list = this.SortedStationaryPositions(pt2d, this.Towns);
            switch (list[0].key)
            {
                case "Hastings":
                    return "Port of Hastings";

                case "Dover":
                    return "Port of Dover";

                case "Folkstone":
                    return "Folkstone Port";

                case "Rochford":
                    return "Port of Rochford";

                case "Gravesend":
                    return "Docks of Tilbury";
            }
            // Other towns get the key with underscores turned into spaces plus " Port", e.g.
            // "New_Town" gives "New Town Port".
            return (list[0].key.Replace('_', ' ') + " Port");
        }

        /// <summary>
        /// Same town lookup as PortDockName, returning only the key with underscores turned into
        /// spaces.
        /// </summary>
        private string IndustryTown(Point2d pt2d)
        {
            return this.SortedStationaryPositions(pt2d, this.Towns)[0].key.Replace('_', ' ');
        }

        /// <summary>
        /// Turns a two-letter code into a country name. Null and any unlisted code, such as "nz",
        /// give "Unknown".
        /// </summary>
        private string CountryName(string code)
        {
            if (code != null)
            {
                if (code == "al") return "Allies";
                if (code == "ax") return "Axis";
                if (code == "gb") return "Great Britain";
                if (code == "pl") return "Poland";
                if (code == "cz") return "Czechoslovakia";
                if (code == "ca") return "Canada";
                if (code == "fr") return "France";
                if (code == "de") return "Germany";
                if (code == "it") return "Italy";
                if (code == "au") return "Australia";
                if (code == "sa") return "South Africa";
                if (code == "in") return "India";
                if (code == "cw") return "Commonwealth";
            }
            return "Unknown";
        }

        /// <summary>
        /// Adjective form of the same codes. A null code matches no case and gives "Unknown".
        /// </summary>
        private string CountryOwnership(string code)
        {
            switch (code)
            {
                case "al":
                    return "Allied";
                case "ax":
                    return "Axis";
                case "gb":
                    return "British";
                case "pl":
                    return "Polish";
                case "cz":
                    return "Czech";
                case "ca":
                    return "Canadian";
                case "fr":
                    return "French";
                case "de":
                    return "German";
                case "it":
                    return "Italian";
                case "au":
                    return "Australian";
                case "sa":
                    return "South African";
                case "in":
                    return "Indian";
                case "cw":
                    // "cw" draws a random nationality on each call, which also advances the shared
                    // rnd. Over 0..9: 0 gives Commonwealth (1 in 10), 1-3 give Australian (3 in
                    // 10), 4 gives Indian (1 in 10), and 5-9 give British (5 in 10).
                    switch (rnd.Next(10))
                    {
                        case 0:
                            return "Commonwealth";
                        case 1:
                        case 2:
                        case 3:
                            return "Australian";
                        case 4:
                            return "Indian";
                        default:
                            return "British";
                    }
            }
            return "Unknown";
        }

        /// <summary>
        /// Air force short name for a code; Polish, Czech, Indian and Commonwealth codes all map to
        /// RAF like British.
        /// </summary>
        private string CountryAirforce(string code)
        {
            switch (code)
            {
                case "al":
                    return "Allied";
                case "ax":
                    return "Axis";
                case "gb":
                    return "RAF";
                case "pl":
                    return "RAF";
                case "cz":
                    return "RAF";
                case "ca":
                    return "RCAF";
                case "fr":
                    return "AdA";
                case "de":
                    return "Luftwaffe";
                case "it":
                    return "Regia Ae";
                case "au":
                    return "RAAF";
                case "sa":
                    return "SAAF";
                case "in":
                    return "RAF";
                case "cw":
                    return "RAF";
            }
            return "Unknown";
        }

        /// <summary>
        /// A red side made up of exactly one nation reports that nation's code; an empty or
        /// multi-nation side reports "al".
        /// </summary>
        private string CoalitionRed()
        {
            if (this.ArmyRed.Count == 1)
                return this.ArmyRed[0];
            return "al";
        }

        /// <summary>
        /// The blue counterpart: exactly one nation gives its code, anything else gives "ax".
        /// </summary>
        private string CoalitionBlue()
        {
            if (this.ArmyBlue.Count == 1)
                return this.ArmyBlue[0];
            return "ax";
        }

        /// <summary>
        /// Army 1 is red and army 2 is blue; any other value gives an empty string, which the
        /// country lookups above turn into "Unknown".
        /// </summary>
        private string Coalition(int army)
        {
            switch (army)
            {
                case 1:
                    return this.CoalitionRed();

                case 2:
                    return this.CoalitionBlue();
            }
            return "";
        }

        private void LoadCallsigns(string map)
        {
            // Both lists are cleared first, so a null map or any other map leaves them empty
            // rather than holding the previous map's names.
            RedCallsigns.Clear();
            BlueCallsigns.Clear();
            if (map == null)
            {
                return;
            }
            // Callsigns are loaded only for the three English Channel 1940 maps.
            if (((map != "Land$English_Channel_1940") && (map != "Land$English_Channel_1940_Autumn")) && (map != "Land$English_Channel_1940_Winter"))
            {
                return;
            }
            // Both sides get 36 names, added in array order.
            string[] names = new string[] { "Acorn", "Alert", "Angel", "Apany", "Baffin", "Bearskin", "Caleb", "Caribou", "Charlie", "Cressy", "Dogrose", "Dyson", "Edey", "Fibius", "Freeman", "Forest", "Ganer", "Gannet", "Hydro", "Hawk", "Jacko", "Keta", "Kotel", "Lorag", "Luton", "Mandrel", "Mason", "Miton", "Pansy", "Patin", "Pinetree", "Rabbit", "Radpoe", "Silvo", "Sorbo", "Suncup"};
            foreach (string item in names)
            {
                RedCallsigns.Add(item);
            }
            names = new string[] { "Adler", "Barbarossa", "Bergkristall", "Brutus", "Diamant", "Eskimo", "Falke", "Forelle", "Gabriel", "Globus", "Granit", "Hanseat", "Herold", "Holzauge", "Kakadu", "Kaolin", "Karaja", "Kastel", "Konkorol", "Konsul", "Koralle", "Kurfurst", "Lowe", "Medusa", "Meteor", "Musketier", "Obelisk", "Onyx", "Paladin", "Parzival", "Pluto", "Saturn", "Tannenberg", "Veteran", "Wotan", "Zentrum"};
            foreach (string item in names)
            {
                BlueCallsigns.Add(item);
            }
        }

        /// <summary>
        /// Each row holds key, x, y, field radius and runway count, separated by commas. Every row
        /// adds a new Airport with no check for duplicate keys.
        /// </summary>
        private void ParseAirfields(List<string> AirfieldData)
        {
            Airport airport;
            foreach (string row in AirfieldData)
            {
                // RemoveEmptyEntries drops empty fields, so ",," shifts the later values one place
                // left. A row with fewer than five values throws IndexOutOfRangeException.
                string[] fields = row.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                airport = new Airport(fields[0]);
                // The invariant culture means '.' is always the decimal separator, whatever the
                // machine's locale.
                airport.x = double.Parse(fields[1], NumberFormatInfo.InvariantInfo);
                airport.y = double.Parse(fields[2], NumberFormatInfo.InvariantInfo);

                // The radius may be written with decimals; the cast cuts the fraction off, e.g.
                // "1500.7" gives 1500.
                airport.fieldR = (int)double.Parse(fields[3], NumberFormatInfo.InvariantInfo); //3) Field_R                          int field size radius
                airport.runways = int.Parse(fields[4], NumberFormatInfo.InvariantInfo); //4) Runways                            int number of runways
                this.Airports.Add(airport);
            }
        }

        /// <summary>
        /// Each row holds an airport key and x, y, z. The parking is attached to the airport found
        /// by AirportByKey, so an airport must exist for every key used.
        /// </summary>
        private void ParseParkings(List<string> ParkingData)
        {
            foreach (string row in ParkingData)
            {
                string[] fields = row.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                string key = fields[0];
                Airport airport = this.AirportByKey(key);
                double x = double.Parse(fields[1], NumberFormatInfo.InvariantInfo); //1) X                                        float x position
                double y = double.Parse(fields[2], NumberFormatInfo.InvariantInfo); //2) Y                                        float y position
                double z = double.Parse(fields[3], NumberFormatInfo.InvariantInfo); //3) Z                                        float z position
                // The parking key is the airport key plus that airport's current parking count.
                // For example, the third row for "Ford" becomes "Ford2", so parkings are numbered
                // from 0 in row order. Each parking takes the airport's army.
                StationaryPos pos = new StationaryPos(key + airport.parkings.Count.ToString(), x, y, z, airport.army);
                airport.parkings.Add(pos);
            }
        }

        
    }
}
