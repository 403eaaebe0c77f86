/*
 * Ends a custom match by opening the result popup, showing LEFT WIN, RIGHT WIN or DRAW from
 * _winSide, and then posting a GameTaskEnd.
 */
using UnityEngine;

public class GameCustom : GameBase
{
public override void End()
{
_matchEnd = true;

GameObject.Find("GameManager").GetComponent<Ricimi.PopupOpener>().OpenPopup();
switch (_winSide) {
case game.SIDE.DOWN:
SceneSingleton<GameUI>.Instance.End("LEFT WIN");
break;
case game.SIDE.UP:
SceneSingleton<GameUI>.Instance.End("RIGHT WIN");
break;
case game.SIDE.NONE:
SceneSingleton<GameUI>.Instance.End("DRAW");
break;
}
GameManager.Instance.PostGameTask(new GameTaskEnd());
}
}
