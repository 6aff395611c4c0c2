// Stand-in for GTA V and ScriptHookVDotNet v2 (GTA.Native): natives are logged by name, the few
// the mod reads back answer as the game does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GTA.Native
{
    /// <summary>
    /// Members here are numbered from zero, whereas in the library each member's value is that
    /// native's hash. Here only the name is used, in the Calls log.
    /// </summary>
    public enum Hash : ulong
    {
        ADD_SCENARIO_BLOCKING_AREA, CLEAR_AREA_OF_COPS, DELETE_ALL_TRAINS, DISABLE_ALL_CONTROL_ACTIONS, DISABLE_VEHICLE_DISTANTLIGHTS,
        DRAW_RECT, GET_RANDOM_FLOAT_IN_RANGE, GET_RANDOM_INT_IN_RANGE, REMOVE_IPL, REMOVE_PTFX_FROM_ENTITY, REMOVE_SCENARIO_BLOCKING_AREAS,
        SET_ALL_LOW_PRIORITY_VEHICLE_GENERATORS_ACTIVE, SET_ALL_VEHICLE_GENERATORS_ACTIVE, SET_AUDIO_FLAG, SET_CREATE_RANDOM_COPS,
        SET_DISABLE_DISPATCH_INCAPACITATED_ACTIONS_THIS_FRAME, SET_DISABLE_HIGH_SPEED_CRASH_OFF_ROAD_DEFORMATION_THIS_UPDATE,
        SET_DISABLE_RANDOM_TRAINS_THIS_FRAME, SET_DISTANT_CARS_ENABLED, SET_GARBAGE_TRUCKS, SET_MAX_WANTED_LEVEL, SET_MOUSE_CURSOR_THIS_FRAME,
        SET_MOUSE_CURSOR_VISIBLE, SET_NUMBER_OF_PARKED_VEHICLES, SET_PARKED_VEHICLE_DENSITY_MULTIPLIER_THIS_FRAME, SET_PED_AS_COP,
        SET_PED_CAN_BE_KNOCKED_OFF_VEHICLE, SET_PED_CAN_COWER_IN_COVER, SET_PED_CAN_SWITCH_WEAPON, SET_PED_COMBAT_ABILITY, SET_PED_COMBAT_RANGE,
        SET_PED_DROPS_WEAPONS_WHEN_DEAD, SET_PED_POPULATION_BUDGET, SET_PED_RANDOM_COMPONENT_VARIATION, SET_POLICE_IGNORE_PLAYER,
        SET_RANDOM_BOATS, SET_RANDOM_EVENT_FLAG, SET_RANDOM_TRAINS, SET_RANDOM_VEHICLE_DENSITY_MULTIPLIER_THIS_FRAME, SET_VEHICLE_CEILING_HEIGHT,
        SET_VEHICLE_DENSITY_MULTIPLIER_THIS_FRAME, SET_VEHICLE_POPULATION_BUDGET, SET_WANTED_LEVEL_MULTIPLIER, SHOW_CURSOR_THIS_FRAME,
        STOP_ALARM, STOP_GLOBAL_FIRE_EVENT, SUPPRESS_RANDOM_EVENT_THIS_FRAME, TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME,
        _DISABLE_VEHICLE_DISTANTLIGHTS, _DISPLAY_DISTANT_VEHICLES,
    }

    /// <summary>Weapons, each valued as Game.GenerateHash of the game's weapon name (weapon_sniperrifle…).</summary>
    public enum WeaponHash
    {
        Unarmed = -1569615261, AssaultRifleMk2 = 961495388, AssaultrifleMk2 = AssaultRifleMk2, AssaultSMG = -270015777,
        AssaultShotgun = -494615257, CarbineRifle = -2084633992, CarbineRifleMk2 = -86904375, CombatMG = 2144741730, CombatMGMk2 = -608341376,
        HeavySniperMk2 = 177293209, HomingLauncher = 1672152130, MG = -1660422300, Parachute = -72657034, PistolMk2 = -1075685676,
        PumpShotgun = 487013001, PumpShotgunMk2 = 1432025498, RPG = -1312131151, Revolver = -1045183535, SMGMk2 = 2024373456,
        SniperRifle = 100416529, SpecialCarbineMk2 = -1768145561,
    }

    /// <summary>Vehicle models, each valued as Game.GenerateHash of its lower-case name.</summary>
    public enum VehicleHash
    {
        APC = 562680400, Annihilator = 837858166, Barracks = -823509173, Barrage = -212993243, Buzzard = 788747387, Buzzard2 = 745926877,
        Cavalcade = 2006918058, Crusader = 321739290, FQ2 = -1137532101, Felon = -391594584, Granger = -1775728740, Hunter = -42959138,
        Landstalker = 1269098716, Lazer = -1281684762, Oracle = 1348744438, Patriot = -808457413, Pony = -119658072, RancherXL = 1645267888,
        Rhino = 782665360, Seminole = 1221512915, Strikeforce = 1692272545, Surfer = 699456151, Technical = -2096818938, Titan = 1981688531,
    }

    /// <summary>
    /// Empty here, whereas the library lists the game's ped models.
    /// </summary>
    public enum PedHash { }

    public class InputArgument
    {
        public readonly object Value;
        public InputArgument(object value) { Value = value; }
        public static implicit operator InputArgument(bool value) => new InputArgument(value);
        public static implicit operator InputArgument(int value) => new InputArgument(value);
        public static implicit operator InputArgument(uint value) => new InputArgument(value);
        public static implicit operator InputArgument(float value) => new InputArgument(value);
        public static implicit operator InputArgument(double value) => new InputArgument((float)value);
        public static implicit operator InputArgument(string value) => new InputArgument(value);
        public static implicit operator InputArgument(Entity value) => new InputArgument(value);
        public override string ToString() => Value is Entity e ? e.Describe() : Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static class Function
    {
        /// <summary>The one random source of the game; seed it to repeat a run.</summary>
        public static Random Random = new Random(1);
        /// <summary>Every native called, as "NAME arg, arg" (the oldest are dropped past 100000).</summary>
        public static readonly List<string> Calls = new List<string>();

        public static void Call(Hash hash, params InputArgument[] arguments) => Call<int>(hash, arguments);

        public static T Call<T>(Hash hash, params InputArgument[] arguments)
        {
            if (Calls.Count >= 100000) Calls.RemoveRange(0, 50000);
            Calls.Add(hash + (arguments.Length > 0 ? " " + string.Join(", ", arguments.Select(a => a.ToString())) : ""));
            object result = null;
            switch (hash)
            {
                case Hash.GET_RANDOM_INT_IN_RANGE:
                    int a = Convert.ToInt32(arguments[0].Value), b = Convert.ToInt32(arguments[1].Value);
                    result = b <= a ? a : Random.Next(a, b);
                    break;
                case Hash.GET_RANDOM_FLOAT_IN_RANGE:
                    float x = Convert.ToSingle(arguments[0].Value), y = Convert.ToSingle(arguments[1].Value);
                    result = x + (float)Random.NextDouble() * (y - x);
                    break;
                case Hash.SET_MAX_WANTED_LEVEL:
                    Game.MaxWantedLevel = Convert.ToInt32(arguments[0].Value);
                    break;
            }
            // Any native other than the three handled above is only logged and gives default(T)
            // (zero, false or null), whereas in the game each native runs and returns its own
            // result.
            return result == null ? default(T) : (T)Convert.ChangeType(result, typeof(T));
        }
    }
}
