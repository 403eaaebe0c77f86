using d2;

namespace game
{
	/// <summary>
	/// The damage a unit deals, taken from its props when it is initialised.
	/// </summary>
	public class Damage
	{
		/// <summary>
		/// Percent of the props' damage dealt, by [ATTACK_TYPE, UNIT_TYPE] (H, L, M, B, A, E).
		/// </summary>
		private static readonly int[,] RATIO = new int[,]
		{
			{ 100, 100, 100, 100, 100, 100 },	// N
			{ 100,  50,  10,  20,  50, 100 },	// G
			{  50, 100, 100, 100,  50, 100 },	// C
			{ 100, 100,  50, 100,  50, 100 },	// E
			{ 150,  50,  25,  50,  50, 100 },	// F
			{ 100, 100,  50, 100,  50, 100 },	// R
			{ 200,  25,  10,  10,  25, 100 },	// S
		};

		private Props _props = new Props();

		public ATTACK_TYPE AttackType { get { return _props._attackType; } }

		public static Damage GetDamageObj(Props props)
		{
			Damage damage = new Damage();
			damage._props.Copy(props);
			return damage;
		}

		/// <summary>
		/// The damage for the target's type; a critical hit, when Rand.Next(100) falls under
		/// the critical ratio, is scaled by the critical damage percent.
		/// </summary>
		public int Calc(BaseUnit target, out bool critical)
		{
			int damage = GetDamage(_props, target.Type);
			critical = Rand.Next(100) < _props._criticalRatio;
			if(critical) damage = damage * _props._criticalDamage / 100;
			return damage;
		}

		public static int GetDamage(Props props, UNIT_TYPE unitType)
		{
			return props._damage * RATIO[(int)props._attackType, (int)unitType] / 100;
		}
	}
}
