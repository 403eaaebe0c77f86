/*
 * Plays the Home, Shop and Stat screens by script from a fresh start and checks the printed text.
 * The Home test covers the starting gems, the event popup, the unit viewer and each Home button
 * reaching its scene. The Shop test makes a refused and then a paid gem purchase through the
 * purchasing stub. The Stat test reads the rows shown for the G_Tiger.
 */
using System;
using System.IO;
using game;
using UnityEngine;
using Xunit;

public class HomeStatTests
{
	[Fact]
	public void HomeShowsGemsEventAndAnEpicAndItsButtonsLoadTheirScenes()
	{
		StringWriter output = Fresh.Start();
		Program.Play(output, "Home", "wait", "5", "screen");

		Assert.Contains("Canvas/Top/Gem: 20", output.ToString());
		Assert.Contains("Canvas/EventPopup/Title: Event", output.ToString());
		Transform viewer = GameObject.Find("UnitViewer").transform;
		// Spawned names end in "(Clone)"; once that is stripped, the child's name parses as a UID.
		UID uid = Enum.Parse<UID>(viewer.GetChild(0).name.Replace("(Clone)", ""));
		Assert.Equal(TIER.E, game.Stat.Get(uid)._tier);
		// After five waits the viewer's yaw has reached 5.5 to 6.5 degrees.
		Assert.InRange(viewer.localEulerAngles.y, 5.5f, 6.5f);

		foreach(var (button, type) in new[] { ("Level", typeof(GameManager)), ("Custom", typeof(CustomUI)),
			("Stat", typeof(StatUI)), ("Combat", typeof(CombatDeckManager)) })
		{
			// Each button gets its own run from Home, so the scene one press loads cannot affect
			// the next check.
			Program.Play(output, "Home", "press", "Canvas/" + button, "wait", "2");
			Assert.NotNull(UnityEngine.Object.FindObjectOfType(type));
		}
		Assert.Equal(GAME_MODE.LEVEL, MatchInfo._gameMode);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheShopRefusesAnUnpaidPurchaseAndAddsAPaidOnesGems()
	{
		StringWriter output = Fresh.Start();
		string[] buy = { "Home", "wait", "2", "press", "Canvas/Shop", "screen", "wait", "1",
			"press", "Canvas/ShopPopup(Clone)/ShopGemItem#1", "screen", "wait", "2", "screen" };
		Program.Play(output, buy);
		// Split at each command echo: screens[0] is the text before the first screen and
		// screens[1..3] are the three screens.
		string[] screens = output.ToString().Split("> screen");

		Assert.False(GameObject.Find("/UnitCamera").GetComponent<Camera>().enabled);
		Assert.Contains("Canvas/ShopPopup(Clone)/ShopGemItem/Value: 500", screens[1]);
		Assert.Contains("Canvas/ShopPopup(Clone)/ShopGemItem/Cost: Loading", screens[1]);
		Assert.Contains("Canvas/ShopPopup(Clone)/ShopGemItem/Cost: Processing", screens[2]);
		Assert.DoesNotContain("Processing", screens[3]);
		// Gems stay at the starting 20 after the refusal; \r is removed so the \n match works with
		// either line ending.
		Assert.Contains("Canvas/Top/Gem: 20\n", screens[3].Replace("\r", ""));

		// The flag is static, so it is switched on for this run only and turned back off in
		// finally.
		UnityEngine.Purchasing.UnityPurchasing.SetPaysForTests(true);
		output = new StringWriter();
		try
		{
			Program.Play(output, buy);
		}
		finally
		{
			UnityEngine.Purchasing.UnityPurchasing.SetPaysForTests(false);
		}
		Assert.Contains("Canvas/ShopPopup(Clone)/PopupMessage/Text: Buy 500 gem success !!!", output.ToString());
		// 20 + 500 = 520.
		Assert.Contains("Canvas/Top/Gem: 520", output.ToString());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void StatShowsGemsAndTheRowsOfTheUnitAButtonNames()
	{
		StringWriter output = Fresh.Start();
		GameData.AddGem(1000);
		Program.Play(output, "Stat", "press", "Canvas/Units/G_Tiger", "screen");

		string text = output.ToString();
		// 20 + 1000, printed with a thousands separator.
		Assert.Contains("Canvas/Top/Gem: 1,020", text);
		Assert.Contains("Canvas/Stats/Key0: TYPE\nCanvas/Stats/Val0: VEHICLE", text.Replace("\r", ""));
		Assert.Contains("Canvas/Stats/Val2: " + game.Stat.Get(UID.G_Tiger)._hp, text);
		Assert.Contains("Canvas/Stats/Val8: 4.40 SEC", text);
		Assert.Empty(EngineHost.Exceptions);
	}
}
