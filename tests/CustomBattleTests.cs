/*
 * Drives the Custom and Game scenes through Program.Play scripts of presses, taps, touches and
 * waits, each starting from Fresh.Start(). The assertions then check the printed screen text,
 * objects found in the scene, the sounds played and EngineHost.Exceptions. The first two tests
 * script every step. The third fills MatchInfo for two AI sides itself, loads Game with no
 * commands, and steps frames by hand with EngineHost.Step so it can sample audio sources and
 * turrets each frame.
 */
using System.Collections.Generic;
using System.IO;
using d2;
using game;
using UnityEngine;
using Xunit;

public class CustomBattleTests
{
	/// <summary>
	/// Scene paths that the "press" command finds by name; UNIT is completed with a slot number.
	/// </summary>
	const string NEXT_FLAG = "Canvas/BottomLeft/FlagControlBg/Right";
	const string UNIT = "Canvas/BottomLeft/Bg/Unit";
	const string BATTLE = "Canvas/BottomRight/Battle";

	[Fact]
	public void ANewUserSetsUpACustomBattlePlaysItAndGoesHome()
	{
		StringWriter output = Fresh.Start();
		// Commands take their words in turn: "tap" takes a map x and y, "touch" one or two finger
		// positions up to "release", "wait" a count, and "screen" prints the UI text that the
		// assertions search.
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
		// The trailing \n stops 100 from also matching a longer figure such as 1000.
		Assert.Contains("Canvas/Top/DownMoney: 100\n", text);
		Assert.Contains("Canvas/Top/UpMoney: 750\n", text);
		// The start countdown, read just after the short wait that follows Battle.
		Assert.Contains("Canvas/Message: 3", text);
		Assert.Contains("Canvas/Scores/DownScore: 1", text);
		// Either side may win or it may be a draw; this only checks that the battle ended.
		Assert.Matches("Canvas/EndMessage: (LEFT WIN|RIGHT WIN|DRAW)", text);
		Assert.Contains("Canvas/WinPopup(Clone)/Gem: +", text);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<HomeUI>());
		// Any exception the host recorded while running the script fails the test.
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheCameraRigPansAndPinchesAndATapStillPlacesTheUnitWhereItWasTapped()
	{
		// One finger drags from (0,0) to (0,-10). Then two fingers move from (0,0),(10,0) to
		// (0,0),(20,5): their gap grows from 10 to about 20.6 and the line between them turns,
		// which drives the zoom and the turn asserted below.
		Program.Play(Fresh.Start(), "Custom", "wait", "5", "press", UNIT + "0/Button",
			"touch", "0", "0", "touch", "0", "-5", "touch", "0", "-10", "release",
			"touch", "0", "0", "10", "0", "touch", "0", "0", "20", "5", "release", "tap", "5", "-25");

		// The drag moved the view up the map; spread apart, the fingers zoomed in and turned it.
		Transform rig = GameObject.Find("/MyCamera").transform;
		Assert.True(rig.position.z > 1f);
		Assert.True(GameObject.Find("/MyCamera/Tilt/Camera").transform.localPosition.z > -73f);
		Assert.NotEqual(0f, rig.eulerAngles.y);
		Vector3 placed = Object.FindObjectOfType<UnitController>().transform.position;
		// Within 0.1 of the tapped (5, -25), so the tap was mapped through the moved, zoomed and
		// turned camera; the position is shown on failure.
		Assert.True((placed - new Vector3(5f, 0f, -25f)).magnitude < 0.1f, placed.ToString());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheUnitsPlayTheirSoundsTheShellsLeaveCratersAndTheTurretRecoilsAndKeepsItsHeading()
	{
		Fresh.Start();
		// Both sides are AI players, so the match runs with no input.
		MatchInfo.Down.Init(PLAYER_MODE.AI, 0, "name1", 10, NATION.NONE,
			new List<UnitInfo> { new UnitInfo(UID.U_Priest, new Vector(-500, -3000)), new UnitInfo(UID.U_Mortar, new Vector(500, -3000)) });
		MatchInfo.Up.Init(PLAYER_MODE.AI, 1, "name2", 10, NATION.NONE,
			new List<UnitInfo> { new UnitInfo(UID.G_Rifle, new Vector(0, -3000)), new UnitInfo(UID.G_Rifle, new Vector(500, -3000)) });
		MatchInfo.Setting(GAME_MODE.CUSTOM, SIDE.DOWN, 1);
		Program.Play(new StringWriter(), "Game");

		var played = new HashSet<string>();
		var loops = new HashSet<AudioSource>();
		bool recoiled = false;
		// Over 1000 frames, every one-shot clip each source played is collected, along with every
		// source seen playing.
		for(int frame = 0; frame < 1000; frame++)
		{
			EngineHost.Step();
			foreach(AudioSource source in Object.FindObjectsOfType<AudioSource>())
			{
				// Entries read "source name: clip name", the form the assertions below look for.
				foreach(var shot in source._shots) played.Add(source.name + ": " + shot.Key.name);
				if(source.isPlaying) loops.Add(source);   // only the loops use Play
			}
			// The Priest's turret kicked up about 5 degrees.
			foreach(Rebounder rebounder in Object.FindObjectsOfType<Rebounder>())
			{
				// localEulerAngles wraps a pitch below zero to near 360, so 350 to 358 catches an
				// upward tilt of 2 to 10 degrees.
				recoiled |= rebounder._target.transform.localEulerAngles.x is > 350 and < 358;
			}
		}

		Assert.Contains("SoundManager: U_Priest_FIRE", played);
		Assert.Contains("SoundManager: CannonBallistic_DIE", played);
		Assert.Contains("MortarShell(Clone): MortarShell_MOVE", played);
		// A looped clip that was playing at some frame and has stopped by the end.
		Assert.Contains(loops, loop => loop.clip.name == "U_Priest_MOVE" && !loop.isPlaying);
		// No cannon fires and no vehicle dies here: the craters are the shells'.
		Assert.Equal(2, GameLogic.GetUnitCount(SIDE.DOWN));
		Assert.NotEmpty(Object.FindObjectsOfType<BombCraterController>());
		Assert.True(recoiled);
		// Turning the hull leaves the turret on its own heading.
		VehicleTurretController priest = Object.FindObjectOfType<VehicleTurretController>();
		// The turret is aimed at 18000 while the hull turns to 18000 and back to 0.
		priest.OnRotate(18000, 18000);
		priest.OnRotate(0, 18000);
		// Compared to one decimal place.
		Assert.Equal(Util.ToQuaternion(18000).eulerAngles.y, priest._turretObj.transform.eulerAngles.y, 1);
		Assert.Empty(EngineHost.Exceptions);
	}
}
