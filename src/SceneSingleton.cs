using UnityEngine;

/// <summary>
/// Instance is the scene's T, found on first use and again once that object is destroyed; null
/// when the scene has none.
/// </summary>
public class SceneSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
            }
            return _instance;
        }
    }
}
