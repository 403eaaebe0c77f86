using System.Collections.Generic;
using UnityEngine;
using game;

/// <summary>
/// Keeps what plays, without an audio device: one-shot sounds asked for during a frame are played
/// once each by Update, and looping sounds are kept by unit id until stopped.
/// </summary>
public static class SoundManager
{
    public enum TYPE
    {
        FIRE,
        MOVE,
        DIE
    }

    static HashSet<KeyValuePair<UID, TYPE>> _queued = new HashSet<KeyValuePair<UID, TYPE>>();
    static List<KeyValuePair<UID, TYPE>> _played = new List<KeyValuePair<UID, TYPE>>();
    static Dictionary<int, KeyValuePair<UID, TYPE>> _loops = new Dictionary<int, KeyValuePair<UID, TYPE>>();

    /// <summary>
    /// audio is the unit's own source when it has one; with no device nothing is sent to it.
    /// </summary>
    public static void Play(UID uid, TYPE type, AudioSource audio = null)
    {
        _queued.Add(new KeyValuePair<UID, TYPE>(uid, type));
    }

    /// <summary>
    /// At most one loop a unit id; a second call while it plays changes nothing.
    /// </summary>
    public static void PlaySingleton(UID uid, TYPE type, int id)
    {
        if (!_loops.ContainsKey(id))
        {
            _loops[id] = new KeyValuePair<UID, TYPE>(uid, type);
        }
    }

    public static void StopSingleton(UID uid, TYPE type, int id)
    {
        KeyValuePair<UID, TYPE> loop;
        if (_loops.TryGetValue(id, out loop) && loop.Key == uid && loop.Value == type)
        {
            _loops.Remove(id);
        }
    }

    /// <summary>
    /// Once a frame: the sounds queued since the last call become the ones played this frame.
    /// </summary>
    public static void Update()
    {
        _played.Clear();
        _played.AddRange(_queued);
        _queued.Clear();
    }
}
