/*
 * Holds the campaign and mission-building state of a dynamic single-player mission generator for
 * IL-2 Dover, builds its small settings window, and supplies helper routines for the rest of the
 * form class. The helpers convert between bearings and map points, parse two date formats, map
 * points and countries to armies, and choose the current battle phase from the dated Stages list
 * and gameDateTime. They also read aircraft facts through AircraftData and pick ground-unit class
 * strings by country and campaign year. Most helpers read shared fields (gameDateTime, Stages,
 * ArmyRed/ArmyBlue, BattleFile, mmTarget) and draw from the single rnd instance, so those fields
 * must be filled before the helpers are called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;


namespace il2dover
{
    public partial class DynamicMissionForm : Form
    {
        // Input parameters =======================================
        internal bool odenDebug = false;          // Add Diagnostics to Briefing in Awesome Mis
        internal bool steamPath = false;

        internal string DoverFolder;              // IL2 Dover folder
        internal string MapName;                  // Mudanchiang, Schnorkel, Stalingrad, Moscow, Sinai, Kuban
        internal string BattleName;               // Baedecker, Blitz, Sealion, DieBrucke
        internal string BattleFile;               // dynamic mission filename
        internal string BattlePhase;              // Battle phase
        private double VicRatio;                  // victory ratio for mission end (100=100%)
        private DateTime AirWarDateLimit;         // Date for starting navalwar
        private int DateLimitArmy;                // Army that occupies nominal target after date limit
        private int RedScore;                     // LW victory points for campaign end
        private int BlueScore;                    // RAF victory points for campaign end
        private bool PlayerAirstart;              // change strings at Briefing when player airstarts

        internal int AttackSide;                  // Army that initiated the battle phase (phase 0)
        internal int bobVicSide;                  // BobVic side (RAF=1,LW=2)
        internal int RedProd;                     // LW Production Factor (100 = 100%)
        internal int BlueProd;                    // RAF Production Factor

        internal int TotalBombsOnTargetRed;       // keeps track of Stuka score
        internal int TotalBombsOnTargetBlue;

        internal int TotalRedAKills;              // Total Air Kills
        internal int TotalRedGKills;              // Total Ground Kills
        internal int TotalBlueAKills;
        internal int TotalBlueGKills;

        internal int TotalRedSorties;             // Total Air Sorties
        internal int TotalBlueSorties;

        internal int TotalRedVictories;           // Total Victories
        internal int TotalBlueVictories;

        internal bool CreateNewMission;
        internal bool missionEnd;                 // mission end has been invoked
        internal bool skipSqnUpdate;              // no close squadrons available, need to skip update
        internal bool redoMission;

        private const int RAF = 1; //Army IDs
        private const int LW = 2;
        /// <summary>
        /// Index 0 is a space, so abc[n] gives the nth letter for n from 1 to 26, e.g. abc[3] is
        /// 'C' and abc.IndexOf('C') is 3.
        /// </summary>
        private const string abc = " ABCDEFGHIJKLMNOPQRSTUVWXYZ"; // A = 1, Z + 1 = 27 out of bounds

        /// <summary>
        /// Background worker used to launch a new game instance without blocking the form.
        /// </summary>
        BackgroundWorker bgWorker;                // starts new il2 instance
        private string BattleArea;                // Battle Area key: MudanchiangArea, SchnorkelArea, etc
        private string eventlog;                  // missionlog.txt array text
        private string playerID;                  // { E, N } Full name returned in squadron.name
        private string PlayerMission;             // { BARCAP, LOCALDEF, QUICK, NAVUP }
        private string TargetDescr;
        private string MainTargetDescr;
        private int PlayerArmy;
        private bool InitiativeChanged;
        private bool NavalBattle;                 // true if battle in Morecambe and Wise
        private bool AmphLanding;                 // true if GB landing on morecambe
        private bool playerTookOff;               // overrides HOME with map value
        private bool ConvoyDetected;              // player has spotted the ships defending Tilbury
        private double WindDirection;             // meteorological angle
        /// <summary>
        /// Running index shared by code that walks the Chiefs arrays; it persists between calls.
        /// </summary>
        private int ChiefIndex;                   // general index scrolling of chief array
        private int StaticIndex; //0to10
        private int AAAIndex; //8to10
        private int RedAKills;                    // player army losses on this side!!!
        private int BlueAKills;
        private int RedGKills;
        private int BlueGKills;
        private int RedEMEKills;
        private int BlueEMEKills;
        private int RedBMB;                       // bombers detected indicator
        private int BlueBMB;
        private int WeatherIndex;                 // 0 - 4, should be squadron attribute
        private int PincerArmy;                   // 1 for RAF, 2 for LW
        /// <summary>
        /// Counted separately from PreemptiveAirStrikes.
        /// </summary>
        private int PreemptiveAirStrikes;          // Count should be zero every campaign day

        private int PoliticalAirStrikes;

        /// <summary>
        /// Target state for the mission being built; BattlePhaseName reads mmTarget, and a null
        /// mmTarget sends it down the DateLimitAlternative branch.
        /// </summary>
        private Point2d playerTarget2d;
        private Squadron TargetSquadron;          // might be fac, mission takeoff will overwrite fixTarget2d
        private MissionMarker mmTarget; // RNO == NULL || rndC < 50
        private StationaryPos spTarget; // RNO == NULL || rndC < 50
        private StationaryPos TargetTown;         // Use this variable   mmTarget to spawn amph landing vehicles
        private Airport apTarget;

        private ArmyUnit AttackingArmyUnit;           // Attacking  Battalion RNO
        private ArmyUnit DefendingArmyUnit;           // Defending  Battalion URO

        private Aircraft PlayerAircraft;

        // Campaign state ==========================================
        private Random rnd = new Random();
        /// <summary>
        /// Fixed culture so DateToText writes English month names whatever the machine's regional
        /// settings are.
        /// </summary>
        private System.Globalization.CultureInfo enUsCulture = new System.Globalization.CultureInfo("en-US");
        /// <summary>
        /// Compared against Stage.Date by BattlePhaseKey and BattlePhaseName, and its Year picks
        /// gun types in GetAntiTankAndCountry.
        /// </summary>
        private DateTime gameDateTime;            // current campaign date and mission time
        private DateTime dtHighOctane;            // RAF 100 octane fuel available from
        private DateTime dtBlackWhiteEnd = new DateTime(1940, 6, 6);    // RAF black and white undersides replaced by sky
        private DateTime dtBlackWhiteRAF = new DateTime(1940, 11, 27);  // RAF black left wing underside back
        private DateTime dtGreyCamoRAF41 = new DateTime(1941, 8, 15);   // RAF ocean grey day fighter scheme
        private string PlayerSqnKey = "";         // key of the player squadron
        private string ReallocToAirportKey = "";  // airport requested by the player in missionlog.txt
        private string DateLimitAlternative = ""; // phase name after the date limit
        /// <summary>
        /// Indexed by army: 1 is RAF and 2 is LW. Index 0 stays "", so an army of 0 yields a plain
        /// "Battle of ..." phase name.
        /// </summary>
        private string[] DateLimitPhase = new string[3] { "", "", "" };  // phase names after the date limit, by army
        private string[] slideMain = new string[3] { "", "", "" };       // briefing slides by army
        private string[] slideThin = new string[3] { "", "", "" };
        /// <summary>
        /// Building class strings for trench statics, kept as fields so several writers share one
        /// spelling.
        /// </summary>
        private string Trench6d = "buildings.House$Trench03-D6";
        private string Trench10d = "buildings.House$Trench03-D10";
        private string TrenchT = "buildings.House$Trench02-T";
        private string Trench25m = "buildings.House$Trench00-25";
        private int DaysPerTurn = 1;
        private int ProdRAF = 1;                  // aircraft produced per day
        private int ProdLW = 1;
        private int StrikeSquadrons = 1;          // strike flights per mission
        private int MapBadWeather;                // WeatherIndex of bad weather
        private bool bordersRestored;             // every marker held by its owner

        /// <summary>
        /// Country lists used by Army(string); a country must be present in ArmyRed or ArmyBlue to
        /// be assigned an army.
        /// </summary>
        private List<string> ArmyNone = new List<string>();   // countries by army
        private List<string> ArmyRed = new List<string>();
        private List<string> ArmyBlue = new List<string>();
        /// <summary>
        /// Must be in ascending Date order, because the phase lookups keep the last entry whose
        /// date has passed.
        /// </summary>
        private List<Stage> Stages = new List<Stage>();
        private List<string> InvasionOptions = new List<string>();
        private List<ArmyUnit> RedArmyUnits = new List<ArmyUnit>();
        private List<ArmyUnit> BlueArmyUnits = new List<ArmyUnit>();
        private List<Squadron> Squadrons = new List<Squadron>();
        private List<Squadron> flyableSqn = new List<Squadron>();   // squadrons listed in cbSquadrons
        private List<Airport> Airports = new List<Airport>();
        private List<string> Parkings = new List<string>();         // map parking rows
        private List<MissionMarker> MissionMarkers = new List<MissionMarker>();
        private List<StationaryPos> Towns = new List<StationaryPos>();
        private List<StationaryPos> TownSites = new List<StationaryPos>();
        private List<StationaryPos> ADSites = new List<StationaryPos>();
        private List<StationaryPos> ChainHomeRadars = new List<StationaryPos>();
        private List<StationaryPos> WotanStations = new List<StationaryPos>();
        private List<StationaryPos> Ports = new List<StationaryPos>();
        private List<StationaryPos> Industries = new List<StationaryPos>();
        private List<StationaryPos> SupplySources = new List<StationaryPos>();
        private List<StationaryPos> FortressPositions = new List<StationaryPos>();
        private List<StationaryPos> FortressAAsites = new List<StationaryPos>();
        private List<StationaryPos> AmphPositions = new List<StationaryPos>();
        private List<StationaryPos> InvasionBarges = new List<StationaryPos>();
        private List<StationaryPos> ConvoyRouteRed = new List<StationaryPos>();
        private List<StationaryPos> ConvoyRouteBlue = new List<StationaryPos>();
        private List<StationaryPos> NavalPositions = new List<StationaryPos>();
        private List<StationaryPos> ConvoyMission = new List<StationaryPos>();
        private List<StationaryPos> ReconRoute = new List<StationaryPos>();
        private List<Ship> StationaryShips = new List<Ship>();
        private List<Ship> FleetShips = new List<Ship>();
        private List<Ship> ConvoyShips = new List<Ship>();
        private List<NavalFleet> NavalFleets = new List<NavalFleet>();
        private List<Chief> TemplateChiefs = new List<Chief>();
        private List<Chief> Chiefs = new List<Chief>();
        private List<CustomChief> TemplateCustomChiefs = new List<CustomChief>();
        private List<CustomChief> CustomChiefs = new List<CustomChief>();
        private List<string> templateStaticLines = new List<string>();
        private List<string> templateBuildings = new List<string>();

        // Mission under construction ==============================
        private List<AirGroup> AirGroups = new List<AirGroup>();
        private List<string> targetKeys = new List<string>();
        private List<string> RedTargets = new List<string>();
        private List<string> BlueTargets = new List<string>();
        private List<string> amphKeys = new List<string>();
        private List<string> activatedAirports = new List<string>();
        private List<string> populatedAirports = new List<string>();
        private List<string> misTriggers = new List<string>();
        private List<string> misActions = new List<string>();
        private List<string> misStationary = new List<string>();
        private List<string> misBuildings = new List<string>();
        private List<string> briefingLines = new List<string>();
        private List<string> mainEvents = new List<string>();    // recent events for the briefing
        private List<string> reallocs = new List<string>();      // squadron moves for the briefing

        // Serial pools, filled by LoadSerials
        private List<string> defaultSerials = new List<string>(), AnsonMkI = new List<string>(), BeaufighterMkI = new List<string>(),
            Bf109E = new List<string>(), Bf109F = new List<string>(), Bf110 = new List<string>(), BlenheimMkI = new List<string>(),
            BlenheimMkIV = new List<string>(), BR20Cicogna = new List<string>(), CR42Falco = new List<string>(), DefiantMkI = new List<string>(),
            Dewo520 = new List<string>(), G50Freccia = new List<string>(), GladiatorMkII = new List<string>(), Ju87B = new List<string>(),
            KittyhawkMkI = new List<string>(), KittyhawkMkIAUS = new List<string>(), KittyhawkMkINZ = new List<string>(),
            KittyhawkMkIRCAF = new List<string>(), MartletIII = new List<string>(), MC202Folgore = new List<string>(),
            SunderlandMkI = new List<string>(), TigerMoth = new List<string>(), TomahawkMkII = new List<string>(), WalrusMkI = new List<string>(),
            WellingtonMkIa = new List<string>(), WellingtonMkIc = new List<string>(),
            HurrMkIdec1937 = new List<string>(), HurrMkIfeb1940 = new List<string>(), HurrMkIjul1940 = new List<string>(),
            HurrMkIjun1940 = new List<string>(), HurrMkImay1940 = new List<string>(), HurrMkInov1939 = new List<string>(),
            HurrMkIRCAF = new List<string>(), HurrMkIsep1939 = new List<string>(), HurrMkIIAaug1940 = new List<string>(),
            HurrMkIIAsep1940 = new List<string>(), HurrMkIIBapr1941 = new List<string>(), HurrMkIIBapr1943 = new List<string>(),
            HurrMkIIBjan1941 = new List<string>(), HurrMkIIBjul1941 = new List<string>(), HurrMkIIBmar1942 = new List<string>(),
            HurrMkIIBnov1941 = new List<string>(), HurrMkIIBnov1942 = new List<string>(), HurrMkIIBsep1941 = new List<string>(),
            HurrMkIIBsep1943 = new List<string>(), SpitMkIapr1940 = new List<string>(), SpitMkIaug1940 = new List<string>(),
            SpitMkIaug1941 = new List<string>(), SpitMkIdec1940 = new List<string>(), SpitMkIjul1940 = new List<string>(),
            SpitMkIjun1940 = new List<string>(), SpitMkIjun1941 = new List<string>(), SpitMkIpre1940 = new List<string>(),
            SpitMkIsep1940 = new List<string>(), SpitMkIIaug1940 = new List<string>(), SpitMkIIfeb1941 = new List<string>(),
            SpitMkIImay1941 = new List<string>(), SpitMkIIsep1940 = new List<string>(), SpitMkIX1943 = new List<string>(),
            SpitMkIXaug1942 = new List<string>(), SpitMkIXjul1942 = new List<string>(), SpitMkIXnov1942 = new List<string>(),
            SpitMkV1943 = new List<string>(), SpitMkVapr1942 = new List<string>(), SpitMkVaug1941 = new List<string>(),
            SpitMkVaug1942 = new List<string>(), SpitMkVdec1941 = new List<string>(), SpitMkVdec1942 = new List<string>(),
            SpitMkVjan1942 = new List<string>(), SpitMkVjun1941 = new List<string>(), SpitMkVjun1942 = new List<string>(),
            SpitMkVmar1942 = new List<string>(), SpitMkVmay1942 = new List<string>(), SpitMkVnov1941 = new List<string>(),
            SpitMkVnov1942 = new List<string>(), SpitMkVoct1941 = new List<string>(), SpitMkVsep1941 = new List<string>(),
            SpitMkXII = new List<string>();

        /// <summary>
        /// InitializeComponent creates and lays out the controls and hooks the Load event to
        /// DynMis_Load.
        /// </summary>
        public DynamicMissionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Standard designer dispose: the components container is disposed only when disposing
        /// managed resources and only if it was created.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button bnFind;
        private System.Windows.Forms.Label lparams;
        private System.Windows.Forms.TextBox tbParams;

        private System.Windows.Forms.Label ltemplate;
        private System.Windows.Forms.ComboBox cbTemplates;

        private System.Windows.Forms.Label lplayer;
        private System.Windows.Forms.ComboBox cbSquadrons;

        private System.Windows.Forms.Label lmisFile;
        private System.Windows.Forms.Label lmisStart;

        private System.Windows.Forms.CheckBox cbIL2start;

        private System.Windows.Forms.Button bnReset;
        private System.Windows.Forms.Button bnRestart;
        private System.Windows.Forms.Button bnStart;
        private System.Windows.Forms.ComboBox cboxTakeoff;

        private System.Windows.Forms.ComboBox cbStrikeSqns;
        private System.Windows.Forms.Label lstrikeSqns;
        private System.Windows.Forms.Label ltakeoff;
        private System.Windows.Forms.CheckBox cbUserINI;
        /// <summary>
        /// Designer component container; Dispose checks it for null before disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynamicMissionForm));
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.bnFind = new System.Windows.Forms.Button();
            this.lparams = new System.Windows.Forms.Label();
            this.tbParams = new System.Windows.Forms.TextBox();
            this.ltemplate = new System.Windows.Forms.Label();
            this.cbTemplates = new System.Windows.Forms.ComboBox();
            this.lplayer = new System.Windows.Forms.Label();
            this.cbSquadrons = new System.Windows.Forms.ComboBox();
            this.lmisFile = new System.Windows.Forms.Label();
            this.lmisStart = new System.Windows.Forms.Label();
            this.cbIL2start = new System.Windows.Forms.CheckBox();
            this.bnReset = new System.Windows.Forms.Button();
            this.bnRestart = new System.Windows.Forms.Button();
            this.bnStart = new System.Windows.Forms.Button();
            this.cboxTakeoff = new System.Windows.Forms.ComboBox();
            this.cbStrikeSqns = new System.Windows.Forms.ComboBox();
            this.lstrikeSqns = new System.Windows.Forms.Label();
            this.ltakeoff = new System.Windows.Forms.Label();
            this.cbUserINI = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "IL2 Dover Folder";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(15, 25);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(372, 20);
            this.textBox1.TabIndex = 1;
            this.textBox1.Text = "Set your IL-2 path";
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // bnFind
            // 
            this.bnFind.Location = new System.Drawing.Point(390, 25);
            this.bnFind.Name = "bnFind";
            this.bnFind.Size = new System.Drawing.Size(75, 23);
            this.bnFind.TabIndex = 2;
            this.bnFind.Text = "Find IL2";
            this.bnFind.UseVisualStyleBackColor = true;
            this.bnFind.Click += new System.EventHandler(this.bnFind_Click);
            // 
            // lparams
            // 
            this.lparams.AutoSize = true;
            this.lparams.Location = new System.Drawing.Point(12, 54);
            this.lparams.Name = "lparams";
            this.lparams.Size = new System.Drawing.Size(60, 13);
            this.lparams.TabIndex = 3;
            this.lparams.Text = "Parameters";
            // 
            // tbParams
            // 
            this.tbParams.Location = new System.Drawing.Point(137, 54);
            this.tbParams.Name = "tbParams";
            this.tbParams.Size = new System.Drawing.Size(328, 20);
            this.tbParams.TabIndex = 4;
            // 
            // ltemplate
            // 
            this.ltemplate.AutoSize = true;
            this.ltemplate.Location = new System.Drawing.Point(12, 80);
            this.ltemplate.Name = "ltemplate";
            this.ltemplate.Size = new System.Drawing.Size(89, 13);
            this.ltemplate.TabIndex = 5;
            this.ltemplate.Text = "Template Mission";
            // 
            // cbTemplates
            // 
            this.cbTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTemplates.FormattingEnabled = true;
            this.cbTemplates.Location = new System.Drawing.Point(137, 80);
            this.cbTemplates.Name = "cbTemplates";
            this.cbTemplates.Size = new System.Drawing.Size(328, 21);
            this.cbTemplates.TabIndex = 6;
            this.cbTemplates.SelectedIndexChanged += new System.EventHandler(this.cbTemplates_SelectedIndexChanged);
            // 
            // lplayer
            // 
            this.lplayer.AutoSize = true;
            this.lplayer.Location = new System.Drawing.Point(12, 107);
            this.lplayer.Name = "lplayer";
            this.lplayer.Size = new System.Drawing.Size(85, 13);
            this.lplayer.TabIndex = 7;
            this.lplayer.Text = "Player Squadron";
            // 
            // cbSquadrons
            // 
            this.cbSquadrons.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSquadrons.FormattingEnabled = true;
            this.cbSquadrons.Location = new System.Drawing.Point(137, 107);
            this.cbSquadrons.Name = "cbSquadrons";
            this.cbSquadrons.Size = new System.Drawing.Size(328, 21);
            this.cbSquadrons.TabIndex = 8;
            this.cbSquadrons.SelectedIndexChanged += new System.EventHandler(this.cbSquadrons_SelectedIndexChanged);
            // 
            // lmisFile
            // 
            this.lmisFile.AutoSize = true;
            this.lmisFile.Location = new System.Drawing.Point(12, 157);
            this.lmisFile.Name = "lmisFile";
            this.lmisFile.Size = new System.Drawing.Size(40, 13);
            this.lmisFile.TabIndex = 9;
            this.lmisFile.Text = "lmisFile";
            // 
            // lmisStart
            // 
            this.lmisStart.AutoSize = true;
            this.lmisStart.Location = new System.Drawing.Point(12, 170);
            this.lmisStart.Name = "lmisStart";
            this.lmisStart.Size = new System.Drawing.Size(46, 13);
            this.lmisStart.TabIndex = 10;
            this.lmisStart.Text = "lmisStart";
            // 
            // cbIL2start
            // 
            this.cbIL2start.AutoSize = true;
            this.cbIL2start.Checked = true;
            this.cbIL2start.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbIL2start.Location = new System.Drawing.Point(399, 134);
            this.cbIL2start.Name = "cbIL2start";
            this.cbIL2start.Size = new System.Drawing.Size(66, 17);
            this.cbIL2start.TabIndex = 11;
            this.cbIL2start.Text = "Start IL2";
            this.cbIL2start.UseVisualStyleBackColor = true;
            // 
            // bnReset
            // 
            this.bnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bnReset.Location = new System.Drawing.Point(15, 186);
            this.bnReset.Name = "bnReset";
            this.bnReset.Size = new System.Drawing.Size(116, 23);
            this.bnReset.TabIndex = 12;
            this.bnReset.Text = "Reset Campaign";
            this.bnReset.UseVisualStyleBackColor = true;
            this.bnReset.Click += new System.EventHandler(this.bnReset_Click);
            // 
            // bnRestart
            // 
            this.bnRestart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bnRestart.Location = new System.Drawing.Point(137, 186);
            this.bnRestart.Name = "bnRestart";
            this.bnRestart.Size = new System.Drawing.Size(116, 23);
            this.bnRestart.TabIndex = 13;
            this.bnRestart.Text = "Rebuild mission";
            this.bnRestart.UseVisualStyleBackColor = true;
            this.bnRestart.Click += new System.EventHandler(this.bnRestart_Click);
            // 
            // bnStart
            // 
            this.bnStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bnStart.Location = new System.Drawing.Point(390, 186);
            this.bnStart.Name = "bnStart";
            this.bnStart.Size = new System.Drawing.Size(75, 23);
            this.bnStart.TabIndex = 14;
            this.bnStart.Text = "Start";
            this.bnStart.UseVisualStyleBackColor = true;
            this.bnStart.Click += new System.EventHandler(this.bnStart_Click);
            // 
            // cboxTakeoff
            // 
            this.cboxTakeoff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxTakeoff.FormattingEnabled = true;
            this.cboxTakeoff.Items.AddRange(new object[] {
            "Parking Cold",
            "Parking Hot",
            "Runway",
            "Airstart"});
            this.cboxTakeoff.Location = new System.Drawing.Point(137, 132);
            this.cboxTakeoff.Name = "cboxTakeoff";
            this.cboxTakeoff.Size = new System.Drawing.Size(103, 21);
            this.cboxTakeoff.TabIndex = 15;
            this.cboxTakeoff.SelectedIndexChanged += new System.EventHandler(this.cboxTakeoff_SelectedIndexChanged);
            // 
            // cbStrikeSqns
            // 
            this.cbStrikeSqns.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStrikeSqns.FormattingEnabled = true;
            this.cbStrikeSqns.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbStrikeSqns.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.cbStrikeSqns.Location = new System.Drawing.Point(341, 134);
            this.cbStrikeSqns.Name = "cbStrikeSqns";
            this.cbStrikeSqns.Size = new System.Drawing.Size(46, 21);
            this.cbStrikeSqns.TabIndex = 16;
            this.cbStrikeSqns.SelectedIndexChanged += new System.EventHandler(this.cbStrikeSqns_SelectedIndexChanged);
            // 
            // lstrikeSqns
            // 
            this.lstrikeSqns.AutoSize = true;
            this.lstrikeSqns.Location = new System.Drawing.Point(268, 137);
            this.lstrikeSqns.Name = "lstrikeSqns";
            this.lstrikeSqns.Size = new System.Drawing.Size(67, 13);
            this.lstrikeSqns.TabIndex = 17;
            this.lstrikeSqns.Text = "Strike Flights";
            // 
            // ltakeoff
            // 
            this.ltakeoff.AutoSize = true;
            this.ltakeoff.Location = new System.Drawing.Point(12, 132);
            this.ltakeoff.Name = "ltakeoff";
            this.ltakeoff.Size = new System.Drawing.Size(44, 13);
            this.ltakeoff.TabIndex = 18;
            this.ltakeoff.Text = "Takeoff";
            // 
            // cbUserINI
            // 
            this.cbUserINI.AutoSize = true;
            this.cbUserINI.Location = new System.Drawing.Point(399, 153);
            this.cbUserINI.Name = "cbUserINI";
            this.cbUserINI.Size = new System.Drawing.Size(59, 17);
            this.cbUserINI.TabIndex = 19;
            this.cbUserINI.Text = "user.ini";
            this.cbUserINI.UseVisualStyleBackColor = true;
            // 
            // DynMis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(477, 221);
            this.Controls.Add(this.cbUserINI);
            this.Controls.Add(this.ltakeoff);
            this.Controls.Add(this.lstrikeSqns);
            this.Controls.Add(this.cbStrikeSqns);
            this.Controls.Add(this.cboxTakeoff);
            this.Controls.Add(this.bnStart);
            this.Controls.Add(this.bnRestart);
            this.Controls.Add(this.bnReset);
            this.Controls.Add(this.cbIL2start);
            this.Controls.Add(this.lmisStart);
            this.Controls.Add(this.lmisFile);
            this.Controls.Add(this.cbSquadrons);
            this.Controls.Add(this.lplayer);
            this.Controls.Add(this.cbTemplates);
            this.Controls.Add(this.ltemplate);
            this.Controls.Add(this.tbParams);
            this.Controls.Add(this.lparams);
            this.Controls.Add(this.bnFind);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(483, 250);
            this.MinimumSize = new System.Drawing.Size(483, 250);
            this.Name = "DynMis";
            this.Text = "IL2 Dover Dynamic Singleplayer Mission";
            this.Load += new System.EventHandler(this.DynMis_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Moves dist along a compass bearing measured clockwise from +y, so x takes the sine and y
        /// the cosine. Example: dist 1000, dir 90 adds 1000 to x and leaves y unchanged. The % 360
        /// folds 450 to 90; a negative dir stays negative, which sin and cos still handle
        /// correctly.
        /// </summary>
        internal Point2d calcPos(Point2d pt2d, double dist, double dir) // original POS RDP
		{
            dir = dir % 360 * Math.PI / 180;
            return new Point2d(pt2d.x + dist * Math.Sin(dir), pt2d.y + dist * Math.Cos(dir));
        }

        /// <summary>
        /// Inverse of calcPos. Atan2 receives (dx, dy) rather than (dy, dx), so the angle is
        /// measured clockwise from +y, and negative results are shifted into 0..360. Example: from
        /// (0,0) to (-1,0) gives atan2(-1,0) = -90, returned as 270. Identical points give 0.
        /// </summary>
        internal double calcDir(Point2d from2d, Point2d to2d) // original ODIR RDO
		{
            double dir = Math.Atan2(to2d.x - from2d.x, to2d.y - from2d.y);
            double res = dir * 180 / Math.PI;
            if (dir < 0) return 360 + res;
            return res;
        }

        /// <summary>
        /// Reads fixed positions: characters 0-1 are a two-digit year after 1900, 2-3 the month,
        /// and 5-6 the day; character 4 is skipped. Example "4008_15" gives 15 Aug 1940, and a day
        /// of "00" becomes the 1st. Strings shorter than seven characters, non-digits or an invalid
        /// month throw.
        /// </summary>
        private DateTime YYMM2Date(string str)
        {
            int year = int.Parse(str.Substring(0, 2));
            int month = int.Parse(str.Substring(2, 2));
            int day = int.Parse(str.Substring(5, 2));
            if (day == 0)
            {
                day = 1;
            }
            return new DateTime(year + 1900, month, day);
        }

        /// <summary>
        /// Reads from the end of the string: the last four characters are the year, the three
        /// before them a lowercase month abbreviation, and anything left at the front is the day.
        /// Example "15aug1940" gives 15 Aug 1940, and "aug1940" defaults to day 1. The leading ""
        /// makes each month's list index equal its number. An unmatched or capitalised month gives
        /// index -1, and the DateTime constructor then throws.
        /// </summary>
        private DateTime GetDateTime(string str) // As in January 1
		{
            List<string> months = new List<string>() { "", "jan", "feb", "mar", "apr", "may", "jun", "jul", "aug", "sep", "oct", "nov", "dec" };
            int year = int.Parse(str.Substring(str.Length - 4));
            string month = str.Substring(str.Length - 7, 3);
            int day = 1;
            if (str.Length > 7)
            {
                day = int.Parse(str.Substring(0, str.Length - 7));
            }
            return new DateTime(year, months.FindIndex(m => m.Equals(month)), day);
        }

        /// <summary>
        /// Returns the army of the first marker that SortedMissionMarkers returns for the point, so
        /// an empty marker result fails at the [0] index.
        /// </summary>
        private int Army(Point2d pt2d) // replaces ORNO
        {
            MissionMarker mm = SortedMissionMarkers(pt2d, 0)[0];
            return mm.army;
        }
        /// <summary>
        /// RAF is checked first, so a country listed in both lists counts as RAF (1). An unlisted
        /// country returns 0, which matches neither army constant.
        /// </summary>
        private int Army(string country) // replaces ORR, original ORR browses static objects
        {
            if (ArmyRed.Contains(country))
            {
                return RAF;
            }
            if (ArmyBlue.Contains(country))
            {
                return LW;
            }
            return 0;
        }

        /// <summary>
        /// Splits on '/' and parses the number after the first space of each "sleep" and
        /// "num_units" entry; other entries, and keys absent from the line, leave the ref values
        /// unchanged. For sleep, arrive is the whole quotient by 60 and withdraw adds the
        /// remainder: "sleep 3630" gives arrive 60 and withdraw 60 + 30 = 90. An entry with a
        /// leading space fails StartsWith and is ignored, while a matching entry with no space
        /// makes Substring(-1) throw.
        /// </summary>
        private void ParseAwesomeStructure(string line, ref int arrive, ref int withdraw, ref int qty)
        {
            string[] single = line.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string property in single)
            {
                if (property.StartsWith("sleep"))
                {
                    arrive = int.Parse(property.Substring(property.IndexOf(" "))) / 60;
                    withdraw = arrive + int.Parse(property.Substring(property.IndexOf(" "))) % 60;
                }
                if (property.StartsWith("num_units"))
                {
                    qty = int.Parse(property.Substring(property.IndexOf(" ")));
                }
            }
        }

        /// <summary>
        /// Ends on the last stage in list order whose date is not after gameDateTime, so Stages
        /// must be in ascending date order. Returns "" before the first stage. Like
        /// BattlePhaseName, it gives the new stage on the stage's exact date.
        /// </summary>
        private string BattlePhaseKey()
        {
            string curr = "";
            foreach (Stage ptr in Stages)
            {
                if (ptr.Date <= gameDateTime)
                {
                    curr = ptr.key;
                }
            }
            return curr;
        }

        /// <summary>
        /// Takes name[army] from the latest stage whose date has passed, using the same scan as
        /// BattlePhaseKey, so army must be a valid index into Stage.name. Only strictly after
        /// AirWarDateLimit does the target-based naming replace it.
        /// </summary>
        private string BattlePhaseName(int army)
        {
            string curr = "";
            foreach (Stage ptr in Stages)
            {
                if (ptr.Date <= gameDateTime)
                {
                    curr = ptr.name[army];
                }
            }
            // after August 24 there is no clear attacking side
            if (gameDateTime > AirWarDateLimit)
            {
                if (mmTarget != null)
                {
                    // The prefix comes from the player's army, or from the RAF slot when
                    // PlayerSqnKey finds no squadron. Example: prefix "Phase V" with target X
                    // yields "Phase V: Battle of X", and an empty prefix yields "Battle of X".
                    Squadron playerSqn = SquadronByKey(PlayerSqnKey);
                    curr = (playerSqn == null) ? DateLimitPhase[1] : DateLimitPhase[PlayerArmy];
                    curr = (curr.Length > 0) ? curr + ": Battle of " + mmTarget.name : "Battle of " + mmTarget.name;
                    // DateLimitPhase edits: (@RAF): Battle of London, (@LW): Battle of London, (@any): BoB Phase V
                    if (mmTarget.owner == DateLimitArmy) // override if contested
                    {
                        curr = "Battle of " + mmTarget.name;
                    }
                }
                else if (AttackSide != DateLimitArmy)
                {
                    curr = DateLimitAlternative;
                }
            }
            return curr;
        }

        /// <summary>
        /// Keeps the text after the last '.'; with no dot, LastIndexOf gives -1, so the whole
        /// string is used. Each call draws one value from rnd.
        /// </summary>
        private string Designation(string classAir)
        {
            string parse = classAir.Substring(classAir.LastIndexOf('.') + 1);
            AircraftData current = new AircraftData(parse, LoadoutType.Default, rnd.Next(100));
            return current.designation;
        }

        private string DesignationAdA(string classAir)
        {
            // French historical aircraft names
            //
            // Matching is exact and case-sensitive on the full classAir, with no prefix stripped
            // the way Designation does. Anything not listed is returned unchanged.
            switch (classAir)
            {
                case "HurricaneMkI_dH5-20": return "Bloch 152"; // dH5-20
                case "HurricaneMkI_dH5-20_100oct": return "Bloch 152"; // dH5-20 100 OCT
                case "HurricaneMkI": return "Morane Saulnier 406"; //mk1
                case "HurricaneMkI_100oct": return "Morane Saulnier 406"; //mk1 100oct
                case "HurricaneMkI_FB":return "Morane Saulnier 406"; //mk1 FB
                case "SpitfireMkI": return "Dewoitine 520"; //mki
                case "SpitfireMkI_100oct": return "Dewoitine 520"; //mki 100oct
                case "SpitfireMkIa": return "Dewoitine 520"; //mki (2)
                case "SpitfireMkIa_100oct": return "Dewoitine 520"; //mki (2) 100 OCT
                case "SpitfireMkIIa": return "Dewoitine 520"; //mkII
                case "WellingtonMkIc": return "Bloch 210"; //mkIc
                case "Bf-110C-2": return "Potez 631"; //bf110c2
                case "Bf-110C-4": return "Potez 631"; //bf110c4
                case "Bf-110C-4N": return "Potez 631"; //bf110c4n
                case "Bf-110C-4Late": return "Potez 631"; //bf110c4late
                case "Bf-110C-6": return "Potez 631"; //bf110c6
                case "Bf-110C-7": return "Potez 631"; //bf110c7
                default: return classAir;
            }
        }
        /// <summary>
        /// Produces day, a dot, the full English month and the year, e.g. 15 August 1940 becomes
        /// "15.August 1940".
        /// </summary>
        private string DateToText(DateTime dt)
        {
            return string.Format(enUsCulture, "{0:dd.MMMM yyyy}", dt);
        }

        /// <summary>
        /// Returns false for every battle except one whose BattleFile equals "DynMisBoF40" exactly.
        /// Matching uses a case-sensitive Contains, so any squadron string that embeds one of the
        /// listed keys counts.
        /// </summary>
        private bool SquadronIsFrench(string sqn)
        {
            if (!BattleFile.Equals("DynMisBoF40"))
            {
                return false;
            }
			foreach (string frsqn in new List<string>() { "BoB_RAF_F_232Sqn", "BoB_RAF_F_234Sqn", "BoB_RAF_F_229Sqn", "BoB_RAF_F_236Sqn", "BoB_RAF_F_238Sqn", "BoB_RAF_F_242Sqn", "BoB_RAF_F_245Sqn", "BoB_RAF_F_247Sqn", "BoB_RAF_F_253Sqn", "BoB_RAF_F_249Sqn", "BoB_RAF_F_263Sqn", "BoB_RAF_F_264Sqn", "BoB_RAF_F_266Sqn", "BoB_RAF_B_50Sqn", "BoB_RAF_B_51Sqn" })
			{
				if (sqn.Contains(frsqn)) return true;
			}
			return false;
        }

        /// <summary>
        /// Uses the same class-name stripping as Designation and draws one value from rnd per call.
        /// </summary>
        private PlaneType GetPlaneType(string classAir)
        {
            string parse = classAir.Substring(classAir.LastIndexOf('.') + 1);
            AircraftData current = new AircraftData(parse, LoadoutType.Default, rnd.Next(100));
            return current.Plane;
        }

        /// <summary>
        /// Exact, case-sensitive lookup on the full class string, including any "tobruk:" prefix.
        /// Any class not listed gets the default 5.14.
        /// </summary>
        private double ShipMaxSpeed(string shipClass)
        {
            switch (shipClass)
            {
                case "Tanker_Medium2": return 5.83;
                case "tobruk:Leipzig_CL": return 16.67;
                case "Minensuchboote": return 5.56;
                case "tobruk:Schnellboot_30_MTB": return 22.53;
                case "tobruk:Schnellboot_38_MTB": return 22.53;
                case "tobruk:1936_DD": return 18.61;
                case "tobruk:Type_VIIC_SS": return 9.17;
                case "tobruk:SanGiorgio_ACR": return 6.94;
                case "tobruk:Spica_TB": return 17.5;
                case "tobruk:Zara_CA": return 16.39;
                case "tobruk:Beshtau": return 5.14;
                case "tobruk:Merchant": return 5.83;
                case "tobruk:Albatros": return 5.14;
                case "tobruk:Rion": return 5.83;
                case "Tanker_Medium1": return 5.83;
                case "Boat_Fishing_Medium1": return 3.33;
                case "HMS_Flowers_Corvette": return 5d;
                case "Hospital_Ship": return 5.83;
                case "HMS_LCA": return 5.56;
                case "tobruk:Leander_CL": return 16.72;
                case "MotorBarge_Large1": return 3.33;
                case "MotorBarge_Small1": return 6.67;
                case "tobruk:QueenElizabeth_BB": return 12.36;
                case "tobruk:Revenge_BB": return 11.11;
                case "tobruk:Tribal_DD": return 18.61;
                case "tobruk:Tribal_DD1941": return 18.61;
                case "tobruk:U-class_SS": return 9.17;
                case "tobruk:Vosper_CH_MTB": return 20.56;
                case "tobruk:Vosper_M_MTB": return 20.56;
                default: return 5.14;
            }
        }

        /// <summary>
        /// Uses the same class-name stripping as Designation and draws one value from rnd per call.
        /// </summary>
        private bool IsFlyable(string classAir)
        {
            string parse = classAir.Substring(classAir.LastIndexOf('.') + 1);
            AircraftData current = new AircraftData(parse, LoadoutType.Default, rnd.Next(100));
            return current.flyable;
        }

        /// <summary>
        /// Writes weapons and detonator in every case, but returns true only when a loadout exists
        /// and twice the home airfield's offmap value is below the aircraft's range. Example: range
        /// 500 with offmap 200 gives 400 &lt; 500, so true; with offmap 250 it gives 500 &lt; 500,
        /// so false.
        /// </summary>
        private bool GetLoadout(Squadron sqn, LoadoutType type, ref string weapons, ref string detonator)
        {
            string parse = sqn.classAir.Substring(sqn.classAir.LastIndexOf('.') + 1);
            AircraftData current = new AircraftData(parse, type, rnd.Next(100));
            weapons = current.loadout;
            detonator = current.detonator;
            return (weapons.Length > 0 && sqn.Airfield.offmap * 2 < current.range);
        }

		/// <summary>
		/// Rules apply in order. Do-17Z, Bf-110 and Blenheim classes get the low 300-799 band on a
		/// 50/50 roll; otherwise they fall through to the plane-type rules. He-115, WalrusMkI and
		/// DH82A always get 100-299. Upper bounds are exclusive in Random.Next, and the number of
		/// rnd draws depends on which rule matches.
		/// </summary>
		private int RecommendedAltitude(string classAir)
		{
			if (classAir.Contains("Do-17Z") && rnd.Next(100) < 50 )
			{
				return rnd.Next(300, 800);
			}
			if (classAir.Contains("Bf-110") && rnd.Next(100) < 50)
			{
				return rnd.Next(300, 800);
			}
			if (classAir.Contains("Blenheim") && rnd.Next(100) < 50)
			{
				return rnd.Next(300, 800);
			}
			if (classAir.Contains("He-115"))
			{
				return rnd.Next(100, 300);
			}
			if (classAir.Contains("WalrusMkI"))
			{
				return rnd.Next(100, 300);
			}
			if (classAir.Contains("DH82A"))
			{
				return rnd.Next(100, 300);
			}
			// GetPlaneType draws one more random value before the type-based bands are chosen.
			PlaneType pt = GetPlaneType(classAir);
            if (pt.Equals(PlaneType.FIGHTERBOMBER))
            {
				return rnd.Next(300, 600);
			}
			if (pt.Equals(PlaneType.DIVEBOMBER))
			{
				return rnd.Next(2500, 4200);
			}
			return rnd.Next(1500, 4500);
		}

        /// <summary>
        /// Returns a leading space, the gun class, a space and the country code. For the two Allied
        /// groups, the 2pdr starting gun is replaced with the 6pdr by up to three independent
        /// rolls, one each for years after 1941, 1942 and 1943. Example for 1943: it stays a 2pdr
        /// with chance 0.41 × 0.61, about 25%. Other countries start with the Pak 35/36. In 1941
        /// they get the Pak 38 on a 49% roll, and after 1941 always; the 1941 roll still consumes a
        /// random value.
        /// </summary>
        private string GetAntiTankAndCountry(string country)
        {
            // See AircraftData class    getAntitankLoadString    ROUGH DRAFT (QF 6-pounder Mk2 is old school, 25 pounder became available later)
			string tgtAntiTankAAA = " Artillery.37mm_PaK_35_36 " + country;
            switch (country)
            {
                case "sk":
                case "rz":
                case "pl":
                    tgtAntiTankAAA = " Artillery.40mm_2pdr_AT_Gun_Mk_II " + country; //at truck
                    // Strict comparison: 40 < Next(100) succeeds for 41..99, which is 59 of 100
                    // values, and a later roll can only keep or set the 6pdr, never revert it.
                    if (gameDateTime.Year > 1941 && 40 < rnd.Next(100))
                    {
                        tgtAntiTankAAA = " tobruk:Artillery.QF_6pdr_Mk2 " + country; //at truck
                    }
                    if (gameDateTime.Year > 1942 && 60 < rnd.Next(100))
                    {
                        tgtAntiTankAAA = " tobruk:Artillery.QF_6pdr_Mk2 " + country; //at truck
                    }
                    if (gameDateTime.Year > 1943 && 80 < rnd.Next(100))
                    {
                        tgtAntiTankAAA = " tobruk:Artillery.QF_6pdr_Mk2 " + country; //at truck
                    }
                    break;
                case "us":
                case "fr":
                case "gb":
                    tgtAntiTankAAA = " Artillery.40mm_2pdr_AT_Gun_Mk_II " + country; //at truck
                    if (gameDateTime.Year > 1941 && 40 < rnd.Next(100))
                    {
                        tgtAntiTankAAA = " tobruk:Artillery.QF_6pdr_Mk2 " + country; //at truck
                    }
                    if (gameDateTime.Year > 1942 && 60 < rnd.Next(100))
                    {
                        tgtAntiTankAAA = " tobruk:Artillery.QF_6pdr_Mk2 " + country; //at truck
                    }
                    if (gameDateTime.Year > 1943 && 80 < rnd.Next(100))
                    {
                        tgtAntiTankAAA = " tobruk:Artillery.QF_6pdr_Mk2 " + country; //at truck
                    }
                    break;
                case "it":
                    tgtAntiTankAAA = " tobruk:Artillery.47_32_M35 " + country; //at truck
                    break;
                default:
                    if (gameDateTime.Year > 1940 && 50 < rnd.Next(100))
                    {
                        tgtAntiTankAAA = " tobruk:Artillery.5-cm-Pak38 " + country; //GER ap
                    }
                    if (gameDateTime.Year > 1941)
                    {
                        tgtAntiTankAAA = " tobruk:Artillery.5-cm-Pak38 " + country; //GER ap
                    }
                    break;
            }
            return tgtAntiTankAAA;
        }

        /// <summary>
        /// Same output layout as GetAntiTankAndCountry but with no date or random choice: the
        /// Allied group gets the 25pdr, "it" its own gun, and every other code the LeFH 18.
        /// </summary>
        private string GetArtilleryAndCountry(string country)
        {
            // See AircraftData class    getAntitankLoadString    ROUGH DRAFT (QF 6-pounder Mk2 is old school, 25 pounder became available later)
            string tgtArtillery = " Artillery.LeFH_18_Howitzer" + " " + country; //fh_18 100mm
            switch (country)
            {
                case "sk":
                case "rz":
                case "pl":
                case "us":
                case "fr":
                case "gb":
                    tgtArtillery = " tobruk:Artillery.QF_25pdr_Mk2" + " " + country; //25pdr
                    break;
                case "it":
                    tgtArtillery = " tobruk:Artillery.100_17_M14" + " " + country; //100mm
                    break;
            }
            return tgtArtillery;
        }

        /// <summary>
        /// Returns a bare class name with no leading space or country code, unlike the two gun
        /// helpers. Allied codes get Morris_CDSW, "it" FIAT_SPA_TL_37, and all others SdKfz_7.
        /// </summary>
        private string GetArtTractorAndCountry(string country)
        {
            string tractor = "SdKfz_7";
            switch (country)
            {
                case "sk":
                case "rz":
                case "pl":
                case "us":
                case "fr":
                case "gb":
                    tractor = "Morris_CDSW"; //Morris_CDSW
                    break;
                case "it":
                    tractor = "FIAT_SPA_TL_37"; //SPA TL37
                    break;
            }
            return tractor;
        }
    }

}
