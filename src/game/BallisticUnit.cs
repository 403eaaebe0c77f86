using d2;

namespace game
{
	/// <summary>
	/// A shell that flies to its destination on an arc and deals splash damage of _radius there.
	/// </summary>
	public class BallisticUnit : BaseUnit
	{
		private int _lifeFrame;
		private int _totalFrame;
		private int _startAltitude;
		private int _peak;
		private bool _immediate = false;
		private Vector _dest = new Vector();

		public static new BaseUnit Create()
		{
			return Pool<BallisticUnit>.Instance.Acquire();
		}

		public override void Init(int id, Vector pos, SIDE side, Props props, IUnitView view)
		{
			_view = view;
			_props = props;
			_side = side;

			BallisticProps p = (BallisticProps)props;

			_dest.Set(p._dest);
			_rotation = Physics.LookRotation(pos, _dest);
			Initialize(id, 1 << (int)_side, pos, _rotation, 0, 0, false);
			_damage = p._damageObj;

			_forward = Vector.CreateByRotation(_rotation, _props._speed);
			int dist = _pos.Distance(_dest);
			_totalFrame = System.Math.Max(1, dist / _props._speed + (dist % _props._speed == 0 ? 0 : 1));
			_lifeFrame = _totalFrame;
			_startAltitude = p._firePosHeight;
			_altitude = _startAltitude;
			_peak = GetPeak(dist);

			_immediate = p._immediate;
		}

		/// <summary>
		/// Height of the arc above the straight line: a quarter of the distance, as a 45 degree
		/// launch gives.
		/// </summary>
		protected virtual int GetPeak(int distance)
		{
			return distance / 4;
		}

		protected override void OnInitEnd()
		{
			SetState(STATE.MOVE);
			_view.OnAttack(_rotation, _turretRotation, 0, 0);
		}

		protected override void OnMove()
		{
			if(_state == STATE.DEAD || _state == STATE.DESTROY) return;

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
				int t = _totalFrame - _lifeFrame;
				// The altitude falls linearly from the fire height to 0 while a parabola lifts it
				// by up to _peak at mid-flight.
				_altitude = _startAltitude * _lifeFrame / _totalFrame + 4 * _peak * t * _lifeFrame / (_totalFrame * _totalFrame);
				_view.OnMove(_pos, _altitude);
			}
		}

		private void Explode()
		{
			_pos.Set(_dest);
			_altitude = 0;
			SplashDamage(_dest, _props._radius, TargetLayerMask);
			Die();
		}

		protected override void Die(ATTACK_TYPE attackType = ATTACK_TYPE.N)
		{
			_lastAttackFrame = GameLogic.Frame;
			SetState(STATE.DEAD);
			OnDie(attackType);
			RemovePhysics();

			if(_props._destroyDelayFrame == 0) DestroyUnit();
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<BallisticProps>.Instance.Release((BallisticProps)_props);
			Pool<BallisticUnit>.Instance.Release(this);
		}
	}
}
