namespace d2 {

//--------------------------------------------------------------------------------------------------
// d2.AABB
public class AABB {

    public Vector _min = new Vector();
    public Vector _max = new Vector();

    public void Set(Vector center, int width, int height) {
        _min.Set(center._x - width / 2, center._y - height / 2);
        _max.Set(center._x + width / 2, center._y + height / 2);
    }

    public bool Overlap(AABB rhs) {
        return _min._x <= rhs._max._x && rhs._min._x <= _max._x
            && _min._y <= rhs._max._y && rhs._min._y <= _max._y;
    }

    /// <summary>
    /// True when the circle touches the box: the box's nearest point lies within radius.
    /// </summary>
    public bool OverlapCircle(Vector center, int radius) {
        int x = Math.Clamp(center._x, _min._x, _max._x);
        int y = Math.Clamp(center._y, _min._y, _max._y);
        return Math.Pow2(x - center._x) + Math.Pow2(y - center._y) <= Math.Pow2(radius);
    }
}

} // namespace d2 {
