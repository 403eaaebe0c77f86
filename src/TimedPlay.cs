/*
 * Stops this object's AudioSource once Time.time reaches the end set by SetEndTime; -1 marks no
 * pending stop.
 */
using UnityEngine;

public class TimedPlay : MonoBehaviour {
	private AudioSource _audioSource;
	private float _endTime = -1f;

	private void Awake() {
		_audioSource = GetComponent<AudioSource>();
	}

	public void SetEndTime( float playTime ) {
		_endTime = Time.time + playTime;
	}

	private void Update() {
		if( _endTime > 0 && _endTime <= Time.time ) {
			_audioSource.Stop();
			_endTime = -1f;
		}
	}
}
