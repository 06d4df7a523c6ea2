// Stand-in for the IL-2 game (not the game): started by DynMis in the game's place, it "flies"
// the newest mission in <folder>\missions\single. It compiles the mission script written beside
// the .mis against the script API stand-in (GameApi.cs), raises a short plain sequence of events
// on it (battle start, the player's take-off, the loss of one aircraft of the other side, the
// player's landing, battle end) and appends what the script logs to <folder>\missionlog.txt.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using maddox.GP;
using maddox.game;
using maddox.game.world;

namespace il2standin
{
    internal class StandInGame : IGamePlay
    {
        private readonly string logFile;
        private readonly Player player;
        private readonly Dictionary<string, string> actions;

        internal StandInGame(string logFile, Player player, Dictionary<string, string> actions)
        {
            this.logFile = logFile;
            this.player = player;
            this.actions = actions;
        }

        /// <summary>
        /// The recipients in "to" are ignored and every message is appended to missionlog.txt,
        /// whereas the game sends it to the listed players.
        /// </summary>
        public void gpLogServer(Player[] to, string format, object[] args)
        {
            File.AppendAllText(logFile, (args == null ? format : string.Format(format, args)) + "\n");
        }

        public Player gpPlayer() { return player; }

        /// <summary>
        /// Always empty here, whereas the game returns the airports of the running battle.
        /// </summary>
        public AiAirport[] gpAirports() { return new AiAirport[0]; }

        /// <summary>
        /// Do() only prints the group named last in the mission's [Action] line, whereas the game's
        /// action spawns it.
        /// </summary>
        public AiAction gpGetAction(string name)
        {
            if (!actions.ContainsKey(name)) return null;
            string group = actions[name];
            return new AiAction(() => Console.WriteLine("spawned " + group));
        }
    }

    internal class Program
    {
        // section name -> lines of a .mis file
        private static Dictionary<string, List<string[]>> ReadSections(string file)
        {
            Dictionary<string, List<string[]>> sections = new Dictionary<string, List<string[]>>();
            List<string[]> current = null;
            foreach (string line in File.ReadAllLines(file))
            {
                string t = line.Trim();
                if (t.StartsWith("[") && t.EndsWith("]"))
                {
                    current = new List<string[]>();
                    sections[t.Substring(1, t.Length - 2)] = current;
                }
                else if (t.Length > 0 && current != null)
                    current.Add(t.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            }
            return sections;
        }

        private static double Num(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        // the army of an air group is the army of the front marker nearest to its home (last waypoint)
        private static int GroupArmy(Dictionary<string, List<string[]>> mis, string group, out Point3d home)
        {
            string[] last = mis[group + "_Way"].Last();
            home = new Point3d(Num(last[1]), Num(last[2]), 0);
            int army = 0;
            double best = double.MaxValue;
            foreach (string[] m in mis["FrontMarker"])
            {
                Point3d p = new Point3d(Num(m[1]), Num(m[2]), 0);
                if (p.distance(ref home) < best)
                {
                    best = p.distance(ref home);
                    army = int.Parse(m[3]);
                }
            }
            return army;
        }

        private static int Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();
            string single = Path.Combine(Path.Combine(folder, "missions"), "single");
            FileInfo misFile = new DirectoryInfo(single).GetFiles("*.mis").OrderBy(f => f.LastWriteTimeUtc).LastOrDefault();
            if (misFile == null)
            {
                Console.Error.WriteLine("no mission in " + single);
                return 1;
            }
            Dictionary<string, List<string[]>> mis = ReadSections(misFile.FullName);
            string playerName = mis["MAIN"].First(l => l[0] == "player")[1];
            string playerGruppe = playerName.Substring(0, playerName.Length - 2);
            string playerGroup = mis["AirGroups"].Select(l => l[0]).First(k => k.StartsWith(playerGruppe) && k.Length == playerGruppe.Length + 1);
            Point3d home;
            int playerArmy = GroupArmy(mis, playerGroup, out home);
            AiAircraft playerAircraft = new AiAircraft(playerName, playerArmy, home);

            // the first aircraft of the first air group of the other side
            AiAircraft enemy = null;
            foreach (string group in mis["AirGroups"].Select(l => l[0]))
            {
                Point3d enemyHome;
                if (GroupArmy(mis, group, out enemyHome) == playerArmy) continue;
                string flight = mis[group].First(l => l[0].StartsWith("Flight"))[0].Substring(6);
                enemy = new AiAircraft(group.Substring(0, group.Length - 1) + flight + "0", 3 - playerArmy, enemyHome);
                break;
            }

            Dictionary<string, string> actions = new Dictionary<string, string>();
            if (mis.ContainsKey("Action"))
                foreach (string[] a in mis["Action"]) actions[a[0]] = a[a.Length - 1];

            string script = Path.ChangeExtension(misFile.FullName, ".cs");
            CompilerParameters cp = new CompilerParameters(new string[] { "System.dll", "System.Core.dll", Assembly.GetExecutingAssembly().Location });
            cp.GenerateInMemory = true;
            CompilerResults cr = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromFile(cp, script);
            if (cr.Errors.HasErrors)
            {
                foreach (CompilerError err in cr.Errors) Console.Error.WriteLine(err.ToString());
                return 2;
            }
            Type missionType = cr.CompiledAssembly.GetTypes().First(t => typeof(AMission).IsAssignableFrom(t));
            AMission mission = (AMission)Activator.CreateInstance(missionType);
            mission.GamePlay = new StandInGame(Path.Combine(folder, "missionlog.txt"), new Player(playerAircraft), actions);

            Console.WriteLine("flying " + misFile.Name + " as " + playerName);
            mission.OnBattleStarted();
            mission.OnAircraftTookOff(0, playerName, playerAircraft);
            if (enemy != null) mission.OnActorDestroyed(0, enemy.Name(), enemy);
            mission.OnAircraftLanded(0, playerName, playerAircraft);
            mission.OnBattleStoped();
            return 0;
        }
    }
}
