/*
 * Spawns a wave of up to ten armed soldier peds ahead of the camera whenever a shared chance value
 * lands in the 50 to 100 band, then hands each ped back to the game about four seconds later. The
 * constructor hooks Spawn onto every script tick. Spawn reads settings and the relationship group
 * from the statically imported classes, resets the chance value and rolls a squad size. It then
 * runs up to ten near-identical blocks that create, arm and register each ped. Every block ends in
 * MarkAfterTime, which attaches its own self-removing tick handler for that ped.
 */
using System;
using System.Windows.Forms;

using GTA;
using GTA.Native;
using GTA.Math;

using static WM_menu_ui;


using static WM;
using static WM_chances;

public class WM_spawn_bandits_soldiers : Script
{

	/// <summary>
	/// Each slot holds the latest ped spawned at that squad position. A wave that reaches the slot
	/// overwrites it, and a smaller wave leaves the older ped in place.
	/// </summary>
	public static Ped ped1;
	public static Ped ped2;
	public static Ped ped3;
	public static Ped ped4;
	public static Ped ped5;
	public static Ped ped6;
	public static Ped ped7;
	public static Ped ped8;
	public static Ped ped9;
	public static Ped ped10;
	Ped playerPed = Game.Player.Character;
	Player player = Game.Player;

    public WM_spawn_bandits_soldiers()
    {

		// Spawn runs on every tick, so its guard has to switch itself off after firing or a wave
		// would spawn each frame.
		Tick += Spawn;
		Aborted += OnAbort;

	}




	void Spawn(object sender, EventArgs e)
    {

		// Fires only when the chance value is between 50 and 100 inclusive and at least one squad
		// is allowed. For example, 73 fires, while 49 and 101 do not. maxBanditSoldiersSquads is
		// only checked here and does not limit the squad size below.
		if (modEnabled && chanceBanditsSoldiers >= 50 && chanceBanditsSoldiers <= 100 && maxBanditSoldiersSquads >= 1)
		{

			// Counted once per wave and before any ped exists, so a wave whose first CreatePed
			// fails is still counted.
			totalSpawnedBanditsEntity++;
			// Dropping the value to 0 takes it out of the 50 to 100 band, so the next tick skips
			// spawning until the value is raised again.
			chanceBanditsSoldiers = 0;


			// The integer form of this native excludes its upper bound, so a minimum of 2 and a
			// maximum of 6 rolls 2 to 5. The blocks below test with >= and run cumulatively: a
			// roll of 3 creates ped1 to ped3. A roll above 10 still creates ten peds, and a roll
			// of 0 or less creates none.
			int banditSquad = (Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, minBanditSoldiers, maxBanditSoldiers));

			// Spawn Bandits
			if (banditSquad >= 1)
			{
				// A point 170 units straight ahead of the camera, snapped to a street position.
				// Every block recomputes it from the same camera, so any spread between peds comes
				// from Around.
				Vector3 coord1 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));

