/*
 * A game task that, when run, marks the match ended on GameManager.
 */
using d2;
using game;
using UnityEngine;

public class GameTaskEnd : IGameTask {
public void Do() {
GameManager.Instance.SetMatchEnd();
}
}
