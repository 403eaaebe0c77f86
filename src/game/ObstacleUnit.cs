/*
 * Immovable blocking unit. Init sets its fields like other units do, then adds the unit to the
 * grid cells its square footprint overlaps. Every behaviour override is empty or returns false, so
 * it never moves, rotates, attacks, takes hits, dies through Die, changes state or accepts
 * commands. Only DestroyUnit does work, returning the unit to its pool.
 */
using d2;
using System.Collections.Generic;

namespace game
{
	public class ObstacleUnit : BaseUnit
	{
		public static new BaseUnit Create()
		{
			return Pool<ObstacleUnit>.Instance.Acquire();
		}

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

			// The footprint is a square of side _props._width centred on pos, halved with integer
			// division; width 200 at (500, 500) spans (400, 400) to (600, 600).
			Vector min = new Vector(pos._x - _props._width / 2, pos._y - _props._width / 2);
			Vector max = new Vector(pos._x + _props._width / 2, pos._y + _props._width / 2);
			List<Cell> cellList = new List<Cell>();
			Grid.GetCellRectList(min, max, cellList);
			// The loop below skips the cell that contains pos, so this code adds the unit only to
			// the other overlapped cells.
			Cell unitCell = Grid.GetCell(pos);
			foreach(Cell cell in cellList)
			{
				if(cell == unitCell) continue;
				cell.Add(this);
			}
		}
		protected override void OnInitEnd()
		{
		}
		public override void Update()
		{
		}
		protected override void OnMove()
		{
		}
		protected override void OnStop()
		{
		}
		protected override void OnMoveForce()
		{
		}
		protected override void OnStopOnly()
		{
		}
		protected override void OnMoveAttack()
		{
		}
		protected override void OnStopAttack()
		{
		}
		protected override void OnMoveTarget()
		{
		}
		protected override void OnStopTarget()
		{
		}
		protected override void OnAttack()
		{
		}
		protected override void OnAttack2()
		{
		}
		protected override void OnCool()
		{
		}
		protected override void OnDead()
		{
		}
		protected override void Attack()
		{
		}
		protected override void Die(ATTACK_TYPE attackType = ATTACK_TYPE.N)
		{
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<ObstacleUnit>.Instance.Release(this);
		}
		protected override void OnDie(ATTACK_TYPE attackType)
		{
		}
		/// <summary>
		/// SetState is empty, so the state stays STATE.NONE as set in Init.
		/// </summary>
		public override void SetState(STATE state)
		{
		}
		public override void Hit(Damage damage)
		{
		}
		public override void ProcessCommand()
		{
		}
		public override void EnqueueCommand(IUnitCommand command)
		{
		}
		/// <summary>
		/// Returns false, so any caller sees that no enemy was found.
		/// </summary>
		protected override bool SetNearestEnemy()
		{
			return false;
		}
		protected override bool RotateToTarget()
		{
			return false;
		}
		protected override bool RotateToMove()
		{
			return false;
		}
		protected override bool RotateToMovePos()
		{
			return false;
		}
		protected override void GetFirePos(Vector firePos)
		{
		}
	}
}
