/*
 * Shows a cannon shell's impact. A hit on a target spawns the hit effect at the hit height, and a
 * miss spawns debris at height 1. In both cases it leaves a crater at the shell's current position
 * and plays the death sound. Awake loads both prefabs and the Tracer trail.
 */
using UnityEngine;
using game;
using d2;

public class CannonProjectileController : GunProjectileController
{
    protected void Awake()
    {
        _explodeParticle  = Res.GetPrefab(Str.CannonHit);
        _debrisParticle   = Res.GetPrefab(Str.CannonDebris);
        _trailRenderer    = transform.Find("Tracer").gameObject.GetComponent<TrailRenderer>();
    }

    public override void OnExplode(BaseUnit target, Vector hitPos, int hitHeight)
    {
        if (target != null)
        {
            MyPool.Instantiate(_explodeParticle,  Util.ToVector3(hitPos, hitHeight), Quaternion.identity);
        }
        else
        {
            MyPool.Instantiate(_debrisParticle, Util.ToVector3(hitPos, 1), Quaternion.identity);
        }

        BombCraterController.Create(this.transform.position, 1.0f);
        SoundManager.Play(this._unit.Uid, SoundManager.TYPE.DIE, null);
    }
}
