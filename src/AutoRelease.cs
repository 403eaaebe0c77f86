/*
 * Returns this object to MyPool by one of three routes chosen in OnEnable: a timed Release after a
 * positive _releaseDelay, a check each physics step for the ParticleSystem to stop when the delay
 * is negative, or a one-second timer when there is no ParticleSystem.
 */
using UnityEngine;

public class AutoRelease : MonoBehaviour
{
	private delegate void FIXED_UPDATE_DLG();

	public float _releaseDelay = -1;

	private ParticleSystem _particleSystem;
	private FIXED_UPDATE_DLG _fixedUpdate;

	void OnEnable()
	{
		_particleSystem = gameObject.GetComponent<ParticleSystem>();

		if (0 < _releaseDelay)
		{
			Invoke("Release", _releaseDelay);
		}
		else
		{
			if (null == _particleSystem)
			{
				Invoke("Release", 1.0f);
			}
		}

		// FixedUpdate always calls _fixedUpdate, so both branches assign it, and the empty handler
		// covers the cases that need no polling.
		if((0 > _releaseDelay) && (null != _particleSystem))
		{
			// check particle
			_fixedUpdate = FixedUpdateCheck;
		}
		else
		{
			_fixedUpdate = FixedUpdateEmpty;
		}
	}

	void FixedUpdate()
	{
		_fixedUpdate();
	}

	void FixedUpdateEmpty()
	{
	}

	void FixedUpdateCheck()
	{
		if (_particleSystem.isStopped)
		{
			Release();
		}
	}

	void Release()
	{
		transform.SetParent(null);
		MyPool.Destroy(gameObject);
	}

	void OnDisable()
	{
		// Drops any pending Release timer, so a pooled object disabled early does not release
		// itself again after reuse.
		CancelInvoke();
	}
}
