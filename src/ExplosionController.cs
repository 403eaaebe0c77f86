/*
 * If _createCrater is set, spawns a bomb crater at the explosion's position on the first physics
 * step after each enable. The update delegate then becomes a no-op until the object is enabled
 * again.
 */
using UnityEngine;

public class ExplosionController : MonoBehaviour {

    delegate void UPDATE_DLG();

    public bool _createCrater;

    UPDATE_DLG _update;

    private void OnEnable()
    {
        _update = new UPDATE_DLG(UpdateOnce);
    }

    private void FixedUpdate()
    {
        _update();
    }

    void UpdateOnce()
    {
        if(_createCrater)
        {
            BombCraterController.Create(transform.position, 1);
        }

        _update = new UPDATE_DLG(UpdateEmpty);
    }

    void UpdateEmpty()
    {

    }
}
