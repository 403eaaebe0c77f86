/*
 * Spawns ground crater decals and limits how many stay on screen. Init puts each crater into a
 * shared static queue. When the queue holds MAX_Q_SIZE or more, the crater at its head leaves the
 * queue and fades to transparent over FADE_OUT_TIME seconds, then returns to MyPool. Create places
 * the prefab at ground height and calls Init. Clear empties the queue.
 */
using UnityEngine;

public class BombCraterController : MonoBehaviour
{
	delegate void UPDATE_DLG();

	float _startTime;
	const float FADE_OUT_TIME = 3f;

	Vector3 _originalScale;
	SpriteRenderer _spriteRenderer;
	Color _orgColor;
	Color _transparentColor;

	const int MAX_Q_SIZE = 30;

	UPDATE_DLG _update;

	void Awake()
	{
		Transform tSprit = transform.Find("SpriteRenderer");
		_spriteRenderer = tSprit.gameObject.GetComponent<SpriteRenderer>();
		// Opaque and fully transparent copies of the sprite's colour are the two end points of the
		// fade.
		_orgColor = new Color(_spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, 1.0f);
		_transparentColor = new Color(_spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, 0.0f);

		// random rotation
		Vector3 spinning = tSprit.rotation.eulerAngles;
		tSprit.rotation = Quaternion.Euler(spinning.x, Random.Range(0.0f, 360.0f), spinning.z);
	}

	public void Init(float scale = 1.0f)
	{
		_q.Enqueue(this);

		_startTime = Time.time;
		_update = UpdateByMaximumCount;

		float val = GetRandVal(scale);
		_originalScale = new Vector3(val, val, val);
		transform.localScale = _originalScale;
		_spriteRenderer.color = _orgColor;
	}

	void FixedUpdate()
	{
		_update();
	}

	void UpdateFadeOut()
	{
		if (Time.time - _startTime > FADE_OUT_TIME)
		{
			MyPool.Destroy(gameObject);
		}
		else
		{
			// The fraction rises from 0 to 1 over three seconds. For example, 1.5 seconds into the
			// fade the sprite is half transparent.
			_spriteRenderer.color = Color.Lerp(_orgColor, _transparentColor, (Time.time - _startTime) / FADE_OUT_TIME);
		}
	}

	void UpdateByMaximumCount()
	{
		// if size is over
		if (_q.Count >= MAX_Q_SIZE && _q.Peek().gameObject.GetInstanceID() == gameObject.GetInstanceID())
		{
			_q.Dequeue();
			_startTime = Time.time;
			_update = UpdateFadeOut;
		}
	}

	private float GetRandVal(float scale)
	{
		// The size varies between 0.8 and 1.5 times the requested scale. For example, scale 2
		// gives a size from 1.6 to 3.0.
		return Random.Range(scale * 0.8f, scale * 1.5f);
	}

	private static System.Collections.Generic.Queue<BombCraterController> _q = new System.Collections.Generic.Queue<BombCraterController>();

	public static void Create(Vector3 pos, float scale = 1.0f)
	{
		GameObject obj = MyPool.Instantiate(Res.GetPrefab(Str.BombCrater), new Vector3(pos.x, 0, pos.z), Quaternion.identity);
		BombCraterController cont = obj.GetComponent<BombCraterController>();
		cont.Init(scale);
	}

	public static void Clear() {
		// Only empties the queue; the crater objects themselves are left as they are.
		_q.Clear();
	}
}
