/*
 * Builds one anti-aircraft site around pt2d as text lines appended to misStationary and
 * misBuildings, using a fixed pattern of offsets and headings that all turn with the heading
 * between the town and pt2d. The town's country code picks the gun types and, for the two listed
 * groups of countries, adds a ring of four support items. Each gun name also goes into the target
 * list of the opposing army, and into targetKeys when isTarget is set. StaticIndex numbers
 * supports and trenches together and AAAIndex numbers guns, so both counters keep counting up
 * across calls. Each call adds six guns and twelve trenches.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

namespace il2dover
{
    public partial class DynamicMissionForm : System.Windows.Forms.Form
    {
        
        private void CreateAAASite(Point2d pt2d, StationaryPos town, bool isTarget)
        {
            // Every offset and heading below is measured from dir, so the whole layout rotates as
            // one piece with it.
            Double dir = calcDir(town.Pos2d(), pt2d);

            bool threeInch = (rnd.Next(100) < 50);//50% chance
            // att is the light gun placed at pt12 and pt13. It stays the 20 mm Flak 38 unless the
            // first case group replaces it.
            string att = " Artillery.20_mm_Flak_38 " + town.country;
            string ammo = " Stationary.Ammo_Vehicles.2cmFlack38_composition";
            // 1 + rnd.Next(3) gives a composition suffix of 1, 2 or 3.
            string ammo2 = ammo + (1 + rnd.Next(3)) + " " + town.country;
            string batt = att;
            string ammob = ammo;
            string ammob2 = ammo2;
            string heavyGun = batt;
            string ammoHeavy = ammob;
            string ammoHeavy2 = ammob2;
            heavyGun = " Artillery.Flak37 " + town.country;
            // Italy keeps this heavy gun because the branch that handles "it" below never
            // reassigns heavyGun.
            if (town.country.Equals("it")) heavyGun = " Artillery.3_inch_20_CWT_QF_Mk_I_StandAlone it";
            ammoHeavy2 = " Stationary.Ammo_Vehicles.8_8cm_Flak18_composition" + (1 + rnd.Next(3)) + "_GER1 " + town.country;

            string[] StationaryGenArray;
            string[] gsStationary;

            int counter = 0;
            // pt2a is calcPos at distance -5 along dir. Both case groups place their support ring
            // around this point rather than around pt2d.
            Point2d pt2a = calcPos(pt2d, -5, dir);

            // A country code in neither group gets no support items and keeps the 20 mm light gun
            // and the Flak37 heavy gun set above.
            switch (town.country)
            {
                case "sk":
                case "rz":
                case "pl":
                case "us":
                case "fr":
                case "gb"://uk Bofors or 3 inch & 3.7 inch & KDO & P150 SearchLight
                    {
                        if (threeInch)
                        {
                            // rnd.Next(100) returns 0 to 99, so values 0 to 49 choose the 3-inch
                            // gun and 50 to 99 choose the Bofors.
                            batt = " Artillery.3_inch_20_CWT_QF_Mk_I_StandAlone " + town.country;
                        }
                        else
                        {
                            batt = " Artillery.Bofors_StandAlone " + town.country;
                        }
                        att = batt;
                        ammob = " Stationary.Ammo_Vehicles.40mm_Bofors_composition" + (1 + rnd.Next(3)) + "_UK1 " + town.country;
                        if (threeInch)
                        {
                            ammob2 = " Stationary.Ammo_Vehicles.3inch_QF_AA_composition" + (1 + rnd.Next(3)) + "_UK1 " + town.country;
                        }
                        // The country suffix of this heavy gun is written as gb, whatever
                        // town.country is, while the other lines in this group append
                        // town.country.
                        heavyGun = " Artillery.3_7_inch_QF_Mk_I gb";
                        ammoHeavy = " Stationary.Ammo_Vehicles.3_7inch_QF_AA_composition" + (1 + rnd.Next(3)) + "_UK1 " + town.country;
                        StationaryGenArray = new string[] 
                    {
                        " Stationary.Environment.JP3_Generator_15_KW_UK1 " + town.country,
                        " Searchlight.150_cm_SearchLight_UK1 " + town.country,
                        " Stationary.Environment.HeightFinder_UK1 " + town.country,
                        " Stationary.Environment.Predictor " + town.country,
                    };

                        foreach (string genString in StationaryGenArray)
                        {
                            // counter starts at 0 and rises once per item. For dir = 30 the four
                            // items sit at 30, 120, 210 and 300 degrees, at radius 5 from pt2a.
                            Point2d pt2Gen = calcPos(pt2a, 5, dir + 90 * counter++);
                            // F2 with the invariant culture always writes two decimals with a
                            // period, whatever the machine's locale is. The heading 90 - dir turns
                            // dir = 30 into "60.00". Support names draw on the same StaticIndex as
                            // the trenches.
                            misStationary.Add("  Support" + (StaticIndex++) + genString + " " + pt2Gen.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + pt2Gen.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + (90 - dir).ToString("F2", NumberFormatInfo.InvariantInfo) + " /timeout 0/radius_hide 0");
                        }
                    }
                    break;
                case "ro":
                case "hu":
                case "fi":
                case "ja":
                case "it":
                case "de"://G KDO & G SearchLight
                    {
                        gsStationary = new string[] 
                                {
                                    "  Stationary.Environment.Maschinensatz_15_KW_GER1 " + town.country,
                                    "  Searchlight.150_cm_Flakscheinwerfer_GER1 " + town.country,
                                    "  Stationary.Environment.Em_4m_R(H)34_GER1 " + town.country,
                                    "  Stationary.Environment.Kdo_Hi_Ger35_GER1 " + town.country,
                                };
                        foreach (string s in gsStationary)
                        {
                            // These sit at right angles to each other from pt2a at radius 8, turned
                            // by dir like the rest of the site.
                            Point2d gen = calcPos(pt2a, 8, dir + 90 * counter++);
                            misStationary.Add("  Support" + (StaticIndex++) + s + " " + gen.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + gen.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + (90 - dir).ToString("F2", NumberFormatInfo.InvariantInfo) + " /timeout 0/radius_hide 0");
                        }
                    }
                    break;
            }
            // The two light guns sit about 28 units out, roughly 40 degrees either side of dir,
            // since 319.77 is -40.23.
            Point2d pt12 = calcPos(pt2d, 28.09, 319.77 + dir);
            Point2d pt13 = calcPos(pt2d, 28.62, 40.27 + dir);

            foreach (Point2d ptr in new Point2d[] { pt12, pt13 })
            {
                // Each gun gets its own trench at the same point, with heading -180 - dir. For dir
                // = 30 that is "-210.00".
                misBuildings.Add("  Trench" + (StaticIndex++) + " " + Trench6d + " 1  " + ptr.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + ptr.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + (0 - 180 - dir).ToString("F2", NumberFormatInfo.InvariantInfo));
                if (isTarget)
                {
                    // The key is built from AAAIndex before the increment on the misStationary
                    // line. Because of that, every list receives the same name as the gun written
                    // below it. Building the key after the increment would name the next gun.
                    targetKeys.Add("AAAGun" + AAAIndex);
                }
                if (ArmyRed.Contains(town.country))
                {
                    // A gun from a red-army country is listed in BlueTargets and one from a
                    // blue-army country in RedTargets. A country in neither army is added to
                    // neither list.
                    BlueTargets.Add("AAAGun" + AAAIndex);
                }
                if (ArmyBlue.Contains(town.country))
                {
                    RedTargets.Add("AAAGun" + AAAIndex);
                }
                // The light guns use /hstart -0.1, where the heavy guns below use -1.0.
                misStationary.Add("  AAAGun" + (AAAIndex++) + att + " " + ptr.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + ptr.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + (90 - dir).ToString("F2", NumberFormatInfo.InvariantInfo) + " /hstart -0.1");
            }
            // These four heavy guns, two here and two below, use heavyGun and a different
            // /hstart value than the light guns.
            Point2d ptd1 = calcPos(pt2d, 26.4, 184.11 + dir);
            Point2d ptd2 = calcPos(pt2d, 34.82, 92.09 + dir);

            foreach (Point2d pta in new Point2d[] { ptd1, ptd2 })
            {
                // These trenches use heading 90 - dir. The trenches of the next pair use 0 - dir.
                misBuildings.Add("  Trench" + (StaticIndex++) + " " + Trench10d + " 1  " + pta.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + pta.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + (90 - dir).ToString("F2", NumberFormatInfo.InvariantInfo));
                if (isTarget)
                {
                    targetKeys.Add("AAAGun" + AAAIndex);
                }
                if (ArmyRed.Contains(town.country))
                {
                    BlueTargets.Add("AAAGun" + AAAIndex);
                }
                if (ArmyBlue.Contains(town.country))
                {
                    RedTargets.Add("AAAGun" + AAAIndex);
                }
                misStationary.Add("  AAAGun" + (AAAIndex++) + heavyGun + " " + pta.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + pta.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + (90 - dir).ToString("F2", NumberFormatInfo.InvariantInfo) + " /hstart -1.0");
            }
            Point2d pt14 = calcPos(pt2d, 25.06, 131.8 + dir);
            Point2d pt15 = calcPos(pt2d, 45.46, 203.55 + dir);

            foreach (Point2d ptb in new Point2d[] { pt14, pt15 })
            {
                // Same trench type and gun as the pair above. Only the offsets and the trench
                // heading 0 - dir differ.
                misBuildings.Add("  Trench" + (StaticIndex++) + " " + Trench10d + " 1  " + ptb.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + ptb.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + (0 - dir).ToString("F2", NumberFormatInfo.InvariantInfo));
                if (isTarget)
                {
                    targetKeys.Add("AAAGun" + AAAIndex);
                }
                if (ArmyRed.Contains(town.country))
                {
                    BlueTargets.Add("AAAGun" + AAAIndex);
                }
                if (ArmyBlue.Contains(town.country))
                {
                    RedTargets.Add("AAAGun" + AAAIndex);
                }
                misStationary.Add("  AAAGun" + (AAAIndex++) + heavyGun + " " + ptb.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + ptb.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + (90 - dir).ToString("F2", NumberFormatInfo.InvariantInfo) + " /hstart -1.0");
            }
            // From here on, only trenches are placed and no guns: two Trench25m at pt16 and pt17,
            // then four TrenchT at pt18 through pt21.
            Point2d pt16 = calcPos(pt2d, 20.29, 243.42 + dir);

            misBuildings.Add("  Trench" + (StaticIndex++) + " " + Trench25m + " 1  " + pt16.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + pt16.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + (0 - dir).ToString("F2", NumberFormatInfo.InvariantInfo));
            Point2d pt17 = calcPos(pt2d, 8.47, 0.88 + dir);

            // This trench alone uses -90 - dir. For dir = 30 that is "-120.00", a quarter turn
            // from the 0 - dir of pt16.
            misBuildings.Add("  Trench" + (StaticIndex++) + " " + Trench25m + " 1  " + pt17.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + pt17.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + (-90 - dir).ToString("F2", NumberFormatInfo.InvariantInfo));
            Point2d pt18 = calcPos(pt2d, 20.34, 65.33 + dir);

            misBuildings.Add("  Trench" + (StaticIndex++) + " " + TrenchT + " 1  " + pt18.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + pt18.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + (0 - dir).ToString("F2", NumberFormatInfo.InvariantInfo));
            Point2d pt19 = calcPos(pt2d, 32.02, 214.59 + dir);
            Point2d pt20 = calcPos(pt2d, 18.62, 93.85 + dir);
            Point2d pt21 = calcPos(pt2d, 20.04, 294.9 + dir);

            // These three TrenchT all share heading -180 - dir, opposite to the 0 - dir of the
            // TrenchT at pt18.
            foreach (Point2d ptc in new Point2d[] { pt19, pt20, pt21 })
            {
                misBuildings.Add("  Trench" + (StaticIndex++) + " " + TrenchT + " 1  " + ptc.x.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + ptc.y.ToString("F2", NumberFormatInfo.InvariantInfo) + " " + (0 - 180 - dir).ToString("F2", NumberFormatInfo.InvariantInfo));
            }
        }
    }
}
