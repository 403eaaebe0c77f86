using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The combat deck: the deck and slot managers on "GameManagers" (their buttons call their own
	/// OnClick), CombatDeckUI on the Canvas with its Start, ad and Home buttons, and the nation flag
	/// that switches the deck.
	/// </summary>
	static void CombatDeck()
	{
		Add<NotificationCenter>("NotificationCenter");
		CombatDeckManager deck = Add<CombatDeckManager>("GameManagers");
		deck.pfDeck = Prefab<CombatDeckButton>("CombatDeck/DeckButton", button => button.OnClick);
		deck.DeckParent = Add<RectTransform>("Canvas/Deck");
		deck.buttonMask = Obj("Canvas/ButtonMask");
		CombatSlotManager slots = Add<CombatSlotManager>("GameManagers");
		// A slot's Button is its "Button" child; the slot's Lock, drawn after it, takes a locked epic's click.
		slots.pfSlot = Prefab<CombatSlotButton>("CombatDeck/SlotButton", slot => slot.OnClick, "Button");
		slots.pfSplitter = Prefab<RectTransform>("CombatDeck/Splitter");
		slots.SlotParent = Add<RectTransform>("Canvas/Slots/Content");

		CombatDeckUI ui = Add<CombatDeckUI>("Canvas");
		ui.EventAdButton = Obj("Canvas/EventAd");
		ui.OneTimeEpicToastPopup = EpicToast("Canvas/OneTimeEpicToast");
		ui._noAdPopup = Hidden("Canvas/NoAdPopup");
		OnClick(ui.EventAdButton, ui.ViewAdMovie);
		OnClick(Obj("Canvas/Start"), ui.LoadCombatMode);
		OnClick(Obj("Canvas/Home"), ui.LoadHome);

		Flags("Canvas/FlagControl/FlagControl", deck.Dropdown_IndexChanged);
	}
}
