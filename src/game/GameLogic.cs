/*
 * Runs a frame-stepped simulation of units. Init resets the pools, the seeded random source, the
 * grid, physics and the per-message receiver lists. Each Update then advances the frame counter,
 * steps physics and creates any units requested since the last step. CreateUnit maps a UID to a
 * pooled unit class, gives the unit the next id and a view from the factory, and files it by side
 * when its props enable physics. Messages are dispatched through receiver lists indexed by
 * MESSAGE_TYPE, and the side lists answer count and area queries. Init must run before any other
 * call, since it sets the factory and creates the receiver lists.
 */
using d2;
using System.Collections.Generic;

namespace game
{
	public static class GameLogic
	{
		/// <summary>
		/// Requests queued by EnqueueCreateUnit; they become units only in ProcessCreateUnitReqs,
		/// which then clears the list.
		/// </summary>
		private static List<CreateUnitRequest> _createUnitReqs = new List<CreateUnitRequest>();
		/// <summary>
		/// Holds only units whose props have _physics set, so GetUnitList, GetUnitCount and
		/// GetUnitsInArea never see the others.
		/// </summary>
		private static UnitsBySide _unitsBySide = new UnitsBySide();

		public static int Frame { get { return _frame; } }
		/// <summary>
		/// Reset to 0 by Init and raised once per Update, so the first simulated frame is 1; units
		/// compare it with their last attack frame to time cooldowns.
		/// </summary>
		private static int _frame = 0;
		/// <summary>
		/// Last id handed out; after Init the first unit gets 1.
		/// </summary>
		private static int _unitId = 0;
		private static IUnitViewFactory _factory = null;
		/// <summary>
		/// One slot per name in MESSAGE_TYPE; the array is indexed by the enum cast to int, so this
		/// relies on the enum values running from 0 to the count minus 1.
		/// </summary>
		private static int MESSAGE_TYPE_SIZE = System.Enum.GetNames(typeof(MESSAGE_TYPE)).Length;
		private static List<IReceiver>[] _receivers = new List<IReceiver>[MESSAGE_TYPE_SIZE];

		public static void Init(IUnitViewFactory factory, int randSeed)
		{
			PoolManager.ClearAll();
			Rand.Init(randSeed);
			_frame = 0;
			_unitId = 0;
			_factory = factory;
			_createUnitReqs.Clear();
			d2.Grid.Clear();
			Physics.Clear();
			// Fresh lists replace any from an earlier run, which drops all registered receivers;
			// an AddReceiver call before the first Init would find a null slot.
			for(int i = 0; i < MESSAGE_TYPE_SIZE; ++i)
			{
				_receivers[i] = new List<IReceiver>();
			}
			_unitsBySide.Init();
		}

