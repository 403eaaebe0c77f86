/*
 * Builds a table of unit stats indexed by UID from packed binary data. LoadData unpacks the
 * records, converts each record's string fields to enums and stores a Props in the record's UID
 * slot; Get reads that slot. Get must not be called before LoadData, because the table is created
 * there.
 */
using d2;
using System.IO;

namespace game
{
	public static class Stat
	{
		private static Props[] _stats;
		public static Props Get(UID uid)
		{
			return _stats[(int)uid];
		}
		public static bool LoadData(byte[] bytes)
		{
			int size = (int)UID.Size;
			// Each load replaces the table; UIDs with no valid record stay null, and Get returns
			// null for them.
			_stats = new Props[size];

			stat.Stats obj = new stat.Stats();
			MemoryStream ms = new MemoryStream(bytes);
			BinaryReader br = new BinaryReader(ms);
			obj.Unpack(br);
			br = null;
			ms = null;
			for(int i = 0; i < obj.stats.Count; ++i)
			{
				stat.Stat o = obj.stats[i];
				try
				{
					UID uid; UNIT_TYPE type; ATTACK_TYPE attackType; UID deploy; UID arm2uid; TIER tier;
					// A record whose uid, type, attackType or tier is undefined is skipped; a name
					// that fails to parse throws ArgumentException, which the catch below also
					// turns into a skip.
					if(!ConvertStrToEnum(o.uid, out uid)
				    || !ConvertStrToEnum(o.type, out type)
					|| !ConvertStrToEnum(o.attackType, out attackType)
				    || !ConvertStrToEnum(o.tier, out tier))
					{
						continue;
					}
					NATION nation = Util.GetNation(uid);
				    try
				    {
					    // deploy and arm2uid are optional: an unparsable or undefined value
					    // becomes UID.None instead of dropping the record.
					    if(!ConvertStrToEnum(o.deploy, out deploy)) deploy = UID.None;
					}
					catch(System.ArgumentException) { deploy = UID.None; }
				    try
				    {
			   	   	if(!ConvertStrToEnum(o.arm2uid, out arm2uid)) arm2uid = UID.None;
					}
					catch(System.ArgumentException) { arm2uid = UID.None; }

					_stats[(int)uid] = new Props(
			   	    uid,
			   	    type,
					attackType,
					o.width,
					o.hp,
					o.damage,
					o.speed,
					o.rotateSpeed,
					o.minRange,
					o.maxRange,
					o.attackCoolFrame,
					o.attackStartFrame,
					o.multiFireCoolFrame,
					o.multiFireSize,
					o.destroyDelayFrame,
					o.radius,
					o.coin,
					o.weight,
					o.firePosX,
					o.firePosY,
					o.firePosHeight,
					o.muzzleVelocity,
					o.scatter,
					o.accuracy,
					o.turret == 1,
					o.physics == 1,
					deploy,
					arm2uid,
					o.arm2count,
					tier,
				    o.criticalRatio,
				    o.criticalDamage,
					o.gem,
				    nation);
				}
				catch(System.ArgumentException) { continue; }
			}
			// Returns true even when records were skipped.
			return true;
		}

		public static bool ConvertStrToEnum<T>(string str, out T enm)
		{
			// Enum.Parse also accepts numeric strings, so "999" yields a value with no name;
			// IsDefined rejects that case.
			enm = (T)System.Enum.Parse(typeof(T), str);
			if(!System.Enum.IsDefined(typeof(T), enm)) return false;
			return true;
		}
	}
}
