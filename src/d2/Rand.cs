namespace d2 {

//--------------------------------------------------------------------------------------------------
// d2.Rand
/// <summary>
/// The battle's own generator (xorshift32), so that a seed replays a battle on any platform.
/// </summary>
public static class Rand {

    static uint _state = 1;

    public static void Init(int seed) {
        _state = (uint)seed;
        if (_state == 0) {
            _state = 0x9E3779B9;
        }
    }

    static uint NextUInt() {
        _state ^= _state << 13;
        _state ^= _state >> 17;
        _state ^= _state << 5;
        return _state;
    }

    /// <summary>
    /// 0 up to max, max excluded.
    /// </summary>
    public static int Next(int max) {
        return max <= 0 ? 0 : (int)(NextUInt() % (uint)max);
    }

    /// <summary>
    /// min up to max, max excluded.
    /// </summary>
    public static int Next(int min, int max) {
        return min + Next(max - min);
    }
}

} // namespace d2 {
