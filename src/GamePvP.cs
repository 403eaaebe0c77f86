/*
 * A PvP game whose End defers to GameBase and whose death handler does nothing.
 */
using Facebook.Unity.MiniJSON;
using UnityEngine;
using d2;
using game;

public class GamePvP : GameBase {
public override void End() {
base.End();
}

public override void OnMessageDie(int[] onDieParam) {
}
}
