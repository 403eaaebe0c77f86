/*
 * Holds the resource names the game loads by string: prefab names for effects, markers, buildings,
 * smoke and ragdolls, the flag images, and sprite names for each nation on each side.
 */
using UnityEngine;

/// <summary>
/// The fields are static but not readonly, so any assignment changes the name that every later
/// lookup uses. RandomEpic reads the three flag names when it fills the epic popup.
/// </summary>
public static class Str
{
    //프리팹 이름
    public static string GunHit = "GunHit", GunDebris = "WFXMR_BImpact Dirt", GunShot = "PistolMuzzleFire", GunShotMulti = "SMGAutoMuzzleFire",
        CannonHit = "MyExplosion_08", CannonDebris = "MyExplosion_04_2", CannonShot = "CannonMuzzleFire", CannonHeavyShot = "CannonHeavyFire", HowitzerDebris = "MyExplosion_06_1",
        RocketShot = "RocketMuzzleFire",
        VehicleExplosion = "MyExplosion_08_Big", VehicleFire = "VehicleFire",
        BombCrater = "BombCrater", GrenadeDebris = "MyExplosion_02",
        SelectionMark01 = "SelectionMark01", SelectionMark02 = "SelectionMark02", DestMark = "DestMark",
        USFlagImage = "USFlag", GermanFlagImage = "GermanFlag", SovietFlagImage = "SovietFlag",
        Building01 = "Building01", Building02 = "Building02", Building03 = "Building03", Building04 = "Building04",
        BrownSmoke = "BrownSmoke",
        G_RagdollA = "G_RagdollA", G_RagdollB = "G_RagdollB", U_RagdollA = "U_RagdollA", U_RagdollB = "U_RagdollB", S_RagdollA = "S_RagdollA", S_RagdollB = "S_RagdollB";


    //스프라이트 이름
    public static string USA_DOWN = "USA_DOWN", USA_UP = "USA_UP",
          GER_DOWN = "GER_DOWN", GER_UP = "GER_UP",
          SOV_DOWN = "SOV_DOWN", SOV_UP = "SOV_UP",
          NONE_DOWN = "NONE_DOWN", NONE_UP = "NONE_UP";
}
