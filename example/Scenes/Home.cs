using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The home screen: the gem count and the event popup on the Canvas, the turning epic unit,
	/// and SceneLoader for the Level, Custom, Stat and Combat buttons.
	/// </summary>
	static void Home()
	{
		Add<Init>("Canvas").AmountGem = Add<Text>("Canvas/Top/Gem");
		Add<Text>("Canvas/EventPopup/Title").text = "Event";
		Add<HomeUI>("Canvas").EventPopup = Hidden("Canvas/EventPopup");
		Add<UnitViewer>("UnitViewer");
		Add<SceneLoader>("SceneLoader");
	}
}
