using System.Collections.Generic;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The combat match: GameManager with its pool and result popup, CombatUI on the Canvas with a
	/// button a unit of the player's deck (Select), InputManager for the taps that place units, and
	/// the shaking camera rig.
	/// </summary>
	static void GameCombat()
	{
		Ricimi.PopupOpener opener = Match(true);
		Add<InputManager>("InputManager");

		CombatUI ui = Add<CombatUI>("Canvas");
		ui._endMessage = Add<Text>("Canvas/EndMessage");
		ui._pfUnitQueueItem = Prefab<UnitQueueItem>("GameCombat/UnitQueueItem");
		ui._pfCursor = Prefab<CursorAnim>("GameCombat/Cursor");
		opener.popupPrefab = ResultPopup(("Home", ui.BackToHome), ("Retry", ui.BackToCombatDeck));
		List<UnitInfo> deck = MatchInfo.Me._unitInfos ?? new List<UnitInfo>();
		for(int i = 0; i < deck.Count; ++i) OnClick(Obj("Canvas/Bottom/Units/Unit" + i), ui.Select, deck[i].uid);
	}
}
