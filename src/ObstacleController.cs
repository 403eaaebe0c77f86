/*
 * Shows a static obstacle unit and places and orients it once at spawn.
 */
using UnityEngine;

public class ObstacleController : UnitController {
    public override void OnInit(game.BaseUnit unit, d2.Vector pos, int rotation, int altitude) {
        _unit = unit;
        _id = _unit.Id;
        Show();
        SetPosition( pos );
        SetRotation( rotation );
    }
}
