/*
 * Maps a unit id to a nation by the prefix of its name; other prefixes give NATION.NONE.
 */
namespace game
{
	public static class Util
	{
		public static NATION GetNation(UID uid)
		{
			var suid = uid.ToString();
			if (suid.StartsWith("G_"))
			{
				return NATION.GER;
			}
			else if (suid.StartsWith("U_"))
			{
				return NATION.USA;
			}
			else if (suid.StartsWith("S_"))
			{
				return NATION.SOV;
			}
			return NATION.NONE;
		}
	}
}
