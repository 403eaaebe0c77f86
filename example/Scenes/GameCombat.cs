using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The combat match: GameManager with its pool and result popup, CombatUI on the Canvas (its
	/// unit buttons call Select), InputManager for the taps that place units, and the shaking camera.
	/// </summary>
	static void GameCombat()
	{
		Match();
		Add<InputManager>("InputManager");

		CombatUI ui = Add<CombatUI>("Canvas");
		ui._endMessage = Add<Text>("Canvas/EndMessage");
		ui._pfUnitQueueItem = Prefab<UnitQueueItem>("GameCombat/UnitQueueItem");
		ui._pfCursor = Prefab<CursorAnim>("GameCombat/Cursor");
	}
}
