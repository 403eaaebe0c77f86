using System.Collections.Generic;
using UnityEngine;
using game;

/// <summary>
/// Prefabs under Resources "Prefabs/NAME" and sprites under "Sprites/NAME"; a unit's name is its
/// UID name.
/// </summary>
public static class Res
{
    static Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
    static Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();

    public static void Load()
    {
        _prefabs.Clear();
        _sprites.Clear();
        for (UID uid = UID.None + 1; uid < UID.Size; uid++)
        {
            if (uid.CheckPrefab())
            {
                GetPrefab(uid);
            }
            if (uid.Check())
            {
                GetSprite(uid);
            }
        }
    }

    public static GameObject GetPrefab(UID uid) { return GetPrefab(uid.ToString()); }

    public static Sprite GetSprite(UID uid) { return GetSprite(uid.ToString()); }

    public static GameObject GetPrefab(string name) { return Get(_prefabs, "Prefabs/", name); }

    public static Sprite GetSprite(string name) { return Get(_sprites, "Sprites/", name); }

    /// <summary>
    /// Loaded once, then kept; a missing one is asked for again next time.
    /// </summary>
    static T Get<T>(Dictionary<string, T> loaded, string folder, string name) where T : Object
    {
        T obj;
        if (!loaded.TryGetValue(name, out obj))
        {
            obj = Resources.Load<T>(folder + name);
            if (obj != null)
            {
                loaded[name] = obj;
            }
        }
        return obj;
    }
}
