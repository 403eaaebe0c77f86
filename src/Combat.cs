/*
 * Runs a player-versus-AI combat match: an intro countdown, then a per-frame loop that pays both
 * sides timed reinforcement gold, spawns bought units after a fixed delay, lets the AI spend,
 * advances game logic and checks for a winner. Player clicks and AI purchases share one path: they
 * deduct gold and enqueue a NewUnit, which ProcessUnitQueue turns into a real unit 25 frames
 * later. Each side's gold lives in _moneys and is mirrored to CombatUI on every change. The match
 * ends when a headquarters dies or a side has no units left.
 */
using d2;
using game;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A unit purchase waiting to be spawned, stamped with the logic frame on which it was requested.
/// </summary>
public class NewUnit
{
public int frame;
public game.UID uid;
public game.SIDE side;
public Vector pos;

public NewUnit(int frame, game.UID uid, game.SIDE side, Vector pos) {
this.frame = frame;
this.uid = uid;
this.side = side;
this.pos = pos;
}
};

public class GameCombatPve : GameBase
{
protected const int DOWN_HQ_Y = -3999;
protected const int UP_HQ_Y = 3999;
protected const int DOWN_UNIT_Y = -3799;
protected const int UP_UNIT_Y = 3799;
/// <summary>
/// Payouts fire when the frame equals _nextCoinFrame, which starts at 0 and steps by 750, so frames
/// 0, 750, ..., 4500 give seven payouts, matching TOTAL_ROUND.
/// </summary>
protected const int COIN_FRAME_INTERVAL = 750;
protected const int LAST_COIN_SEC = 180;
protected const int LAST_COIN_FRAME = 4500;
protected const int INITIAL_COIN = 200;
protected const int ADDED_COIN = 200;
protected int _nextCoinFrame = 0;
protected int _curRound = 0;
protected const int TOTAL_ROUND = 7;
/// <summary>
/// Amount of the next payout; it starts at 200 and rises by 200 after each one, so the seventh pays
/// 1400.
/// </summary>
protected int _curAddedCoin = ADDED_COIN;
protected int[] _moneys = new int[2];
protected Queue<NewUnit> _unitQueue = new Queue<NewUnit>();
protected CombatAI _ai = new CombatAI();
protected game.SIDE _aiSide = game.SIDE.NONE;

public override void Start() {
RegisterInputCallback();

// not move unit until intro end
for (int i = 0; i < 2; i++) {
// Loops over 0 and 1 cast to SIDE, the same indexing that _moneys uses.
game.BaseUnit.SetStartState((game.SIDE)i, game.BaseUnit.STATE.STOP_COMBAT);
}

game.GameLogic.EnqueueCreateUnit(game.UID.HQ, game.SIDE.DOWN, game.Stat.Get(game.UID.HQ), new Vector(0, DOWN_HQ_Y));
game.GameLogic.EnqueueCreateUnit(game.UID.HQ, game.SIDE.UP, game.Stat.Get(game.UID.HQ), new Vector(0, UP_HQ_Y));
// The HQ requests are flushed at once, so the unit counts read just below already include both
// headquarters.
game.GameLogic.ProcessCreateUnitReqs();

_introFrame = CONSTANT.FPS * 3;
SetMainLoop(IntroLoopCombat);

_upCount = game.GameLogic.GetUnitCount(game.SIDE.UP);
_downCount = game.GameLogic.GetUnitCount(game.SIDE.DOWN);

for (int i = 0; i < 2; i++) {
_moneys[i] = 0;
}
// The AI takes DOWN when the Down player is marked INPUT_AI, otherwise UP.
this._aiSide = (MatchInfo.Down._playerMode  == PLAYER_MODE.INPUT_AI) ? game.SIDE.DOWN : game.SIDE.UP;
_ai.Init(MatchInfo.Info(this._aiSide)._unitInfos);

_curRound = 0;
SceneSingleton<CombatUI>.Instance.SetNextInfo(string.Format("Next : {0} gold", _curAddedCoin.ToString("#,##0")));
SceneSingleton<CombatUI>.Instance.SetRoundInfo(string.Format("Round {0}/{1}", _curRound, TOTAL_ROUND));
}

public override void End() {
_matchEnd = true;

GameObject.Find("GameManager").GetComponent<Ricimi.PopupOpener>().OpenPopup();
// The winner is compared with MatchInfo._mySide so the text reads from the local player's view,
// while SIDE.NONE shows a draw.
switch (_winSide) {
case SIDE.DOWN:
SceneSingleton<CombatUI>.Instance.End(MatchInfo._mySide == SIDE.DOWN ? "YOU WIN" : "YOU LOSE");
break;
case SIDE.UP:
SceneSingleton<CombatUI>.Instance.End(MatchInfo._mySide == SIDE.UP ? "YOU WIN" : "YOU LOSE");
break;
case SIDE.NONE:
SceneSingleton<CombatUI>.Instance.End("DRAW");
break;
}
}

public override void OnMessageDie(int[] onDieParam) {
if (_matchEnd) {
     return;
}

// The side is at index 1 and the unit id at index 2; losing an HQ gives the win to the opposite
// side.
SIDE nSide = (SIDE)onDieParam[1];
game.UID uid = (game.UID)onDieParam[2];
if (uid == game.UID.HQ) {
_winSide = (nSide == SIDE.DOWN) ? SIDE.UP : SIDE.DOWN;
         End();
}
}

protected void IntroLoopCombat() {
_introFrame--;
// _introFrame is decremented before indexing, so with 3*FPS frames the index runs from 2 down to
// 0; on the last tick message 0 is shown and then hidden in the same call.
SceneSingleton<CombatUI>.Instance.ShowMessage(_introStrings[_introFrame / CONSTANT.FPS]);
if (_introFrame == 0) {
SceneSingleton<CombatUI>.Instance.HideMessage();
SetMainLoop(MainLoopCombat);
return;
}
}

/// <summary>
/// Gold is paid first, then due units spawn, then the AI spends the updated balance, and the win
/// check runs after logic has advanced this frame.
/// </summary>
protected void MainLoopCombat() {
CheckReinforce();
ProcessUnitQueue();
UpdateAI();

UpdateLogic();

CheckMatchEnd();
}

protected void CheckReinforce() {
// At exactly frame 4500 the seventh payout fires and the UI switches to Finished; later frames
// return here without touching the UI.
if (game.GameLogic.Frame > LAST_COIN_FRAME || _matchEnd) {
   return;
}
bool lastFrame = (game.GameLogic.Frame == LAST_COIN_FRAME);
if (game.GameLogic.Frame == _nextCoinFrame) {
for (int i = 0; i < 2; i++) {
AddMoney((SIDE)i, _curAddedCoin);
}
_nextCoinFrame += COIN_FRAME_INTERVAL;
_curAddedCoin += ADDED_COIN;
if (lastFrame) {
SceneSingleton<CombatUI>.Instance.SetNextInfo("Finished");
}
else {
SceneSingleton<CombatUI>.Instance.SetNextInfo(string.Format("Next : {0} gold", _curAddedCoin.ToString("#,##0")));
}
// The pre-increment makes the first payout show Round 1 and the last show Round 7.
SceneSingleton<CombatUI>.Instance.SetRoundInfo(string.Format("Round {0}/{1}", ++_curRound, TOTAL_ROUND));
}

if (!lastFrame) {
// The bar shows frames elapsed in the current interval; for example, frame 1000 gives 250 of 750.
SceneSingleton<CombatUI>.Instance.SetReinforcement(COIN_FRAME_INTERVAL, game.GameLogic.Frame % COIN_FRAME_INTERVAL);
}
else {
SceneSingleton<CombatUI>.Instance.SetReinforcement(1, 0);
}
}

protected void CheckMatchEnd() {
if (_matchEnd) {
    return;
}

int upCount = game.GameLogic.GetUnitCount(game.SIDE.UP);
int downCount = game.GameLogic.GetUnitCount(game.SIDE.DOWN);
if (_matchEnd == false) {
// When a side has no units, the side that still has units wins, and an empty board on both sides
// is a draw.
if ((upCount == 0) || (downCount == 0)) {
     _winSide = SIDE.NONE;

     if (upCount > downCount) {
_winSide = SIDE.UP;
     } else if (upCount < downCount) {
     _winSide = SIDE.DOWN;
     }
End();
     }
     }
}

/// <summary>
/// Only the local player's requests appear in the UI queue, and CreateUnit removes them again.
/// </summary>
public virtual void EnqueueUnit(game.UID uid, SIDE side, Vector pos) {
_unitQueue.Enqueue(new NewUnit(game.GameLogic.Frame, uid, side, pos));

if (side == MatchInfo._mySide) {
SceneSingleton<CombatUI>.Instance.EnqueueUnit(uid);
}
}

protected virtual void CreateUnit(game.UID uid, SIDE side, Vector pos) {
game.GameLogic.CreateUnit(uid, side, game.Stat.Get(uid), pos);

if (side == MatchInfo._mySide) {
SceneSingleton<CombatUI>.Instance.DequeueUnit(uid);
}
}

protected void ProcessUnitQueue() {
while (_unitQueue.Count > 0) {
NewUnit nu = _unitQueue.Peek();
// Each request spawns exactly 25 frames after it was queued, so a request from frame 100 spawns at
// 125. Entries go in in frame order, so the loop stops at the first one that is not yet due.
int createFrame = nu.frame + 25;

if (createFrame > game.GameLogic.Frame) {
break;
} else if (createFrame == game.GameLogic.Frame) {
CreateUnit(nu.uid, nu.side, nu.pos);
_unitQueue.Dequeue();
} else {
Debug.LogError("invalid ProcessUnitQueue:" + nu.frame + "/" + game.GameLogic.Frame);
break;
}
}
}

protected void RegisterInputCallback() {
          // OnClick is passed for both of the first two callback slots, and null for the third.
          SceneSingleton<InputManager>.Instance.RegisterCallback(OnClick, OnClick, null);
}

public void OnClick(UnityEngine.Vector2 pos) {
if (_matchEnd) {
     return;
}

game.UID uid = SceneSingleton<CombatUI>.Instance.Selected;
if (uid == game.UID.None) {
return;
}

UnityEngine.Vector3 world;
if (!GetMousePosition(pos, out world)) {
return;
}

game.Props stat = game.Stat.Get(uid);
// The click is ignored if the selected unit costs more than the local side holds; otherwise the
// gold is deducted before the unit is queued.
if (stat._coin > _moneys[(int)MatchInfo._mySide]) {
return;
}

AddMoney(MatchInfo._mySide, -stat._coin);
EnqueueUnit(uid, MatchInfo._mySide, GetPositionBySide(world, MatchInfo._mySide));

SceneSingleton<CombatUI>.Instance.ShowCursor(pos);
}

static bool GetMousePosition(UnityEngine.Vector3 input, out UnityEngine.Vector3 pos) {
UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(input);
UnityEngine.RaycastHit raycastHit;
// The ray is limited to layer mask 256, and the hit point is flattened to y = 0.
if (UnityEngine.Physics.Raycast(ray, out raycastHit, Mathf.Infinity, 256)) {
pos = raycastHit.point;
pos.y = 0.0f;
return true;
} else {
pos = UnityEngine.Vector3.zero;
return false;
}
}

private void AddMoney(SIDE side, int money) {
_moneys[(int)side] += money;
SceneSingleton<CombatUI>.Instance.SetMoney(side, _moneys[(int)side]);
}

private void UpdateAI() {
    _ai.Update(this, _moneys[(int)this._aiSide]);
}

public void CreateUnitAI(UID uid) {
    AddMoney(_aiSide, -game.Stat.Get(uid)._coin);

    // The spawn x comes from SysRandNext(-2600, 2600) and is placed on the AI side's spawn row.
    float x = Util.ToFloat(Util.SysRandNext(-2600, 2600));
    EnqueueUnit(uid, _aiSide, GetPositionBySide(new Vector3(x, 0, 0), _aiSide));
}

/// <summary>
/// Keeps the input x, converted by Util.ToInt100, and fixes y on the side's spawn row, 200 in front
/// of its own HQ at ±3999.
/// </summary>
public static Vector GetPositionBySide(Vector3 input, SIDE side) {
            return new Vector(Util.ToInt100(input.x), side == SIDE.DOWN ? DOWN_UNIT_Y : UP_UNIT_Y);
        }
}
