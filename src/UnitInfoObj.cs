using UnityEngine;

/// <summary>
/// A unit placed on the Custom screen: its UID, logic position in hundredths and its scene object.
/// </summary>
public class UnitInfoObj
{
    /// <summary>
    /// A tap within half a grid cell of the unit, on both axes, is inside its rect.
    /// </summary>
    const int HALF_SIZE = d2.Cell._width / 2;

    public game.UID uid;
    public d2.Vector pos;
    public GameObject obj;

    public UnitInfoObj(game.UID uid, d2.Vector pos, GameObject obj)
    {
        this.uid = uid;
        this.pos = pos;
        this.obj = obj;
    }

    public bool CheckInRect(Vector3 worldPos)
    {
        d2.Vector tap = Util.ToD2Vector(worldPos);
        return System.Math.Abs(tap._x - pos._x) < HALF_SIZE && System.Math.Abs(tap._y - pos._y) < HALF_SIZE;
    }
}
