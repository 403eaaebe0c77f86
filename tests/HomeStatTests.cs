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
		UID uid = Enum.Parse<UID>(viewer.GetChild(0).name.Replace("(Clone)", ""));
		Assert.Equal(TIER.E, game.Stat.Get(uid)._tier);
		Assert.InRange(viewer.localEulerAngles.y, 5.5f, 6.5f);

		foreach(var (button, type) in new[] { ("Level", typeof(GameManager)), ("Custom", typeof(CustomUI)),
			("Stat", typeof(StatUI)), ("Combat", typeof(CombatDeckManager)) })
		{
			Program.Play(output, "Home", "press", "Canvas/" + button, "wait", "2");
			Assert.NotNull(UnityEngine.Object.FindObjectOfType(type));
		}
		Assert.Equal(GAME_MODE.LEVEL, MatchInfo._gameMode);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void StatShowsGemsAndTheRowsOfTheUnitAButtonNames()
	{
		StringWriter output = Fresh.Start();
		GameData.AddGem(1000);
		Program.Play(output, "Stat", "press", "Canvas/Units/G_Tiger", "screen");

		string text = output.ToString();
		Assert.Contains("Canvas/Top/Gem: 1,020", text);
		Assert.Contains("Canvas/Stats/Key0: TYPE\nCanvas/Stats/Val0: VEHICLE", text.Replace("\r", ""));
		Assert.Contains("Canvas/Stats/Val2: " + game.Stat.Get(UID.G_Tiger)._hp, text);
		Assert.Contains("Canvas/Stats/Val8: 4.40 SEC", text);
		Assert.Empty(EngineHost.Exceptions);
	}
}
