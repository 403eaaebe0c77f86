/*
 * Shows a queued unit's icon with a radial overlay that empties over one second after each Set
 * call.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitQueueItem : MonoBehaviour {

    Image _unit;
    Image _radial;
    float _startTime;

    void Awake () {
        _unit = GetComponent<Image>();
        _radial = transform.Find("Radial").GetComponent<Image>();
    }

    public void Set(game.UID uid)
    {
        _startTime = Time.time;
        _radial.fillAmount = 1;
        _unit.sprite = Res.GetSprite(uid);
    }

    void Update () {
        if (Time.time - _startTime > 1)
        {
            return;
        }
        // Elapsed seconds are used directly as the Lerp factor, so at 0.25 s the fill is 0.75.
        _radial.fillAmount = Mathf.Lerp(1, 0, (Time.time - _startTime));
	}
}
