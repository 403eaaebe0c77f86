using System;
using System.Collections.Generic;
using System.IO;
using d2;
using game;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Fresh
{
	/// <summary>
	/// A run of the example with its own empty PlayerPrefs file and no exceptions left from
	/// earlier runs.
	/// </summary>
	public static StringWriter Start()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
		UnityEngine.EngineHost.Exceptions.Clear();
		return new StringWriter();
	}
}

/// <summary>
/// The shipped data and a view that records what the battle tells it.
/// </summary>
public class RecordingView : IUnitView
{
	public static List<string> Events = new List<string>();
	UID _uid;

	public RecordingView(UID uid) { _uid = uid; }

	public void OnInit(BaseUnit unit, Vector pos, int rotation, int altitude) { }
	public void OnMove(Vector pos, int altitude) { }
	public void OnStop(Vector pos) { }
	public void OnRotate(int rotation, int turretRotation) { }
	public void OnAttack(int rotation, int turretRotation, int fireAngle, int fireCount) { Events.Add("attack " + _uid); }
	public void OnDie(ATTACK_TYPE attackType) { Events.Add("die " + _uid); }
	public void OnDestroyUnit() { }
	public void OnExplode(BaseUnit target, Vector hitPos, int hitHeight) { }
	public void OnHit(int hp, int curHp, int damage, bool critical) { Events.Add((critical ? "critical " : "hit ") + _uid); }
	public void OnSetState(BaseUnit.STATE state) { }
}

public class RecordingFactory : IUnitViewFactory, IReceiver
{
	public List<int[]> Deaths = new List<int[]>();

	public IUnitView OnCreate(UID uid) { RecordingView.Events.Add("create " + uid); return new RecordingView(uid); }
	public void OnMessage(MESSAGE_TYPE messageType, object obj) { Deaths.Add((int[])((int[])obj).Clone()); }

	public static string Root()
	{
		string dir = AppContext.BaseDirectory;
		while(!File.Exists(Path.Combine(dir, "Game.slnx"))) dir = Path.GetDirectoryName(dir);
		return dir;
	}

	public static byte[] Balance()
	{
		return File.ReadAllBytes(Path.Combine(Root(), "src", "Resources", "Data", "balance.bytes"));
	}

	/// <summary>
	/// A fresh battle on the game's grid with the shipped stats, as the game starts one.
	/// </summary>
	public static RecordingFactory StartBattle(int seed, BaseUnit.STATE startState)
	{
		Stat.LoadData(Balance());
		Grid.Create(-2600, -4000);
		RecordingFactory factory = new RecordingFactory();
		GameLogic.Init(factory, seed);
		GameLogic.AddReceiver(MESSAGE_TYPE.ON_DIE, factory);
		BaseUnit.SetStartState(SIDE.UP, startState);
		BaseUnit.SetStartState(SIDE.DOWN, startState);
		RecordingView.Events.Clear();
		return factory;
	}
}
