/*
 * Straight-flying projectile. The spawner fills a pooled ProjectileProps with target, destination
 * and speed. ProjectileUnit then moves along a fixed forward vector for a precomputed number of
 * frames, snaps to the destination, and damages the target only if its id still exists. On destroy
 * it releases both itself and its props to their pools, so the props belong to the projectile once
 * it is created.
 */
using d2;

namespace game
{
	public class ProjectileProps : Props
	{
		public Damage _damageObj = null;
		public BaseUnit _target = null;
		public Vector _dest = new Vector();
		public int _targetId = -1;
		public bool _immediate = false;

		public ProjectileProps() {}
		public void Init(UID uid, Damage damageObj, int speed, BaseUnit target, Vector hitPos, int firePosHeight, bool immediate)
		{
			// Base stats come from the UID's table entry; the fields set after it override speed,
			// fire height and targeting for this one shot.
			Copy(Stat.Get(uid));
			_damageObj = damageObj;
			_speed = speed;
			_target = target;
			// The id is kept so Explode can check whether the target is still in physics when the
			// shot arrives.
			_targetId = target != null ? target._id : -1;
			_dest.Set(hitPos);
			_firePosHeight = firePosHeight;
			_immediate = immediate;
		}
	}

	public class ProjectileUnit : BaseUnit
	{
		private int _lifeFrame;
		private bool _immediate = false;
		private Vector _dest = new Vector();

		public static new BaseUnit Create()
		{
			return Pool<ProjectileUnit>.Instance.Acquire();
		}

		public override void Init(int id, Vector pos, SIDE side, Props props, IUnitView view)
		{
			_view = view;
			_props = props;
			_side = side;

			ProjectileProps p = (ProjectileProps)props;

			_dest.Set(p._dest);
			_rotation = Physics.LookRotation(pos, _dest);
			Initialize(id, 1 << (int)_side, pos, _rotation, 0, 0, false);
			_target = p._target;
			_targetId = p._targetId;
			_damage = p._damageObj;

			_forward = Vector.CreateByRotation(_rotation, _props._speed);
			int dist = _pos.Distance(_dest);
			// Ceiling of distance over speed: a distance of 1000 at speed 300 gives 3 plus 1, so 4
			// frames; speed must be nonzero.
			_lifeFrame = dist / _props._speed + (dist % _props._speed == 0 ? 0 : 1);
			_altitude = p._firePosHeight;

			_immediate = p._immediate;
		}

		protected override void OnInitEnd()
		{
			SetState(STATE.MOVE);
		}

		protected override void OnMove()
		{
			if(_state == STATE.DEAD || _state == STATE.DESTROY) return;

			// An immediate shot explodes on its first move without travelling.
			if(_immediate)
			{
				Explode();
				return;
			}
			_lifeFrame--;
			if(_lifeFrame <= 0) Explode();
			else
			{
				_pos.Add(_forward);
				_view.OnMove(_pos, _altitude);
			}
		}

		private void Explode()
		{
			if(_state == STATE.DEAD || _state == STATE.DESTROY) return;

			_pos.Set(_dest);
			// If the target is gone, the explosion is shown at the destination with no target, no
			// damage and altitude 0.
			if(!Physics.Exist(_targetId)) _view.OnExplode(null, _dest, 0);
			else
			{
				GiveDamage(_target);
				_view.OnExplode(_target, _dest, _altitude);
			}
			Die();
		}

		protected override void Die(ATTACK_TYPE attackType = ATTACK_TYPE.N)
		{
			_lastAttackFrame = GameLogic.Frame;
			SetState(STATE.DEAD);
			OnDie(attackType);
			RemovePhysics();

			// With a nonzero destroy delay, the unit stays DEAD with its physics removed and is
			// not destroyed here.
			if(_props._destroyDelayFrame == 0) DestroyUnit();
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<ProjectileProps>.Instance.Release((ProjectileProps)_props);
			Pool<ProjectileUnit>.Instance.Release(this);
		}
	}
}
