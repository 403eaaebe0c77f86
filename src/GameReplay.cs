/*
 * Declares a GameBase subclass that adds nothing of its own.
 */
using d2;
using UnityEngine;

public class GameReplay : GameBase
{
}
