/*
 * Spawns a ragdoll prefab at a dying unit's pose, pushes its pelvis with an explosion impulse from
 * a point DiePos gives for that unit, and destroys it after three seconds of physics time.
 */
using UnityEngine;

public class RagDollController : MonoBehaviour
{
    private Rigidbody _rb;
    private float _initTime;
    private const float LIFE_TIME = 3f;


    void Awake() {
        // This bone path must match the ragdoll prefab's hierarchy.
        GameObject rootBone = transform.Find("ToonSoldier/Bip001/Bip001 Pelvis").gameObject;
        _rb = rootBone.GetComponent<Rigidbody>();
    }

    void FixedUpdate() {
        if (Time.fixedTime - _initTime > LIFE_TIME) {
            Destroy(gameObject);
        }
    }

    void OnDisable() {
        CancelInvoke();
    }

    public static void Spawn(GameObject obj, int unitId, string ragdollName)
    {
        GameObject curRagdoll = GameObject.Instantiate(Res.GetPrefab(ragdollName),
           obj.transform.position,
           obj.transform.rotation);

        curRagdoll.GetComponent<RagDollController>().Init(unitId);
    }

    public void Init(int unitId) {
        Vector3 pos = DiePos.Get(transform.position, unitId);
        
        _rb.AddExplosionForce(10f, pos, 0, 15f, ForceMode.Impulse);
        _initTime = Time.fixedTime;
    }
}
