/*
 * Ballistic burst unit whose turret turns separately from the hull and which can keep moving while
 * it fires. A forced move sets _moveForce, which makes OnAttack and OnCool continue the move
 * before their usual work. Reaching the move position inside OnMoveForce ends the forced move.
 */
using d2;

namespace game
{
	public class TurretBallisticSpawnerUnit : MultiBallisticSpawnerUnit
	{
		private bool _moveForce;

		public static new BaseUnit Create()
		{
			return Pool<TurretBallisticSpawnerUnit>.Instance.Acquire();
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<TurretBallisticSpawnerUnit>.Instance.Release(this);
		}

		protected override void OnInitEnd()
		{
			base.OnInitEnd();
			_moveForce = false;
		}

		/// <summary>
		/// Turns only the turret, by at most the rotate speed per call, and reports whether it is
		/// now aimed at the target.
		/// </summary>
		protected override bool RotateToTarget()
		{
			int targetRot = Physics.LookRotation(_pos, _target._pos);
			bool isOk = false;
			Unit.Rotate(ref _turretRotation, GetRotationToTarget(_turretRotation, targetRot, _props._rotateSpeed, out isOk));
			_view.OnRotate(_rotation, _turretRotation);

			return isOk;
		}

		protected override void GetFirePos(Vector firePos)
		{
			// The fire-position offset is measured from the turret, not the hull, and wrapped into
			// 0 to 360.
			firePos.SetByRotation(Math.WrapTo360(_turretRotation + _firePosRotation), _firePosDistance, _pos);
		}

		protected override void OnMoveForce()
		{
			_moveForce = true;
			// Within one step of the destination, the unit snaps there unless it collides, then
			// stops.
			if(_pos.Distance(_movePos) <= _props._speed) // Reach MovePos
			{
				if(!CheckCollision()) _pos.Set(_movePos);
				SetState(STATE.STOP_ONLY);
				_moveForce = false;
			}
			else
			{
				MoveForward();
				if(!CheckCollision()) RotateToMovePos();

				// A lost target, or one outside the min-max range, is replaced by the nearest
				// enemy; if there is none, the frame ends without firing.
				if(!Physics.Exist(_targetId))
				{
					if(!SetNearestEnemy()) return;
				}
				
				if(_pos.CheckBetweenRangePow2(_target._pos, _minRangePow2, _maxRangePow2))
				{
					// Fires only once the turret is aligned.
					if(RotateToTarget())
					{
						_targetPos.Set(_target._pos);
						Attack();
					}
				}
				else
				{
					if(!SetNearestEnemy()) return;
				}
			}
		}

		protected override void OnAttack()
		{
			MoveOnAttack();
			base.OnAttack();
		}
		protected override void OnCool()
		{
			MoveOnAttack();
			base.OnCool();
		}

		protected void MoveOnAttack()
		{
			if(!_moveForce) return;

			// Here, reaching the destination leaves _moveForce and the state unchanged; only
			// OnMoveForce ends the forced move.
			if(_pos.Distance(_movePos) <= _props._speed) // Reach MovePos
			{
				if(!CheckCollision()) _pos.Set(_movePos);
			}
			else
			{
				MoveForward();
				if(!CheckCollision()) RotateToMovePos();
			}
		}
	}
}
