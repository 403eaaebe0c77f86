/*
 * Artillery-style unit that fires bursts of ballistic shells. Attack gates each shot on frame
 * cooldowns. SpawnBallistic picks an exact or scattered landing point and queues a shell unit with
 * pooled BallisticProps. A finished burst switches the unit to COOL.
 */
using d2;

namespace game
{
	public class MultiBallisticSpawnerUnit : BaseUnit
	{
		/// <summary>
		/// Shots fired in the current burst; reset to 0 by Init and when a burst ends.
		/// </summary>
		protected int _fireCount = 0;
		protected Vector _targetPos2 = new Vector();

		public static new BaseUnit Create()
		{
			return Pool<MultiBallisticSpawnerUnit>.Instance.Acquire();
		}

		public override void Init(int id, Vector pos, SIDE side, Props props, IUnitView view)
		{
			base.Init(id, pos, side, props, view);
			_fireCount = 0;
		}

		protected override void OnInitEnd()
		{
			SetState(startState[(int)_side]);
		}

		/// <summary>
		/// Burst timing example: with _multiFireSize 3, _attackCoolFrame 60 and _multiFireCoolFrame
		/// 5, the first shell waits 60 frames after the last shot and the next two wait 5 each. The
		/// Attack call after the third shell moves the unit to COOL.
		/// </summary>
		protected override void Attack()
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
				else SpawnBallistic();
			} 
			else if(_fireCount < _props._multiFireSize)
			{
				if(GameLogic.Frame - _lastAttackFrame < _props._multiFireCoolFrame) return;
				else  SpawnBallistic();
			}
		}

		protected void SpawnBallistic()
		{
			GetFirePos(_firePos);
			// The view gets the burst index before it is raised, so shots are numbered from 0.
			_view.OnAttack(_rotation, _turretRotation, 0, _fireCount);
                        
			_lastAttackFrame = GameLogic.Frame;

			if(GetAccuracy())
			{
				_targetPos2.Set(_targetPos);
			}
			else
			{
				ApplyScatter(_pos, _targetPos, _targetPos2);
			}

			// The shot is marked immediate when the landing point is nearer to the unit than its
			// fire-position offset.
			bool immediate = _firePosDistance > _pos.Distance(_targetPos2);

			BallisticProps props = Pool<BallisticProps>.Instance.Acquire();
			props.Init(_props._deploy, _damage, _props._muzzleVelocity, _props._radius, _props._firePosHeight, _targetPos2, immediate, BALLISTIC_ANGLE.QUARTER);
			GameLogic.EnqueueCreateUnit(_props._deploy, _side, props, _firePos);

			_fireCount++;
			_lastAttackFrame = GameLogic.Frame;
			SetState(STATE.ATTACK);
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<MultiBallisticSpawnerUnit>.Instance.Release(this);
		}
	}
}
