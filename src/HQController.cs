/*
 * Shows the headquarters unit and, in combat modes only, copies its hit points to CombatUI at
 * spawn and on every hit, reading them from the unit.
 */
using UnityEngine;

public class HQController : UnitController {
    public override void OnInit(game.BaseUnit unit, d2.Vector pos, int rotation, int altitude) {
        _unit = unit;
        _id = _unit.Id;
        Show();
        SetPosition( pos );
        SetRotation( rotation );
        SetHP();
    }

    public override void OnHit(int hp, int curHp, int damage, bool critical) {
        SetHP();
    }

    protected void SetHP() {
        if( MatchInfo._gameMode == GAME_MODE.COMBAT_PVE || MatchInfo._gameMode == GAME_MODE.COMBAT_PVP ){
            SceneSingleton<CombatUI>.Instance.SetHP(_unit.Side, _unit.Hp, _unit.CurHp);
        }
    }
}
