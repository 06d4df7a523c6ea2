using System;
using System.Collections.Generic;
using System.Windows.Forms;
using dynmisDover.Properties;

namespace il2dover
{
    public partial class DynamicMissionForm : Form
    {
        internal class PlayerStats
        {
            internal int missions = 0;		// number of missions/sorties flown
            internal int groundKills = 0;
            internal int airKills = 0;
            internal int wounded = 0;
            internal int KIA = 0;
            internal int bailed = 0;
            internal int captured = 0;
            internal int victories = 0;		// wins toward dynamic campaign
            internal int defeats = 0;		// losses
            internal int campStalled = 0;
            internal int lostInitiative = 0;
            internal int gainInitiative = 0;
            internal string ExportCSV()
            {
                return missions.ToString() + "," + groundKills.ToString() + "," +
                   airKills.ToString() + "," + wounded.ToString() + "," +
                   KIA.ToString() + "," + bailed.ToString() + "," +
                   captured.ToString() + "," + victories.ToString() + "," +
                   defeats.ToString() + "," + campStalled.ToString() + "," +
                   lostInitiative.ToString() + "," + gainInitiative.ToString();
            }
            internal PlayerStats() { }
            internal PlayerStats(PlayerStats p)
            {
                missions = p.missions;
                groundKills = p.groundKills;
                airKills = p.airKills;
                wounded = p.wounded;
                KIA = p.KIA;
                bailed = p.bailed;
                captured = p.captured;
                victories = p.victories;
                defeats = p.defeats;
                campStalled = p.campStalled;
                lostInitiative = p.lostInitiative;
                gainInitiative = p.gainInitiative;
            }
        }
        internal class Bridge
        {
            internal string name;
            internal double x;
            internal double y;
            internal MissionMarker Marker;
            internal Point2d Pos2d() { return new Point2d(x, y); }
            internal string GridKey() { return x.ToString("F0") + y.ToString("F0"); }
            internal Bridge(string name, double x, double y)
            {
                this.name = name;
                this.x = x;
                this.y = y;
            }
        }
        internal class Train
        {
            internal string name;
            internal string type;
            internal double x;
            internal double y;
            internal MissionMarker Marker;
            internal Point2d destination;
            internal Point2d Pos2d() { return new Point2d(x, y); }
            internal Train(string name, string type)
            {
                this.name = name;
                this.type = type;
            }
        }
        internal class Chief
        {
            internal string name;
            internal string type;
            internal string country = "nn";
            internal string misParams = "";
            internal int quantity = 1;
            internal List<string> misWP = new List<string>();
            internal int army;
            internal double x;
            internal double y;
            internal Point2d start2d;
            internal int turnsToArrive;
            internal int turnsToWithdraw;
            internal bool customChief;
            internal Point2d End2d() { return new Point2d(x, y); }
            internal string Name()
            {
                switch (type)
                {
                    case "Vehicle.MG_TA":
                        return "Maddox Games Car";
                    case "Armor.Bataille_B1_Bis":
                        return "Char B1";
                    case "Armor.7TP": return "7TP";
                    case "Armor.Hotchkiss_H39":
                        return "Hotchkiss H35";
                    case "Armor.Horch_108_Typ_1A_w_MG34":
                        return "Horch 108, MG34";
                    case "Armor.Horch_108_Typ_1A_w_Zwillingssockel36":
                        return "Horch 108, 2xMG";
                    case "Armor.Krupp_L2H43_Protze_Flak30":
                        return "Krupp L 2 H 43, Flak30";
                    case "Armor.Krupp_L2H43_Protze_Flak38":
                        return "Krupp L 2 H 43, Flak38";
                    case "Armor.Krupp_L2H43_Protze_IF5_MG":
                        return "Krupp L 2 H 43, MG";
                    case "Armor.Krupp_L2H43_Protze_Kfz69_pak35":
                        return "Krupp L 2 H 43, PaK35";
                    case "Armor.Panhard_178_25":
                        return "Panhard 178";
                    case "Armor.Pz_35t":
                        return "Panzer 35(t)";
                    case "Armor.Pz_35t_commander":
                        return "PanzerBefehlsWagen 35(t)";
                    case "Armor.Pz_38t":
                        return "Panzer 38(t)";
                    case "Armor.Pz_IB":
                        return "Panzer I B";
                    case "Armor.Panzerbefehlswagen_I":
                        return "Panzerbefehlswagen I";
                    case "Armor.Pz_IIC":
                        return "Panzer II C";
                    case "Armor.Pz_IIIF":
                        return "Panzer III F";
                    case "Armor.tobruk:Pz_IIIH":
                        return "Panzer III H";
                    case "Armor.tobruk:Pz_IIIJ":
                        return "Panzer III J";
                    case "Armor.Pz_IVD":
                        return "Panzer IV D";
                    case "Armor.tobruk:Pz_IVE":
                        return "Panzer IV E";
                    case "Armor.tobruk:Pz_IVF":
                        return "Panzer IV F";
                    case "Armor.Renault_Ft17":
                        return "Renault FT";
                    case "Armor.Renault_UE":
                        return "Renault UE Chenillette";
                    case "Armor.Renault_R35":
                        return "Renault R35";
                    case "Armor.BMW_R71_w_MG_34":
                        return "BMW R71";
                    case "Armor.Somua_S35":
                        return "SOMUA S35";
                    case "Armor.SdKfz_10_4":
                        return "Sd.Kfz. 10/4 (Flak30)";
                    case "Armor.SdKfz_10_5":
                        return "Sd.Kfz. 10/5, (Flak38)";
                    case "Armor.SdKfz_222":
                        return "Leichter Panzerspähwagen";
                    case "Armor.SdKfz_231_6Rad":
                        return "Schwerer Panzerspähwagen 6-rad";
                    case "Armor.SdKfz_232_6Rad":
                        return "Schwerer Panzerspähwagen (Fu) 6-rad";
                    case "Armor.SdKfz_263_6Rad":
                        return "Panzerfunkwagen 6-rad";
                    case "Armor.SdKfz_232_8Rad":
                        return "Schwerer Panzerspähwagen (Fu) 8-rad";
                    case "Armor.SdKfz_263_8Rad":
                        return "Panzerfunkwagen 8-rad";
                    case "Armor.tobruk:SdKfz_250_1":
                        return "Sd.Kfz. 250";
                    case "Armor.SdKfz_251_A":
                        return "Schützenpanzerwagen";
                    case "Armor.StuG_IIIA":
                        return "Sturmgeschütz III A";
                    case "Armor.StuG_IIIB":
                        return "Sturmgeschütz III B";
                    case "Armor.tobruk:StuG_IIIC":
                        return "Sturmgeschütz III C";
                    case "Armor.tobruk:CV-35":
                        return "L3/35";
                    case "Armor.tobruk:L6_40":
                        return "L6/40";
                    case "Armor.tobruk:M11_39":
                        return "M11/39";
                    case "Armor.tobruk:M13_40":
                        return "M13/40";
                    case "Armor.tobruk:Semovente_75-18_M41":
                        return "Semovente da 75/18";
                    case "Armor.Beaverette_III":
                        return "Beaverette III";
                    case "Armor.tobruk:Bedford_MW_AA":
                        return "Bedford AA";
                    case "Armor.Bedford_OXA":
                        return "Bedford OXA";
                    case "Armor.Breen_Carrier_Mk_I":
                        return "Bren Carrier";
                    case "Armor.Cruiser_Mk_IV":
                        return "Cruiser Mk IV";
                    case "Armor.Cruiser_Mk_IVA":
                        return "Cruiser Mk IVA";
                    case "Armor.tobruk:Crusader_II":
                        return "Crusader II";
                    case "Armor.tobruk:Crusader_II_CS":
                        return "Crusader II CS";
                    case "Armor.Guy_Mk_I":
                        return "Guy Armoured Car";
                    case "Armor.Guy_Mk_IA":
                        return "Guy Armoured Car";
                    case "Armor.LPTB_Type_ST":
                        return "LPTB";
                    case "Armor.tobruk:M3_Grant":
                        return "M3 Grant";
                    case "Armor.tobruk:M3_Stuart":
                        return "M3 Stuart";
                    case "Armor.tobruk:Matilda_2A":
                        return "Matilda II";
                    case "Armor.tobruk:Matilda_2A_CS":
                        return "Matilda II CS";
                    case "Armor.Matilda_2A":
                        return "Matilda II";
                    case "Armor.Thorneycroft_Bison":
                        return "Bison mobile pillbox";
                    case "Armor.Valentine_I":
                        return "Valentine I";
                    case "Armor.Vickers_Mk_VIB":
                        return "Light Tank Mk VIB";
                    case "Armor.Vickers_Mk_VIC":
                        return "Light Tank Mk VIC";

                    case "Vehicle.tobruk:AECM":
                        return "AEC Armored Command Truck";
                    case "Vehicle.Ford_G917":
                        return "Ford G917";
                    case "Vehicle.Horch_108_Typ_1A":
                    case "Vehicle.Horch_108_Typ_1A_open":
                        return "Horch s.E.Pkw";
                    case "Vehicle.Horch_830_B1":
                        return "Horch 830 B1";
                    case "Vehicle.Krupp_L2H43_Protze":
                    case "Vehicle.Krupp_L2H43_Protze_open":
                        return "Krupp L 2 H 43";
                    case "Vehicle.Krupp_L2H43_Protze_Kfz69":
                        return "Krupp L 2 H 43 (PaK35)";
                    case "Vehicle.Kubelwagen":
                        return "Kubelwagen";
                    case "Vehicle.Opel_Blitz_cargo":
                    case "Vehicle.Opel_Blitz_cargo_med":
                    case "Vehicle.Opel_Blitz_fuel":
                    case "Vehicle.Opel_Blitz_med-tent":
                    case "Vehicle.Opel_Blitz_radio_transport":
                    case "Vehicle.Opel_Blitz_tent":
                        return "Opel Blitz";
                    case "Vehicle.Renault_UE_AirdromService":
                    case "Vehicle.Renault_UE_Fire":
                        return "Renault UE Chenillette";
                    case "Vehicle.SdKfz_10_1":
                        return "Sd.Kfz. 10/1";
                    case "Vehicle.SdKfz_11":
                        return "Sd.Kfz. 11";
                    case "Vehicle.SdKfz_252":
                        return "Sd.Kfz. 252";
                    case "Vehicle.tobruk:SdKfz_253":
                        return "Sd.Kfz. 253";
                    case "Vehicle.SdKfz_7":
                        return "Sd.Kfz. 7";
                    case "Vehicle.SdKfz_9":
                        return "Sd.Kfz. 9";
                    case "Vehicle.SdKfz_9_Crane_Transport":
                        return "Sd.Kfz. 9/1";
                    case "Vehicle.SdKfz_9_Trailer":
                        return "Sd.Kfz. 9/2";
                    case "Vehicle.Unic_P107":
                        return "P107";

                    case "Vehicle.FIAT_OCI_708":
                        return "Fiat OCI 708";
                    case "Vehicle.tobruk:S37":
                        return "Fiat SPA S37";
                    case "Vehicle.FIAT_SPA_TL_37":
                        return "Fiat SPA TL";

                    case "Vehicle.Austin_10_Tilly":
                        return "Tilly";
                    case "Vehicle.Austin_7":
                        return "Austin 7";
                    case "Vehicle.Austin_K2_Ambulance":
                        return "Austin K2";
                    case "Vehicle.Albion_AM463":
                        return "Austin AM463";
                    case "Vehicle.Bedford_MW_open":
                    case "Vehicle.Bedford_MW_tank":
                    case "Vehicle.Bedford_MW_tent":
                        return "Bedford MW";
                    case "Vehicle.Bedford_OY_open":
                    case "Vehicle.Bedford_OY_tent":
                        return "Bedford OY";
                    case "Vehicle.Fordson_N":
                        return "Fordson N";
                    case "Vehicle.Fordson_Sussex_w_o_ballon":
                    case "Vehicle.Fordson_Sussex_w_ballon":
                        return "Fordson Sussex";
                    case "Vehicle.Ford_V8_E917_open":
                    case "Vehicle.Ford_V8_E917_tent":
                        return "Ford E917";
                    case "Vehicle.Guy_Lizard":
                        return "Guy Lizard";
                    case "Vehicle.Guy_Quad-Ant":
                    case "Vehicle.Morris_CDSW":
                        return "Morris CDSW";
                    case "Vehicle.Morris_CS8":
                    case "Vehicle.Morris_CS8_tank":
                    case "Vehicle.Morris_CS8_tent":
                        return "Morris CS8";
                    case "Vehicle.AEC_Matador":
                        return "AEC Matador";
                    case "Vehicle.AEC_Regent_II":
                        return "Regent";
                    case "Vehicle.Scammell_Pioneer_R100":
                        return "Pioneer R100";
                    case "Vehicle.Scammell_Pioneer_SV2S":
                        return "Pioneer SV2S";
                    case "Vehicle.Scammell_Pioneer_TRMU30":
                        return "Pioneer TRMU30";
                    default:
                        return type;
                }
            }
            internal string misLine()
            {
                return "  " + name + " " + type + " " + country + " " + misParams;
            }
            internal Chief(string name, string type, string country)
            {
                this.name = name;
                this.type = type;
                this.country = country;
            }
        }
        internal class CustomChief
        {
            internal string name;
            internal string icon;
            internal string misLine()
            {
                return "  " + name + " " + icon;
            }
            internal List<string> misSection()
            {
                List<string> section = new List<string>();
                section.Add("[" + name + "]");
                foreach (string u in units)
                    section.Add(u);
                return section;
            }
            internal List<string> units = new List<string>();
            internal CustomChief(string name, string icon)
            {
                this.name = name;
                this.icon = icon;
            }
        }
        internal class TargetArea
        {
            internal double x;
            internal double y;
            internal int Radius;
            internal MissionMarker Marker;
            internal Point2d Pos2d() { return new Point2d(x, y); }
            internal string GridKey() { return x.ToString("F0") + y.ToString("F0"); }
            internal TargetArea(double x, double y, int d)
            {
                this.x = x;
                this.y = y;
                this.Radius = d;
            }
        }
        internal class Stage
        {
            internal string key;
            internal string[] name = new string[3] { "", "", "" };
            internal DateTime Date;
            internal Stage(string key, DateTime dt)
            {
                this.key = key;
                this.Date = dt;
            }
        }
        internal class ArmyUnit
        {
            internal string name;
            internal string town = "";
            internal string parentUnit;
            internal string equipmentKey = "";  // extension of unit name, $XXX, to indicate unit with designated type
            internal DateTime arrivalDate;
            // if equipmentKey isn't empty, get preferred unit list -> list of chiefs in Units that have
            // match for equipmentKey, as a substring, in Chief.type
            internal List<Chief> preferredUnits(List<Chief> Units)
            {
                return Units.FindAll(delegate(Chief u) { return u.type.Contains(equipmentKey); });
            }
            internal ArmyUnit(string name, string parent,
                string town, DateTime arrivalDate)
            {
                if (name.Contains("$"))
                {
                    equipmentKey = name.Substring(name.IndexOf("$") + 1);
                    name = name.Substring(0, name.IndexOf("$"));
                }
                if (parent.Contains("$"))
                {
                    equipmentKey = parent.Substring(parent.IndexOf("$") + 1);
                    parent = parent.Substring(0, parent.IndexOf("$"));
                }
                this.name = name;
                this.parentUnit = parent;
                this.town = town;
                this.arrivalDate = arrivalDate;
            }
        }
        // let's create a class that will change the mouse pointer to an hourglass for CPU-intensive functions
        internal class WaitCursor : IDisposable
        {
            public WaitCursor()
            {
                Application.UseWaitCursor = true;
                Cursor.Current = Cursors.WaitCursor;
            }
            public void Dispose()
            {
                Application.UseWaitCursor = false;
            }
        }
        internal enum LoadoutType
        {
            Default,
            Bomb,
            Dive,
            LowLevel,
            Antiship,
            AntiSub
        }
        internal enum Skill
        {
            Rookie,
            Average,
            Veteran,
            Ace
        }
        // track unit types
        internal enum classType
        {
            CUSTOM,

            ARTY,	// field artillery
            AT,		// anti-tank gun
            LAA,	// light AA gun
            HAA,	// heavy AA gun
            ARTYTRACTOR,
            TANKETTE,
            TANK_LIGHT,
            TANK_MEDIUM,
            TANK_HEAVY,
            TANK_INFANTRY,
            TANK_AA,
            TANKDESTROYER,
            TANK_ARTY,
            TANK_HQ,
            HALFTRACK,
            CAR_ARMOURED,
            CAR,
            TRUCK_CARGO,
            TRUCK_AMB,
            TRUCK_FUEL,
            TRUCK_AA,
            TRUCK_HQ,
            TRAILER_ARTY,
            TRAILER_AT,
            TRAILER_AA,
            TRAILER_TANK
        }
        internal enum PlaneType
        {
            TRAINER,
            FIGHTER,
            FIGHTERBOMBER,
            HEAVYFIGHTER,
            NIGHTFIGHTER,
            DIVEBOMBER,
            TORPEDOBOMBER,
            BOMBER,
            HEAVYBOMBER,
            RECON,
            MARITIME,
            SEARESCUE
        };
    }
}
