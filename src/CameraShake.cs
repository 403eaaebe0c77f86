/*
 * Shakes the camera side to side with a sine wave on local x. Shake, ShakeSmall and ShakeTiny each
 * restart the shake with a cycle count and a starting amplitude, so a new call mid-shake resets
 * it. FixedUpdate advances the wave and halves the amplitude after each full cycle until the count
 * runs out, then holds x and y at 0 and keeps z.
 */
using UnityEngine;

public class CameraShake : SceneSingleton<CameraShake>
{
	const float _startingShakeDistance = 0.8f;
	const float _decreasePercentage = 0.5f;
	const float _shakeSpeed = 50f;
	const int _numberOfShakes = 10;

	const float _startingShakeDistanceSmall = 0.6f;
	const int _numberOfShakesSmall = 6;

	const float _startingShakeDistanceTiny = 0.1f;
	const int _numberOfShakesTiny = 2;

	private Transform _transform;
	private float _hitTime;

	private int _shake;
	private float _shakeDistance;

	Vector3 _temp;

	// Use this for initialization
	void Start()
	{
		_transform = transform;
	}

	void FixedUpdate()
	{
		if(_shake > 0)
		{
			// The phase grows by 50 radians per second, so one 2π cycle lasts about 0.126 seconds.
			// For example, Shake runs 10 cycles, and its amplitude falls from 0.8 to 0.8 × 0.5^9 ≈
			// 0.0016.
			float val = (Time.fixedTime - _hitTime) * _shakeSpeed;
			_temp.Set(Mathf.Sin(val) * _shakeDistance, 0, _transform.localPosition.z);
			transform.localPosition = _temp;

			if (val > (Mathf.PI * 2))
			{
				_hitTime = Time.fixedTime;
				_shakeDistance = _shakeDistance * _decreasePercentage;
				_shake--;
			}
		}
		else
		{
			_temp.Set(0, 0, _transform.localPosition.z);
			transform.localPosition = _temp;
		}
	}

	public void Shake()
	{
		_hitTime = Time.fixedTime;
		_shake = _numberOfShakes;
		_shakeDistance = _startingShakeDistance;
	}

	public void ShakeSmall()
	{
		_hitTime = Time.fixedTime;
		_shake = _numberOfShakesSmall;
		_shakeDistance = _startingShakeDistanceSmall;
	}

	public void ShakeTiny()
	{
		_hitTime = Time.fixedTime;
		_shake = _numberOfShakesTiny;
		_shakeDistance = _startingShakeDistanceTiny;
	}
}
