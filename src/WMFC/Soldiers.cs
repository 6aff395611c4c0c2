using GTA.Native;
using GTA;

namespace WMFC
{
    /// <summary>
    /// Methods for NPCs
    /// </summary>
    internal static class Soldiers
    {
        /// <summary>
        /// Give random weapons to NPCs
        /// </summary>
        /// <param name="ped"></param>
        public static void GiveRandomWeapons(Ped ped)
        {
            // Ammo is fixed at 999 and the weapon is given without being equipped. Any roll other
            // than 1 to 4 lands in the default branch, so the shotgun also covers the top of the
            // range.
            switch (Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6))
            {
                case 1:
                    // Carbine Rifle Mk II
                    ped.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, false, true);
                    break;
                case 2:
                    // Assault Rifle Mk II
                    ped.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, false, true);
                    break;
                case 3:
                    // SMG Mk II
                    ped.Weapons.Give(WeaponHash.SMGMk2, 999, false, true);
                    break;
                case 4:
                    // Sniper Rifle
                    ped.Weapons.Give(WeaponHash.SniperRifle, 999, false, true);
                    break;
                default:
                    // Pump Shotgun Mk II
                    ped.Weapons.Give(WeaponHash.PumpShotgunMk2, 999, false, true);
                    break;
            }
        }

        /// <summary>
        /// Give random weapons to NPCs
        /// </summary>
        /// <param name="ped"></param>
        /// <param name="ammo"></param>
        public static void GiveRandomWeapons(Ped ped, int ammo)
        {
            // This is the same roll as the ammo-free overload, but the caller sets the ammo and
            // the drawn weapon is equipped at once.
            switch (Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6))
            {
                case 1:
                    // Carbine Rifle Mk II
                    ped.Weapons.Give(WeaponHash.CarbineRifleMk2, ammo, true, true);
                    break;
                case 2:
                    // Assault Rifle Mk II
                    ped.Weapons.Give(WeaponHash.AssaultrifleMk2, ammo, true, true);
                    break;
                case 3:
                    // SMG Mk II
                    ped.Weapons.Give(WeaponHash.SMGMk2, ammo, true, true);
                    break;
                case 4:
                    // Sniper Rifle
                    ped.Weapons.Give(WeaponHash.SniperRifle, ammo, true, true);
                    break;
                default:
                    // Pump Shotgun Mk II
                    ped.Weapons.Give(WeaponHash.PumpShotgunMk2, ammo, true, true);
                    break;
            }
        }

        /// <summary>
        /// Give random weapons to NPCs
        /// </summary>
        /// <param name="ped"></param>
        /// <param name="ammo"></param>
        /// <param name="equiped"></param>
        public static void GiveRandomWeapons(Ped ped, int ammo, bool equiped)
        {
            // This is the same roll again, and equiped decides whether the drawn weapon becomes
            // the one the ped holds.
            switch (Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6))
            {
                case 1:
                    // Carbine Rifle Mk II
                    ped.Weapons.Give(WeaponHash.CarbineRifleMk2, ammo, equiped, true);
                    break;
                case 2:
                    // Assault Rifle Mk II
                    ped.Weapons.Give(WeaponHash.AssaultrifleMk2, ammo, equiped, true);
                    break;
                case 3:
                    // SMG Mk II
                    ped.Weapons.Give(WeaponHash.SMGMk2, ammo, equiped, true);
                    break;
                case 4:
                    // Sniper Rifle
                    ped.Weapons.Give(WeaponHash.SniperRifle, ammo, equiped, true);
                    break;
                default:
                    // Pump Shotgun Mk II
                    ped.Weapons.Give(WeaponHash.PumpShotgunMk2, ammo, equiped, true);
                    break;
            }
        }

        /// <summary>
        /// Make NPC able for combat
        /// </summary>
        /// <param name="ped"></param>
        /// <param name="relationship"></param>
        public static void MakeForCombat(Ped ped, int relationship) {
            ped.RelationshipGroup = relationship;
            // This keeps wounded soldiers from dropping into the writhe state, so they keep
            // fighting instead.
            ped.CanWrithe = false;
            // Outfit components are randomised so spawned soldiers do not all look alike.
            Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, ped, 100);
        }
    }
}
