/*
 * Battle-rule tests that build a fresh battle through RecordingFactory.StartBattle, place units
 * from the shipped stats, step GameLogic frame by frame and then check positions, rotations, hit
 * points and the event strings that RecordingView records. Both sides start in STOP_ONLY, so units
 * hold their place unless a test gives them a command.
 */
using System.Collections.Generic;
using d2;
using game;
using Xunit;

public class RulesTests
{
	/// <summary>
	/// Builds a unit at (x, y) with the shipped stats for its uid.
	/// </summary>
	static BaseUnit Create(UID uid, SIDE side, int x, int y)
	{
		return GameLogic.CreateUnit(uid, side, Stat.Get(uid), new Vector(x, y));
	}

	static void Frames(int n)
	{
		for(int i = 0; i < n; ++i) GameLogic.Update();
	}

	[Fact]
	public void AHoldingUnitFiresOnlyAtEnemiesWithinItsRange()
	{
		RecordingFactory.StartBattle(1, BaseUnit.STATE.STOP_ONLY);
		BaseUnit rifle = Create(UID.U_Rifle, SIDE.DOWN, 0, 0);
		// At 1300 the enemy is out of range, so sixty frames pass with no projectile, and the
		// holding rifle stays at y 0.
		BaseUnit far = Create(UID.G_Rifle, SIDE.UP, 0, 1300);
		Frames(60);
		Assert.DoesNotContain("create GunProjectile", RecordingView.Events);
		Assert.Equal(0, rifle._pos._y);

		// A second enemy at 1150 is in range, so the test expects the rifle's range to reach 1150
		// but not 1300.
		Create(UID.G_Rifle, SIDE.UP, 0, 1150);
		Frames(60);
		Assert.Contains("create GunProjectile", RecordingView.Events);
		Assert.Equal(0, rifle._pos._y);
	}

	[Fact]
	public void AUnitTurnsTowardItsTargetByTheShorterWay()
	{
		RecordingFactory.StartBattle(1, BaseUnit.STATE.STOP_ONLY);
		BaseUnit rifle = Create(UID.U_Rifle, SIDE.DOWN, 0, 0);
		// From 9000 the rifle can reach 0 by going down or by going up through 27000, and it takes
		// the shorter way down.
		Assert.Equal(9000, rifle._rotation);
		Create(UID.G_Rifle, SIDE.UP, 1000, 0);
		Frames(1);
		// One frame lowers the rotation by one step of _rotateSpeed, and ten more frames bring it
		// to 0.
		Assert.Equal(9000 - Stat.Get(UID.U_Rifle)._rotateSpeed, rifle._rotation);
		Frames(10);
		Assert.Equal(0, rifle._rotation);
		Assert.Equal(27000, Physics.LookRotation(new Vector(0, 0), new Vector(0, -5)));
	}

	[Fact]
	public void LineAndRayHitTheNearestUnitInTheMask()
	{
		RecordingFactory.StartBattle(1, BaseUnit.STATE.STOP_ONLY);
		BaseUnit near = Create(UID.G_Rifle, SIDE.UP, 0, 500);
		Create(UID.G_Rifle, SIDE.UP, 0, 1000);
		Create(UID.U_Rifle, SIDE.DOWN, 0, 300);
		Vector hit = new Vector();
		// The opposite-layer mask of DOWN selects UP units only, so the DOWN rifle at y 300 is
		// skipped although it is nearer.
		int upMask = CONSTANT.OPP_LAYER_MASK[(int)SIDE.DOWN];

		Assert.Same(near, Physics.Linecast(new Vector(0, 0), new Vector(0, 2000), upMask, hit));
		// The hit point lies on the near unit's edge facing the start, half its width short of its
		// center at 500.
		Assert.Equal(500 - Stat.Get(UID.G_Rifle)._width / 2, hit._y);

		// A ray at angle 0 runs along +x, hits nothing, and leaves hit at its end point (2000, 0).
		Assert.Null(Physics.Raycast(new Vector(0, 0), 0, 2000, upMask, hit));
		Assert.Equal(2000, hit._x);
		Assert.Equal(0, hit._y);

		near.RemovePhysics();
		Assert.False(near._id.Exist());
		Assert.NotSame(near, Physics.Raycast(new Vector(0, 0), 9000, 2000, upMask, hit));
	}

