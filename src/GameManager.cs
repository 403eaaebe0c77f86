using System.Collections.Generic;
using game;
using UnityEngine;

/// <summary>
/// On the match scene's "GameManager" object (beside the result popup's PopupOpener): sets up the
/// battle, runs the mode's GameBase once per fixed frame and makes the units' views.
/// </summary>
public class GameManager : MonoBehaviour, IReceiver, IUnitViewFactory
{
	private static GameManager _instance = null;
	public static GameManager Instance { get { return _instance; } }

	private GameBase _game;
	private bool _matchEnd;
	private List<IGameTask> _tasks = new List<IGameTask>();
	private double _elapsedMs;

	public SIDE WinSide { get { return _game._winSide; } }

	private void Awake()
	{
		_instance = this;
		Initializer.Awake();
		Initializer.Init();
	}

	private void Start()
	{
		d2.Grid.Create(-2600, -4000);
		// The match id seeds the battle, so the same id and inputs replay it.
		GameLogic.Init(this, MatchInfo._matchid);
		GameLogic.AddReceiver(MESSAGE_TYPE.ON_DIE, this);

		switch (MatchInfo._gameMode) {
		case GAME_MODE.LEVEL:      _game = new GameTactics(); break;
		case GAME_MODE.CUSTOM:     _game = new GameCustom(); break;
		case GAME_MODE.COMBAT_PVE: _game = new GameCombatPve(); break;
		case GAME_MODE.COMBAT_PVP: _game = new GamePvP(); break;
		}
		_game.Start();
	}

	private void FixedUpdate()
	{
		// Tasks posted during the last frame run first; those they post wait for the next frame.
		List<IGameTask> tasks = new List<IGameTask>(_tasks);
		_tasks.Clear();
		foreach (IGameTask task in tasks) {
			task.Do();
		}

		if (!_matchEnd) {
			_game.Update();
		}
	}

	public void OnMessage(MESSAGE_TYPE messageType, object obj)
	{
		_game.OnMessageDie((int[])obj);
	}

	public IUnitView OnCreate(UID uid)
	{
		return MyPool.Instantiate(Res.GetPrefab(uid)).GetComponent<UnitController>();
	}

	public void PostGameTask(IGameTask task)
	{
		_tasks.Add(task);
	}

	/// <summary>
	/// Stops the match loop; the scene stays as it is under the result popup.
	/// </summary>
	public void SetMatchEnd()
	{
		_matchEnd = true;
	}

	public void DebugElapsedMs()
	{
		_elapsedMs = _game._sw.Elapsed.TotalMilliseconds;
	}

	/// <summary>
	/// Frames a second the last logic update's time would allow.
	/// </summary>
	public float GetFps()
	{
		return _elapsedMs > 0 ? (float)(1000.0 / _elapsedMs) : 0f;
	}

	public string DebugGetObjCountString()
	{
		return string.Format("units DOWN {0} / UP {1}", GameLogic.GetUnitCount(SIDE.DOWN), GameLogic.GetUnitCount(SIDE.UP));
	}
}
