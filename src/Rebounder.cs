/*
 * Plays a short tilt-and-return rebound on _target about _invoker's right axis, driven by
 * keyframes of angle and time offset. Awake jitters the inner keyframes, so each instance moves
 * slightly differently. StartRebound schedules the keyframes from the current time, and
 * FixedUpdate interpolates between them and snaps back to the starting rotation after the last
 * one.
 */
using UnityEngine;

public class Rebounder : MonoBehaviour {
    private static readonly float[] ANGLES = { 0, 0, -5, +1, 0 };
    private static readonly float[] DIFFS = { 0, 0.15f, 0.25f, 0.6f, 0.7f };

    public GameObject _invoker;
    public GameObject _target;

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
            // The first and last keyframes get no jitter, so the motion always starts and ends at
            // 0 degrees and ends 0.7 s after the start.
            _angles[i] = ANGLES[i] + ((i == 0 || i == ANGLES.Length - 1)? 0 : Random.Range(-0.5f, 0.5f));
        }
        _diffs = new float[DIFFS.Length];
        for (int i = 0; i < DIFFS.Length; i++) {
            _diffs[i] = DIFFS[i] + ((i == 0 || i == DIFFS.Length - 1) ? 0 : Random.Range(-0.009f, 0.01f));
        }
    }

    public void StartRebound() {
        _pace = 1;

        if (_times == null) {
            _times = new float[_diffs.Length];
        }
        for (int i = 0; i < _diffs.Length; i++) {
            _times[i] = Time.fixedTime + _diffs[i];
        }

        _axis = _invoker.transform.right;

        _orgLocalRot = _target.transform.localRotation;

        _oldAngle = 0f;
    }

    private void FixedUpdate() {
        if (_pace == 0) {
            return;
        }

        if (Time.fixedTime > _times[_pace]) {
            _pace++;

            if (_pace >= _angles.Length) {
                _pace = 0;

                _target.transform.localRotation = _orgLocalRot;
                return;
            }
        }

        // The Lerp weight is the fraction of the segment elapsed: going from 0 to -5 degrees
        // between 0.15 s and 0.25 s, at 0.20 s the weight is 0.5, giving -2.5 degrees.
        float angle = Mathf.Lerp(_angles[_pace - 1], _angles[_pace], 1f - (_times[_pace] - Time.fixedTime)/ (_diffs[_pace] - _diffs[_pace - 1]));

        // Only the change since the last step is applied, so the total turn equals the current
        // angle.
        _target.transform.RotateAround(_target.transform.position, _axis, angle - _oldAngle);

        _oldAngle = angle;
    }
}
