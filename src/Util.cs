/*
 * Also keeps one shared System.Random for picks and shuffles. It draws line grids over a field
 * spanning world x -26..26 and z -40..40, split at z 0 into DOWN's and UP's halves, and gives unit
 * objects picking boxes sized by unit type. Logic and view values pass through ToInt100 and
 * ToFloat, so a view position survives a round trip only to the nearest hundredth.
 */
using System.Collections.Generic;
using UnityEngine;
using game;

/// <summary>
/// Conversions between the logic (ints in hundredths, x/y, rotation in hundredths of a degree)
/// and the view (floats, x/z, Unity yaw).
/// </summary>
public static class Util
{
    const int GRID_MIN_X = -26;
    const int GRID_MAX_X = 26;
    const int GRID_MAX_Z = 40;
    const float GRID_HEIGHT = 0.01f;

    /// <summary>
    /// Default-seeded, so its sequences differ from run to run.
    /// </summary>
    static System.Random _sysRand = new System.Random();

    public static float ToFloat(this int value)
    {
        return value / 100f;
    }

    public static int ToInt100(float value)
    {
        // Rounds to the nearest value: 1.237 gives 124, where a plain cast would give 123.
        return (int)System.Math.Round(value * 100f);
    }

    /// <summary>
    /// Rotation 9000 (+y, world +z) gives yaw 360, rotation 0 (+x) gives yaw 450 = 90.
    /// </summary>
    public static Quaternion ToQuaternion(int rotation)
    {
        // Yaw is left unwrapped, which Euler accepts; rotation 18000 (-x) gives yaw 270.
        return Quaternion.Euler(0f, (45000 - rotation) / 100f, 0f);
    }

    public static d2.Vector ToD2Vector(Vector3 pos)
    {
        return new d2.Vector(ToInt100(pos.x), ToInt100(pos.z));
    }

    public static Vector3 ToVector3(d2.Vector pos, int height)
    {
        return new Vector3(ToFloat(pos._x), ToFloat(height), ToFloat(pos._y));
    }

    /// <summary>
    /// max is excluded.
    /// </summary>
    public static int SysRandNext(int min, int max)
    {
        return _sysRand.Next(min, max);
    }

    public static void ShuffleSysRand<T>(List<T> list)
    {
        // Fisher–Yates from the end: slot i swaps with a random index in 0..i, so every order is
        // equally likely. Lists of 0 or 1 items stay as they are.
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = _sysRand.Next(0, i + 1);
            T temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }

    public static void DrawDownGrid(int cellWidth, int cellDepth)
    {
        DrawGrid("DownGrid", -GRID_MAX_Z, 0, cellWidth, cellDepth);
    }

    public static void DrawUpGrid(int cellWidth, int cellDepth)
    {
        DrawGrid("UpGrid", 0, GRID_MAX_Z, cellWidth, cellDepth);
    }

    static void DrawGrid(string name, int minZ, int maxZ, int cellWidth, int cellDepth)
    {
        // Each call makes a new root, so a second call draws a second grid.
        Transform parent = new GameObject(name).transform;
        // cellWidth and cellDepth must be positive for the loops to advance. When 52 isn't a
        // multiple of cellWidth, the last line falls short of 26; e.g. width 5 ends at 24.
        for (int x = GRID_MIN_X; x <= GRID_MAX_X; x += cellWidth)
        {
            AddLine(parent, new Vector3(x, GRID_HEIGHT, minZ), new Vector3(x, GRID_HEIGHT, maxZ));
        }
        for (int z = minZ; z <= maxZ; z += cellDepth)
        {
            AddLine(parent, new Vector3(GRID_MIN_X, GRID_HEIGHT, z), new Vector3(GRID_MAX_X, GRID_HEIGHT, z));
        }
    }

    static void AddLine(Transform parent, Vector3 from, Vector3 to)
    {
        GameObject obj = new GameObject("Line");
        obj.transform.SetParent(parent);
        LineRenderer line = obj.AddComponent<LineRenderer>();
        line.positionCount = 2;
        line.SetPosition(0, from);
        line.SetPosition(1, to);
    }

    /// <summary>
    /// The same picking box that UnitController gives a unit of this type; other types get none.
    /// </summary>
    public static void AddCollider(GameObject obj, UID uid)
    {
        UNIT_TYPE type = Stat.Get(uid)._type;
        if (type == UNIT_TYPE.H)
        {
            AddBox(obj, VIEW_CONSTANT.H_COL_CENTER, VIEW_CONSTANT.H_COL_SIZE);
        }
        else if (type == UNIT_TYPE.L)
        {
            AddBox(obj, VIEW_CONSTANT.L_COL_CENTER, VIEW_CONSTANT.L_COL_SIZE);
        }
        else if (type == UNIT_TYPE.M)
        {
            AddBox(obj, VIEW_CONSTANT.M_COL_CENTER, VIEW_CONSTANT.M_COL_SIZE);
        }
    }

    static void AddBox(GameObject obj, Vector3 center, Vector3 size)
    {
        BoxCollider box = obj.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
    }
}