		public static void Update()
		{
			// The frame is raised before physics runs, so everything in this step sees the new
			// frame number.
			_frame++;
			Physics.Update();
			// Units enqueued during Physics.Update, such as projectiles fired this step, are
			// created after it returns, within the same Update call.
			ProcessCreateUnitReqs();
		}
		public static BaseUnit CreateUnit(UID uid, SIDE side, Props props, Vector pos)
		{
			BaseUnit unit = null;

			// Several UIDs share one class; the Props passed in are what tell them apart, not the
			// class.
			switch(uid)
			{
			case UID.U_Rifle:           unit = SoldierGrenadeUnit.Create(); break;
			case UID.U_SMG:             unit = SoldierGrenadeUnit.Create(); break;
			case UID.U_Bar:             unit = SoldierGrenadeUnit.Create(); break;
			case UID.U_MG:              unit = ProjectileSpawnerUnit.Create(); break;
			case UID.U_Sniper:          unit = ProjectileSpawnerUnit.Create(); break;
			case UID.U_AT:              unit = ProjectileSpawnerUnit.Create(); break;
			case UID.U_Grenade:         unit = BallisticSpawnerUnit.Create(); break;
			case UID.U_HalfTrack:       unit = HalfTrackUnit.Create(); break;
			case UID.U_Jeep:            unit = ProjectileSpawnerUnit.Create(); break;
			case UID.U_GreyHound:       unit = TurretProjectileSpawnerUnit.Create(); break;
			case UID.U_Wolverine:       unit = TurretProjectileSpawnerUnit.Create(); break;
			case UID.U_Sherman:         unit = TurretProjectileSpawnerUnit.Create(); break;
			case UID.U_FireFly:         unit = TurretProjectileSpawnerUnit.Create(); break;
			case UID.U_Pershing:        unit = TurretProjectileSpawnerUnit.Create(); break;
			case UID.U_Calliope:        unit = MultiBallisticSpawnerUnit.Create(); break;
			case UID.U_Mortar:          unit = BallisticSpawnerUnit.Create(); break;
			case UID.U_Priest:          unit = MultiBallisticSpawnerUnit.Create(); break;
			case UID.U_GMC:             unit = MultiBallisticSpawnerUnit.Create(); break;
			case UID.G_Rifle:           unit = SoldierGrenadeUnit.Create(); break;
			case UID.G_SMG:             unit = SoldierGrenadeUnit.Create(); break;
			case UID.G_StG44:           unit = SoldierGrenadeUnit.Create(); break;
			case UID.G_MG:              unit = ProjectileSpawnerUnit.Create(); break;
			case UID.G_Sniper:          unit = ProjectileSpawnerUnit.Create(); break;
			case UID.G_AT:              unit = ProjectileSpawnerUnit.Create(); break;
			case UID.G_Grenade:         unit = BallisticSpawnerUnit.Create(); break;
			case UID.G_Hanomag:         unit = HalfTrackUnit.Create(); break;
			case UID.G_Sdkfz222:        unit = TurretProjectileSpawnerUnit.Create(); break;
			case UID.G_Puma:            unit = TurretProjectileSpawnerUnit.Create(); break;
			case UID.G_PanzerIV:        unit = TurretProjectileSpawnerUnit.Create(); break;
			case UID.G_Panther:         unit = TurretProjectileSpawnerUnit.Create(); break;
			case UID.G_StugIII:         unit = ProjectileSpawnerUnit.Create(); break;
			case UID.G_Tiger:           unit = TurretProjectileSpawnerUnit.Create(); break;
			case UID.G_StrumTiger:      unit = MultiBallisticSpawnerUnit.Create(); break;
			case UID.G_Pak40:           unit = ProjectileSpawnerUnit.Create(); break;
			case UID.G_Wespe:           unit = MultiBallisticSpawnerUnit.Create(); break;
			case UID.G_Sig33:           unit = MultiBallisticSpawnerUnit.Create(); break;
			case UID.S_Rifle:           unit = SoldierGrenadeUnit.Create(); break;
			case UID.S_SMG:             unit = SoldierGrenadeUnit.Create(); break;
			case UID.S_Svt40:           unit = SoldierGrenadeUnit.Create(); break;
			case UID.S_MG:              unit = ProjectileSpawnerUnit.Create(); break;
			case UID.S_Sniper:          unit = ProjectileSpawnerUnit.Create(); break;
			case UID.S_Ptrs:            unit = ProjectileSpawnerUnit.Create(); break;
			case UID.S_Ba64:            unit = TurretProjectileSpawnerUnit.Create(); break;
			case UID.S_Bt7:             unit = TurretProjectileSpawnerUnit.Create(); break;
			case UID.S_T34:             unit = TurretProjectileSpawnerUnit.Create(); break;
			case UID.S_Kv1:             unit = TurretProjectileSpawnerUnit.Create(); break;
			case UID.S_Zis3:            unit = ProjectileSpawnerUnit.Create(); break;
			case UID.S_Su100:           unit = ProjectileSpawnerUnit.Create(); break;
			case UID.S_Su76:            unit = MultiBallisticSpawnerUnit.Create(); break;
			case UID.S_Bm13:            unit = MultiBallisticSpawnerUnit.Create(); break;
			case UID.S_Isu152:          unit = MultiBallisticSpawnerUnit.Create(); break;
			case UID.S_T34_85:          unit = TurretProjectileSpawnerUnit.Create(); break;
			case UID.S_Kv2:             unit = TurretBallisticSpawnerUnit.Create(); break;
			case UID.GunProjectile:     unit = ProjectileUnit.Create(); break;
			case UID.CannonProjectile:  unit = ProjectileUnit.Create(); break;
			case UID.RocketProjectile:  unit = ProjectileUnit.Create(); break;
			case UID.CannonBallistic:   unit = BallisticUnit.Create(); break;
			case UID.U_GrenadeShell:    unit = BallisticUnit.Create(); break;
			case UID.G_GrenadeShell:    unit = BallisticUnit.Create(); break;
			case UID.S_GrenadeShell:    unit = BallisticUnit.Create(); break;
			case UID.MortarShell:       unit = BallisticUnit.Create(); break;
			case UID.CannonBallisticHalf: unit = BallisticHalfUnit.Create(); break;
			case UID.HQ:                unit = HQUnit.Create(); break;
			}

			_unitId = GetNextUnitId();
			unit.InvokeInit(_unitId, pos, side, props, _factory.OnCreate(uid));
			// Only physics-enabled units are filed by side; the others still get an id and a view.
			if(props._physics) _unitsBySide.Add(unit);
			return unit;
		}
		public static void EnqueueCreateUnit(UID uid, SIDE side, Props props, Vector pos)
		{
			_createUnitReqs.Add(new CreateUnitRequest(uid, side, props, pos));
		}
		/// <summary>
		/// Works like CreateUnit but takes a unit the caller already obtained and a view it
		/// supplies, so neither the switch nor the factory is used.
		/// </summary>
		public static void InitUnit(BaseUnit unit, UID uid, SIDE side, Props props, Vector pos, IUnitView view)
		{
			_unitId = GetNextUnitId();
			unit.InvokeInit(_unitId, pos, side, props, view);
			if(props._physics) _unitsBySide.Add(unit);
		}
		public static void AddReceiver(MESSAGE_TYPE messageType, IReceiver receiver)
		{
			_receivers[(int)messageType].Add(receiver);
		}
		public static void SendMessage(MESSAGE_TYPE messageType, object o)
		{
			// Receivers are called in registration order; a receiver added twice gets each message
			// twice.
			for(int i = 0; i < _receivers[(int)messageType].Count; ++i)
			{
				_receivers[(int)messageType][i].OnMessage(messageType, o);
			}
		}
		public static List<BaseUnit> GetUnitList(SIDE side)
		{
			return _unitsBySide.GetUnitList(side);
		}
		public static int GetUnitCount(SIDE side)
		{
			return _unitsBySide.GetUnitCount(side);
		}

