using UnityEngine;

public static class VIEW_CONSTANT
{
    // Indexed by (int)NATION - 1: USA, GER, SOV.
    public static readonly string[] NATION_PREFIXES = { "U_", "G_", "S_" };

    // Debris effects stand up from the ground.
    public static readonly Quaternion DEBRIS_ROTATION = Quaternion.Euler(-90f, 0f, 0f);

    // Picking boxes in world units: H human, L light armor, M heavy armor.
    public static readonly Vector3 H_COL_CENTER = new Vector3(0f, 0.5f, 0f);
    public static readonly Vector3 H_COL_SIZE = new Vector3(1f, 1f, 1f);
    public static readonly Vector3 L_COL_CENTER = new Vector3(0f, 0.75f, 0f);
    public static readonly Vector3 L_COL_SIZE = new Vector3(2f, 1.5f, 3f);
    public static readonly Vector3 M_COL_CENTER = new Vector3(0f, 1f, 0f);
    public static readonly Vector3 M_COL_SIZE = new Vector3(3f, 2f, 4f);
}
