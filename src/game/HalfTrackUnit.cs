/*
 * Projectile-firing vehicle that, on death, queues four rifle soldiers of its nation around its
 * position; its side decides which way the rear pair sits.
 */
using d2;

namespace game
{
	public class HalfTrackUnit : ProjectileSpawnerUnit
	{
		/// <summary>
		/// Offsets for the four soldiers; the two lists differ only in the sign of the rear pair's
		/// y.
		/// </summary>
		private static readonly Vector[] _upPosList = new Vector[]
		{
			new Vector(-100, 0),
			new Vector(100, 0),
			new Vector(-100, 150),
			new Vector(100, 150)
		};
		private static readonly Vector[] _downPosList = new Vector[]
		{
			new Vector(-100, 0),
			new Vector(100, 0),
			new Vector(-100, -150),
			new Vector(100, -150)
		};

		public static new BaseUnit Create()
		{
			return Pool<HalfTrackUnit>.Instance.Acquire();
		}
		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<HalfTrackUnit>.Instance.Release(this);
		}
		protected override void OnDie(ATTACK_TYPE attackType)
		{
			base.OnDie(attackType);
			// Example: a DOWN half-track at (1000, 500) queues soldiers at (900, 500), (1100,
			// 500), (900, 350) and (1100, 350); they appear at the next ProcessCreateUnitReqs.
			CreateUnit(0);
			CreateUnit(1);
			CreateUnit(2);
			CreateUnit(3);
		}

		protected void CreateUnit(int idx)
		{
			UID uid = UID.None;
			// Only USA and GER are mapped to a rifle UID here.
			if(_props._nation == NATION.USA) uid = UID.U_Rifle;
			else if(_props._nation == NATION.GER) uid = UID.G_Rifle;
			
			Vector[] posList = _side == SIDE.DOWN ? _downPosList : _upPosList;
			Vector offset = posList[idx];
			GameLogic.EnqueueCreateUnit(uid, _side, Stat.Get(uid), new Vector(_pos._x + offset._x, _pos._y + offset._y));
		}
	}
}