		#region Unit Request
		public static void ProcessCreateUnitReqs()
		{
			// Because this is a foreach, nothing reached from CreateUnit may enqueue into this
			// list during the loop; changing a List while it is being enumerated throws
			// InvalidOperationException.
			foreach(CreateUnitRequest req in _createUnitReqs)
			{
				CreateUnit(req._uid, req._side, req._props, req._pos);
			}
			// The list is cleared after the loop, so each request is processed once.
			_createUnitReqs.Clear();
		}
		public static int GetCreateUnitReqsCount() { return _createUnitReqs.Count; }
		#endregion // Unit Request

		/// <summary>
		/// Clears ret, then fills it with the side's physics units whose position lies inside the
		/// box, bounds included; with min (0,0) and max (100,100), a unit at (100,50) is included
		/// and one at (101,50) is not.
		/// </summary>
		public static void GetUnitsInArea(SIDE side, Vector min, Vector max, List<BaseUnit> ret)
		{
			ret.Clear();
			List<BaseUnit> units = _unitsBySide.GetUnitList(side);
			for(int i = 0; i < units.Count; ++i)
			{
				if(units[i]._pos._x >= min._x 
                && units[i]._pos._x <= max._x
                && units[i]._pos._y >= min._y
                && units[i]._pos._y <= max._y)
                {
					ret.Add(units[i]);
				}
			}
		}

		private static int GetNextUnitId()
		{
			// At int.MaxValue the counter wraps to 0, so the next id is 1 again instead of
			// overflowing to a negative value.
			if(_unitId == int.MaxValue) _unitId = 0;
			return ++_unitId;
		}
	}
}
