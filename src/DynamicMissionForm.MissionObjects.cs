/*
 * Holds the data model for a generated campaign mission: squadrons and their virtual aircraft, air
 * groups with waypoints, airports, map markers, stationary objects, fleets and ships, with the
 * code that turns each into text. Squadron, Aircraft and MissionMarker round-trip through
 * comma-separated records: iniLine writes the fields in order, and the string[] constructor reads
 * them back from index 1 on, so index 0 is left to whoever splits the record. The other output
 * methods build space-separated mission lines, with numbers formatted in the invariant culture so
 * the decimal separator is always a dot. Objects point at each other: a Squadron at its Airport
 * through SetAirfield, an AirGroup at its Squadron and escort, a NavalFleet at its StationaryPos.
 * Positions are handed around as Point2d values for distance checks.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;

namespace il2dover
{
	/// <summary>
	/// This tool for creation of a Battle of Britain dynamic campaign mission file.
	/// </summary>
	public partial class DynamicMissionForm : Form
	{
		/// <summary>
		/// Plain 2D map position; each Pos2d method below returns a new one, so changing it never
		/// moves the object it came from.
		/// </summary>
		internal class Point2d
		{
			internal double x, y;

			/// <summary>
			/// Euclidean distance, for example (0,0) to (3,4) gives 5. The argument is passed by
			/// ref but is only read.
			/// </summary>
			internal double distance(ref Point2d pt2d)
			{
				return Math.Sqrt(Math.Pow(this.x-pt2d.x,2) + Math.Pow(this.y-pt2d.y,2));
			}
			
			internal Point2d(double x, double y)
			{
				this.x = x;
				this.y = y;
			}
		}
		
		/// <summary>
		/// One of the virtual aircrafts assigned to each squadron object. The number assigned to each squadron is dictated by TOE in each mission template.
		/// </summary>
		internal class Aircraft
		{
			internal string classAir;
			internal DateTime InServiceDate;
			internal int bort;

			internal string iniLine()
			{
				// The month is padded to two digits, so the date is written as yyyy-MM. The
				// constructor depends on that width when it reads it back.
				return classAir+","+bort+","+serial+","+skin+","+InServiceDate.Year+"-"+InServiceDate.Month.ToString("00")+","+key;
			}

			internal string key = "";
			internal string serial = "";
			internal string skin = "";

			internal Aircraft()
			{
			}

			/// <summary>
			/// fields[0] is skipped. fields[5] must be in yyyy-MM form: characters 0 to 3 give the
			/// year and 5 to 6 the month, and the day is always set to 1. A shorter or non-numeric
			/// value throws while parsing.
			/// </summary>
			internal Aircraft(string[] fields)
			{
				classAir = fields[1];
				bort = int.Parse(fields[2]);
				serial = fields[3];
				skin = fields[4];
				InServiceDate = new DateTime(int.Parse(fields[5].Substring(0,4)), int.Parse(fields[5].Substring(5,2)), 1);
				key = fields[6];
			}
		}
		/// <summary>
		/// Squadron object. All squadrons can be moved between airfields.
		/// </summary>
		internal class Squadron
		{
			internal string 	id, key, name; 
			internal string		gruppe = "";
			
			internal string 	airportKey = "", carrier = "", skin = "";
			internal string 	classAir = "";
			internal DateTime 	InServiceDate;
			internal bool 		active;
			internal int 		army;
			internal double 	x, y;
			/// <summary>
			/// inventory and TOEmax start at 15, but both constructors call ParseKey, which sets
			/// TOEmax to whatever inventory holds at that point.
			/// </summary>
			internal int 		startAlt, flights, inventory = 15, TOEmax = 15, inAirgroup, nextBort = 1;
			internal double 	maxSpeed;
			internal int 		turnsToArrive, turnsToWithdraw;
			internal int 		maxProd;
			internal bool 		noMark, isRecon;
			internal PlaneType 	type;
			internal Skill 		skill = Skill.Average;
			
			internal string 	country = "";
			internal Airport 	Airfield;
			internal List <Aircraft> aircrafts = new List<Aircraft>();
			
			internal Point2d Pos2d()
			{
				return new Point2d(this.x, this.y);
			}

			/// <summary>
			/// Writes eight fields: id, airport key, class, skill enum name, carrier, skin,
			/// inventory, next bort. The string[] constructor reads them back in the same order
			/// from fields[1].
			/// </summary>
			internal string iniLine()
			{
				return id + "," + airportKey + "," + classAir + "," + skill
						+ "," + carrier + "," + skin + "," + inventory + "," + nextBort;
			}

			internal Squadron(string[] fields, bool isTobruk)
			{
				int i=1;
				id = fields[i++];
				// Keeps the id up to and including its last dot plus one more character, so
				// "X_Early.01" gives the key "X_Early.0". With no dot, LastIndexOf returns -1 and
				// only the first character is kept.
				key = id.Substring(0,id.LastIndexOf('.')+2);
				army = 2;   // as in the other constructor, unless ParseKey finds another side
				// ParseKey runs before inventory is read from the record. The record's inventory
				// then overrides ParseKey's default, but TOEmax keeps the default for the unit
				// type.
				ParseKey(key, isTobruk);
				airportKey = fields[i++];
				classAir = fields[i++];
				// Enum.Parse accepts the names that Skill.ToString writes in iniLine. An unknown
				// name throws.
				skill = (Skill)Enum.Parse(typeof(Skill),fields[i++]);
				carrier = fields[i++];
				skin = fields[i++];
				inventory = int.Parse(fields[i++]);
				nextBort = int.Parse(fields[i++]);
				
			}
			
			/// <summary>
			/// Builds the display name, army, country and default inventory from the squadron key.
			/// The if blocks run one after another on the rewritten shortName, so a later test sees
			/// the already-shortened text. Squadrons that match no pattern keep army and inventory
			/// from the constructor and get the key with underscores as spaces for a name.
			/// </summary>
			internal void ParseKey (string shortName, bool isTobruk)
			{
				int i;
				
				if (shortName.Contains("RAF_"))
				{
					army = 1;
					country = "gb";
					// i is the position of "RAF_". The cut at i+6 skips those four characters plus
					// two more, for example "BoB_RAF_F_111Sqn_Early.0" → "111Sqn" → "RAF 111 Sqn"
					// after the space is inserted before the last three characters.
					i = shortName.IndexOf("RAF_");
					// The suffix after the last dot is removed first, so the "_Early" and "_Late"
					// markers become the end of the string and can be cut off with everything
					// after them.
					shortName = shortName.Substring(0,shortName.LastIndexOf('.'));
					if (shortName.Contains("_Early"))
					{
						shortName = shortName.Substring(0,shortName.IndexOf("_Early"));	
					}
					if (shortName.Contains("_Late"))
					{
						shortName = shortName.Substring(0,shortName.IndexOf("_Late"));
					}
					shortName = shortName.Substring(i+6);
					shortName = shortName.Equals("85Sqn") && isTobruk ? "RAN 805 Sqn" : "RAF " + shortName.Insert(shortName.Length-3," ");
					inventory = 16;
				}
				if (shortName.Contains("RAAF_"))
				{
					army = 1;
					country = "gb";
					i = shortName.IndexOf("RAAF_");
					shortName = shortName.Substring(0,shortName.LastIndexOf('.'));
					shortName = shortName.Substring(i+7);
					shortName = "RAAF " + shortName.Insert(shortName.Length-3," ");
					inventory = 16;
				}
				// "USAAF_" contains "SAAF_", so the SAAF branch is placed under else. That way a
				// USAAF key is not also treated as South African.
				if (shortName.Contains("USAAF_"))
				{
					army = 1;
					country = "us";
					i = shortName.IndexOf("USAAF_");
					shortName = shortName.Substring(0,shortName.LastIndexOf('.'));
					shortName = shortName.Substring(i+8);
					shortName = "USAAF " + shortName.Insert(shortName.Length-3," ");
					inventory = 16;
				}
				else
				if (shortName.Contains("SAAF_"))
				{
					army = 1;
					country = "gb";
					i = shortName.IndexOf("SAAF_");
					shortName = shortName.Substring(0,shortName.LastIndexOf('.'));
					shortName = shortName.Substring(i+7);
					shortName = "SAAF " + shortName.Insert(shortName.Length-3," ");
					inventory = 16;
				}
				if (shortName.Contains("_GCI"))
				{
					army = 1;
					country = "fr";
					// Only the two listed keys get a French unit name. Any other _GCI key keeps
					// its key text, which is turned into the name with underscores as spaces.
					switch (shortName)
					{
					case "tobruk:Channel_AA_GCI3_SPA88.0":
						shortName = "GC I/3 1.Escadrille";
						break;
					case "tobruk:Channel_AA_GCI3_SPA69.0":
						shortName = "GC I/3 2.Escadrille";
						break;
					}
					inventory = 16;
				}
				if (shortName.Contains("LW_"))
				{
					// These tests run in sequence, and a later match overrides an earlier one. An
					// "LW_ErprGr210F" key first gets 24 from the ErprGr210 test and ends with 12.
					// A key containing both "LW_JG" and "Stab" ends with 5.
					country = "de";
					if (shortName.Contains("LW_KG")) inventory = 9;
					if (shortName.Contains("LW_JG")) inventory = 12;
					if (shortName.Contains("LW_ZG")) inventory = 12;
					if (shortName.Contains("Stab"))  inventory = 5;
					if (shortName.Contains("LW_Auf")) inventory = 4;
					if (shortName.Contains("LW_ErprGr210")) inventory = 24;
					if (shortName.Contains("LW_ErprGr210F")) inventory = 12;
					if (shortName.Contains("LW_LG2_I")) inventory = 12;
					if (shortName.Contains("LW_LG2_II")) inventory = 12;
					if (shortName.Contains("LW_LG1_")) inventory = 9;
					if (shortName.Contains("LW_StG")) inventory = 9;
					i = shortName.IndexOf("LW_");
					int RomanNumber = 1;
					// The text from the last underscore picks the Staffel number. For example
					// "_II.1" gives 4, and a suffix that is not listed (such as "_I.1") stays at
					// 1. The three ErprGr210 cases and the AufklGr case rewrite shortName to add
					// an underscore before the unit part, so the split at the first '_' below has
					// a separator.
					switch (shortName.Substring(shortName.LastIndexOf('_')))
					{
					case "_I.2": RomanNumber = 2; break;
					case "_I.3": RomanNumber = 3; break;
					case "_II.1": RomanNumber = 4; break;
					case "_II.2": RomanNumber = 5; break;
					case "_II.3": RomanNumber = 6; break;
					case "_III.1": RomanNumber = 7; break;
					case "_III.2": RomanNumber = 8; break;
					case "_III.3": RomanNumber = 9; break;
					case "_IV.1": RomanNumber = 10; break;
					case "_IV.2": RomanNumber = 11; break;
					case "_IV.3": RomanNumber = 12; break;
					case "_V.1": RomanNumber = 13; break;
					case "_V.2": RomanNumber = 14; break;
					case "_V.3": RomanNumber = 15; break;
					case "_10.0": RomanNumber = 10; break;
					case "_11.0": RomanNumber = 11; break;
					case "_12.0": RomanNumber = 12; break;
					case "_13.0": RomanNumber = 13; break;
					case "_14.0": RomanNumber = 14; break;
					case "_15.0": RomanNumber = 15; break;
					case "_AufklGr10.0": RomanNumber = 10; shortName = "BoB_LW_AufklGr_10.0"; break;
					case "_ErprGr210.1": shortName = "BoB_LW_ErprGr210_.1"; break;
					case "_ErprGr210.2": shortName = "BoB_LW_ErprGr210_.2"; RomanNumber = 2; break;
					case "_ErprGr210.3": shortName = "BoB_LW_ErprGr210_.3"; RomanNumber = 3; break;
					}
					// Trace for "BoB_LW_JG26_II.1": with the dot part removed this is
					// "BoB_LW_JG26_II". Cutting after "LW_" gives "JG26_II", and the result is
					// "4./JG26".
					shortName = shortName.Substring(0,shortName.LastIndexOf('.'));
					shortName = shortName.Substring(i+3);						
					shortName = RomanNumber.ToString() + "./" + shortName.Substring(0,shortName.IndexOf('_'));
				}
				if (shortName.Contains("RA_"))
				{
					country = "it";
					inventory = 9;
					// Keeps only the last underscore-separated part before the dot and expands
					// "Sq", so "..._85Sq.0" becomes "85 Squadriglie".
					shortName = shortName.Substring(0,shortName.LastIndexOf('.'));
					shortName = shortName.Substring(shortName.LastIndexOf('_')+1);
					shortName = shortName.Replace("Sq"," Squadriglie");
				}
				name = shortName.Replace('_',' ');
				// TOEmax records the default strength from the key. The record constructor may set
				// inventory to a different value afterwards.
				TOEmax = inventory;
			}
			
			/// <summary>
			/// Builds a new squadron from its id alone. The army defaults to 2 and the inventory to
			/// 12, and ParseKey changes them when the key matches a known air force. gruppe keeps
			/// the shortened key.
			/// </summary>
			internal Squadron(string id, bool isTobruk)
			{
				this.id = id;
				key = id.Substring(0,id.LastIndexOf('.')+2);
				gruppe = key;
				army = 2;
				inventory = 12;
				// The recon flag is set only from the key text: any key containing "AF_R_" or
				// "Aufkl".
				isRecon = ((key.Contains("AF_R_") || key.Contains("Aufkl")) == true);
				ParseKey(key, isTobruk);
			}
			
			/// <summary>
			/// Copies the airfield's position, start altitude and key. The squadron's own x, y and
			/// airportKey, which iniLine writes, therefore match the airfield at the time of the
			/// call and do not follow later changes to it.
			/// </summary>
			internal void SetAirfield(Airport ap)
			{
				this.Airfield = ap;
				x = ap.x;
				y = ap.y;
				startAlt = ap.startAlt;
				airportKey = ap.key;
			}
			
			/// <summary>
			/// Puts the squadron in the "no airfield" state: a null reference, a zero position and
			/// altitude, and an empty airportKey. iniLine then writes an empty airport field.
			/// </summary>
			internal void ClearAirfield()
			{
				Airfield = null;
				x = 0;
				y = 0;
				startAlt = 0;
				airportKey = "";
			}
			
			internal int CruiseSpeed()
			{
				// 75 percent of maxSpeed, cut down to a whole number: 400 gives 300, and 333 gives
				// 249 (from 249.75).
				return (int)(maxSpeed*0.75);
			}

			/// <summary>
			/// Orders squadrons by display name using string.CompareTo, which compares by the
			/// current culture. A null argument sorts before this squadron.
			/// </summary>
			public int CompareTo(Squadron comparePart)
			{
				
                // A null value means that this object is greater.
                if (comparePart == null)
                {
                    return 1;
                }
                else return name.CompareTo(comparePart.name);
			}
		}

		internal class AirGroup
		{
			internal string 	key;
			internal string flight0 = "", flight1 = "", flight2 = "", flight3 = "";
			internal string classAir = "", formation = "", callSign = "", fuel = "100", weapons = "1";
			internal List <string> Belt = new List <string>();
			internal string detonator = "", scramble = "", skill = "", setOnPark = "", spawnFromScript = "", aging = "", briefing = "Mission", markingsOn = "", mission = "";
			internal int    planes;
			internal List <string> 	serials = new List <string>(), skins = new List <string>(), weatherings = new List<string>();
			
			internal List <Waypoint> waypoints = new List <Waypoint>();
			internal Point2d target2d;
			internal Squadron OwnerSquadron;
			internal AirGroup escort;
			
			/// <summary>
			/// Straight-line distance from the first waypoint to the target. It is 0 when no target
			/// is set. With a target set, the waypoint list must not be empty.
			/// </summary>
			internal double FlightDistance()
			{
				if (this.target2d != null)
				{
					return this.waypoints[0].Pos2d().distance(ref target2d);
				}
				else return 0.0;
			}
			
			/// <summary>
			/// Sets skill to one of four strings of eight space-separated values, chosen by
			/// aircraft class. Any class not listed gets the basic fighter string. The Set* level
			/// methods below work on these strings.
			/// </summary>
			internal void SetDefaultSkill()
			{
				string skillBasicFighter = "1 0.26 0.26 0.35 0.89 0.99 0.47 0.47";
				string skillZerstorers 	 = "1 0.26 0.52 0.30 0.89 0.99 0.57 0.57";
				string skillTacBomber 	 = "1 0.26 0.52 0.40 0.89 0.99 0.57 0.89";
				string skillTBC			 = "1 0.26 0.75 0.25 0.89 0.99 0.57 0.89";

				switch (this.classAir)
				{
					// BoB Single Engine Fighters
					case "HurricaneMkI_dH5-20"		:
					case "HurricaneMkI_dH5-20_100oct"	:
					case "HurricaneMkI"				:
					case "HurricaneMkI_100oct"		:
					case "HurricaneMkI_FB" 			:
					case "HurricaneMkI_100oct-NF"	:
					case "SpitfireMkI"				:
					case "SpitfireMkI_100oct"			:
					case "SpitfireMkIa"				:
					case "SpitfireMkIa_100oct"			:
					case "SpitfireMkIIa" 				:
					case "GladiatorMkII" 				: this.skill = skillBasicFighter; break;	
					// BoB Medium Bombers
					case "BlenheimMkI"				:	
					case "BlenheimMkIV"				:
					case "BlenheimMkIV_Late" 		:  this.skill = skillTBC; break;
					// BoB Heavy Bombers
					case "BlenheimMkIF"				:	
					case "BlenheimMkINF"			:	
					case "BlenheimMkIVF"			:	
					case "BlenheimMkIVF_Late"		:	
					case "BlenheimMkIVNF"			:	
					case "BlenheimMkIVNF_Late" 		:  this.skill = skillZerstorers; break;
					// BoB Torpedo Bombers
					case "WellingtonMkIc" 				: this.skill = skillTBC; break;	
					// BoB Light Bombers
					case "WalrusMkI"						: this.skill = skillTBC; break;	
					// BoB Reconaissance
					case "SunderlandMkI" 					: this.skill = skillTBC; break;	
					// BoB Zerstorers
					case "BeaufighterMkIF"				:	
					case "BeaufighterMkINF" 			:	this.skill = skillZerstorers; break;	
					// BoB Naggen Bomber
					case "AnsonMkI"						: this.skill = skillTBC; break;	
					// BoB Night Fighters (seriously?)
					case "DefiantMkI" 				: this.skill = skillZerstorers; break;	
					// Advanced Trainers	
					case "DH82A"					:
					case "DH82A-1" 					:
					case "DH82A-2"					:	
					case "DH82A_1940" 				: this.skill = skillZerstorers; break;
					// BoB Training
					case "Bf-108B-2" 					: this.skill = skillZerstorers; break;
					// BoB German Single Engine Fighters
					case "Bf-109E-1" 					:
					case "Bf-109E-1B" 				:
					case "Bf-109E-3"					:
					case "Bf-109E-3B" 				:
					case "Bf-109E-4"					:	
					case "Bf-109E-4_Late"			:
					case "Bf-109E-4B" 				:
					case "Bf-109E-4B_Late"			:
					case "Bf-109E-4N" 				:
				 	case "Bf-109E-4N_Late"			: this.skill = skillBasicFighter; break;
					// BoB German Zerstorers
					case "Bf-110C-2"				:
					case "Bf-110C-4"				:
					case "Bf-110C-4B"				:
					case "Bf-110C-4-NJG"			:
					case "Bf-110C-4N"				:
					case "Bf-110C-4Late"			:	
					case "Bf-110C-6" 				:	
					case "Bf-110C-7" 					: this.skill = skillZerstorers; break;	
					// BoB German Float Reconaissance
					case "He-115B-2" 					: this.skill = skillTBC; break;	
					// BoB German Dive Bombers
					case "Ju-87B-2" 					: this.skill = skillTacBomber; break;	
					// BoB German Medium Bombers
					case "Do-17Z-1"				:
					case "Do-17Z-2"				:
					case "Do-215B-1"			:
					case "Ju-88A-1" 				: this.skill = skillTBC; break;	
					// BoB German Heavy Bombers
					case "He-111P-2"				:
					case "He-111H-2" 				: this.skill = skillTBC; break;	
					// BoB Italian Single Engine Fighters
					case "CR42"						:	
					case "G50" 					: this.skill = skillBasicFighter; break;	
					// BoB Italian Twin Engine Heavy Bomber
					case "BR-20M" 					: this.skill = skillTBC; break;	
					// BoB German Transport
					case "FW-200C-1" 					: this.skill = skillTBC; break;	
					default							: this.skill = skillBasicFighter; break;

				}
			}
			
			/// <summary>
			/// Overwrites values 1 to 4, 6 and 7 and keeps values 0 and 5 from the current string.
			/// The basic fighter string becomes "1 0.1 0.1 0.2 0.25 0.99 0.15 0.15". skill must
			/// already hold at least eight values; with the initial empty string, the writes go
			/// past the end of the array and throw.
			/// </summary>
			internal void SetRookie()
			{
					string[] fields = skill.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
					fields[1] = "0.1";
					fields[2] = "0.1";
					fields[3] = "0.2";
					fields[4] = "0.25";
					fields[6] = "0.15";
					fields[7] = "0.15";
					skill = string.Join(" ",fields);
			}

			/// <summary>
			/// Average is not a change of values: it rebuilds the class default, discarding any
			/// earlier Rookie, Veteran or Ace change.
			/// </summary>
			internal void SetAverage()
			{
				SetDefaultSkill();				
			}
			
			/// <summary>
			/// Works like SetRookie with higher values and keeps value 0 and value 5, so it needs
			/// the same eight-value skill string.
			/// </summary>
			internal void SetVeteran()
			{
					string[] fields = skill.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
					fields[1] = "0.55";
					fields[2] = "0.55";
					fields[3] = "0.65";
					fields[4] = "0.90";
					fields[6] = "0.85";
					fields[7] = "0.85";
					skill = string.Join(" ",fields);
			}

			/// <summary>
			/// Works like SetRookie with the top values and has the same eight-value precondition.
			/// </summary>
			internal void SetAce()
			{
					string[] fields = skill.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
					fields[1] = "0.85";
					fields[2] = "0.85";
					fields[3] = "0.95";
					fields[4] = "1";
					fields[6] = "1";
					fields[7] = "1";
					skill = string.Join(" ",fields);
			}

			
			/// <summary>
			/// Trigger line for a group passing through a circle: name, the type code 1, the group,
			/// then centre and radius in invariant format. "OneTime" is prefixed with no space, so
			/// a trigger and an action built from the same name share one identifier.
			/// </summary>
			internal string MisLineTriggerGroup(string name, Point2d pt2d, double radius, string group)
			{
				return "  OneTime" + name + " TPassThrough 1 " 
						 + group + " " 
						 + pt2d.x.ToString(NumberFormatInfo.InvariantInfo) + " "  
						 + pt2d.y.ToString(NumberFormatInfo.InvariantInfo) + " "  
						 + radius.ToString(NumberFormatInfo.InvariantInfo);
			}
			
			/// <summary>
			/// Same trigger layout as above, with type code 5 and an army number in place of a
			/// group.
			/// </summary>
			internal string MisLineTriggerArmyAir(string name, Point2d pt2d, double radius, int army)
			{
				return "  OneTime" + name + " TPassThrough 5 " 
						 + army.ToString() + " " 
						 + pt2d.x.ToString(NumberFormatInfo.InvariantInfo) + " "  
						 + pt2d.y.ToString(NumberFormatInfo.InvariantInfo) + " "  
						 + radius.ToString(NumberFormatInfo.InvariantInfo);
			}
			
			/// <summary>
			/// Action line that spawns this group by its key. It pairs with a trigger of the same
			/// name.
			/// </summary>
			internal string MisLineActionAirGroup(string name)
			{
				return "  OneTime" + name + " ASpawnGroup 1 "
						 + this.key;
			}
			
			internal AirGroup(string key)
			{
				this.key = key;
			}
			
			/// <summary>
			/// Makes a copy for another flight. The key has its last character replaced by id, so
			/// "G.01" with id 2 gives "G.02", and an id of 10 or more adds two characters.
			/// Waypoints, target, escort, planes, weatherings and mission are not copied.
			/// </summary>
			internal AirGroup CopyAirGroupNoWPs(int id)
			{
				AirGroup agC = new AirGroup(this.key.Remove(this.key.Length-1) + id.ToString());
				// The copy starts parked only when the source's first waypoint is a takeoff. The
				// source must have at least one waypoint.
				if (this.waypoints[0].type.Equals("TAKEOFF")) agC.setOnPark = "1";
				agC.flight0 	= this.flight0;
				agC.flight1 	= this.flight1;
				agC.flight2 	= this.flight2;
				agC.flight3 	= this.flight3;
				agC.classAir 	= this.classAir;
				agC.formation 	= this.formation;
				// The copy gets the next call sign number, so callSign must hold an integer. An
				// empty or non-numeric value throws FormatException.
				agC.callSign 	= (int.Parse(this.callSign) + 1).ToString();
				agC.fuel 		= this.fuel;
				agC.weapons 	= this.weapons;
				// Belt, serials and skins get new lists holding the same entries, so adding to the
				// copy's lists does not change the source.
				agC.Belt.AddRange(this.Belt);
				agC.detonator 	= this.detonator;
				agC.scramble 	= this.scramble;
				agC.skill 		= this.skill;
				agC.spawnFromScript = this.spawnFromScript;
				agC.aging 		= this.aging;
				agC.briefing 	= this.briefing;
				agC.markingsOn 	= this.markingsOn;
				agC.OwnerSquadron = this.OwnerSquadron;
				
				agC.serials.AddRange(this.serials);
				agC.skins.AddRange(this.skins);
				
				return agC;
			}
		}
		/// <summary>
		/// Waypoint object.
		/// </summary>
		internal class Waypoint
		{
			internal int index;
			internal string type;
			internal double x, y, alt, speed;
			internal string target = "", attack = "";

			internal Point2d Pos2d()
			{
				return new Point2d(x, y);
			}
			
			/// <summary>
			/// Writes type, position, altitude and speed with two decimals. For ground-attack
			/// types, "T 0 " is added when a target T is set, and "/GAttackType A /GAttackPasses
			/// ALL_OUT" when an attack type A is set. With neither set, the line ends after the
			/// speed.
			/// </summary>
			internal string MisLineAir()
			{
				string xx,yy,aa,ss;
				
				xx = this.x.ToString("F2",NumberFormatInfo.InvariantInfo);
				yy = this.y.ToString("F2",NumberFormatInfo.InvariantInfo);
				aa = this.alt.ToString("F2",NumberFormatInfo.InvariantInfo);
				ss = this.speed.ToString("F2",NumberFormatInfo.InvariantInfo);
				string options = "";
				switch (type)
				{
				case "GATTACK_TARG":
				case "GATTACK_POINT": if (target.Length>0)
									  {
									  	options += target + " 0 "; 
									  } 
									  if (attack.Length>0)
									  {
									  	options += "/GAttackType " + attack + " /GAttackPasses ALL_OUT";
									  }
										break;
				// Here options always holds at least the space, so these types always take the first
				// return form.
				default: options += target + " " + attack;
						 break;
				}
				if (options.Length>0)
				{
					return "  " + type + " " + xx + " " + yy + " " + aa + " " + ss + " " + options;
				}
				return "  " + type + " " + xx + " " + yy + " " + aa + " " + ss;

			}
			/// <summary>
			/// A moving ship waypoint (speed above 0) gets the fixed 38.40 value followed by "0 2"
			/// and the speed. A stopped one ends after 38.40.
			/// </summary>
			internal string MisLineShip()
			{
				string xx,yy,ss;
				
				xx = this.x.ToString("F2",NumberFormatInfo.InvariantInfo);
				yy = this.y.ToString("F2",NumberFormatInfo.InvariantInfo);
				ss = this.speed.ToString("F2",NumberFormatInfo.InvariantInfo);
				if (speed > 0)
				{
					return "  " + xx + " " + yy + " 38.40  0 2 " + ss;
				}
				return "  " + xx + " " + yy + " 38.40";
			}
			
			internal Waypoint(int index, string type, Point2d pt2d, double alt, double speed, string target = "", string attack = "")
			{
				this.index = index;
				this.type = type;
				this.x = pt2d.x;
				this.y = pt2d.y;
				this.alt = alt;
				this.speed = speed;
				this.target = target;
				this.attack = attack;
			}
		}

		internal class Airport
		{
			internal string key; 	
 			internal double x, y; 
			internal int startAlt, army, runways = 1, bombed, fieldR;
			internal string name;
			internal bool   seaplane;
			internal int offmap;
			
			internal List <StationaryPos> parkings		 = new List <StationaryPos>();
			internal List <StationaryPos> sites			 = new List <StationaryPos>();
			
			internal Point2d Pos2d()
			{
				return new Point2d(this.x, this.y);
			}
			
			/// <summary>
			/// Returns a new list on each call, so a caller may change it freely. A country other
			/// than gb, fr, it or de, including the "us" that ParseKey can set, gives an empty
			/// list.
			/// </summary>
			internal List <string> AirfieldVehicleTypes(string country)
			{
				List <string> vTypes = new List<string>();
				switch (country)
				{
				case "gb" 	:	vTypes.Add("Austin_10_Tilly");
								vTypes.Add("Austin_7");
								vTypes.Add("Breen_Carrier_Mk_I");
								vTypes.Add("Bedford_MW_open");
								vTypes.Add("Bedford_MW_tent");
								vTypes.Add("Bedford_OY_open");
								vTypes.Add("Bedford_OY_tent");
								vTypes.Add("Ford_V8_E917_open");
								vTypes.Add("Ford_V8_E917_tent");
								vTypes.Add("Morris_CS8_tent");
								vTypes.Add("Austin_K2_Ambulance");
							    vTypes.Add("Bedford_MW_tank"); 
							    vTypes.Add("Morris_CS8_tank" );	
							    vTypes.Add("Albion_AM463");
								break;
				case "fr"	: 	vTypes.Add("Renault_UE");
								vTypes.Add("Unic_P107");
								vTypes.Add("Austin_K2_Ambulance");
							    vTypes.Add("Albion_AM463");
								vTypes.Add("Austin_10_Tilly");
								vTypes.Add("Austin_7");
								break;
				case "it"	: 	vTypes.Add("FIAT_OCI_708");
							  	vTypes.Add("tobruk:S37");
							  	vTypes.Add("FIAT_SPA_TL_37");
							  	vTypes.Add("Opel_Blitz_fuel");
								vTypes.Add("Opel_Blitz_med-tent");
								break;
				case "de"	: 	vTypes.Add("Opel_Blitz_fuel");
								vTypes.Add("Opel_Blitz_med-tent");
								vTypes.Add("Opel_Blitz_cargo_med");
							  	vTypes.Add("Opel_Blitz_tent");
							  	vTypes.Add("Opel_Blitz_cargo");
							  	vTypes.Add("Horch_108_Typ_1A_open");
							  	vTypes.Add("Horch_108_Typ_1A");
							  	vTypes.Add("Ford_G917");
							    vTypes.Add("Renault_UE");
							  	vTypes.Add("Krupp_L2H43_Protze_open");
							  	vTypes.Add("Krupp_L2H43_Protze");
							  	vTypes.Add("Kubelwagen");
							  	vTypes.Add("Horch_108_Typ_1A_w_MG34");
								break;
				}
				return vTypes;	
			}

			internal Airport(string key)
			{
				this.key = key;
				this.name = key.Replace('_', ' ');
				// The seaplane flag is a case-sensitive check on the name made from the key.
				this.seaplane = this.name.Contains("Seaplane");
			}
		}
		
		internal class MissionMarker
		{
			internal string key = "Frontmarker", name = "City";
			internal double x, y;
			internal int army;
			internal bool nonTarget;
			internal int owner;


			internal Point2d Pos2d()
			{
				return new Point2d(this.x, this.y);
				
			}

			/// <summary>
			/// The mission line uses the shortest invariant number text. iniLine rounds x and y to
			/// two decimals, so a marker reloaded from a record can sit up to 0.005 away.
			/// </summary>
			internal string misLine()
			{
				string xx = this.x.ToString(NumberFormatInfo.InvariantInfo);
				string yy = this.y.ToString(NumberFormatInfo.InvariantInfo);
				return "  " + key + " " + xx + " " + yy + " " + army.ToString();
			}
			
			internal string iniLine()
			{
				string xx = this.x.ToString("F2",NumberFormatInfo.InvariantInfo);
				string yy = this.y.ToString("F2",NumberFormatInfo.InvariantInfo);
				// Seven fields; nonTarget is written as "True" or "False", which bool.Parse in the
				// constructor accepts.
				return key + "," + xx + "," + yy + "," + army.ToString() + "," + owner.ToString()+ "," + name + "," + nonTarget;				
			}
			
			internal MissionMarker(string key)
			{
				this.key = key;
			}
			
			/// <summary>
			/// Reads fields[1] to fields[7] in iniLine order, with invariant parsing, so a
			/// comma-decimal locale does not break the numbers. A missing field throws.
			/// </summary>
			internal MissionMarker(string[] fields)
			{
				this.key = fields[1];
				this.x = double.Parse(fields[2],NumberFormatInfo.InvariantInfo);
				this.y = double.Parse(fields[3],NumberFormatInfo.InvariantInfo);
				this.army = int.Parse(fields[4],NumberFormatInfo.InvariantInfo);
				this.owner = int.Parse(fields[5],NumberFormatInfo.InvariantInfo);
				this.name = fields[6];
				this.nonTarget = bool.Parse(fields[7]);
			}
		}
		
		internal class StationaryPos
		{
			internal string key, country = "";
			internal double x, y, Direction;
			internal int army, bombed;
			internal List <StationaryPos> sites = new List <StationaryPos>();
			internal List <StationaryPos> fortressPositions = new List <StationaryPos>();
			internal List <StationaryPos> fortressAAsites = new List <StationaryPos>();

			internal Point2d Pos2d()
			{
				return new Point2d(this.x, this.y);
				
			}

			/// <summary>
			/// The radar, Wotan, industry and vehicle lines write 90 minus Direction as the angle,
			/// so a Direction of 30 is written as 60.00. PortCrane and StationaryAircraft write
			/// Direction unchanged.
			/// </summary>
			internal string ChainHomeRadar()
			{
				return "  " + key + " Stationary.Radar.EnglishRadar3 gb " 
						   + this.x.ToString("F2",NumberFormatInfo.InvariantInfo) + " " 
						   + this.y.ToString("F2",NumberFormatInfo.InvariantInfo) + " " 
						   + (90-this.Direction).ToString("F2",NumberFormatInfo.InvariantInfo);
			}

			internal string WotanStation()
			{
				return "  " + key + " Stationary.Radar.Wotan_II de " 
						   + this.x.ToString("F2",NumberFormatInfo.InvariantInfo) + " " 
						   + this.y.ToString("F2",NumberFormatInfo.InvariantInfo) + " " 
						   + (90-this.Direction).ToString("F2",NumberFormatInfo.InvariantInfo);
			}

			/// <summary>
			/// name carries both the object type and the country, separated by a space, as the
			/// three wrappers below pass them.
			/// </summary>
			internal string PortCrane(string name)
			{
				return "  " + key + " Stationary.Environment." + name + " " 
						   + this.x.ToString("F2",NumberFormatInfo.InvariantInfo) + " " 
						   + this.y.ToString("F2",NumberFormatInfo.InvariantInfo) + " " 
						   + this.Direction.ToString("F2",NumberFormatInfo.InvariantInfo);
			}
			
			internal string PortCraneUK(int idx)
			{
				return PortCrane("PortCrane1_UK1 gb");
			}
			internal string PortCraneFR(int idx)
			{
				return PortCrane("PortCrane1_FRA1 fr");
			}
			internal string PortCraneDE(int idx)
			{
				return PortCrane("PortCrane1_FRA1 de");
			}
			
			internal string Industry(string country)
			{
				return "  " + key + " Stationary.Industrial.Oxygen_Facility  " + country + " " 
						   + this.x.ToString("F2",NumberFormatInfo.InvariantInfo) + " " 
						   + this.y.ToString("F2",NumberFormatInfo.InvariantInfo) + " " 
						   + (90-this.Direction).ToString("F2",NumberFormatInfo.InvariantInfo);
			}
			
			internal string StationaryAircraft (int idx, string name, string country)
			{
				// The aircraft type is turned into its stationary form by replacing the
				// "Aircraft." prefix. The line uses Direction unchanged.
				return "  Aircraft" + idx + " " + name.Replace("Aircraft.","Stationary.") 
						  + " " + country + " " 
						  + this.x.ToString("F2",NumberFormatInfo.InvariantInfo) + " " 
						  + this.y.ToString("F2",NumberFormatInfo.InvariantInfo) + " " 
						  + (this.Direction).ToString("F2",NumberFormatInfo.InvariantInfo);
			}
			
			internal string StationaryVehicle (int idx, string name, string country)
			{
				// A type with a prefix before ':' gets "Stationary." inserted after the colon, so
				// "tobruk:S37" becomes "tobruk:Stationary.S37". Any other type just gets
				// "Stationary." in front.
				name = name.Contains(':') ? name.Insert(name.IndexOf(':')+1, "Stationary.") : "Stationary." + name;
				return "  StatVeh" + idx + " " + name 
						  + " " + country + " " 
						  + this.x.ToString("F2",NumberFormatInfo.InvariantInfo) + " " 
						  + this.y.ToString("F2",NumberFormatInfo.InvariantInfo) + " " 
						  + (90-this.Direction).ToString("F2",NumberFormatInfo.InvariantInfo);
			}

			internal StationaryPos (string key, double x, double y, double d, int army)
			{
				this.key = key;
				this.x = x;
				this.y = y;
				this.Direction = d;
				this.army = army;
			}
			

		}
		
		internal class NavalFleet
		{
			internal string key;
			internal StationaryPos Station;
			internal int army;
			internal double speed, heading; 
			internal bool carrierFleet;
			
			internal List <Ship> Ships = new List<Ship>();

			internal Point2d Pos2d()
			{
				return new Point2d(this.Station.x, this.Station.y);
				
			}

			/// <summary>
			/// The fleet takes its key from the station and keeps the station object itself, so
			/// Pos2d reports the station's current x and y.
			/// </summary>
			internal NavalFleet (StationaryPos sp, int army)
			{
				this.key = sp.key;
				this.Station = sp;
				this.army = army;
			}
		}
		
		internal class Ship
		{
			internal string key, country = "", origin = "";
 			internal double x, y, Direction; 
			internal string type, skin = "", pax = "", marker = "";
			internal int 		army, quantity = 1, turnsToArrive, turnsToWithdraw;
			internal string 	aaa = "";
			
			internal List <Waypoint> waypoints = new List<Waypoint>();

			internal Point2d Pos2d()
			{
				return new Point2d(this.x, this.y);
			}
			
			internal bool isCarrier()
			{
				return false;
			}

			/// <summary>
			/// Line without position: key, type and country, then option flags joined with no
			/// spaces in between. The skin, pax and tow options are added only when not empty.
			/// </summary>
			internal string misLine()
			{
				string thisSkin = this.country + " /sleep 0/skill 0/slowfire 2";
				if (this.skin.Length > 0) thisSkin +=  "/skin0 " + this.skin;
				if (this.pax.Length > 0)  thisSkin +=  "/pax_skin0 " + this.pax;
				if (this.aaa.Length > 0)  thisSkin +=  "/tow00_00 " + this.aaa;
				return "  " + key +  " " + this.type +  " " + thisSkin;
			}

			/// <summary>
			/// Static form of the ship line: country, position and 90 minus Direction, then the
			/// same option flags as misLine.
			/// </summary>
			internal string misLineStatic()
			{
				string xx = this.x.ToString("F2",NumberFormatInfo.InvariantInfo);
				string yy = this.y.ToString("F2",NumberFormatInfo.InvariantInfo);
				string dd = (90-this.Direction).ToString("F2",NumberFormatInfo.InvariantInfo);
				string thisSkin = "/sleep 0/skill 0/slowfire 2";
				if (this.skin.Length > 0) thisSkin +=  "/skin0 " + this.skin;
				if (this.pax.Length > 0)  thisSkin +=  "/pax_skin0 " + this.pax;
				if (this.aaa.Length > 0)  thisSkin +=  "/tow00_00 " + this.aaa;
				return "  " + key +  " " + this.type +  " " + this.country 
						+ " " + xx + " " + yy + " " + dd + " " + thisSkin;
			}
			
			internal Ship(string key, string type, double x, double y, double d)
			{
				this.key  = key;
				this.type = type;
				this.x = x;
				this.y = y;
				this.Direction = d;
			}
		}
	}
}
