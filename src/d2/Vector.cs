namespace d2 {

//--------------------------------------------------------------------------------------------------
// d2.Vector
public class Vector {

    public int _x;
    public int _y;

    public Vector() {
    }

    public Vector(int x, int y) {
        _x = x;
        _y = y;
    }

    public Vector(Vector v) {
        _x = v._x;
        _y = v._y;
    }

    public void Set(int x, int y) {
        _x = x;
        _y = y;
    }

    public void Set(Vector v) {
        _x = v._x;
        _y = v._y;
    }

    /// <summary>
    /// Sets this to a - b and returns this.
    /// </summary>
    public Vector SetByDiff(Vector a, Vector b) {
        _x = a._x - b._x;
        _y = a._y - b._y;
        return this;
    }

    public void Add(Vector v) {
        _x += v._x;
        _y += v._y;
    }

    public int Distance(Vector v) {
        return (int)System.Math.Sqrt(DistancePow2(v));
    }

    public int DistancePow2(Vector v) {
        return Math.Pow2(v._x - _x) + Math.Pow2(v._y - _y);
    }

    /// <summary>
    /// True when v points away from this, i.e. their dot product is negative.
    /// </summary>
    public bool CheckBehind(Vector v) {
        return (long)_x * v._x + (long)_y * v._y < 0;
    }

    /// <summary>
    /// True when v lies counter-clockwise of this.
    /// </summary>
    public bool CheckLeft(Vector v) {
        return (long)_x * v._y - (long)_y * v._x > 0;
    }

    public bool CheckBetweenRangePow2(Vector v, int minPow2, int maxPow2) {
        int d = DistancePow2(v);
        return d >= minPow2 && d <= maxPow2;
    }

    public bool CheckInRangePow2(Vector v, int pow2) {
        return DistancePow2(v) <= pow2;
    }

    public static Vector CreateByRotation(int rotation, int length) {
        Vector v = new Vector();
        v.SetByRotation(rotation, length);
        return v;
    }

    /// <summary>
    /// Rotation is in hundredths of a degree: 0 points along +x, 9000 along +y.
    /// </summary>
    public void SetByRotation(int rotation, int length) {
        double rad = rotation * System.Math.PI / 18000.0;
        _x = (int)System.Math.Round(System.Math.Cos(rad) * length);
        _y = (int)System.Math.Round(System.Math.Sin(rad) * length);
    }

    public void SetByRotation(int rotation, int length, Vector origin) {
        SetByRotation(rotation, length);
        _x += origin._x;
        _y += origin._y;
    }
}

} // namespace d2 {
