using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The home screen: the gem count and the event popup on the Canvas, the turning epic unit,
	/// its camera, the Level, Custom, Stat and Combat buttons that call SceneLoader, and the shop.
	/// </summary>
	static void Home()
	{
		Add<Init>("Canvas").AmountGem = Add<Text>("Canvas/Top/Gem");
		Add<Text>("Canvas/EventPopup/Title").text = "Event";
		Add<HomeUI>("Canvas").EventPopup = Hidden("Canvas/EventPopup");
		Add<UnitViewer>("UnitViewer");
		SceneLoader loader = Add<SceneLoader>("SceneLoader");
		OnClick(Obj("Canvas/Level"), loader.AsyncLoadLevel);
		OnClick(Obj("Canvas/Custom"), loader.AsyncLoadCustom);
		OnClick(Obj("Canvas/Stat"), loader.LoadStat);
		OnClick(Obj("Canvas/Combat"), loader.LoadCombatDeck);
		Add<Camera>("UnitCamera");
		Shop();
	}
}
