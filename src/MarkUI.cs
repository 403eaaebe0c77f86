/*
 * Hides its object 0.3 s of scaled time after each enable, so it stays visible while time is
 * paused.
 */
using UnityEngine;

public class MarkUI : MonoBehaviour {
    private const float INTERVAL = 0.3f;

    private float _startTime;
    private void OnEnable() {
        _startTime = Time.time;
    }

    private void Update() {
        if ((Time.time - _startTime) > INTERVAL) {
            gameObject.SetActive(false);
        }
    }
}
