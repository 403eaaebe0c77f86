namespace game
{
	public enum SIDE
	{
		UP, DOWN, NONE
	}

	public enum NATION
	{
		NONE, USA, GER, SOV, MAX
	}

	/// <summary>
	/// H human, L light armor, M heavy armor, B building, A air, E etc.
	/// </summary>
	public enum UNIT_TYPE
	{
		H, L, M, B, A, E
	}

	/// <summary>
	/// N none, G gun, C cannon, E explosive, F flame, R grenade, S sniper.
	/// </summary>
	public enum ATTACK_TYPE
	{
		N, G, C, E, F, R, S
	}

	/// <summary>
	/// S soldier, V vehicle, E epic.
	/// </summary>
	public enum TIER
	{
		S, V, E
	}

	public enum MESSAGE_TYPE
	{
		ON_DIE
	}

	public enum BALLISTIC_ANGLE
	{
		QUARTER
	}
}
