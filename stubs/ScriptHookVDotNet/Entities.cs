// Stand-in for GTA V and ScriptHookVDotNet v2: entities that keep what the mod sets on them.
// No physics and no AI: peds stay where they are put, vehicles go forward at their Speed.
using System;
using System.Collections.Generic;
using System.Linq;
using GTA.Math;
using GTA.Native;

namespace GTA
{
    public enum Relationship { Companion, Respect, Like, Neutral, Dislike, Hate }
    public enum VehicleSeat { Any = -2, Driver = -1, Passenger = 0, RightFront = 0, LeftRear = 1, RightRear = 2, ExtraSeat1, ExtraSeat2, ExtraSeat3, ExtraSeat4, ExtraSeat5 }
    public enum DrivingStyle { Normal, IgnoreLights, Rushed = 1074528293 }
    public enum FiringPattern { Default, BurstFire, BurstFireTank, FullAuto }
    public enum VehicleClass { OffRoad, Military, Helicopters, Planes }
    public enum VehicleLandingGear { Deployed, Closing, Opening, Retracted }
    public enum VehicleDoor { FrontLeftDoor, FrontRightDoor, BackLeftDoor, BackRightDoor, Hood, Trunk }
    public enum BlipColor { White, Red, Green, Blue, Yellow }

    public struct Model
    {
        public readonly int Hash;
        readonly string name;
        public Model(int hash) { Hash = hash; name = null; }
        public Model(string name) { Hash = Game.GenerateHash(name); this.name = name.ToLowerInvariant(); }
        public Model(VehicleHash hash) : this((int)hash) { }
        public static implicit operator Model(string name) => new Model(name);
        public static implicit operator Model(VehicleHash hash) => new Model(hash);
        public override string ToString() => name ?? (Enum.IsDefined(typeof(VehicleHash), Hash) ? ((VehicleHash)Hash).ToString().ToLowerInvariant() : Hash.ToString());
    }

    public abstract class Entity
    {
        /// <summary>0 for an entity the game does not have, such as the ped on an empty seat.</summary>
        public int Handle { get; internal set; }
        public Model Model { get; internal set; }
        internal bool deleted;
        internal Vector3 position;
        /// <summary>As in the game, an entity that is gone is at the origin.</summary>
        public virtual Vector3 Position { get => deleted ? Vector3.Zero : AttachedTo != null ? AttachedTo.Position + attachOffset : position; set => position = value; }
        public float Heading { get; set; }
        /// <summary>
        /// Only the heading is kept, as Z. Pitch and roll always read as zero and a set drops them,
        /// whereas the game keeps all three angles.
        /// </summary>
        public Vector3 Rotation { get => new Vector3(0f, 0f, Heading); set => Heading = value.Z; }
        public int Health { get; set; } = 200;
        public int LodDistance { get; set; }
        public bool FreezePosition { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool HasCollision { get; set; } = true;
        public bool IsNoLongerNeeded { get; private set; }
        public Entity AttachedTo { get; private set; }
        Vector3 attachOffset;

        public bool Exists() => Handle != 0 && !deleted;
        public bool IsDead => !Exists() || Health <= 0;
        public bool IsAlive => !IsDead;
        /// <summary>
        /// Here this is just the Z coordinate, whereas the game measures the height above the
        /// ground under the entity. IsInAir builds on it.
        /// </summary>
        public float HeightAboveGround => Position.Z;
        public bool IsInAir => HeightAboveGround > 1f;
        /// <summary>
        /// Always false here, whereas the game reports whether the entity is in water.
        /// </summary>
        public bool IsInWater => false;

        /// <summary>The offset (right, forward, up) turned by the heading and added to the position.</summary>
        public Vector3 GetOffsetInWorldCoords(Vector3 offset) => World.Offset(Position, Heading, offset);
        /// <summary>
        /// The bone index and rotation are ignored here. The game attaches to that bone and turns
        /// the entity by the rotation.
        /// </summary>
        public void AttachTo(Entity entity, int boneIndex, Vector3 position, Vector3 rotation) { AttachedTo = entity; attachOffset = position; }
        public void MarkAsNoLongerNeeded() => IsNoLongerNeeded = true;
        public virtual void Delete() => World.Remove(this);

        // The game's handles: an entity that does not exist compares equal to null.
        public static bool operator ==(Entity a, Entity b) => ReferenceEquals(a, b) || (IsNothing(a) && IsNothing(b));
        public static bool operator !=(Entity a, Entity b) => !(a == b);
        static bool IsNothing(Entity e) => ReferenceEquals(e, null) || e.Handle == 0;
        public override bool Equals(object obj) => obj is Entity e && this == e;
        public override int GetHashCode() => Handle;

        public virtual string Describe() => $"{GetType().Name.ToLowerInvariant()} {Model} #{Handle}";
    }

    public sealed class Prop : Entity { }

