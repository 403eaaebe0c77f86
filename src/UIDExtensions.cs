/*
 * Classifies unit ids. CheckPrefab rejects None, Obstacle and Size. Check also rejects
 * projectiles, shells, HQ and the grenade ids, so only ids that pass both tests remain.
 */
using UnityEngine;
using game;

public static class UIDExtensions
{
    public static bool _CheckPrefab(UID uid)
    {
        switch (uid)
        {
            case UID.None:
            case UID.Obstacle:
            case UID.Size:
                return false;
            default:
                return true;
        }
    }

    public static bool _Check(UID uid)
    {
        switch (uid)
        {
            case UID.GunProjectile:
            case UID.CannonProjectile:
            case UID.CannonBallistic:
            case UID.CannonBallisticHalf:
            case UID.RocketProjectile:
            case UID.U_GrenadeShell:
            case UID.G_GrenadeShell:
            case UID.S_GrenadeShell:
            case UID.MortarShell:

            case UID.HQ:
            case UID.U_Grenade:
            case UID.G_Grenade:
            case UID.S_Grenade:
                return false;
            default:
                return true;
        }
    }

    public static bool CheckPrefab(this UID uid) { return _CheckPrefab(uid); }
    /// <summary>
    /// RandomEpic enumerates units through Check. Because default returns true, a new UID that
    /// should be skipped needs a case in one of the switches.
    /// </summary>
    public static bool Check(this UID uid) { return _CheckPrefab(uid) && _Check(uid); }
}
