/*
 * Plays the same keyframed rebound as Rebounder, with an extra small dip before rest: the base
 * angles go 0, -5, 0, -0.5, 0 by 0.7 s, and the inner keyframes are jittered. StartRebound may be
 * called again while a rebound runs; it restarts the schedule from the current time and keeps the
 * first captured rotation, which FixedUpdate restores after the last keyframe.
 */
using UnityEngine;

public class Rebounder2 : MonoBehaviour {
    public GameObject _invoker;
    public GameObject _target;

    private static readonly float[] ANGLES = { 0, 0, -5, 0, -0.5f, 0 };
    private static readonly float[] DIFFS = { 0, 0.15f, 0.25f, 0.5f, 0.6f, 0.7f };

    private float[] _angles;
    private float[] _diffs;
    private float[] _times;
    private int _pace;

    private Vector3 _axis;

    private Quaternion _orgLocalRot;
    private float _oldAngle;

    private void Awake() {
        _angles = new float[ANGLES.Length];
        for (int i = 0; i < ANGLES.Length; i++) {
            _angles[i] = ANGLES[i] + ((i == 0 || i == ANGLES.Length - 1)? 0 : Random.Range(-0.5f, 0.5f));
        }
        _diffs = new float[DIFFS.Length];
        for (int i = 0; i < DIFFS.Length; i++) {
            _diffs[i] = DIFFS[i] + ((i == 0 || i == DIFFS.Length - 1) ? 0 : Random.Range(-0.009f, 0.01f));
        }
    }

    public void StartRebound() {
        // A rebound still running keeps the rotation it started from, not its tilted one.
        if (_pace == 0) {
            _orgLocalRot = _target.transform.localRotation;
        }
        _pace = 1;

        if (_times == null) {
            _times = new float[_diffs.Length];
        }
        for (int i = 0; i < _diffs.Length; i++) {
            _times[i] = Time.fixedTime + _diffs[i];
        }

        _axis = _invoker.transform.right;

        // On a restart, the new rebound is added on top of any tilt still present, and the restore
        // at the end removes that tilt.
        _oldAngle = 0f;
    }

    private void FixedUpdate() {
        if (_pace == 0) {
            return;
        }

        // Only one keyframe advances per step; if more have passed, Mathf.Lerp clamps the weight
        // to 1 until the schedule catches up.
        if (Time.fixedTime > _times[_pace]) {
            _pace++;

            if (_pace >= _angles.Length) {
                _pace = 0;

                _target.transform.localRotation = _orgLocalRot;
                return;
            }
        }

        // Halfway through a segment, for example from -5 to 0 degrees, the weight is 0.5 and the
        // angle is -2.5 degrees.
        float angle = Mathf.Lerp(_angles[_pace - 1], _angles[_pace], 1f - (_times[_pace] - Time.fixedTime)/ (_diffs[_pace] - _diffs[_pace - 1]));

        _target.transform.RotateAround(_target.transform.position, _axis, angle - _oldAngle);

        _oldAngle = angle;
    }
}
