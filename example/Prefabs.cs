/*
 * Registers the placeholder assets with EngineHost once. Balance data is loaded first. Then each
 * UID strictly between None and Size gets a sprite, one sound clip per SoundManager.TYPE value
 * and, when CheckPrefab holds, a prefab built by Unit. After the UIDs come the flag and side
 * sprites listed in SPRITES. Last, Effect makes a prefab for every other string field of Str.
 */
using System.Reflection;
using game;
using UnityEngine;

/// <summary>
/// Blank placeholder prefabs, sprites and sound clips, each prefab carrying the script its name
/// calls for.
/// </summary>
public static class Prefabs
{
	static readonly string[] SPRITES = { Str.USFlagImage, Str.GermanFlagImage, Str.SovietFlagImage,
		Str.USA_DOWN, Str.USA_UP, Str.GER_DOWN, Str.GER_UP, Str.SOV_DOWN, Str.SOV_UP, Str.NONE_DOWN, Str.NONE_UP };

	public static void Register()
	{
		// Any prefab already registered makes a later call return at once, so playing again in the
		// same process does not register everything twice.
		if(EngineHost.Prefabs.Count > 0) return;
		// This must come before the UID loop, because Unit reads Stat.Get(uid)._type to choose
		// between soldier and vehicle.
		Stat.LoadData(Resources.Load<TextAsset>("Data/balance").bytes);
		for(UID uid = UID.None + 1; uid < UID.Size; ++uid)
		{
			if(uid.CheckPrefab()) Unit(uid);
			EngineHost.AddSprite("Sprites/" + uid);
			foreach(SoundManager.TYPE type in System.Enum.GetValues(typeof(SoundManager.TYPE))) EngineHost.AddClip("Sounds/" + uid + "_" + type);
		}
		foreach(string name in SPRITES) EngineHost.AddSprite("Sprites/" + name);
		// The public fields of Str are read as static strings; GetValue(null) works only because
		// they are static.
		foreach(FieldInfo field in typeof(Str).GetFields())
		{
			string name = (string)field.GetValue(null);
			// A name in SPRITES already got a sprite above, so it gets no effect prefab; every
			// other name does.
			if(System.Array.IndexOf(SPRITES, name) < 0) Effect(name);
		}
	}

	static void Unit(UID uid)
	{
		GameObject prefab = EngineHost.AddPrefab("Prefabs/" + uid);
		switch(uid)
		{
		case UID.HQ: prefab.AddComponent<HQController>(); return;
		case UID.GunProjectile: prefab.AddComponent<GunProjectileController>(); return;
		case UID.CannonProjectile:
		case UID.RocketProjectile: prefab.AddComponent<CannonProjectileController>(); return;
		case UID.CannonBallistic:
		// Both howitzer shells share one ballistic type; the three grenade shells below likewise
		// share GRENADE.
		case UID.CannonBallisticHalf: prefab.AddComponent<BallisticController>()._type = BallisticController.TYPE.HOWITZER; return;
		case UID.MortarShell: prefab.AddComponent<BallisticController>()._type = BallisticController.TYPE.MORTAR; return;
		case UID.U_GrenadeShell:
		case UID.G_GrenadeShell:
		case UID.S_GrenadeShell: prefab.AddComponent<BallisticController>()._type = BallisticController.TYPE.GRENADE; return;
		}
		// Only UIDs not handled by the switch reach here. Those of type H get a UnitController,
		// and all others are built as turreted vehicles.
		if(Stat.Get(uid)._type == UNIT_TYPE.H)
		{
			prefab.AddComponent<UnitController>();
			return;
		}
		// The turret controller and the Rebounder both use the same "Turret" child, which the
		// Rebounder acts on and is invoked from.
		GameObject turret = new GameObject("Turret");
		turret.transform.SetParent(prefab.transform);
		prefab.AddComponent<VehicleTurretController>()._turretObj = turret;
		Rebounder rebounder = prefab.AddComponent<Rebounder>();
		rebounder._invoker = turret;
		rebounder._target = turret;
	}

	static void Effect(string name)
	{
		GameObject prefab = EngineHost.AddPrefab("Prefabs/" + name);
		// The shells' explosion makes its crater in its first physics step, ahead of the AutoRelease
		// that returns it (its blank particles stopped) to the pool in that step.
		if(name == Str.HowitzerDebris) prefab.AddComponent<ExplosionController>()._createCrater = true;
		// Only the first test that matches adds its component, so the order matters. A name
		// starting with "Building" becomes an obstacle even if it also contains "_Ragdoll".
		if(name.StartsWith("Building")) prefab.AddComponent<ObstacleController>();
		else if(name.Contains("_Ragdoll")) prefab.AddComponent<RagDollController>();
		else if(name == Str.BombCrater) prefab.AddComponent<BombCraterController>();
		else if(name == Str.BrownSmoke) prefab.AddComponent<BrownSmoke>();
		else if(name == Str.DestMark) prefab.AddComponent<DestMark>();
		else if(name.StartsWith("SelectionMark")) prefab.AddComponent<SpriteRenderer>();
		else prefab.AddComponent<AutoRelease>();
	}
}
