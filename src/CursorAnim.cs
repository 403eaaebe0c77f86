/*
 * Shrinks a UI cursor marker from full size down to 0.3 scale over 0.3 seconds after each enable,
 * then returns the object to MyPool.
 */
using UnityEngine;
using UnityEngine.UI;

public class CursorAnim : MonoBehaviour {

    private static readonly Vector3 orgScale = new Vector3(1, 1, 1);

    private RectTransform _tr;
    private float _startTime;

    const float SHOW_INTERVAL = 0.3f;

    private void Awake()
    {
        _tr = GetComponent<RectTransform>();
    }

    void OnEnable () {
        _startTime = Time.time;
        _tr.localScale = orgScale;
    }

    private void Update()
    {
        if (Time.time - _startTime > SHOW_INTERVAL)
        {
            MyPool.Destroy(gameObject);
        }
        else
        {
            float ratio = (Time.time - _startTime) / SHOW_INTERVAL;
            // SHOW_INTERVAL is also the end scale here. At 0.15 s the ratio is 0.5, so the scale
            // is 0.65.
            float val = Mathf.Lerp(1, SHOW_INTERVAL, ratio);
            _tr.localScale = new Vector3(val, val, val);
        }
    }
}
