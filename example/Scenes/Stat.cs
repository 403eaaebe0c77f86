using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The stat screen: StatUI on the Canvas with the gem count; its unit buttons call ShowStat,
	/// whose rows it finds under Canvas/Stats.
	/// </summary>
	static void Stat()
	{
		Add<StatUI>("Canvas").AmountGem = Add<Text>("Canvas/Top/Gem");
	}
}
