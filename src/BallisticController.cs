/*
 * Drives the visuals of an arcing projectile for grenade, mortar or howitzer, picked by _type.
 * Awake loads the explosion prefab for the type; mortars and howitzers also get the WhiteSmoke
 * child, and mortars get an audio source. OnInit shows the object, starts the smoke and sets its
 * starting pose. OnMove faces and moves it to each simulated position. OnDie spawns the explosion
 * at a fixed low altitude, plays the death sound, hides the object and stops the smoke.
 */
using UnityEngine;
using game;
using d2;

public class BallisticController : UnitController
{
    public enum TYPE
    {
        GRENADE,
        MORTAR,
        HOWITZER
    }

    public TYPE _type;

    /// <summary>
    /// A negative X Euler angle pitches the forward axis upward, so most shells start tilted 45
    /// degrees up. CannonBallisticHalf starts level at HORIZONTAL_ANGLE instead.
    /// </summary>
    const int QUARTER_ANGLE = -45;
    const int HORIZONTAL_ANGLE = 0;

    const int EXPLODE_ALT = 10;

    protected GameObject _explodeParticle;
    protected AudioSource _audio;
    protected ParticleSystem _whiteSmoke;

    void Awake()
    {
        switch (_type)
        {
            case TYPE.GRENADE:
                _explodeParticle = Res.GetPrefab(Str.GrenadeDebris);
                break;

            case TYPE.MORTAR:
                _explodeParticle = Res.GetPrefab(Str.HowitzerDebris);
                _audio = CreateAudioSource();
                _whiteSmoke = transform.Find("WhiteSmoke").GetComponent<ParticleSystem>();
                break;

            case TYPE.HOWITZER:
                _explodeParticle = Res.GetPrefab(Str.HowitzerDebris);
                _whiteSmoke = transform.Find("WhiteSmoke").GetComponent<ParticleSystem>();
                break;

            default:
                Debug.LogError("invalid ballistic type:" + _type);
                break;
        }

        SetAllRenderers();
    }

    public override void OnInit(BaseUnit unit, Vector pos, int rotation, int altitude)
    {
        Show();
        if (_whiteSmoke)
        {
            _whiteSmoke.Play();
        }

        _unit = unit;

        _id = _unit.Id;

        SetPosition(pos, altitude);

        if (unit.Uid == UID.CannonBallisticHalf)
        {
            // rotation is in hundredths of a degree and is mirrored into Unity yaw. For example,
            // rotation 18000 gives (45000 - 18000) / 100 = 270 degrees.
            transform.rotation = Quaternion.Euler(HORIZONTAL_ANGLE, System.Convert.ToSingle(45000 - rotation) / 100.0f, 0);
        }
        else
        {
            transform.rotation = Quaternion.Euler(QUARTER_ANGLE, System.Convert.ToSingle(45000 - rotation) / 100.0f, 0);
        }
    }

    public override void OnMove(Vector pos, int altitude)
    {
        // Simulation y becomes Unity z and altitude becomes Unity y. LookAt runs before the move,
        // so the shell points along the step it is about to take.
        _newPos.Set(pos._x.ToFloat(), altitude.ToFloat(), pos._y.ToFloat());
        transform.LookAt(_newPos);
        transform.position = _newPos;
    }

    public override void OnAttack(int rotation, int turretRotation, int fireAngle, int fireCount)
    {
        if (_audio != null)
        {
            // Only mortars create _audio in Awake, so only they play a MOVE sound here.
            SoundManager.Play(_unit.Uid, SoundManager.TYPE.MOVE, _audio);
        }
    }

    public override void OnDie(game.ATTACK_TYPE attackType)
    {
        base.OnDie(attackType);

        // The explosion sits at EXPLODE_ALT above the unit's last simulated position, not at its
        // current flight height.
        SetPosition(this._unit._pos, EXPLODE_ALT);

        MyPool.Instantiate(_explodeParticle, transform.position, Quaternion.identity);
        if (this._type == TYPE.HOWITZER)
        {
            SceneSingleton<CameraShake>.Instance.ShakeTiny();
        }

        SoundManager.Play(this._unit.Uid, SoundManager.TYPE.DIE, null);

        Hide();
        if (_whiteSmoke)
        {
            _whiteSmoke.Stop();
        }
    }
}
