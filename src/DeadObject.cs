/*
 * Replaces a dying unit's visible model with a physics-driven copy and throws the copy away from a
 * point near the unit, chosen from its id. Awake builds the hidden copy once. OnInit restores the
 * live model, OnDie swaps the two and pushes the copy, and OnDestroyUnit hides the copy.
 */
using d2;
using UnityEngine;

public static class DiePos
{
    static Vector[] _diePos = new Vector[]
    {
        new Vector(10, 0),
        new Vector(0, 10),
        new Vector(7, 7),
        new Vector(7, -7),
        new Vector(-7, 7),
        new Vector(-7, -7),
        new Vector(0, -10),
        new Vector(-10, 0),
    };

    public static UnityEngine.Vector3 Get(UnityEngine.Vector3 pos, int unitId)
    {
        // Multiplying by 137 spreads consecutive ids over the eight offsets. For example, unitId 3
        // gives 411 % 8 = 3, which is the (7, -7) offset.
        Vector position = _diePos[unitId * 137 % _diePos.Length];
        return pos + new UnityEngine.Vector3((float)position._x, 0, (float)position._y);
    }
}

public class DeadObject
{
    GameObject _throwObject;
    GameObject _deadObj;
    Rigidbody _rb;

    public void Awake(GameObject throwObject)
    {
        if (throwObject != null)
        {
            _throwObject = throwObject;
            _deadObj = GameObject.Instantiate(_throwObject);
            _rb = _deadObj.AddComponent<Rigidbody>();
            _rb.mass = 1;
            _deadObj.AddComponent<BoxCollider>();
            _deadObj.SetActive(false);
        }
    }

    public void OnInit()
    {
        _throwObject.SetActive(true);
        _deadObj.SetActive(false);
    }

    public void OnDie(Vector3 position, int unitId)
    {
        Vector3 dieTarget = DiePos.Get(position, unitId);

        _deadObj.SetActive(true);
        _deadObj.transform.position = _throwObject.transform.position;
        _deadObj.transform.rotation = _throwObject.transform.rotation;
        // The clone is instantiated without a parent, so the original's world scale becomes its
        // local scale.
        _deadObj.transform.localScale = _throwObject.transform.lossyScale;

        _throwObject.SetActive(false);

        // The impulse comes from the offset point at the unit's height, so the copy flies away
        // from it with extra upward lift.
        _rb.AddExplosionForce(10, dieTarget, 0, 15, ForceMode.Impulse);
    }

    public void OnDestroyUnit()
    {
        _deadObj.SetActive(false);
    }
}
