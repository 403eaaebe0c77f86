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

    public static GameObject GetPrefab(string name)
    {
        GameObject prefab;
        if (!_prefabs.TryGetValue(name, out prefab))
        {
            prefab = Resources.Load<GameObject>("Prefabs/" + name);
            if (prefab != null)
            {
                _prefabs[name] = prefab;
            }
        }
        return prefab;
    }

    public static Sprite GetSprite(string name)
    {
        Sprite sprite;
        if (!_sprites.TryGetValue(name, out sprite))
        {
            sprite = Resources.Load<Sprite>("Sprites/" + name);
            if (sprite != null)
            {
                _sprites[name] = sprite;
            }
        }
        return sprite;
    }
}
