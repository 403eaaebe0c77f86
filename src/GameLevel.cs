/*
 * Ends a level match with win, lose or draw text, treating DOWN as the player.
 */
using d2;
using game;
using Ricimi;
using UnityEngine;

public class GameLevel : GameBase
{
public override void End()
{
_matchEnd = true;

GameObject.Find("GameManager").GetComponent<PopupOpener>().OpenPopup();
switch (_winSide) {
case SIDE.DOWN:
SceneSingleton<GameUI>.Instance.End("YOU WIN");
// The last level advances only when the current level is that last level, so replaying older
// levels unlocks nothing.
if (GameData.GetCurrentLevel() == GameData.GetLastLevel()) {
    GameData.SetLastLevel(GameData.GetLastLevel() + 1);
}
break;
case SIDE.UP:
SceneSingleton<GameUI>.Instance.End("YOU LOSE");
break;
case SIDE.NONE:
SceneSingleton<GameUI>.Instance.End("DRAW");
break;
}
GameManager.Instance.PostGameTask(new GameTaskEnd());
}
}
