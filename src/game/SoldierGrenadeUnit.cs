/*
 * Infantry unit that chooses, per engagement, between a gun burst and a grenade. While no mode is
 * set and grenades remain, Attack picks grenade or gun by a random roll weighted by target type.
 * The chosen mode sticks until OnCool ends the cooldown and clears it. A grenade passes through
 * SpawnBallistic, which sets the landing point and state ATTACK2, then OnAttack2, which waits out
 * the wind-up, queues the shell and sets COOL.
 */
using d2;

namespace game
{
	public class SoldierGrenadeUnit : ProjectileSpawnerUnit
	{
		protected enum ATTACK_MODE
		{
			NONE,
			GUN,
			GRENADE
		}
		/// <summary>
		/// NONE means no choice has been made for the current engagement.
		/// </summary>
		protected ATTACK_MODE _attackMode;
		protected int _grenadeCount;
		/// <summary>
		/// Stats for the secondary weapon, looked up from _props._arm2uid in Init.
		/// </summary>
		protected Props _grenadeProps;
		protected Damage _grenadeDamage;

		/// <summary>
		/// Percent thresholds for the grenade roll: the first against type M or L targets, the
		/// second against all others.
		/// </summary>
		protected const int MACHINE_RATIO = 70;
		protected const int HUMAN_RATIO = 20;

		protected Vector _targetPos2 = new Vector();

		public static new BaseUnit Create()
		{
			return Pool<SoldierGrenadeUnit>.Instance.Acquire();
		}

		public override void Init(int id, Vector pos, SIDE side, Props props, IUnitView view)
		{
			base.Init(id, pos, side, props, view);

			_attackMode = ATTACK_MODE.NONE;
			_grenadeCount = 0;
			_grenadeProps = Stat.Get(_props._arm2uid);
			_grenadeDamage = Damage.GetDamageObj(_grenadeProps);
		}

		protected override void Attack()
		{
			if(_attackMode == ATTACK_MODE.NONE)
			{
				if(!Physics.Exist(_targetId)) 
				{
					_fireCount = 0;
					SetState(STATE.COOL);
					return;
				}

				// Once the grenades are used up the gun fires but the mode stays NONE, so each
				// call checks the target again.
				if(_grenadeCount >= _props._arm2count) AttackGun();
				else
				{
					int ratio = (_target.Type == UNIT_TYPE.M || _target.Type == UNIT_TYPE.L) ? MACHINE_RATIO : HUMAN_RATIO;
					// Example: against an M-type target, a roll of 65 is below 70 and picks the
					// grenade; against any other type the same roll picks the gun.
					if(Rand.Next(100) < ratio)
					{
						_attackMode = ATTACK_MODE.GRENADE;
						AttackGrenade();
					}
					else 
					{
						_attackMode = ATTACK_MODE.GUN;
						AttackGun();
					}
				}
			}
			else
			{
				if(_attackMode == ATTACK_MODE.GUN) AttackGun();
				else if(_attackMode == ATTACK_MODE.GRENADE) AttackGrenade();
			}
		}

		protected void AttackGun()
		{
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

		protected void AttackGrenade()
		{
			if(GameLogic.Frame - _lastAttackFrame < _grenadeProps._attackCoolFrame) return;
			SpawnBallistic();
		}

		protected override void OnAttack()
		{
			Attack();
			_view.OnStop(_pos);
		}

		protected override void OnAttack2()
		{
			_view.OnStop(_pos);
			// Wind-up: the shell is queued only after _attackStartFrame frames have passed since
			// SpawnBallistic set _lastAttackFrame.
			if(GameLogic.Frame - _lastAttackFrame < _props._attackStartFrame) return;

			bool immediate = _firePosDistance > _pos.Distance(_targetPos2);

			BallisticProps props = Pool<BallisticProps>.Instance.Acquire();
			props.Init(_grenadeProps._deploy, _grenadeDamage, _grenadeProps._muzzleVelocity, _grenadeProps._radius, _grenadeProps._firePosHeight, _targetPos2, immediate, BALLISTIC_ANGLE.QUARTER);
			GameLogic.EnqueueCreateUnit(_grenadeProps._deploy, _side, props, _firePos);

			_grenadeCount ++;
			SetState(STATE.COOL);
		}

		protected override void OnCool()
		{
			_view.OnStop(_pos);

			// With mode NONE, as after gun fire once the grenades are spent, no cooldown is waited
			// here.
			if(_attackMode == ATTACK_MODE.GUN)
			{
				if(GameLogic.Frame - _lastAttackFrame < _props._attackCoolFrame) return;
			}
			else if(_attackMode == ATTACK_MODE.GRENADE)
			{
				if(GameLogic.Frame - _lastAttackFrame < _grenadeProps._attackCoolFrame) return;
			}


			SetState(_lastStopState);
			_attackMode = ATTACK_MODE.NONE;
		}

		protected void SpawnBallistic()
		{
			GetFirePos(_firePos);

			_lastAttackFrame = GameLogic.Frame;

			if(GetAccuracy())
			{
				// An accurate throw aims at the target's current position, not at _targetPos.
				_targetPos2.Set(_target._pos);
			}
			else
			{
				ApplyScatter(_pos, _targetPos, _targetPos2);
			}

			_lastAttackFrame = GameLogic.Frame;
			SetState(STATE.ATTACK2);
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<SoldierGrenadeUnit>.Instance.Release(this);
		}
	}
}
