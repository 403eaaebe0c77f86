/*
 * Shows one randomly picked tier-E unit model under this object and spins it about its vertical
 * axis. The candidate list is static, built once and shared by every viewer.
 */
using System.Collections.Generic;
using UnityEngine;
using game;

public class UnitViewer : MonoBehaviour
{
    static List<UID> _uidList = new List<UID>();
    static System.Random _rand = new System.Random();
    static readonly Vector3 _localScale = new Vector3(1.2f, 1.2f, 1.2f);

    Transform _tr;

    const int ANGLE = 1;
    
    static void CreateEpicList()
    {
        if (_uidList.Count > 0)
        {
            return;
        }

        foreach (UID uid in System.Enum.GetValues(typeof(UID)))
        {
            if (UIDExtensions.Check(uid) == false)
            {
                continue;
            }

            if (Stat.Get(uid)._tier == TIER.E)
            {
                _uidList.Add(uid);
            }
        }
    }

    void Awake()
    {
        // Initializer runs in Awake, ahead of Start, which reads Stat and Res.
        Initializer.Awake();
        Initializer.Init();
    }

    void Start()
    {
        CreateEpicList();

        _tr = transform;

        // Next's upper bound is exclusive, so any index from 0 to Count-1 can be chosen; at least
        // one tier-E UID must pass the check.
        UID uid = _uidList[_rand.Next(0, _uidList.Count)];
        GameObject go = GameObject.Instantiate(Res.GetPrefab(uid));
        go.GetComponent<UnitController>().enabled = false;
        go.transform.parent = _tr;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = _localScale;
    }

    // Update is called once per frame
    void Update ()
    {
        // Turns one degree per frame, wrapping 359 + 1 to 0.
        _tr.localEulerAngles = new Vector3(_tr.localEulerAngles.x, (_tr.localEulerAngles.y + ANGLE) % 360, _tr.localEulerAngles.z); 
    }
}
