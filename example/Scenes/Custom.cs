/*
 * Builds the Custom set-up scene. Two ground colliders go under "Maps" and are handed to
 * MapLoader, and UnitAdder gets the camera rig's camera and the CustomManager object. Seven unit
 * buttons, Unit0 to Unit6, are each wired to their own OnClick. Last, CustomUI receives its gem
 * text, ad button, toast, popup and nation flag, and each of its buttons is wired to one of its
 * methods.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The custom battle's set-up: CustomUI on the Canvas with its tabs and buttons, CustomManager,
	/// the maps, UnitAdder and the camera rig.
	/// </summary>
	static void Custom()
	{
		Add<NotificationCenter>("NotificationCenter");
		Camera camera = CameraRig("MyCamera");
		Ground("Maps/Map0");
		Ground("Maps/Map1");
		// MapLoader gets the two ground objects just made, Map0 at index 0 and Map1 at index 1.
		Add<MapLoader>("Maps")._maps = new[] { Obj("Maps/Map0"), Obj("Maps/Map1") };
		CustomManager manager = Add<CustomManager>("CustomManager");
		UnitAdder adder = Add<UnitAdder>("UnitAdder");
		adder._mainCamera = camera.gameObject;
		adder._manager = manager.gameObject;

		for(int i = 0; i < 7; ++i)
		{
			CustomUnitButton unit = Add<CustomUnitButton>("Canvas/BottomLeft/Bg/Unit" + i + "/Button");
			// The click goes to the slot's own CustomUnitButton, which ignores it while the slot
			// is locked.
			OnClick(unit.gameObject, unit.OnClick);
		}
		CustomUI ui = Add<CustomUI>("Canvas");
		ui.AmountGem = Add<Text>("Canvas/Top/Gem");
		ui.EventAdButton = Obj("Canvas/Top/EventAd");
		ui.OneTimeEpicToastPopup = EpicToast("Canvas/OneTimeEpicToast");
		ui._noAdPopup = Hidden("Canvas/NoAdPopup");
		Flags("Canvas/BottomLeft/FlagControlBg/FlagControl", ui.Dropdown_IndexChanged);
		OnClick(Obj("Canvas/BottomLeft/Tabs/Soldier"), ui.ShowSoldier);
		OnClick(Obj("Canvas/BottomLeft/Tabs/Armored"), ui.ShowArmored);
		OnClick(Obj("Canvas/BottomLeft/Tabs/Epic"), ui.ShowEpic);
		OnClick(Obj("Canvas/Top/ClearLeft"), ui.ClearLeft);
		OnClick(Obj("Canvas/Top/ClearRight"), ui.ClearRight);
		OnClick(Obj("Canvas/Top/ClearAll"), ui.ClearAll);
		OnClick(Obj("Canvas/BottomRight/Battle"), ui.StartPvE);
		// EventAdButton was set to Canvas/Top/EventAd above, so its click is wired to that same
		// object.
		OnClick(ui.EventAdButton, ui.ViewAdMovie);
		OnClick(Obj("Canvas/Top/Home"), ui.LoadHome);
	}
}