    public sealed class Ped : Entity
    {
        internal Vehicle vehicle;
        internal VehicleSeat seat;
        public Ped() { Weapons = new WeaponCollection(this); Task = new Tasks(); }

        public override Vector3 Position { get => vehicle != null ? vehicle.Position : base.Position; set { vehicle?.Vacate(this); base.Position = value; } }
        public int RelationshipGroup { get; set; }
        public int Accuracy { get; set; }
        public int ShootRate { get; set; }
        public int Armor { get; set; }
        public FiringPattern FiringPattern { get; set; }
        public DrivingStyle DrivingStyle { get; set; }
        public float DrivingSpeed { get; set; }
        public float MaxDrivingSpeed { get; set; }
        public bool CanWrithe { get; set; } = true;
        public bool CanRagdoll { get; set; } = true;
        public bool IsEnemy { get; set; }
        /// <summary>
        /// These four give fixed answers here with no AI behind them, whereas the game reports the
        /// ped's real combat, firing, movement and locked-vehicle state.
        /// </summary>
        public bool IsInCombat => false;
        public bool IsShooting => false;
        public bool IsStopped => true;
        public bool IsTryingToEnterALockedVehicle => false;
        public WeaponCollection Weapons { get; }
        public Tasks Task { get; }
        public Vehicle CurrentVehicle => vehicle;
        public VehicleSeat SeatIndex => seat;
        public bool IsInVehicle() => vehicle != null;
        public void SetIntoVehicle(Vehicle v, VehicleSeat s) => v.Seat(this, s);
        /// <summary>
        /// Does nothing here, whereas the game gives the ped a random outfit.
        /// </summary>
        public void RandomizeOutfit() { }
        /// <summary>
        /// Always null here, whereas the game reports the entity that caused the ped's death.
        /// </summary>
        public Entity GetKiller() => null;
    }

    public sealed class Vehicle : Entity
    {
        static readonly VehicleSeat[] SeatOrder = { VehicleSeat.Driver, VehicleSeat.Passenger, VehicleSeat.LeftRear, VehicleSeat.RightRear, VehicleSeat.ExtraSeat1, VehicleSeat.ExtraSeat2, VehicleSeat.ExtraSeat3, VehicleSeat.ExtraSeat4, VehicleSeat.ExtraSeat5 };
        readonly Dictionary<VehicleSeat, Ped> seats = new Dictionary<VehicleSeat, Ped>();
        public Vehicle() { Health = 1000; }

        public float Speed { get; set; }
        public bool EngineRunning { get; set; }
        public bool LightsOn { get; set; }
        public VehicleLandingGear LandingGear { get; set; }
        public float CurrentRPM { get; set; }
        public float EngineHealth { get; set; } = 1000f;
        public float BodyHealth { get; set; } = 1000f;
        public List<VehicleDoor> BrokenDoors { get; } = new List<VehicleDoor>();
        /// <summary>
        /// Decided here from a short list of models, with every other model counting as OffRoad,
        /// whereas the game reads each model's own class.
        /// </summary>
        public VehicleClass ClassType
        {
            get
            {
                switch ((VehicleHash)Model.Hash)
                {
                    case VehicleHash.Lazer: case VehicleHash.Strikeforce: case VehicleHash.Titan: return VehicleClass.Planes;
                    case VehicleHash.Annihilator: case VehicleHash.Buzzard: case VehicleHash.Buzzard2: case VehicleHash.Hunter: return VehicleClass.Helicopters;
                    case VehicleHash.APC: case VehicleHash.Barracks: case VehicleHash.Barrage: case VehicleHash.Crusader: case VehicleHash.Rhino: return VehicleClass.Military;
                    default: return VehicleClass.OffRoad;
                }
            }
        }

        /// <summary>The ped on that seat; on an empty seat a ped that does not exist (equal to null).</summary>
        public Ped GetPedOnSeat(VehicleSeat seat) => seats.TryGetValue(seat, out Ped p) ? p : new Ped();
        public Ped Driver => GetPedOnSeat(VehicleSeat.Driver);
        public IEnumerable<Ped> Occupants => seats.Values;
        public bool IsSeatFree(VehicleSeat seat) => seat == VehicleSeat.Any ? SeatOrder.Any(s => !seats.ContainsKey(s)) : !seats.ContainsKey(seat);
        public Ped CreatePedOnSeat(VehicleSeat seat, Model model)
        {
            Ped ped = World.CreatePed(model, Position);
            Seat(ped, seat);
            return ped;
        }
        public void PlaceOnGround() => position = new Vector3(position.X, position.Y, World.GetGroundHeight(new Vector2(position.X, position.Y)));
        public void PlaceOnNextStreet() => position = World.GetNextPositionOnStreet(position);
        public void BreakDoor(VehicleDoor door) => BrokenDoors.Add(door);

