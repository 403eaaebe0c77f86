/*
 * Carries what is needed to spawn a unit, storing its own Vector built from pos.
 */
using d2;

namespace game
{
	public struct CreateUnitRequest
	{
		public UID _uid;
		public SIDE _side;
		public Props _props;
		public Vector _pos;

		public CreateUnitRequest(UID uid, SIDE side, Props props, Vector pos)
		{
			_uid = uid;
			_side = side;
			_props = props;
			_pos = new Vector(pos);
		}
	}
}
