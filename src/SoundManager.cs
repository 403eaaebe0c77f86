using System.Collections.Generic;
using UnityEngine;
using game;

/// <summary>
/// Plays the units' sounds, the clips Resources holds as "Sounds/UID_TYPE": one-shot sounds asked
/// for during a frame are played once each by Update, and looping sounds are kept by unit id until
/// stopped.
/// </summary>
public static class SoundManager
{
    public enum TYPE
    {
        FIRE,
        MOVE,
        DIE
    }

    static HashSet<(UID uid, TYPE type, AudioSource audio)> _queued = new HashSet<(UID uid, TYPE type, AudioSource audio)>();
    static Dictionary<int, AudioSource> _loops = new Dictionary<int, AudioSource>();
    static AudioSource _audio;

    /// <summary>
    /// audio is the unit's own source when it has one; else the sound plays through the manager's.
    /// </summary>
    public static void Play(UID uid, TYPE type, AudioSource audio = null)
    {
        _queued.Add((uid, type, audio));
    }

    /// <summary>
    /// At most one loop a unit id, each on its own source; a second call while it plays changes
    /// nothing.
    /// </summary>
    public static void PlaySingleton(UID uid, TYPE type, int id)
    {
        AudioSource loop;
        // A scene load destroys the manager's object and the loops on it.
        if (!_loops.TryGetValue(id, out loop) || loop == null)
        {
            loop = _loops[id] = Audio().gameObject.AddComponent<AudioSource>();
        }
        if (!loop.isPlaying)
        {
            loop.clip = Clip(uid, type);
            loop.loop = true;
            loop.Play();
        }
    }

    public static void StopSingleton(UID uid, TYPE type, int id)
    {
        AudioSource loop;
        if (_loops.TryGetValue(id, out loop) && loop != null && loop.clip == Clip(uid, type))
        {
            loop.Stop();
        }
    }

    /// <summary>
    /// Once a frame: each sound queued since the last call plays once.
    /// </summary>
    public static void Update()
    {
        foreach (var sound in _queued)
        {
            (sound.audio != null ? sound.audio : Audio()).PlayOneShot(Clip(sound.uid, sound.type));
        }
        _queued.Clear();
    }

    /// <summary>
    /// The manager's own source, on a root object made again after a scene load destroyed it.
    /// </summary>
    static AudioSource Audio()
    {
        if (_audio == null)
        {
            _audio = new GameObject("SoundManager").AddComponent<AudioSource>();
        }
        return _audio;
    }

    static AudioClip Clip(UID uid, TYPE type)
    {
        return Resources.Load<AudioClip>("Sounds/" + uid + "_" + type);
    }
}
