using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The combat deck: the deck and slot managers on "GameManagers", CombatDeckUI on the Canvas
	/// (its start button calls LoadCombatMode) and the nation flag that switches the deck.
	/// </summary>
	static void CombatDeck()
	{
		Add<NotificationCenter>("NotificationCenter");
		CombatDeckManager deck = Add<CombatDeckManager>("GameManagers");
		deck.pfDeck = Prefab<CombatDeckButton>("CombatDeck/DeckButton");
		deck.DeckParent = Add<RectTransform>("Canvas/Deck");
		deck.buttonMask = Obj("Canvas/ButtonMask");
		CombatSlotManager slots = Add<CombatSlotManager>("GameManagers");
		slots.pfSlot = Prefab<CombatSlotButton>("CombatDeck/SlotButton");
		slots.pfSplitter = Prefab<RectTransform>("CombatDeck/Splitter");
		slots.SlotParent = Add<RectTransform>("Canvas/Slots/Content");

		CombatDeckUI ui = Add<CombatDeckUI>("Canvas");
		ui.EventAdButton = Obj("Canvas/EventAd");
		ui.OneTimeEpicToastPopup = EpicToast("Canvas/OneTimeEpicToast");
		ui._noAdPopup = Hidden("Canvas/NoAdPopup");

		Flags("Canvas/FlagControl/FlagControl", deck.Dropdown_IndexChanged);
	}
}
