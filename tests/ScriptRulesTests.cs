/*
 * End-to-end tests that run the example through Program.Play with scripted steps: a scene name,
 * then press, tap, wait and screen commands. They check the text written to the output and the
 * shared game state. Each test starts with Fresh.Start, which gives it an empty PlayerPrefs file
 * and clears the engine's exception list, and each one ends by asserting that the list is still
 * empty.
 */
using System.IO;
using game;
using UnityEngine;
using Xunit;

public class ScriptRulesTests
{
	[Fact]
	public void TheLobbyStartsTheCurrentLevelsStageWithThePlayersUnitsHolding()
	{
		StringWriter output = Fresh.Start();
		Program.Play(output, "Lobby", "wait", "2", "screen", "wait", "150");

		Assert.Equal(GAME_MODE.LEVEL, MatchInfo._gameMode);
		Assert.Equal(NATION.GER, MatchInfo.Up._nation);
		Assert.Contains("Canvas/Scores/DownScore: 6", output.ToString());
		Assert.Contains("Canvas/Scores/UpScore: 4", output.ToString());
		// The player's DOWN units hold in STOP_ONLY, while at least one UP unit is in another
		// state.
		foreach(BaseUnit unit in GameLogic.GetUnitList(SIDE.DOWN)) Assert.Equal(BaseUnit.STATE.STOP_ONLY, unit.State);
		Assert.Contains(GameLogic.GetUnitList(SIDE.UP), u => u.State != BaseUnit.STATE.STOP_ONLY);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AMatchShowsTheFpsOverlay()
	{
		StringWriter output = Fresh.Start();
		Program.Play(output, "Lobby", "wait", "100", "screen");

		// A fixed 25 fps gives 1000 / 25 = 40 ms per frame.
		Assert.Contains("GUI: 40.0 ms (25 fps)\nGUI: (fixed 25 fps / ", output.ToString());
		Assert.Contains("GUI: units DOWN 6 / UP 4", output.ToString());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AnEpicUnitStaysLockedUntilItIsBought()
	{
		StringWriter output = Fresh.Start();
		string[] placeAnEpic = { "Custom", "wait", "5", "press", "Canvas/BottomLeft/Tabs/Epic",
			"press", "Canvas/BottomLeft/Bg/Unit0/Button", "tap", "-10", "-20", "screen" };
		const string PERSHING_SLOT = "Canvas/Slots/Content/SlotButton(Clone)#14/Button";
		Program.Play(output, placeAnEpic);
		// The epic is not yet bought, so placing it spends nothing and the money stays at 0.
		Assert.Contains("Canvas/Top/DownMoney: 0", output.ToString());
		// In CombatDeck the slot's Lock lies over its button and takes the click.
		Program.Play(output, "CombatDeck", "wait", "2", "press", "Canvas/Deck/DeckButton(Clone)#7", "press", PERSHING_SLOT);
		Assert.Contains(PERSHING_SLOT + " is covered by Lock", output.ToString());
		// Slot 7 of the combat deck stays empty because the click never reached the button.
		Assert.Equal(UID.None, GameData.CombatDeck[7]);

		GameData.AddUnitPurchased(UID.U_Pershing);
		// A fresh writer keeps the earlier run's text from satisfying the checks that follow.
		output = new StringWriter();
		Program.Play(output, placeAnEpic);
		Assert.Contains("Canvas/Top/DownMoney: " + game.Stat.Get(UID.U_Pershing)._coin, output.ToString());
		Program.Play(output, "CombatDeck", "wait", "2", "press", PERSHING_SLOT);
		Assert.Equal(UID.U_Pershing, GameData.CombatDeck[7]);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void WhenNoAdLoadsTheEventAdShowsTheNoAdPopupAndGrantsNoEpic()
	{
		StringWriter output = Fresh.Start();
		// Ad loads are forced to fail. The finally block turns this back off so that later tests
		// load ads again.
		GoogleMobileAds.Api.MobileAds.FailLoads = true;
		try
		{
			// An ad loaded before is shown once, and the next visit finds none.
			for(int visit = 0; visit < 2; visit++)
			{
				Program.Play(output, "Home", "press", "Canvas/Custom", "wait", "2", "press", "Canvas/Top/EventAd", "wait", "5");
			}
		}
		finally
		{
			GoogleMobileAds.Api.MobileAds.FailLoads = false;
		}
		// The no-ad popup is shown, and the one-time epic toast must not appear.
		Assert.NotNull(GameObject.Find("Canvas/NoAdPopup"));
		Assert.Null(GameObject.Find("Canvas/OneTimeEpicToast"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void LangShowsTheLanguageItWasGivenAndRefusesOthers()
	{
		string table = File.ReadAllText(Path.Combine(RecordingFactory.Root(), "src", "Resources", "Data", "lang.txt"));
		try
		{
			Assert.True(Lang.Init("Korean", table));
			Assert.Equal("체력", Lang.Get("HP"));
			// The table is refused for French.
			Assert.False(Lang.Init("French", table));
		}
		finally
		{
			// English is restored even when an assertion fails, so later tests read English
			// strings.
			Lang.Init("English", table);
		}
		Assert.Equal("HP", Lang.Get("HP"));
	}
}
