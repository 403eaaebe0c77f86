/*
 * Direct-fire unit that shoots bursts of projectiles. Attack spaces the shots using the attack and
 * multi-fire cooldowns. SpawnProjectile works out where each shot lands, then queues a
 * ProjectileUnit with pooled ProjectileProps from the fire position.
 */
using d2;

namespace game
{
	public class ProjectileSpawnerUnit : BaseUnit
	{
		protected int _fireCount = 0;

		public static new BaseUnit Create()
		{
			return Pool<ProjectileSpawnerUnit>.Instance.Acquire();
		}
		public override void Init(int id, Vector pos, SIDE side, Props props, IUnitView view)
		{
			_fireCount = 0;
			base.Init(id, pos, side, props, view);
		}

		protected override void OnInitEnd()
		{
			SetState(startState[(int)_side]);
		}

		protected override void Attack()
		{
			// After _multiFireSize shots, the next call ends the burst instead of firing; the
			// first shot of a burst waits _attackCoolFrame, later ones _multiFireCoolFrame.
			if(_fireCount == _props._multiFireSize)
			{
				_fireCount = 0;
				SetState(STATE.COOL);
				return;
			}
			if(_fireCount == 0)
			{
				if(GameLogic.Frame - _lastAttackFrame < _props._attackCoolFrame) return;
				else SpawnProjectile();
			} 
			else if(_fireCount < _props._multiFireSize)
			{
				if(GameLogic.Frame - _lastAttackFrame < _props._multiFireCoolFrame) return;
				else  SpawnProjectile();
			}
		}

		protected void SpawnProjectile()
		{
			GetFirePos(_firePos);
			_view.OnAttack(_rotation, _turretRotation, 0, _fireCount);

			BaseUnit target = null;
			bool immediate = false;
			// A target that still exists and is within a squared distance of 72200 is hit
			// directly: the projectile aims at its current position and explodes on its first
			// move.
			if(Physics.Exist(_targetId) && _pos.DistancePow2(_target._pos) < 72200)
			{
				target = _target;
				_hitPos.Set(_target._pos);
				immediate = true;
			}
			else if(GetAccuracy())
			{
				// Accurate shot: a linecast from the fire position to _targetPos takes the first
				// unit on the target layers and its hit point.
				target = (BaseUnit)Physics.Linecast(_firePos, _targetPos, TargetLayerMask, _hitPos);
			}
			else
			{
				// Inaccurate shot: the angle from GetFireAngle is raycast out to max range; on a
				// miss the hit point is placed at max range along that angle.
				int rot = GetFireAngle(Physics.LookRotation(_firePos, _targetPos));
				target = (BaseUnit)Physics.Raycast(_firePos, rot, _props._maxRange, TargetLayerMask, _hitPos);
				if(target == null) _hitPos.SetByRotation(rot, _props._maxRange, _firePos);
			}

			ProjectileProps props = Pool<ProjectileProps>.Instance.Acquire();
			props.Init(_props._deploy, _damage, _props._muzzleVelocity, target, _hitPos, _props._firePosHeight, immediate); 
			GameLogic.EnqueueCreateUnit(_props._deploy, _side, props, _firePos);

			_fireCount++;
			_lastAttackFrame = GameLogic.Frame;
			SetState(STATE.ATTACK);
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<ProjectileSpawnerUnit>.Instance.Release(this);
		}
	}
}
