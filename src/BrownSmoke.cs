/*
 * Wraps a pooled brown smoke particle effect attached to another object. Create takes it from
 * MyPool, parents it half a unit back on the parent's local z axis with a fixed tilt, and returns
 * it. Play and Stop drive the particle system. Show and Hide move the effect between local height
 * 0 and -1000. Release detaches it and returns it to the pool.
 */
using UnityEngine;
using game;

public class BrownSmoke : MonoBehaviour
{
    ParticleSystem _brownSmokeParticle;

    public static GameObject Create(GameObject obj)
    {
        GameObject brownSmoke = MyPool.Instantiate(Res.GetPrefab(Str.BrownSmoke));
        brownSmoke.transform.SetParent(obj.transform);
        brownSmoke.transform.localPosition = new Vector3(0.0f, 0.0f, -0.5f);
        brownSmoke.transform.localRotation = Quaternion.Euler(200.0f, 0.0f, 0.0f);
        return brownSmoke;
    }

    void Awake()
    {
        _brownSmokeParticle = this.gameObject.GetComponent<ParticleSystem>();
    }

    public void Play()
    {
        _brownSmokeParticle.Play();
    }

    public void Stop()
    {
        _brownSmokeParticle.Stop();
    }

    public void Release()
    {
        transform.SetParent(null);
        MyPool.Destroy(gameObject);
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    public void Show()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, 0.0f, transform.localPosition.z);
    }

    public void Hide()
    {
        // Hiding drops the effect far below the scene rather than disabling it, and keeps local x
        // and z unchanged.
        transform.localPosition = new Vector3(transform.localPosition.x, -1000.0f, transform.localPosition.z);
    }
}
