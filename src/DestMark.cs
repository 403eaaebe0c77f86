/*
 * Returns its pooled object to MyPool once it has been enabled for more than 0.3 seconds.
 */
using UnityEngine;

public class DestMark : MonoBehaviour
{
    private const float INTERVAL = 0.3f;

    float _startTime;

    private void OnEnable()
    {
        _startTime = Time.time;
    }

    private void Update()
    {
        if(Time.time - _startTime > INTERVAL)
        {
            MyPool.Destroy(gameObject);
        }
    }
}
