/*
 * Runs one-time startup. Awake sets frame pacing, and Init loads resources, balance stats and
 * localized strings. Each is guarded by its own flag, so later calls return at once.
 */
using game;
using UnityEngine;

public static class Initializer
{
    static bool _inited = false;

    static bool _awaked = false;

    public static void Awake()
    {
        if (_awaked)
        {
            return;
        }
        _awaked = true;

        // VSync is turned off so that the 30 fps target takes effect.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 30;
    }

    public static void Init()
    {
        if (_inited)
        {
            return;
        }
        // The flag is set before loading, so if a load throws, later Init calls do not retry.
        _inited = true;

        Res.Load();

        TextAsset statFile = Resources.Load<TextAsset>("Data/balance");
        if (Stat.LoadData(statFile.bytes) == false)
        {
            throw new System.Exception("load from local statFile FAILED !!!");
        }
        
        string language = "English";

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            language = "Korean";
        }
        else
        {
            language = "English";
        }

        TextAsset langStrings = Resources.Load<TextAsset>("Data/lang");
        if (Lang.Init(language, langStrings.text) == false)
        {
            throw new System.Exception("load from local langstr FAILED !!!");
        }
    }
}
