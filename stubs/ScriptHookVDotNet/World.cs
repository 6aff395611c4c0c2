// Stand-in for GTA V and ScriptHookVDotNet v2: the world's state (entities, blips, relationship
// groups, markers, explosions), the game clock and the camera, over flat ground at Z = 0.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GTA.Math;
using GTA.Native;

namespace GTA
{
    public enum ExplosionType { Plane, SmokeG }
    public enum MarkerType { VerticalCylinder }

    public static class World
    {
        static int nextHandle;
        public static readonly List<Entity> Entities = new List<Entity>();
        public static readonly List<Blip> Blips = new List<Blip>();
        public static readonly Dictionary<int, string> RelationshipGroups = new Dictionary<int, string>();
        static readonly Dictionary<Tuple<int, int>, Relationship> relationships = new Dictionary<Tuple<int, int>, Relationship>();
        public static readonly List<string> Explosions = new List<string>();
        public static readonly List<string> Markers = new List<string>();

        /// <summary>Empties the world and gives the player a new character at the origin.</summary>
        public static void Reset()
        {
            Entities.Clear();
            Blips.Clear();
            relationships.Clear();
            Explosions.Clear();
            Markers.Clear();
            Game.Player.Character = CreatePed("player_zero", Vector3.Zero);
            Game.Player.Character.RelationshipGroup = AddRelationshipGroup("PLAYER");
        }

        internal static T Add<T>(T entity, Model model, Vector3 position, float heading) where T : Entity
        {
            entity.Handle = ++nextHandle;
            entity.Model = model;
            entity.position = position;
            entity.Heading = heading;
            Entities.Add(entity);
            return entity;
        }

        internal static void Remove(Entity entity, bool evenThePlayer = false)
        {
            if (entity == Game.Player.Character && !evenThePlayer) return; // the game never deletes the player's ped
            if (entity is Ped ped) ped.CurrentVehicle?.Vacate(ped);
            entity.deleted = true;
            Entities.Remove(entity);
        }

        internal static Vector3 Offset(Vector3 origin, float heading, Vector3 offset)
        {
            double h = heading * System.Math.PI / 180.0;
            float cos = (float)System.Math.Cos(h), sin = (float)System.Math.Sin(h);
            return new Vector3(origin.X + offset.X * cos - offset.Y * sin, origin.Y + offset.X * sin + offset.Y * cos, origin.Z + offset.Z);
        }

        public static Ped CreatePed(Model model, Vector3 position) => Add(new Ped(), model, position, 0f);
        public static Ped CreatePed(Model model, Vector3 position, float heading) => Add(new Ped(), model, position, heading);
        /// <summary>
        /// Always the same model here, where the game chooses a random one.
        /// </summary>
        public static Ped CreateRandomPed(Vector3 position) => Add(new Ped(), new Model("a_m_y_random_01"), position, 0f);
        public static Vehicle CreateVehicle(Model model, Vector3 position) => Add(new Vehicle(), model, position, 0f);
        public static Prop CreateProp(Model model, Vector3 position, Vector3 rotation, bool dynamic, bool placeOnGround)
        {
            Prop prop = Add(new Prop(), model, position, rotation.Z);
            if (placeOnGround) prop.position = new Vector3(position.X, position.Y, 0f);
            return prop;
        }

        public static Ped[] GetAllPeds() => Entities.OfType<Ped>().ToArray();
        public static Vehicle[] GetAllVehicles() => Entities.OfType<Vehicle>().ToArray();
        public static Prop[] GetAllProps() => Entities.OfType<Prop>().ToArray();

        public static int AddRelationshipGroup(string name)
        {
            int hash = Game.GenerateHash(name);
            RelationshipGroups[hash] = name;
            return hash;
        }

        public static void SetRelationshipBetweenGroups(Relationship relationship, int group1, int group2)
        {
            relationships[Tuple.Create(group1, group2)] = relationship;
            relationships[Tuple.Create(group2, group1)] = relationship;
        }

        public static Relationship GetRelationshipBetweenGroups(int group1, int group2) =>
            relationships.TryGetValue(Tuple.Create(group1, group2), out Relationship r) ? r : Relationship.Neutral;

        public static IEnumerable<KeyValuePair<Tuple<int, int>, Relationship>> Relationships => relationships;

        public static Blip CreateBlip(Vector3 position)
        {
            Blip blip = new Blip { Position = position };
            Blips.Add(blip);
            return blip;
        }

        /// <summary>
        /// X and Y are kept and Z drops to 0, while the game looks for the nearest point on a
        /// street.
        /// </summary>
        public static Vector3 GetNextPositionOnStreet(Vector3 position) => new Vector3(position.X, position.Y, 0f);
        /// <summary>
        /// Always 0 here, for the flat ground; the game gives the height of the real ground under
        /// the point.
        /// </summary>
        public static float GetGroundHeight(Vector2 position) => 0f;

        public static void DrawMarker(MarkerType type, Vector3 pos, Vector3 dir, Vector3 rot, Vector3 scale, Color color) =>
            Markers.Add($"{type} {pos} {color.Name}");

        public static void AddExplosion(Vector3 position, ExplosionType type, float radius, float cameraShake) =>
            AddExplosion(position, type, radius, cameraShake, true, false);
        public static void AddExplosion(Vector3 position, ExplosionType type, float radius, float cameraShake, bool aubidble, bool invisible) =>
            Explosions.Add($"{type} {position}");

        /// <summary>One frame of movement: every vehicle that is not frozen goes forward along its heading.</summary>
        internal static void Move(float seconds)
        {
            foreach (Vehicle v in Entities.OfType<Vehicle>())
                if (!v.FreezePosition && v.Speed != 0f)
                    v.position = Offset(v.position, v.Heading, new Vector3(0f, v.Speed * seconds, 0f));
        }
    }

    public static class Game
    {
        public static readonly Player Player = new Player();
        public static int GameTime { get; internal set; }
        /// <summary>
        /// Fixed false here; the game reports whether it is paused.
        /// </summary>
        public static bool IsPaused => false;
        public static bool IsScreenFadedOut { get; private set; }
        public static int MaxWantedLevel { get; internal set; } = 5;

        static Game() { World.Reset(); }

        /// <summary>
        /// The fade happens at once and its time is ignored; in the game IsScreenFadedOut turns
        /// true only after the fade has finished.
        /// </summary>
        public static void FadeScreenOut(int time) => IsScreenFadedOut = true;
        public static void FadeScreenIn(int time) => IsScreenFadedOut = false;

        /// <summary>Jenkins' one-at-a-time hash of the lower-case name, as the game names its models.</summary>
        public static int GenerateHash(string input)
        {
            uint hash = 0;
            foreach (char c in input.ToLowerInvariant())
            {
                hash += c;
                hash += hash << 10;
                hash ^= hash >> 6;
            }
            hash += hash << 3;
            hash ^= hash >> 11;
            hash += hash << 15;
            return unchecked((int)hash);
        }
    }

    public static class GameplayCamera
    {
        public static float ShakeAmplitude { get; set; }
        /// <summary>
        /// Built from the player's heading with no pitch or roll, unlike the game, which gives the
        /// camera's own rotation.
        /// </summary>
        public static Vector3 Rotation => new Vector3(0f, 0f, Game.Player.Character.Heading);
        public static Vector3 GetOffsetInWorldCoords(Vector3 offset) => Game.Player.Character.GetOffsetInWorldCoords(offset);
    }
}
