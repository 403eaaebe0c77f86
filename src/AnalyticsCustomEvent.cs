/*
 * Sends Unity Analytics custom events for level ends and cancels, the custom battle's start, end
 * and cancel, and the combat PvE start. Each method builds a dictionary whose keys are its
 * parameter names and sends it under an event name equal to the method's own name.
 */
using UnityEngine.Analytics;
using System.Collections.Generic;

public static class AnalyticsCustomEvent
{
    /// <summary>
    /// The next value is recorded as given, as a string.
    /// </summary>
    public static void LevelEnd(int level, int lastLevel, bool win, bool adMovie, string next)
    {
        Analytics.CustomEvent("LevelEnd", new Dictionary<string, object> { { "level", level }, { "lastLevel", lastLevel }, { "win", win }, { "adMovie", adMovie }, { "next", next } });
    }

    /// <summary>
    /// The nation name comes first here, unlike LevelEnd, which has no nation.
    /// </summary>
    public static void LevelCancel(string nation, int level, int lastLevel, bool adMovie, int playTime)
    {
        Analytics.CustomEvent("LevelCancel", new Dictionary<string, object> { { "nation", nation }, { "level", level }, { "lastLevel", lastLevel }, { "adMovie", adMovie }, { "playTime", playTime } });
    }

    public static void CustomStart(string downNation, int downMoney, string upNation, int upMoney, bool adMovie)
    {
        Analytics.CustomEvent("CustomStart", new Dictionary<string, object> { { "downNation", downNation }, { "downMoney", downMoney }, { "upNation", upNation }, { "upMoney", upMoney }, { "adMovie", adMovie } });
    }

    public static void CustomEnd(string downNation, int downMoney, string upNation, int upMoney, bool win)
    {
        Analytics.CustomEvent("CustomEnd", new Dictionary<string, object> { { "downNation", downNation }, { "downMoney", downMoney }, { "upNation", upNation }, { "upMoney", upMoney }, { "win", win } });
    }

    /// <summary>
    /// The parameters here come in a different order from CustomStart and CustomEnd: play time
    /// first, then the UP side before DOWN. A caller copying those argument lists would swap the
    /// two sides.
    /// </summary>
    public static void CustomCancel(int playTime, string upNation, int upMoney, string downNation, int downMoney)
    {
        Analytics.CustomEvent("CustomCancel", new Dictionary<string, object> { { "playTime", playTime }, { "upNation", upNation }, { "upMoney", upMoney }, { "downNation", downNation }, { "downMoney", downMoney } });
    }

    public static void CombatPvEStart(string nation, bool adMovie)
    {
        Analytics.CustomEvent("CombatPvEStart", new Dictionary<string, object> { { "nation", nation }, { "adMovie", adMovie } });
    }
}
