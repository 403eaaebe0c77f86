using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The match: GameManager with its pool and result popup, GameUI on the Canvas, the map and
	/// the player's commands (TacticsControl).
	/// </summary>
	static void Game()
	{
		Add<NotificationCenter>("NotificationCenter");
		Match();

		Add<MarkUI>("Canvas/AttackMark");
		Hidden("Canvas/AttackMark");
		GameUI ui = Add<GameUI>("Canvas");
		ui._endMessage = Add<Text>("Canvas/EndMessage");
		ui._noAdPopup = Hidden("Canvas/NoAdPopup");
		Add<TacticsControl>("TacticsControl");
	}

	/// <summary>
	/// The result popup: the gems it grants, and the buttons that call GameUI on the Canvas.
	/// </summary>
	static GameObject ResultPopup()
	{
		if(EngineHost.Prefabs.ContainsKey("Popups/WinPopup")) return EngineHost.Prefabs["Popups/WinPopup"];
		GameObject popup = EngineHost.AddPrefab("Popups/WinPopup");
		foreach(string child in new[] { "Gem", "Home", "Retry", "Next", "Ad" })
		{
			new GameObject(child).transform.SetParent(popup.transform);
		}
		popup.AddComponent<WinPopup>();
		return popup;
	}
}
