/*
 * Presents a turreted vehicle for the unit it is given: it sets body and turret headings, spawns
 * firing and death effects and plays sounds as the unit rotates, attacks, changes state, dies or
 * is removed. Awake caches the turret, its FirePoint child and an optional Rebounder, which the
 * later handlers rely on. OnInit chooses the fire particle from the attack type, prepares the
 * debris object and creates a stopped brown smoke effect that OnSetState starts while moving.
 * OnDie releases that smoke, so after death state changes no longer touch it.
 */
using UnityEngine;
using game;

public class VehicleTurretController : UnitController
{
    /// <summary>
    /// 포탑
    /// </summary>
    public GameObject _turretObj;

    /// <summary>
    /// 조각파편
    /// </summary>
    public GameObject _throwObject;

    /// <summary>
    /// 발사 효과음이 매번 나옴
    /// </summary>
    public bool _fireSoundEveryTime;

    /// <summary>
    /// 머리
    /// </summary>
    protected Transform _turret;

    /// <summary>
    /// 발사시 나오는 파티클 종류
    /// </summary>
    protected GameObject _fireParticle;

    /// <summary>
    /// 파괴시 나오는 파티클 종류
    /// </summary>
    protected GameObject _dieParticle;

    /// <summary>
    /// 발사구
    /// </summary>
    protected Transform _firePoint;

    /// <summary>
    /// 조각파편
    /// </summary>
    protected DeadObject _deadObj;

    /// <summary>
    /// 반동
    /// </summary>
    protected Rebounder _rebounder;

    protected BrownSmoke _brownSmoke;

    protected void Awake()
    {
        SetAllRenderers();

        _turret = _turretObj.transform;

        _firePoint = _turretObj.transform.Find("FirePoint");
        _rebounder = GetComponent<Rebounder>();
    }

    public override void OnInit(BaseUnit unit, d2.Vector pos, int rotation, int altitude)
    {
        base.OnInit(unit, pos, rotation, altitude);

        // C and E use a cannon shot, light for the three listed vehicles and heavy otherwise, and
        // G a gun shot; any other type leaves the previous particle in place.
        if (_unit.AttackType == ATTACK_TYPE.C ||
            _unit.AttackType == ATTACK_TYPE.E)
        {
            if (unit.Uid == UID.U_GreyHound ||
                unit.Uid == UID.G_Puma ||
                unit.Uid == UID.G_Sdkfz222)
            {
                _fireParticle = Res.GetPrefab(Str.CannonShot);
            }
            else
            {
                _fireParticle = Res.GetPrefab(Str.CannonHeavyShot);
            }
        }
        else if (_unit.AttackType == ATTACK_TYPE.G)
        {
            _fireParticle = Res.GetPrefab(Str.GunShot);
        }

        _dieParticle = Res.GetPrefab(Str.VehicleExplosion);

        if (_throwObject != null)
        {
            // The debris object is created once and reused, being re-initialized on every OnInit.
            if (_deadObj == null)
            {
                _deadObj = new DeadObject();
                _deadObj.Awake(_throwObject);
            }

            _deadObj.OnInit();
        }
        _brownSmoke = BrownSmoke.Create(gameObject).GetComponent<BrownSmoke>();
        // Smoke starts stopped and only plays in a move state.
        _brownSmoke.Stop();
    }
    /// <summary>
    /// 회전
    /// </summary>
    public override void OnRotate(int rotation, int turretRotation)
    {
        SetRotation(rotation, turretRotation);
    }

    /// <summary>
    /// 공격
    /// </summary>
    public override void OnAttack(int rotation, int turretRotation, int fireAngle, int fireCount)
    {
        SetRotation(rotation, turretRotation);

        if (_unit.AttackType == ATTACK_TYPE.C ||
            _unit.AttackType == ATTACK_TYPE.E ||
            _unit.AttackType == ATTACK_TYPE.G)
        {
            // Only the same three attack types that got a fire particle spawn one here.
            MyPool.Instantiate(_fireParticle, _firePoint.position, _firePoint.rotation);
        }

        if (_rebounder != null)
        {
            _rebounder.StartRebound();
        }
        // Without the per-shot option the sound plays only for the first shot of a burst: counts
        // 0, 1, 2 give one sound.
        if (fireCount == 0 || _fireSoundEveryTime)
            SoundManager.Play(_unit.Uid, SoundManager.TYPE.FIRE);
    }

    /// <summary>
    /// 파괴
    /// </summary>
    public override void OnDie(ATTACK_TYPE attackType)
    {
        base.OnDie(attackType);

        MyPool.Instantiate(_dieParticle, transform.position, transform.rotation);
        MyPool.Instantiate(Res.GetPrefab(Str.VehicleFire), transform.position, Quaternion.identity);
        Hide();

        if (_throwObject != null)
        {
            // Guarded by the same condition that created the debris object in OnInit, which must
            // have run first.
            _deadObj.OnDie(transform.position, _unit.Id);
        }

        // 시체 남기기
        if (string.IsNullOrEmpty(_ragdoll) == false)
        {
            RagDollController.Spawn(gameObject, _unit.Id, _ragdoll);
        }

        // 폭탄 크레이터
        BombCraterController.Create(transform.position);

        // sound
        SoundManager.Play(_unit.Uid, SoundManager.TYPE.DIE);

        // shake
        CameraShake.Instance.ShakeTiny();
        // Nulled so that later OnSetState calls skip the released smoke.
        _brownSmoke.Release();
        _brownSmoke = null;
    }

    /// <summary>
    /// 유닛 제거
    /// </summary>
    public override void OnDestroyUnit()
    {
        base.OnDestroyUnit();

        if (_throwObject != null)
        {
            _deadObj.OnDestroyUnit();
        }
    }
    public override void OnSetState(BaseUnit.STATE state)
    {
        // All five move states play the move sound through PlaySingleton keyed by type and this
        // unit's Id; every other state stops that sound and the smoke.
        switch (state)
        {
            case BaseUnit.STATE.MOVE:
            case BaseUnit.STATE.MOVE_FORCE:
            case BaseUnit.STATE.MOVE_ATTACK:
            case BaseUnit.STATE.MOVE_TARGET:
            case BaseUnit.STATE.MOVE_COMBAT:
                SoundManager.PlaySingleton(_unit.Uid, SoundManager.TYPE.MOVE, _unit.Id);

                if (_brownSmoke != null)
                {
                    _brownSmoke.Play();
                }
                break;
            default:
                SoundManager.StopSingleton(_unit.Uid, SoundManager.TYPE.MOVE, _unit.Id);

                if (_brownSmoke != null)
                {
                    _brownSmoke.Stop();
                }
                break;
        }
    }
    protected void SetRotation(int rotation, int turretRotation)
    {
        // Turret and body get independent absolute rotations; the body is set first, so that
        // turning it does not carry its child turret away from its own heading.
        transform.rotation = Util.ToQuaternion(rotation);
        _turret.rotation = Util.ToQuaternion(turretRotation);
    }

    protected bool CheckFireEffect()
    {
        // True for C and E only; G counts as no fire effect here.
        return _unit.AttackType == ATTACK_TYPE.C || _unit.AttackType == ATTACK_TYPE.E;
    }

}
