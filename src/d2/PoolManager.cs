using System;
using System.Collections.Generic;

namespace d2 {

//--------------------------------------------------------------------------------------------------
// d2.PoolManager
public static class PoolManager {

    static List<Action> _clears = new List<Action>();

    public static void Add(Action clear) {
        _clears.Add(clear);
    }

    /// <summary>
    /// Empties every pool, so a new battle starts from fresh objects.
    /// </summary>
    public static void ClearAll() {
        foreach (Action clear in _clears) {
            clear();
        }
    }
}

} // namespace d2 {
