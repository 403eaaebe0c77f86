namespace game
{
	/// <summary>
	/// Every value indexes Stat's table, so all of them stay below 66; Size closes the list.
	/// </summary>
	public enum UID
	{
		None = 0,
		U_Rifle, U_SMG, U_Bar, U_MG, U_Sniper, U_AT, U_Grenade, U_HalfTrack, U_Jeep,
		U_GreyHound, U_Wolverine, U_Sherman, U_FireFly, U_Pershing, U_Calliope, U_Mortar, U_Priest, U_GMC,
		G_Rifle, G_SMG, G_StG44, G_MG, G_Sniper, G_AT, G_Grenade, G_Hanomag, G_Sdkfz222,
		G_Puma, G_PanzerIV, G_Panther, G_StugIII, G_Tiger, G_StrumTiger, G_Pak40, G_Wespe, G_Sig33,
		S_Rifle, S_SMG, S_Svt40, S_MG, S_Sniper, S_Ptrs, S_Grenade, S_Ba64, S_Bt7,
		S_T34, S_Kv1, S_Zis3, S_Su100, S_Su76, S_Bm13, S_Isu152, S_T34_85, S_Kv2,
		GunProjectile, CannonProjectile, RocketProjectile, CannonBallistic, CannonBallisticHalf,
		U_GrenadeShell, G_GrenadeShell, S_GrenadeShell, MortarShell,
		HQ, Obstacle,
		Size
	}
}
