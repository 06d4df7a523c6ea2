// Stand-in for the game's mission-script API (not the game's code): only the members that the
// DynMis mission script calls, so that the stand-in game in this folder can compile and run it.
using System;

namespace maddox.GP
{
    public struct Point3d
    {
        public double x, y, z;

        public Point3d(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public double distance(ref Point3d p)
        {
            return Math.Sqrt((x - p.x) * (x - p.x) + (y - p.y) * (y - p.y) + (z - p.z) * (z - p.z));
        }
    }
}

namespace maddox.game.world
{
    using maddox.GP;

    public class AiActor
    {
        private readonly string name;
        private readonly int army;
        private readonly Point3d pos;

        public AiActor(string name, int army, Point3d pos)
        {
            this.name = name;
            this.army = army;
            this.pos = pos;
        }

        public string Name() { return name; }
        public int Army() { return army; }
        /// <summary>
        /// The position is fixed when the actor is built here, whereas in the game Pos() gives
        /// where the actor is now.
        /// </summary>
        public Point3d Pos() { return pos; }
    }

    public class AiAircraft : AiActor
    {
        public AiAircraft(string name, int army, Point3d pos) : base(name, army, pos) { }
    }

    public class AiAirport : AiActor
    {
        public AiAirport(string name, int army, Point3d pos) : base(name, army, pos) { }
    }

    public class AiDamageInitiator
    {
        public AiActor Actor;
    }

    public class AiAction
    {
        private readonly Action action;

        public AiAction(Action action) { this.action = action; }

        public void Do() { action(); }
    }
}

namespace maddox.game
{
    using maddox.GP;
    using maddox.game.world;

    public class Player
    {
        private readonly AiActor place;

        public Player(AiActor place) { this.place = place; }

        public AiActor Place() { return place; }
    }

    public interface IGamePlay
    {
        void gpLogServer(Player[] to, string format, object[] args);
        Player gpPlayer();
        AiAirport[] gpAirports();
        AiAction gpGetAction(string name);
    }

    public abstract class AMission
    {
        public IGamePlay GamePlay { get; internal set; }

        public virtual void OnBattleStarted() { }
        public virtual void OnBattleStoped() { }
        public virtual void OnAircraftTookOff(int missionNumber, string shortName, AiAircraft aircraft) { }
        public virtual void OnAircraftLanded(int missionNumber, string shortName, AiAircraft aircraft) { }
        public virtual void OnActorDestroyed(int missionNumber, string shortName, AiActor actor) { }
        public virtual void OnBombExplosion(string title, double mass, Point3d pos, AiDamageInitiator initiator, int eventArgInt) { }
        public virtual void OnTrigger(int missionNumber, string shortName, bool active) { }
    }
}