				// Scattered 1 to 30 units around the street point, facing a random heading. Across
				// the slots the model cycles through 01, 02 and 03.
				ped1 = World.CreatePed("s_m_y_blackops_01", coord1.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), (Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f)));
				// A failed creation ends the whole wave at this slot. Peds already made stay armed
				// and still get released by their own timers.
				if (ped1 == null) return;
				// Keeps the ped drawn at full detail out to 165 units, since it spawns 170 units
				// ahead.
				ped1.LodDistance = 165;

				Function.Call(Hash.SET_PED_COMBAT_RANGE, ped1, 100);

				// Joining banditsGroup makes whatever relationships that group has apply to this
				// ped.
				ped1.RelationshipGroup = banditsGroup;

				// Because of the exclusive upper bound, this rolls 1 to 5, one value for each
				// branch below.
				int randomWeaponBandit1 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

				if (randomWeaponBandit1 == 1)
				{
					// Gives 999 rounds; the two flags equip the weapon at once and load it into
					// the ped's hand.
					ped1.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
				}

				else if (randomWeaponBandit1 == 2)
				{
					ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
				}

				else if (randomWeaponBandit1 == 3)
				{
					ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
				}

				else if (randomWeaponBandit1 == 4)
				{
					ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
				}

				else if (randomWeaponBandit1 == 5)
				{
					ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
				}

				// Stops the ped dropping into the wounded, crawling state when badly hurt.
				ped1.CanWrithe = false;

				// Starts this ped's release timer right after setup.
				MarkAfterTime(ped1);
			}



			// Spawn bandit 2
			if (banditSquad >= 2)
			{
				// Blocks 2 to 10 repeat block 1; only the model variant and the slot differ, apart
				// from one weapon case in block 5.
				Vector3 coord2 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));

				ped2 = World.CreatePed("s_m_y_blackops_02", coord2.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), (Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f)));
				if (ped2 == null) return;
				ped2.LodDistance = 165;

				Function.Call(Hash.SET_PED_COMBAT_RANGE, ped2, 100);

				ped2.RelationshipGroup = banditsGroup;

				int randomWeaponBandit2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

				if (randomWeaponBandit2 == 1)
				{
					ped2.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
				}

				else if (randomWeaponBandit2 == 2)
				{
					ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
				}

				else if (randomWeaponBandit2 == 3)
				{
					ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
				}

				else if (randomWeaponBandit2 == 4)
				{
					ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
				}

				else if (randomWeaponBandit2 == 5)
				{
					ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
				}

				ped2.CanWrithe = false;

				MarkAfterTime(ped2);
			}


			// Spawn bandit 3
			if (banditSquad >= 3)
			{
				Vector3 coord3 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));

				ped3 = World.CreatePed("s_m_y_blackops_03", coord3.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), (Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f)));
				if (ped3 == null) return;
				ped3.LodDistance = 165;

				Function.Call(Hash.SET_PED_COMBAT_RANGE, ped3, 100);

				ped3.RelationshipGroup = banditsGroup;

				int randomWeaponBandit3 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

				if (randomWeaponBandit3 == 1)
				{
					ped3.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
				}

				else if (randomWeaponBandit3 == 2)
				{
					ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
				}

				else if (randomWeaponBandit3 == 3)
				{
					ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
				}

				else if (randomWeaponBandit3 == 4)
				{
					ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
				}

				else if (randomWeaponBandit3 == 5)
				{
					ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
				}

				ped3.CanWrithe = false;

				MarkAfterTime(ped3);
			}


			// Spawn bandit 4
			if (banditSquad >= 4)
			{
				Vector3 coord4 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));

				ped4 = World.CreatePed("s_m_y_blackops_01", coord4.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), (Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f)));
				if (ped4 == null) return;
				ped4.LodDistance = 165;

				Function.Call(Hash.SET_PED_COMBAT_RANGE, ped4, 100);

				ped4.RelationshipGroup = banditsGroup;

				int randomWeaponBandit4 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

				if (randomWeaponBandit4 == 1)
				{
					ped4.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
				}

				else if (randomWeaponBandit4 == 2)
				{
					ped4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
				}

				else if (randomWeaponBandit4 == 3)
				{
					ped4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
				}

				else if (randomWeaponBandit4 == 4)
				{
					ped4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
				}

				else if (randomWeaponBandit4 == 5)
				{
					ped4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
				}

				ped4.CanWrithe = false;

				MarkAfterTime(ped4);
			}


			// Spawn bandit 5
			if (banditSquad >= 5)
			{
				Vector3 coord5 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));

				ped5 = World.CreatePed("s_m_y_blackops_02", coord5.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), (Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f)));
				if (ped5 == null) return;
				ped5.LodDistance = 165;

				Function.Call(Hash.SET_PED_COMBAT_RANGE, ped5, 100);

				ped5.RelationshipGroup = banditsGroup;

				int randomWeaponBandit5 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

				if (randomWeaponBandit5 == 1)
				{
					// Here the rifle is given without equipping. The RPG that follows, with 2
					// rockets, is equipped, so this ped starts with the launcher and still carries
					// the rifle.
					ped5.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, false, true);
					ped5.Weapons.Give(WeaponHash.RPG, 2, true, true);
				}

				else if (randomWeaponBandit5 == 2)
				{
					ped5.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
				}

				else if (randomWeaponBandit5 == 3)
				{
					ped5.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
				}

				else if (randomWeaponBandit5 == 4)
				{
					ped5.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
				}

				else if (randomWeaponBandit5 == 5)
				{
					ped5.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
				}

				ped5.CanWrithe = false;

				MarkAfterTime(ped5);
			}


			// Spawn bandit 6
			if (banditSquad >= 6)
			{
				Vector3 coord6 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));

				ped6 = World.CreatePed("s_m_y_blackops_03", coord6.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), (Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f)));
				if (ped6 == null) return;
				ped6.LodDistance = 165;

				Function.Call(Hash.SET_PED_COMBAT_RANGE, ped6, 100);

				ped6.RelationshipGroup = banditsGroup;

				int randomWeaponBandit6 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

				if (randomWeaponBandit6 == 1)
				{
					ped6.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
				}

				else if (randomWeaponBandit6 == 2)
				{
					ped6.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
				}

				else if (randomWeaponBandit6 == 3)
				{
					ped6.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
				}

				else if (randomWeaponBandit6 == 4)
				{
					ped6.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
				}

				else if (randomWeaponBandit6 == 5)
				{
					ped6.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
				}

				ped6.CanWrithe = false;

				MarkAfterTime(ped6);
			}


			// Spawn bandit 7
			if (banditSquad >= 7)
			{
				Vector3 coord7 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));

				ped7 = World.CreatePed("s_m_y_blackops_01", coord7.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), (Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f)));
				if (ped7 == null) return;
				ped7.LodDistance = 165;

				Function.Call(Hash.SET_PED_COMBAT_RANGE, ped7, 100);

				ped7.RelationshipGroup = banditsGroup;

				int randomWeaponBandit7 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

				if (randomWeaponBandit7 == 1)
				{
					ped7.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
				}

				else if (randomWeaponBandit7 == 2)
				{
					ped7.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
				}

				else if (randomWeaponBandit7 == 3)
				{
					ped7.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
				}

				else if (randomWeaponBandit7 == 4)
				{
					ped7.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
				}

				else if (randomWeaponBandit7 == 5)
				{
					ped7.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
				}

				ped7.CanWrithe = false;

				MarkAfterTime(ped7);
			}


			// Spawn bandit 8
			if (banditSquad >= 8)
			{
				Vector3 coord8 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));

				ped8 = World.CreatePed("s_m_y_blackops_02", coord8.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), (Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f)));
				if (ped8 == null) return;
				ped8.LodDistance = 165;

				Function.Call(Hash.SET_PED_COMBAT_RANGE, ped8, 100);

				ped8.RelationshipGroup = banditsGroup;

				int randomWeaponBandit8 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

				if (randomWeaponBandit8 == 1)
				{
					ped8.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
				}

				else if (randomWeaponBandit8 == 2)
				{
					ped8.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
				}

				else if (randomWeaponBandit8 == 3)
				{
					ped8.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
				}

				else if (randomWeaponBandit8 == 4)
				{
					ped8.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
				}

				else if (randomWeaponBandit8 == 5)
				{
					ped8.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
				}

				ped8.CanWrithe = false;

				MarkAfterTime(ped8);
			}


			// Spawn bandit 9
			if (banditSquad >= 9)
			{
				Vector3 coord9 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));

				ped9 = World.CreatePed("s_m_y_blackops_03", coord9.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), (Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f)));
				if (ped9 == null) return;
				ped9.LodDistance = 165;

				Function.Call(Hash.SET_PED_COMBAT_RANGE, ped9, 100);

				ped9.RelationshipGroup = banditsGroup;

				int randomWeaponBandit9 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

				if (randomWeaponBandit9 == 1)
				{
					ped9.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
				}

				else if (randomWeaponBandit9 == 2)
				{
					ped9.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
				}

				else if (randomWeaponBandit9 == 3)
				{
					ped9.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
				}

				else if (randomWeaponBandit9 == 4)
				{
					ped9.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
				}

				else if (randomWeaponBandit9 == 5)
				{
					ped9.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
				}

				ped9.CanWrithe = false;

				MarkAfterTime(ped9);
			}


			// Spawn bandit 10
			if (banditSquad >= 10)
			{
				Vector3 coord10 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));

				// The last slot; a roll of 10 or more reaches it.
				ped10 = World.CreatePed("s_m_y_blackops_01", coord10.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), (Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f)));
				if (ped10 == null) return;
				ped10.LodDistance = 165;

				Function.Call(Hash.SET_PED_COMBAT_RANGE, ped10, 100);

				ped10.RelationshipGroup = banditsGroup;

				int randomWeaponBandit10 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

				if (randomWeaponBandit10 == 1)
				{
					ped10.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
				}

				else if (randomWeaponBandit10 == 2)
				{
					ped10.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
				}

				else if (randomWeaponBandit10 == 3)
				{
					ped10.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
				}

				else if (randomWeaponBandit10 == 4)
				{
					ped10.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
				}

				else if (randomWeaponBandit10 == 5)
				{
					ped10.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
				}

				ped10.CanWrithe = false;

				// Released like the others. Nothing in this method waits for the timers, so
				// several waves can overlap.
				MarkAfterTime(ped10);
			}
		}
	}

	/// <summary>
	/// Attaches a one-shot tick handler for a single entity and does nothing for null. The captured
	/// timer and flag are local to each call, so every ped gets its own independent countdown.
	/// </summary>
	void MarkAfterTime(Entity entity)
    {
		// Mark the entity as no longer needed
		long timer = Game.GameTime + 3990;
		// Guards against a second release if the handler runs again before it is removed.
		bool marked = false;
		if (entity != null)
			{
			// Declared as null first so the lambda can refer to itself when it unsubscribes.
			EventHandler mark = null;
			Tick += mark = (o, k) =>
			{
				// GameTime counts milliseconds. A ped spawned at 120000 is released on the first
				// tick at or after 123990.
				if (!marked && timer <= Game.GameTime)
				{
					// Hands the ped back to the game, which may then clean it up on its own terms.
					entity.MarkAsNoLongerNeeded();
					marked = true;
					// Removes the handler so finished timers do not keep running on every tick.
					Tick -= mark;
				}
			};
		}
	}


	/// <summary>
	/// The only work on abort is raising the shared warning flag.
	/// </summary>
	void OnAbort(object sender, EventArgs e)
    {
		// The flag lives in one of the statically imported classes.
		showWarningOnAnyScriptAbort = true;
	}

}
