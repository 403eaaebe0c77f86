/*
 * A level game that also initializes TacticsMap after the base start.
 */
using d2;
using game;
using Ricimi;
using UnityEngine;

public class GameTactics : GameLevel
{
public override void Start()
{
base.Start();

TacticsMap.Init();
}
}
