namespace d2 {

//--------------------------------------------------------------------------------------------------
// d2.LiangBarsky
public static class LiangBarsky {

    /// <summary>
    /// Clips the segment pos..pos+(dx,dy) against the box. On a hit, hitOut is the point where the
    /// segment enters the box (pos itself when it starts inside).
    /// </summary>
    public static bool CheckIntersect(Vector pos, int dx, int dy, AABB aabb, Vector hitOut) {
        double t0 = 0.0;
        double t1 = 1.0;
        if (!Clip(-dx, pos._x - aabb._min._x, ref t0, ref t1)
            || !Clip(dx, aabb._max._x - pos._x, ref t0, ref t1)
            || !Clip(-dy, pos._y - aabb._min._y, ref t0, ref t1)
            || !Clip(dy, aabb._max._y - pos._y, ref t0, ref t1)) {
            return false;
        }
        hitOut.Set(pos._x + (int)System.Math.Round(t0 * dx), pos._y + (int)System.Math.Round(t0 * dy));
        return true;
    }

    static bool Clip(int p, int q, ref double t0, ref double t1) {
        if (p == 0) {
            return q >= 0;
        }
        double r = (double)q / p;
        if (p < 0) {
            if (r > t1) {
                return false;
            }
            if (r > t0) {
                t0 = r;
            }
        }
        else {
            if (r < t0) {
                return false;
            }
            if (r < t1) {
                t1 = r;
            }
        }
        return true;
    }
}

} // namespace d2 {
