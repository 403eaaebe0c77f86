using game;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The stat screen: StatUI on the Canvas with the gem count, and a button a unit under
	/// Canvas/Units that shows its rows (StatUI finds them under Canvas/Stats), and the shop.
	/// </summary>
	static void Stat()
	{
		StatUI ui = Add<StatUI>("Canvas");
		ui.AmountGem = Add<Text>("Canvas/Top/Gem");
		for(UID uid = UID.None + 1; uid < UID.Size; ++uid)
		{
			if(uid.Check()) OnClick(Obj("Canvas/Units/" + uid), ui.ShowStat, uid.ToString());
		}
		Shop();
	}
}
