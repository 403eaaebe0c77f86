using System.IO;
using UnityEngine;
using Xunit;

public class CustomBattleTests
{
	const string NEXT_FLAG = "Canvas/BottomLeft/FlagControlBg/Right";
	const string UNIT = "Canvas/BottomLeft/Bg/Unit";
	const string BATTLE = "Canvas/BottomRight/Battle";

	[Fact]
	public void ANewUserSetsUpACustomBattlePlaysItAndGoesHome()
	{
		StringWriter output = Fresh.Start();
		Program.Play(output, "Custom", "wait", "5",
			"press", NEXT_FLAG,
			"press", UNIT + "0/Button", "tap", "-10", "-20", "tap", "5", "-25",
			"press", BATTLE,
			"tap", "8", "10", "press", "Canvas/Top/ClearRight", "tap", "5", "-25",
			"press", "Canvas/BottomLeft/Tabs/Armored", "press", UNIT + "4/Button", "tap", "0", "20",
			"screen",
			"press", BATTLE, "wait", "3", "screen", "wait", "3000", "screen",
			"press", "Canvas/WinPopup(Clone)/Home", "wait", "2");
		string text = output.ToString();

		// G_Rifle twice on the left, the tap on a placed one removed it, the right side cleared,
		// then a G_Panther on the right.
		Assert.Contains(BATTLE + " is disabled", text);
		Assert.Contains("Canvas/Top/DownMoney: 100\n", text);
		Assert.Contains("Canvas/Top/UpMoney: 750\n", text);
		Assert.Contains("Canvas/Message: 3", text);
		Assert.Contains("Canvas/Scores/DownScore: 1", text);
		Assert.Matches("Canvas/EndMessage: (LEFT WIN|RIGHT WIN|DRAW)", text);
		Assert.Contains("Canvas/WinPopup(Clone)/Gem: +", text);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<HomeUI>());
		Assert.Empty(EngineHost.Exceptions);
	}
}