        internal void Seat(Ped ped, VehicleSeat seat)
        {
            if (seat == VehicleSeat.Any) seat = SeatOrder.FirstOrDefault(s => !seats.ContainsKey(s));
            ped.vehicle?.Vacate(ped);
            if (seats.TryGetValue(seat, out Ped occupant)) Vacate(occupant);
            seats[seat] = ped;
            ped.vehicle = this;
            ped.seat = seat;
        }

        /// <summary>Puts the ped out, beside the vehicle.</summary>
        internal void Vacate(Ped ped)
        {
            if (ped.vehicle != this) return;
            seats.Remove(ped.seat);
            ped.vehicle = null;
            ped.position = GetOffsetInWorldCoords(new Vector3(-2f, 0f, 0f));
        }

        public override void Delete()
        {
            foreach (Ped ped in seats.Values.ToList()) Vacate(ped);
            base.Delete();
        }

        public override string Describe() => base.Describe() + (seats.Count > 0 ? " crew " + seats.Count : "");
    }

    public sealed class Weapon
    {
        public WeaponHash Hash { get; internal set; }
        public int Ammo { get; set; }
        internal Prop weaponObject;
    }

    public sealed class WeaponCollection
    {
        readonly Ped owner;
        readonly List<Weapon> weapons = new List<Weapon>();
        internal WeaponCollection(Ped owner) { this.owner = owner; }

        public IReadOnlyList<Weapon> All => weapons;
        Weapon current;
        readonly Weapon unarmed = new Weapon { Hash = WeaponHash.Unarmed };
        /// <summary>The weapon in hand; as in the game, Unarmed when there is none.</summary>
        public Weapon Current { get => current ?? unarmed; private set => current = value; }
        /// <summary>As in the game, a ped carries at most this much ammo of a weapon.</summary>
        public const int MaxAmmo = 9999;
        public Prop CurrentWeaponObject => current == null ? null : current.weaponObject ?? (current.weaponObject = new Prop { Model = new Model(current.Hash.ToString()) });
        public bool HasWeapon(WeaponHash hash) => weapons.Any(w => w.Hash == hash);

        public Weapon Give(WeaponHash hash, int ammoCount, bool equipNow, bool isAmmoLoaded)
        {
            Weapon weapon = weapons.FirstOrDefault(w => w.Hash == hash);
            if (weapon == null) weapons.Add(weapon = new Weapon { Hash = hash });
            weapon.Ammo = System.Math.Min(weapon.Ammo + ammoCount, MaxAmmo);
            if (equipNow) Current = weapon;
            return weapon;
        }

        public bool Select(WeaponHash hash)
        {
            Weapon weapon = weapons.FirstOrDefault(w => w.Hash == hash);
            if (weapon != null) Current = weapon;
            return weapon != null;
        }

        public void RemoveAll()
        {
            weapons.Clear();
            Current = null;
        }
    }

    /// <summary>Records the last task given; the stand-in has no AI to carry it out.</summary>
    public sealed class Tasks
    {
        public string Last { get; private set; }
        void Set(string task) => Last = task;
        public void DriveTo(Vehicle vehicle, Vector3 target, float radius, float speed) => Set($"DriveTo {target}");
        public void CruiseWithVehicle(Vehicle vehicle, float speed) => Set("CruiseWithVehicle");
        public void Wait(int duration) => Set("Wait");
        public void GuardCurrentPosition() => Set("GuardCurrentPosition");
        public void FightAgainstHatedTargets(float radius) => Set("FightAgainstHatedTargets");
        public void UseParachute() => Set("UseParachute");
        public void RunTo(Vector3 position) => Set($"RunTo {position}");
        public void ParachuteTo(Vector3 position) => Set($"ParachuteTo {position}");
        public void ParkVehicle(Vehicle vehicle, Vector3 position, float heading) => Set($"ParkVehicle {position}");
        public void LeaveVehicle() => Set("LeaveVehicle");
        public void Jump() => Set("Jump");
        public void EnterVehicle(Vehicle vehicle, VehicleSeat seat) => Set("EnterVehicle");
    }

    public sealed class Blip
    {
        public Vector3 Position { get; set; }
        public BlipColor Color { get; set; }
        public int Alpha { get; set; } = 255;
        public void Remove() => World.Blips.Remove(this);
    }

    public sealed class Player
    {
        public Ped Character { get; internal set; }
        public int WantedLevel { get; set; }
        public bool CanControlCharacter { get; set; } = true;

        /// <summary>The player gets a new character of that model where the old one stood.</summary>
        public bool ChangeModel(Model model)
        {
            // Always succeeds here. In the game the change returns false when the model is not a
            // ped model or cannot be loaded in time.
            Ped old = Character;
            Character = World.CreatePed(model, old.Position, old.Heading);
            Character.RelationshipGroup = old.RelationshipGroup;
            World.Remove(old, true);
            return true;
        }
    }
}
