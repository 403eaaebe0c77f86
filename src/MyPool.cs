/*
 * Pools instances per source prefab, keyed by the prefab's instance ID. Acquire reuses the first
 * inactive instance of that prefab or clones a new one. Release only deactivates an object, which
 * leaves it in its list for reuse. The static helpers go through the instance set in Awake, so a
 * MyPool must be awake before any of them is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyPool : MonoBehaviour {
    private Dictionary<int, List<GameObject>> _pool = new Dictionary<int, List<GameObject>>();
    private Dictionary<string, int> _debugName = new Dictionary<string, int>();
    
    // singleton
    protected static MyPool _instance = null;
    public static MyPool Instance {
        get { return _instance; }
    }

    public static UnityEngine.GameObject Instantiate( GameObject org ) {
        return Instance.Acquire( org );
    }

    public static GameObject Instantiate( GameObject org, Vector3 position, Quaternion rotation ) {
        return Instance.Acquire( org, position, rotation );
    }

    public static void Destroy( GameObject obj ) {
        Instance.Release( obj );
    }
    
    private void Awake() {
        _instance = this;
    }

    GameObject GetPooledObject( GameObject org ) {
        List<GameObject> gols;
        int instanceID = org.GetInstanceID ();

        if (!_pool.TryGetValue(instanceID, out gols)) {
            gols = new List<GameObject>();
            _pool.Add(instanceID, gols);

            // Maps prefab names to IDs so Release can spot objects the pool never created. Of two
            // prefabs with the same name, the later one's ID is kept.
            _debugName[org.name] = org.GetInstanceID();
        }

        for (int i = 0; i < gols.Count; i++) {
            if (!gols[i].activeSelf) {
                gols[i].SetActive( true );
                return gols[i];
            }
        }

        // Qualified with GameObject so that Unity's clone is made, not a call back into MyPool's
        // own static Instantiate.
        GameObject added = GameObject.Instantiate( org );

        gols.Add( added );

        return added;
    }

    public GameObject Acquire( GameObject org ) {
        return GetPooledObject( org );
    }

    public GameObject Acquire( GameObject org, Vector3 position, Quaternion rotation ) {
        // A reused object is activated inside GetPooledObject before this position and rotation
        // are applied.
        GameObject target = GetPooledObject( org );
        target.transform.position = position;
        target.transform.rotation = rotation;

        return target;
    }

    public void Release(GameObject obj) {
        obj.SetActive(false);

        int pooledId;
        // Unity names clones "<prefab>(Clone)", so stripping the suffix recovers the prefab name;
        // the object is deactivated whether or not that name is found.
        if (!_debugName.TryGetValue(obj.name.Replace("(Clone)", string.Empty), out pooledId)) {
            Debug.LogError(">>>>> not pooled object: " + obj.name);
        }
    }

    public void DebugPrint() {
    }
}
