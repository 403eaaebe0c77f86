/*
 * Runs a whole battle headlessly through GameLogic. Each side gets one HQ and seven unit types at
 * fixed spots. Update is stepped until one side has no units or a frame cap is reached. The test
 * then checks the recorded view events and factory deaths for every projectile kind, a critical
 * hit, a half-track's riflemen and an HQ death.
 */
using System.Linq;
using d2;
using game;
using Xunit;

public class BattleTests
{
	static readonly UID[] DOWN_UNITS = { UID.U_Rifle, UID.U_MG, UID.U_Sniper, UID.U_Mortar, UID.U_Sherman, UID.U_Priest, UID.U_HalfTrack };
	static readonly UID[] UP_UNITS = { UID.G_Rifle, UID.G_SMG, UID.G_AT, UID.G_Pak40, UID.G_PanzerIV, UID.G_Wespe, UID.G_Hanomag };

	[Fact]
	public void ABattleRunsUntilOneSideHasNoUnits()
	{
		RecordingFactory factory = RecordingFactory.StartBattle(7, BaseUnit.STATE.STOP_COMBAT);
		GameLogic.CreateUnit(UID.HQ, SIDE.DOWN, Stat.Get(UID.HQ), new Vector(0, -3999));
		GameLogic.CreateUnit(UID.HQ, SIDE.UP, Stat.Get(UID.HQ), new Vector(0, 3999));
		for(int i = 0; i < DOWN_UNITS.Length; ++i)
		{
			// For i = 0..6, x runs -1800, -1200 … 1800, so each pair faces its mirror across the
			// field: DOWN at y -3000, UP at 3000.
			GameLogic.CreateUnit(DOWN_UNITS[i], SIDE.DOWN, Stat.Get(DOWN_UNITS[i]), new Vector(-1800 + i * 600, -3000));
			GameLogic.CreateUnit(UP_UNITS[i], SIDE.UP, Stat.Get(UP_UNITS[i]), new Vector(-1800 + i * 600, 3000));
		}
		Assert.Equal(8, GameLogic.GetUnitCount(SIDE.DOWN));

		int frames = 0;
		// The cap is ten minutes of frames, so a stalled battle ends the loop and fails the next
		// assertion instead of hanging.
		while(GameLogic.GetUnitCount(SIDE.DOWN) > 0 && GameLogic.GetUnitCount(SIDE.UP) > 0 && frames < CONSTANT.FPS * 60 * 10)
		{
			GameLogic.Update();
			frames++;
		}

		Assert.True(GameLogic.GetUnitCount(SIDE.DOWN) == 0 || GameLogic.GetUnitCount(SIDE.UP) == 0);
		var events = RecordingView.Events;
		Assert.Contains("create GunProjectile", events);
		Assert.Contains("create CannonProjectile", events);
		Assert.Contains("create CannonBallistic", events);
		Assert.Contains("create MortarShell", events);
		Assert.Contains(events, e => e.StartsWith("critical "));
		// Each half-track that died let out its four riflemen.
		Assert.Contains("die U_HalfTrack", events);
		// One placed U_Rifle plus four from the only U_HalfTrack.
		Assert.Equal(1 + 4, events.Count(e => e == "create U_Rifle"));
		Assert.Contains(factory.Deaths, d => d[2] == (int)UID.HQ);
	}
}