	[Fact]
	public void AShellDealsSplashDamageOnlyWithinItsRadius()
	{
		RecordingFactory.StartBattle(1, BaseUnit.STATE.STOP_ONLY);
		BaseUnit inside = Create(UID.U_Rifle, SIDE.DOWN, 0, 0);
		BaseUnit edge = Create(UID.U_Rifle, SIDE.DOWN, 240, 0);
		BaseUnit outside = Create(UID.U_Rifle, SIDE.DOWN, 400, 0);
		// This unit is on the shell's own side, so it must take no damage although it stands only
		// 100 from the origin.
		BaseUnit friend = Create(UID.G_Rifle, SIDE.UP, -100, 0);

		BallisticProps props = Pool<BallisticProps>.Instance.Acquire();
		props.Init(UID.MortarShell, Damage.GetDamageObj(Stat.Get(UID.U_Mortar)), 60, 250, 50, new Vector(0, 0), false, BALLISTIC_ANGLE.QUARTER);
		GameLogic.EnqueueCreateUnit(UID.MortarShell, SIDE.UP, props, new Vector(0, -1200));
		Frames(30);

		Assert.Contains("die MortarShell", RecordingView.Events);
		Assert.True(inside.CurHp < inside.Hp);
		Assert.True(edge.CurHp < edge.Hp);
		Assert.Equal(outside.Hp, outside.CurHp);
		Assert.Equal(friend.Hp, friend.CurHp);
	}

	[Fact]
	public void CommandsQueuedInOneFrameRunInOrderSoTheNewestWins()
	{
		RecordingFactory.StartBattle(1, BaseUnit.STATE.STOP_ONLY);
		BaseUnit tank = Create(UID.U_Sherman, SIDE.DOWN, 0, 0);
		tank.EnqueueMoveTarget(0, 99999, false);
		// The later, forced order is queued after the first one, so it wins.
		tank.EnqueueMoveTarget(0, 99999, true);
		Frames(1);
		Assert.Equal(BaseUnit.STATE.MOVE_FORCE, tank.State);

		Frames(CONSTANT.FPS * 60);
		// The target at 99999 lies past the grid, so the tank stops at Grid.MaxY and falls back to
		// STOP_ONLY.
		Assert.Equal(Grid.MaxY, tank._pos._y);
		Assert.Equal(BaseUnit.STATE.STOP_ONLY, tank.State);
	}

	[Fact]
	public void DeadUnitsLeaveTheirSideAndTheirObjectsGoBackToThePools()
	{
		RecordingFactory factory = RecordingFactory.StartBattle(1, BaseUnit.STATE.STOP_ONLY);
		BaseUnit halfTrack = Create(UID.U_HalfTrack, SIDE.DOWN, 0, 0);
		Damage damage = Damage.GetDamageObj(Stat.Get(UID.G_Tiger));
		while(halfTrack.CurHp > 0) halfTrack.Hit(damage);

		Assert.Equal(0, GameLogic.GetUnitCount(SIDE.DOWN));
		// Index 2 of the death record holds the dead unit's uid.
		Assert.Equal((int)UID.U_HalfTrack, factory.Deaths[0][2]);
		// The dead half-track leaves four creation requests, which join DOWN only after its
		// destroy delay.
		Assert.Equal(4, GameLogic.GetCreateUnitReqsCount());
		Frames(1 + Stat.Get(UID.U_HalfTrack)._destroyDelayFrame);
		Assert.Equal(4, GameLogic.GetUnitCount(SIDE.DOWN));
		// The dead half-track went back to its pool and is handed out again, until
		// PoolManager.ClearAll empties the pools.
		Assert.Same(halfTrack, HalfTrackUnit.Create());

		PoolManager.ClearAll();
		Assert.NotSame(halfTrack, HalfTrackUnit.Create());
	}

	[Fact]
	public void DamageFollowsTheTypeTableAndCriticalsScaleIt()
	{
		Stat.LoadData(RecordingFactory.Balance());
		Props gun = Stat.Get(UID.U_MG);
		Assert.True(Damage.GetDamage(gun, UNIT_TYPE.H) > Damage.GetDamage(gun, UNIT_TYPE.M));

		RecordingFactory.StartBattle(1, BaseUnit.STATE.STOP_ONLY);
		BaseUnit target = Create(UID.G_Rifle, SIDE.UP, 0, 0);
		Props props = new Props();
		props.Copy(gun);
		// With _criticalRatio 100 the hit is critical, and _criticalDamage 300 triples the table
		// damage. The test takes the G_Rifle target to be of type H.
		props._criticalRatio = 100;
		props._criticalDamage = 300;
		bool critical;
		Assert.Equal(Damage.GetDamage(gun, UNIT_TYPE.H) * 3, Damage.GetDamageObj(props).Calc(target, out critical));
		Assert.True(critical);
		props._criticalRatio = 0;
		Damage.GetDamageObj(props).Calc(target, out critical);
		Assert.False(critical);
	}

	[Fact]
	public void TheSameSeedReplaysTheSameNumbers()
	{
		var first = new List<int>();
		Rand.Init(42);
		for(int i = 0; i < 100; ++i) first.Add(Rand.Next(-3, 3));
		Rand.Init(42);
		for(int i = 0; i < 100; ++i) Assert.Equal(first[i], Rand.Next(-3, 3));
		// Across 100 draws, Next(-3, 3) never returns 3 but does return -3.
		Assert.DoesNotContain(3, first);
		Assert.Contains(-3, first);
	}
}
