using System.Collections.Generic;
using System.IO;
using game;
using UnityEngine;
using Xunit;

public class MatchTests
{
	const string POPUP = "Canvas/WinPopup(Clone)/";

	[Fact]
	public void ALevelShowsHelpPausesContinuesGivesUpAndAfterAWinTheAdAndNextGoOn()
	{
		StringWriter output = Fresh.Start();
		StringWriter log = new StringWriter();
		TextWriter stderr = System.Console.Error;
		System.Console.SetError(log);
		try
		{
			Program.Play(output, "Lobby", "wait", "5", "press", "Canvas/Help", "press", "Canvas/Pause", "wait", "100", "screen",
				"press", "HelpCanvas/Close", "press", "Canvas/PausePanel/Continue", "wait", "100", "screen",
				"press", "Canvas/Pause", "press", "Canvas/PausePanel/GiveUp", "wait", "3000", "screen",
				"press", POPUP + "Ad", "wait", "10", "screen", "press", POPUP + "Next", "wait", "2");
		}
		finally
		{
			System.Console.SetError(stderr);
		}
		string[] screens = output.ToString().Split("> screen");

		// Help shows until closed; paused, the countdown holds; continued, it runs out; given up, the level starts again.
		Assert.Contains("HelpCanvas/Title: Help", screens[1]);
		Assert.DoesNotContain("HelpCanvas", screens[2]);
		Assert.Contains("Canvas/PausePanel/Title: Pause", screens[1]);
		Assert.Contains("Canvas/Message: 3", screens[1]);
		Assert.DoesNotContain("Canvas/PausePanel/Title", screens[2]);
		Assert.DoesNotContain("Canvas/Message", screens[2]);
		Assert.Matches("Canvas/EndMessage: (YOU WIN|YOU LOSE|DRAW)", screens[3]);
		bool won = screens[3].Contains("YOU WIN");
		// With the ad, level 1's win pays (20 + 100) * 2 and a loss 100; Next goes on after a win.
		Assert.Contains(POPUP + "Gem: +" + (won ? 240 : 100), screens[4]);
		// The watched ad is reported finished, and not as skipped when it closes.
		Assert.Contains("Ad Finished", log.ToString());
		Assert.DoesNotContain("Ad skipped", log.ToString());
		Assert.Equal(won ? 2 : 1, GameData.GetCurrentLevel());
		Assert.NotNull(Object.FindObjectOfType<GameUI>());
		Assert.Null(GameObject.Find("Canvas/PausePanel/Continue"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ACombatDeckIsEditedAndItsUnitsAreDeployedByButtonAndTap()
	{
		StringWriter output = Fresh.Start();
		Program.Play(output, "CombatDeck", "wait", "2", "press", "Canvas/Deck/DeckButton(Clone)#7",
			"press", "Canvas/Start", "screen", "press", "Canvas/Slots/Content/SlotButton(Clone)#1/Button", "press", "Canvas/Start",
			"wait", "150", "screen", "press", "Canvas/Bottom/Units/Unit0", "tap", "0", "-30", "wait", "2", "screen",
			"wait", "15000", "press", POPUP + "Home", "wait", "2");
		string[] screens = output.ToString().Split("> screen");

		// Start waits for a full deck; the first unit of the deck costs its coins when deployed.
		Assert.Contains("Canvas/Slots", screens[1]);
		Assert.Equal(UID.U_SMG, GameData.CombatDeck[7]);
		Assert.Contains("Canvas/Bottom/Coin/CoinText: 200", screens[2]);
		Assert.Contains("Canvas/Bottom/Coin/CoinText: " + (200 - game.Stat.Get(UID.U_Rifle)._coin), screens[3]);
		// The AI's nation is one of the other two, never NONE.
		List<UnitInfo> aiDeck = new List<UnitInfo>();
		for(int i = 0; i < 20; i++)
		{
			CombatAI.GetRandomDeck(NATION.USA, out NATION aiNation, aiDeck);
			Assert.True(aiNation is NATION.GER or NATION.SOV, aiNation.ToString());
		}
		Assert.NotNull(Object.FindObjectOfType<HomeUI>());
		Assert.Empty(EngineHost.Exceptions);
	}
}
