/*
 * Keeps per-side lists of live units for enemy searches. Add files only DOWN and UP units, and
 * ON_DIE messages remove the dead unit by id from its side's list. The lists are static, so every
 * instance shares them, and Init clears them.
 */
using System.Collections.Generic;

namespace game
{
	public class UnitsBySide : IReceiver
	{
		private static List<BaseUnit>[] _units = new List<BaseUnit>[] { new List<BaseUnit>(), new List<BaseUnit>() };

		public UnitsBySide() { }

		public void Init()
		{
			for (int i = 0; i < _units.Length; i++)
			{
				_units[i].Clear();
			}

			GameLogic.AddReceiver(MESSAGE_TYPE.ON_DIE, this);
		}

		public void Add(BaseUnit unit)
		{
			if (unit.Side == SIDE.DOWN || unit.Side == SIDE.UP)
			{
				_units[(int)unit.Side].Add(unit);
			}
		}

		public List<BaseUnit> GetUnitList(SIDE side) { return _units[(int)side]; }

		public int GetUnitCount(SIDE side) { return _units[(int)side].Count; }

		public void OnMessage(MESSAGE_TYPE message_type, object obj)
		{
			int[] param = (int[])obj;
			// param[1] is the side sent by Die; values outside the two lists are ignored.
			if (param[1] >= 0 && param[1] < _units.Length)
			{
				_units[param[1]].RemoveAll(x => x._id == param[0]);
			}
		}
	}
}
