using d2;

namespace game
{
	public class BallisticProps : Props
	{
		public Damage _damageObj = null;
		public Vector _dest = new Vector();
		public bool _immediate = false;
		public BALLISTIC_ANGLE _angle;

		public BallisticProps() {}
		/// <summary>
		/// Starts from the deploy UID's stats, then overrides speed, radius and destination for
		/// this one shell. The instance is pooled and returned when the shell is destroyed.
		/// </summary>
		public void Init(UID uid, Damage damageObj, int speed, int radius, int firePosHeight, Vector target, bool immediate, BALLISTIC_ANGLE angle)
		{
			Copy(Stat.Get(uid));
			_damageObj = damageObj;
			_speed = speed;
			_radius = radius;
			_firePosHeight = firePosHeight;
			_dest.Set(target);
			_immediate = immediate;
			_angle = angle;
		}
	}
}
