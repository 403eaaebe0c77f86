namespace d2 {

//--------------------------------------------------------------------------------------------------
// d2.Math
public static class Math {

    public static int Pow2(int v) {
        return v * v;
    }

    public static int Abs(int v) {
        return v < 0 ? -v : v;
    }

    public static int Clamp(int v, int min, int max) {
        return v < min ? min : (v > max ? max : v);
    }

    /// <summary>
    /// Wraps a rotation in hundredths of a degree into 0..35999.
    /// </summary>
    public static int WrapTo360(int rotation) {
        rotation %= 36000;
        return rotation < 0 ? rotation + 36000 : rotation;
    }
}

} // namespace d2 {
