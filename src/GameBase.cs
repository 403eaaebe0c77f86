using d2;
using game;

/// <summary>
/// One match's flow, run by GameManager once per fixed frame: Start, an intro countdown, then the
/// main loop set with SetMainLoop.
/// </summary>
public class GameBase
{
	protected int _introFrame;
	/// <summary>
	/// Shown 25 frames each from the last to the first, so { "1", "2", "3" } counts down 3, 2, 1.
	/// </summary>
	protected string[] _introStrings = { "1", "2", "3" };
	protected bool _matchEnd;
	public SIDE _winSide = SIDE.NONE;
	protected int _upCount;
	protected int _downCount;
	public System.Diagnostics.Stopwatch _sw = new System.Diagnostics.Stopwatch();

	private System.Action _mainLoop;

	public virtual void Start()
	{
		for (int i = 0; i < 2; i++) {
			SIDE side = (SIDE)i;
			PlayerInfo info = MatchInfo.Info(side);
			// A side under AI advances and fights; a player's side holds and fires until commanded.
			BaseUnit.SetStartState(side, info._playerMode == PLAYER_MODE.INPUT ? BaseUnit.STATE.STOP_ONLY : BaseUnit.STATE.STOP_COMBAT);
			foreach (UnitInfo unitInfo in info._unitInfos) {
				// UP positions are stored mirrored through the origin (CustomManager.GetUnitInfos).
				Vector pos = side == SIDE.UP ? new Vector(-unitInfo.pos._x, -unitInfo.pos._y) : unitInfo.pos;
				GameLogic.EnqueueCreateUnit(unitInfo.uid, side, Stat.Get(unitInfo.uid), pos);
			}
		}
		GameLogic.ProcessCreateUnitReqs();

		SceneSingleton<GameUI>.Instance.SetNation(MatchInfo.Down._nation, MatchInfo.Up._nation);
		UpdateScore();

		_introFrame = CONSTANT.FPS * _introStrings.Length;
		SetMainLoop(IntroLoop);
	}

	public virtual void End()
	{
		_matchEnd = true;
		GameManager.Instance.PostGameTask(new GameTaskEnd());
	}

	/// <summary>
	/// onDieParam holds id, side and uid. The side that loses its HQ loses the match.
	/// </summary>
	public virtual void OnMessageDie(int[] onDieParam)
	{
		if (_matchEnd || (UID)onDieParam[2] != UID.HQ) {
			return;
		}
		_winSide = CONSTANT.OPP_SIDES[onDieParam[1]];
		End();
	}

	public void SetMainLoop(System.Action mainLoop)
	{
		_mainLoop = mainLoop;
	}

	public void Update()
	{
		_mainLoop();
	}

	protected void IntroLoop()
	{
		_introFrame--;
		SceneSingleton<GameUI>.Instance.ShowMessage(_introStrings[_introFrame / CONSTANT.FPS]);
		if (_introFrame == 0) {
			SceneSingleton<GameUI>.Instance.HideMessage();
			SetMainLoop(MainLoop);
		}
	}

	protected void MainLoop()
	{
		UpdateLogic();
		UpdateScore();

		// Ends when a side has no units left; both empty at once is a draw.
		if (!_matchEnd && (_upCount == 0 || _downCount == 0)) {
			_winSide = _upCount > _downCount ? SIDE.UP : (_upCount < _downCount ? SIDE.DOWN : SIDE.NONE);
			End();
		}
	}

	/// <summary>
	/// One timed logic frame, then the sounds it asked for.
	/// </summary>
	protected void UpdateLogic()
	{
		_sw.Reset();
		_sw.Start();
		GameLogic.Update();
		_sw.Stop();
		GameManager.Instance.DebugElapsedMs();

		SoundManager.Update();
	}

	protected void UpdateScore()
	{
		_upCount = GameLogic.GetUnitCount(SIDE.UP);
		_downCount = GameLogic.GetUnitCount(SIDE.DOWN);
		SceneSingleton<GameUI>.Instance.SetScore(_downCount, _upCount);
	}
}
