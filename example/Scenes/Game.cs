using Gamestrap;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The level's match: GameManager with its pool and result popup, GameUI on the Canvas with
	/// the pause menu (its give-up button also runs the game again), the help button with its canvas's
	/// Close, the map and the player's commands (TacticsControl).
	/// </summary>
	static void Game()
	{
		Add<NotificationCenter>("NotificationCenter");
		Ricimi.PopupOpener opener = Match(false);

		Add<MarkUI>("Canvas/AttackMark");
		Hidden("Canvas/AttackMark");
		GameUI ui = Add<GameUI>("Canvas");
		ui._endMessage = Add<Text>("Canvas/EndMessage");
		ui._noAdPopup = Hidden("Canvas/NoAdPopup");
		Add<TacticsControl>("TacticsControl");
		opener.popupPrefab = ResultPopup(("Home", ui.BackToHome), ("Retry", ui.RetryLevel), ("Next", ui.NextLevel), ("Ad", ui.ViewAdMovie));

		GameplayUI gameplay = Add<GameplayUI>("Canvas");
		Add<Text>("Canvas/PausePanel/Title").text = "Pause";
		gameplay.pausePanel = Hidden("Canvas/PausePanel");
		UnityAction<bool> pause = typeof(GameplayUI).GetProperty("Pause").SetMethod.CreateDelegate<UnityAction<bool>>(gameplay);
		OnClick(Obj("Canvas/Pause"), ui.GameStop);
		OnClick(Obj("Canvas/Pause"), pause, true);
		OnClick(Obj("Canvas/PausePanel/Continue"), ui.GameContinue);
		OnClick(Obj("Canvas/PausePanel/Continue"), pause, false);
		HelpButton help = Add<HelpButton>("Canvas/Help");
		Add<Text>("HelpCanvas/Title").text = "Help";
		OnClick(Obj("HelpCanvas/Close"), Obj("HelpCanvas").SetActive, false);
		help._helpCanvas = Hidden("HelpCanvas");
		OnClick(help.gameObject, help.OnClick);
		// Time stays stopped across a scene load, so giving up runs the game again first.
		OnClick(Obj("Canvas/PausePanel/GiveUp"), ui.GameContinue);
		OnClick(Obj("Canvas/PausePanel/GiveUp"), ui.BackToLobbyByCancel);
	}
}
