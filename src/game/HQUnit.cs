/*
 * Static pooled unit that sets all its own fields in Init: a square collision body, a forward
 * vector from its speed, and a turret facing the side's default rotation. It returns itself to its
 * pool on destroy.
 */
using d2;

namespace game
{
	public class HQUnit : BaseUnit
	{
		public static new BaseUnit Create()
		{
			return Pool<HQUnit>.Instance.Acquire();
		}
		/// <summary>
		/// Does not call base.Init; every per-unit field is reset here, because pooled instances
		/// come back holding values from their last use.
		/// </summary>
		public override void Init(int id, Vector pos, SIDE side, Props props, IUnitView view)
		{
			_view = view;
			_props = props;
			_side = side;

			_state = STATE.NONE;
			_lastStopState = STATE.NONE;
			_curHp = _props._hp;

			_altitude = 0;
			_target = null;
			_targetId = -1;
			_lastAttackFrame = 0;

			Initialize(id, 1 << (int)_side, pos, GetRotationBySide(_side), _props._width, _props._width, true);
			_forward = Vector.CreateByRotation(_rotation, _props._speed);
			_turretRotation = _rotation;
			_damage = Damage.GetDamageObj(_props);
			_currentSpeed = 0;
			_weight = _props._weight;
			_commandList.Clear();

			_checkFrameMod = (id % CHECK_FRAME_MOD);
			_rotDir = 0;
			_lastColFrame = 0;
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<HQUnit>.Instance.Release(this);
		}
	}
}
