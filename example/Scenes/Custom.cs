using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The custom battle's set-up: CustomUI on the Canvas, CustomManager, the maps and UnitAdder.
	/// </summary>
	static void Custom()
	{
		Add<NotificationCenter>("NotificationCenter");
		Camera camera = MainCamera("Main Camera", 0f, 0f, 42f);
		Ground("Maps/Map0");
		Ground("Maps/Map1");
		Add<MapLoader>("Maps")._maps = new[] { Obj("Maps/Map0"), Obj("Maps/Map1") };
		CustomManager manager = Add<CustomManager>("CustomManager");
		UnitAdder adder = Add<UnitAdder>("UnitAdder");
		adder._mainCamera = camera.gameObject;
		adder._manager = manager.gameObject;

		Add<Button>("Canvas/BottomRight/Battle");
		for(int i = 0; i < 7; ++i) Add<CustomUnitButton>("Canvas/BottomLeft/Bg/Unit" + i + "/Button");
		CustomUI ui = Add<CustomUI>("Canvas");
		ui.AmountGem = Add<Text>("Canvas/Top/Gem");
		ui.EventAdButton = Obj("Canvas/Top/EventAd");
		ui.OneTimeEpicToastPopup = EpicToast("Canvas/OneTimeEpicToast");
		ui._noAdPopup = Hidden("Canvas/NoAdPopup");
		Flags("Canvas/BottomLeft/FlagControlBg/FlagControl", ui.Dropdown_IndexChanged);
	}
}
