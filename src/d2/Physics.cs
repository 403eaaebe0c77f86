using System.Collections.Generic;

namespace d2 {

//--------------------------------------------------------------------------------------------------
// d2.Physics
public static class Physics {

    static List<Unit> _units = new List<Unit>();
    static Dictionary<int, Unit> _physicsUnits = new Dictionary<int, Unit>();
    static List<Cell> _cells = new List<Cell>();
    static Vector _end = new Vector();
    static Vector _hit = new Vector();

    public static void Add(Unit unit) {
        if (!unit._alive) {
            _units.Add(unit);
            unit._alive = true;
        }
        if (unit._physics) {
            _physicsUnits[unit._id] = unit;
            unit._cell = Grid.GetCell(unit._pos);
            unit._cell.Add(unit);
        }
    }

    public static void RemovePhysics(Unit unit) {
        if (!unit._physics) {
            return;
        }
        unit._physics = false;
        _physicsUnits.Remove(unit._id);
        unit._cell.Remove(unit);
        unit._cell = null;
        unit._collided.Clear();
    }

    public static void Remove(Unit unit) {
        RemovePhysics(unit);
        if (unit._alive) {
            unit._alive = false;
            _units.Remove(unit);
        }
    }

    public static void Clear() {
        foreach (Unit unit in _units) {
            unit._alive = false;
            unit._physics = false;
            unit._cell = null;
        }
        _units.Clear();
        _physicsUnits.Clear();
    }

    /// <summary>
    /// True while a unit with this id has physics; also callable as id.Exist().
    /// </summary>
    public static bool Exist(this int id) {
        return _physicsUnits.ContainsKey(id);
    }

    /// <summary>
    /// Updates every unit, then refreshes the physics units' boxes and cells and fills each one's
    /// _collided with the physics units whose boxes overlap it.
    /// </summary>
    public static void Update() {
        Unit[] units = _units.ToArray();
        foreach (Unit unit in units) {
            if (unit._alive) {
                unit.Update();
            }
        }

        foreach (Unit unit in _units) {
            if (!unit._physics) {
                continue;
            }
            unit._aabb.Set(unit._pos, unit._width, unit._height);
            Cell cell = Grid.GetCell(unit._pos);
            if (cell != unit._cell) {
                unit._cell.Remove(unit);
                unit._cell = cell;
                cell.Add(unit);
            }
        }

        foreach (Unit unit in _units) {
            if (!unit._physics) {
                continue;
            }
            unit._collided.Clear();
            Grid.GetCellList(unit._cell, _cells);
            foreach (Cell cell in _cells) {
                foreach (Unit other in cell._units) {
                    if (other != unit && other._physics && !unit._collided.Contains(other) && unit._aabb.Overlap(other._aabb)) {
                        unit._collided.Add(other);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rotation in hundredths of a degree (0..35999) of the direction from one point to another.
    /// </summary>
    public static int LookRotation(Vector from, Vector to) {
        double deg = System.Math.Atan2(to._y - from._y, to._x - from._x) * 180.0 / System.Math.PI;
        return Math.WrapTo360((int)System.Math.Round(deg * 100.0));
    }

    /// <summary>
    /// Returns the physics unit in mask nearest to from whose box the segment crosses, with
    /// hitOut at the crossing; hitOut is to when nothing is hit.
    /// </summary>
    public static Unit Linecast(Vector from, Vector to, int mask, Vector hitOut) {
        Unit nearest = null;
        int distance = int.MaxValue;
        hitOut.Set(to);
        foreach (Unit unit in _units) {
            if (!unit._physics || (unit._layerBit & mask) == 0
                || !LiangBarsky.CheckIntersect(from, to._x - from._x, to._y - from._y, unit._aabb, _hit)) {
                continue;
            }
            int d = from.DistancePow2(_hit);
            if (d < distance) {
                distance = d;
                nearest = unit;
                hitOut.Set(_hit);
            }
        }
        return nearest;
    }

    public static Unit Raycast(Vector from, int rotation, int range, int mask, Vector hitOut) {
        _end.SetByRotation(rotation, range, from);
        return Linecast(from, _end, mask, hitOut);
    }

    /// <summary>
    /// Fills ret with the physics units in mask whose boxes the circle touches.
    /// </summary>
    public static void OverlapCirclePrecise(Vector pos, int radius, int mask, List<Unit> ret) {
        ret.Clear();
        foreach (Unit unit in _units) {
            if (unit._physics && (unit._layerBit & mask) != 0 && unit._aabb.OverlapCircle(pos, radius)) {
                ret.Add(unit);
            }
        }
    }
}

} // namespace d2 {
