/*
 * Places a fixed layout of trenches, anti-tank guns and artillery around pt2d, turned to face the
 * direction from the given town toward that point. Each object gets a unique name from the shared
 * StaticIndex counter, which is increased once per emitted line. Trenches go to misBuildings;
 * guns, ammo, camouflage nets and support vehicles go to misStationary. Gun and vehicle names are
 * also added to targetKeys and to the target list of the side opposing the town's country. All
 * coordinates and headings are written with the invariant culture to two decimals, so a comma
 * never appears as the decimal separator.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Media;
using System.Drawing.Printing;
using Microsoft.Win32;

namespace il2dover
{
	public partial class DynamicMissionForm : Form
	{
		private void CreateArmySite(Point2d pt2d, StationaryPos town)
		{
            // winkel is added to every layout angle below, so the whole position is rotated by the
            // direction calcDir returns from the town toward pt2d.
            double winkel = calcDir(town.Pos2d(), pt2d);
			string atBattery=GetAntiTankAndCountry(town.country);
			string atAmmo="";
			string artBattery="";
			string artShell="";
			string camoNetArt="";
			string camoNetHowitzer="";
			string artTractor="";
			
			// rnd.Next(3) yields 0 to 2, so the ammo composition variant number is 1, 2 or 3.
			atAmmo=" Stationary.Ammo_Vehicles.3_7cm_Pac_36_37_composition" + (1 + rnd.Next(3)) + "_GER1 "+town.country;
			artBattery=GetArtilleryAndCountry(town.country);
			artShell=" Stationary.Ammo_Vehicles.10_5cm_LeFH18_Composition" + (1 + rnd.Next(3)) + "_GER "+town.country;
			camoNetArt=" Stationary.Environment.CamoNetAT "+town.country;
			camoNetHowitzer=" Stationary.Environment.CamoNetHowitizer "+town.country;
			artTractor = GetArtTractorAndCountry(town.country);
			// For these countries the anti-tank ammo uses a different composition and suffix.
			// artShell is built again with the same format, so only its random variant can differ
			// from the default.
			if(town.country=="sk" ||
			   town.country=="rz"||
			   town.country=="pl"||
			   town.country=="us"||
			   town.country=="fr"||
			   town.country=="gb"
			  )
				{
					atAmmo=" Stationary.Ammo_Vehicles.2pdr_AT_composition"+ (1 + rnd.Next(3)) + "_UK1 "+town.country;
					artShell=" Stationary.Ammo_Vehicles.10_5cm_LeFH18_Composition" + (1 + rnd.Next(3)) + "_GER "+town.country;
				}
			
			// Each point lies at a set distance and angle from pt2d, with winkel added to the
			// angle, so the layout keeps its shape when rotated.
			Point2d p1 = calcPos(pt2d,28.09,319.77+winkel);
			Point2d p2 = calcPos(pt2d,28.62,40.27+winkel);
			foreach(Point2d p in new Point2d[]{p1,p2})
			{
				// Each anti-tank emplacement takes four indices: trench, gun, ammo and net. For
				// example, if StaticIndex is 10, the names are Trench10, AT_Gun11, AmmSet12 and
				// CamNet13, and the next pass starts at 14.
				misBuildings.Add("  Trench"+(StaticIndex++)+" "+Trench6d
				                 +" 1  "+p.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)
				                 +" "+p.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)
				                 +" "+(-180-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));
				// This runs after the trench's increment and before the gun's, so the key carries
				// the same index as the AT_Gun line emitted just below. Moving it past that line
				// would record a name that does not exist.
				targetKeys.Add("AT_Gun"+StaticIndex);
				// A country in ArmyRed makes the gun a target for blue, and a country in ArmyBlue
				// makes it a target for red. A country in neither list is added to targetKeys
				// only.
				if (ArmyRed.Contains(town.country))
				{
					BlueTargets.Add("AT_Gun"+StaticIndex);
				}
				if (ArmyBlue.Contains(town.country))
				{
					RedTargets.Add("AT_Gun"+StaticIndex);
				}
				
				// The gun, its ammo and its net share one point and one heading. They differ only
				// in the trailing options, which are passed through as written.
				misStationary.Add("  AT_Gun"+(StaticIndex++)+atBattery+" "
				                  +p.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                  +p.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                  +(90-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" /hstart -0.1/radius_hide 1000");
				misStationary.Add("  AmmSet"+(StaticIndex++)+atAmmo+" "
				                  +p.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                  +p.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                  +(90-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" /hstart -0.1");
				misStationary.Add("  CamNet"+(StaticIndex++)+camoNetArt+" "
				                  +p.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                  +p.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                  +(90-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" /hstart 0.1");
			}
			Point2d p3 = calcPos(pt2d,26.4,184.11+winkel);
			Point2d p4 = calcPos(pt2d,34.82,92.09+winkel);
			foreach(Point2d p in new Point2d[]{p3,p4})
			{
				// Each artillery emplacement takes six indices: trench, gun, net, ammo, support
				// vehicle and a second ammo set.
				misBuildings.Add("  Trench"+(StaticIndex++)+" "+Trench10d
				                 +" 1  "+p.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)
				                 +" "+p.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)
				                 +" "+(90-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));
				// As with the anti-tank guns, the key is built between two increments, so it
				// matches the ARTGun index on the next line.
				targetKeys.Add("ARTGun"+StaticIndex);
				if (ArmyRed.Contains(town.country))
				{
					BlueTargets.Add("ARTGun"+StaticIndex);
				}
				if (ArmyBlue.Contains(town.country))
				{
					RedTargets.Add("ARTGun"+StaticIndex);
				}
				
				misStationary.Add("  ARTGun"+(StaticIndex++)+artBattery+" "
				                  +p.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                  +p.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                  +(90-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" /hstart -1.0/radius_hide 1000");
				misStationary.Add("  CamNet"+(StaticIndex++)+camoNetHowitzer+" "
				                  +p.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                  +p.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                  +(90-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" /hstart 0.1");

				// A distance of -15 puts the supply point 15 units from the gun on the side
				// opposite the winkel direction.
				Point2d p5 = calcPos(p,-15,winkel);
				misStationary.Add("  AmmSet"+(StaticIndex++)+artShell+" "
				                 +p5.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                 +p5.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                 +(90-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));
				// The support vehicle stands at the supply point with heading winkel+180.
				StationaryPos sp = new StationaryPos("support",p5.x,p5.y,(winkel+180), town.army);
				// This key uses the same index that is passed to StationaryVehicle on the line
				// below.
				targetKeys.Add("StatVeh"+StaticIndex);
				if (ArmyRed.Contains(town.country))
				{
					BlueTargets.Add("StatVeh"+StaticIndex);
				}
				if (ArmyBlue.Contains(town.country))
				{
					RedTargets.Add("StatVeh"+StaticIndex);
				}

				// Both ammo sets for this gun are placed at the same supply point p5.
				misStationary.Add(sp.StationaryVehicle(StaticIndex++, artTractor, town.country));
				misStationary.Add("  AmmSet"+(StaticIndex++)+artShell+" "
				                 +p5.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                 +p5.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                 +(90-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));
			}
			// The second artillery pair follows the same six-index pattern. Only its trench
			// heading differs from the first pair: 0-winkel here against 90-winkel there.
			Point2d p6 = calcPos(pt2d,25.06,131.8+winkel);
			Point2d p7 = calcPos(pt2d,45.46,203.55+winkel);
			foreach(Point2d p in new Point2d[]{p6,p7})
			{
				misBuildings.Add("  Trench"+(StaticIndex++)+" "+Trench10d
				                 +" 1  "+p.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)
				                 +" "+p.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)
				                 +" "+(0-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));
				targetKeys.Add("ARTGun"+StaticIndex);
				if (ArmyRed.Contains(town.country))
				{
					BlueTargets.Add("ARTGun"+StaticIndex);
				}
				if (ArmyBlue.Contains(town.country))
				{
					RedTargets.Add("ARTGun"+StaticIndex);
				}
				
				misStationary.Add("  ARTGun"+(StaticIndex++)+artBattery+" "
				                  +p.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                  +p.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                  +(90-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" /hstart -1.0/radius_hide 1000");
				misStationary.Add("  CamNet"+(StaticIndex++)+camoNetHowitzer+" "
				                  +p.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                  +p.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                  +(90-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" /hstart 0.1");

				Point2d p5 = calcPos(p,-15,winkel);
				misStationary.Add("  AmmSet"+(StaticIndex++)+artShell+" "
				                  +p5.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                  +p5.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                  +(90-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));
				StationaryPos sp = new StationaryPos("support",p5.x,p5.y,(winkel+180), town.army);
				targetKeys.Add("StatVeh"+StaticIndex);
				if (ArmyRed.Contains(town.country))
				{
					BlueTargets.Add("StatVeh"+StaticIndex);
				}
				if (ArmyBlue.Contains(town.country))
				{
					RedTargets.Add("StatVeh"+StaticIndex);
				}

				misStationary.Add(sp.StationaryVehicle(StaticIndex++, artTractor, town.country));
				misStationary.Add("  AmmSet"+(StaticIndex++)+artShell+" "
				                 +p5.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                 +p5.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)+" "
				                 +(90-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));
			}
			
			// The single trenches that follow get no target entries, and each uses one index.
			Point2d p8 = calcPos(pt2d,20.29,243.42+winkel);
			misBuildings.Add("  Trench"+(StaticIndex++)+" "+Trench25m
			                 +" 1  "+p8.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)
			                 +" "+p8.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)
			                 +" "+(0-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));

			Point2d p9 = calcPos(pt2d,8.47,0.88+winkel);
			misBuildings.Add("  Trench"+(StaticIndex++)+" "+Trench25m
			                 +" 1  "+p9.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)
			                 +" "+p9.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)
			                 +" "+(-90-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));
			
			Point2d p10 = calcPos(pt2d,20.34,65.33+winkel);
			misBuildings.Add("  Trench"+(StaticIndex++)+" "+TrenchT
			                 +" 1  "+p10.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)
			                 +" "+p10.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)
			                 +" "+(0-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));
			
			// Three TrenchT pieces share the heading -180-winkel. They end the layout, leaving
			// StaticIndex at the next free value for later placements.
			Point2d p11 = calcPos(pt2d,32.02,214.59+winkel);
			Point2d p12 = calcPos(pt2d,18.62,93.85+winkel);
			Point2d p13 = calcPos(pt2d,20.04,294.9+winkel);
			foreach(Point2d p in new Point2d[]{p11,p12,p13})
			{
				misBuildings.Add("  Trench"+(StaticIndex++)+" "+TrenchT
				                 +" 1  "+p.x.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)
				                 +" "+p.y.ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo)
				                 +" "+(-180-winkel).ToString("F2", System.Globalization.NumberFormatInfo.InvariantInfo));
			}
		}
		
	}
}
