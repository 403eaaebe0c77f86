/*
 * Stores the unit stat table in a binary format. Each Stat writes its fields in declaration order,
 * with each string as an Int32 byte count followed by UTF-8 bytes and each number as an Int32.
 * Unpack reads them back in the same sequence, and Stats wraps the list with an Int32 count. A
 * field added, removed or moved in one method but not the other shifts every later value.
 */
namespace stat
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Six fields are strings (uid, type, attackType, deploy, arm2uid, tier) and the other 27 are
    /// Int32. A record is therefore 24 bytes of length prefixes plus 108 bytes of numbers, plus the
    /// string bytes.
    /// </summary>
    public class Stat
    {
        public string uid;
        public string type;
        public string attackType;
        public int width;
        public int hp;
        public int damage;
        public int speed;
        public int rotateSpeed;
        public int minRange;
        public int maxRange;
        public int attackCoolFrame;
        public int attackStartFrame;
        public int multiFireCoolFrame;
        public int multiFireSize;
        public int destroyDelayFrame;
        public int radius;
        public int coin;
        public int weight;
        public int firePosX;
        public int firePosY;
        public int firePosHeight;
        public int muzzleVelocity;
        public int scatter;
        public int accuracy;
        public int turret;
        public int physics;
        public string deploy;
        public string arm2uid;
        public int arm2count;
        public string tier;
        public int criticalRatio;
        public int criticalDamage;
        public int gem;

        public void Pack(BinaryWriter writer)
        {
            // Every string field must be non-null before Pack, because Encoding.GetBytes throws on
            // null; an empty string writes a length of 0.
            byte[] uidBytes = Encoding.UTF8.GetBytes(uid);
            // An explicit Int32 byte count is written instead of BinaryWriter.Write(string), whose
            // 7-bit length prefix would not match the ReadInt32 in Unpack. The count is in bytes,
            // not characters: "T34" writes 3, and a character taking two UTF-8 bytes counts as 2.
            writer.Write(uidBytes.Length);
            writer.Write(uidBytes);
            byte[] typeBytes = Encoding.UTF8.GetBytes(type);
            writer.Write(typeBytes.Length);
            writer.Write(typeBytes);
            byte[] attackTypeBytes = Encoding.UTF8.GetBytes(attackType);
            writer.Write(attackTypeBytes.Length);
            writer.Write(attackTypeBytes);
            // These 23 integers, from width to physics, take 92 bytes between attackType and
            // deploy.
            writer.Write(width);
            writer.Write(hp);
            writer.Write(damage);
            writer.Write(speed);
            writer.Write(rotateSpeed);
            writer.Write(minRange);
            writer.Write(maxRange);
            writer.Write(attackCoolFrame);
            writer.Write(attackStartFrame);
            writer.Write(multiFireCoolFrame);
            writer.Write(multiFireSize);
            writer.Write(destroyDelayFrame);
            writer.Write(radius);
            writer.Write(coin);
            writer.Write(weight);
            writer.Write(firePosX);
            writer.Write(firePosY);
            writer.Write(firePosHeight);
            writer.Write(muzzleVelocity);
            writer.Write(scatter);
            writer.Write(accuracy);
            writer.Write(turret);
            writer.Write(physics);
            byte[] deployBytes = Encoding.UTF8.GetBytes(deploy);
            writer.Write(deployBytes.Length);
            writer.Write(deployBytes);
            byte[] arm2uidBytes = Encoding.UTF8.GetBytes(arm2uid);
            writer.Write(arm2uidBytes.Length);
            writer.Write(arm2uidBytes);
            // arm2count sits between the arm2uid and tier strings, and Unpack must read it in that
            // same place.
            writer.Write(arm2count);
            byte[] tierBytes = Encoding.UTF8.GetBytes(tier);
            writer.Write(tierBytes.Length);
            writer.Write(tierBytes);
            writer.Write(criticalRatio);
            writer.Write(criticalDamage);
            writer.Write(gem);
        }

        public void Unpack(BinaryReader reader)
        {
            // The length is read before the bytes because the inner call is evaluated first. At
            // the end of the stream ReadInt32 throws, while ReadBytes returns a shorter array
            // without throwing.
            this.uid = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
            this.type = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
            this.attackType = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
            this.width = reader.ReadInt32();
            this.hp = reader.ReadInt32();
            this.damage = reader.ReadInt32();
            this.speed = reader.ReadInt32();
            this.rotateSpeed = reader.ReadInt32();
            this.minRange = reader.ReadInt32();
            this.maxRange = reader.ReadInt32();
            this.attackCoolFrame = reader.ReadInt32();
            this.attackStartFrame = reader.ReadInt32();
            this.multiFireCoolFrame = reader.ReadInt32();
            this.multiFireSize = reader.ReadInt32();
            this.destroyDelayFrame = reader.ReadInt32();
            this.radius = reader.ReadInt32();
            this.coin = reader.ReadInt32();
            this.weight = reader.ReadInt32();
            this.firePosX = reader.ReadInt32();
            this.firePosY = reader.ReadInt32();
            this.firePosHeight = reader.ReadInt32();
            this.muzzleVelocity = reader.ReadInt32();
            this.scatter = reader.ReadInt32();
            this.accuracy = reader.ReadInt32();
            this.turret = reader.ReadInt32();
            this.physics = reader.ReadInt32();
            this.deploy = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
            this.arm2uid = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
            this.arm2count = reader.ReadInt32();
            this.tier = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
            this.criticalRatio = reader.ReadInt32();
            this.criticalDamage = reader.ReadInt32();
            this.gem = reader.ReadInt32();
        }
    }

    public class Stats
    {
        public List<Stat> stats = new List<Stat>();

        public void Pack(BinaryWriter writer)
        {
            // write stats
            writer.Write(stats.Count);
            for (int i = 0; i < stats.Count; ++i)
            {
                stats[i].Pack(writer);
            }
        }

        public void Unpack(BinaryReader reader)
        {
            // read stats
            int statCount = reader.ReadInt32();
            for (int i = 0; i < statCount; ++i)
            {
                // Each record gets its own new Stat, so list entries never share an instance.
                Stat stat = new Stat();
                stat.Unpack(reader);
                stats.Add(stat);
            }
        }
    }
}
