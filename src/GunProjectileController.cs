/*
 * Presents a gun projectile. It places and orients the object from its simulation unit and follows
 * its moves, including altitude. On impact, it spawns a pooled hit effect if a target was struck,
 * or ground debris if not.
 */
using UnityEngine;

public class GunProjectileController : UnitController {
    protected GameObject _explodeParticle;
    protected GameObject _debrisParticle;
    protected TrailRenderer _trailRenderer;

    protected void Awake() {
        _explodeParticle = Res.GetPrefab(Str.GunHit);
        _debrisParticle = Res.GetPrefab(Str.GunDebris);

        _trailRenderer = transform.Find("Tracer").gameObject.GetComponent<TrailRenderer>();
    }

    public override void OnInit(game.BaseUnit unit, d2.Vector pos, int rotation, int altitude) {
        _unit = unit;
        _id = _unit.Id;

        SetPosition(pos, altitude);
        SetRotation(rotation);

        // Clearing the tracer stops a reused object from drawing a streak from its previous
        // position.
        _trailRenderer.Clear();
    }

    public override void OnMove(d2.Vector pos, int altitude) {
        SetPosition(pos, altitude);
    }

    public override void OnExplode(game.BaseUnit target, d2.Vector hitPos, int hitHeight) {
        if (target != null) {
            MyPool.Instantiate(_explodeParticle, Util.ToVector3(hitPos, hitHeight), Quaternion.identity);
        } else{
            MyPool.Instantiate(_debrisParticle, Util.ToVector3(hitPos, 1), VIEW_CONSTANT.DEBRIS_ROTATION);
        }
    }
}
