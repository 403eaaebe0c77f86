/*
 * Stores stage definitions in a fixed binary layout of little-endian 32-bit integers. StageData
 * writes its number, nation and salary, then a unit count, then each UnitInfo's uid, x and y.
 * Unpack reads them back in the same order, so the two methods must change together.
 */
namespace stage
{
    using System.Collections.Generic;
    using System.IO;

    public class UnitInfo
    {
        public int uid;
        public int x;
        public int y;

        /// <summary>
        /// Each unit takes 12 bytes as three Int32 values. For example, a stage with 2 units is 16
        /// + 24 = 40 bytes.
        /// </summary>
        public void Pack(BinaryWriter writer)
        {
            writer.Write(uid);
            writer.Write(x);
            writer.Write(y);
        }

        public void Unpack(BinaryReader reader)
        {
            this.uid = reader.ReadInt32();
            this.x = reader.ReadInt32();
            this.y = reader.ReadInt32();
        }
    }
        
    public class StageData
    {
        public int no;
        public int nation;
        public int salary = 0;
        public List<UnitInfo> unitInfos = new List<UnitInfo>();

        public void Pack(BinaryWriter writer)
        {
            writer.Write(no);
            writer.Write(nation);
            writer.Write(salary);
            writer.Write(unitInfos.Count);
            for (int i = 0; i < unitInfos.Count; ++i)
            {
                unitInfos[i].Pack(writer);
            }
        }

        public void Unpack(BinaryReader reader)
        {
            no = reader.ReadInt32();
            nation = reader.ReadInt32();
            salary = reader.ReadInt32();
            // The count prefix tells Unpack how many 12-byte units follow. The loop appends to
            // unitInfos without clearing it, so unpacking into a used object adds to the units it
            // already has.
            int unitCount = reader.ReadInt32();
            for (int i = 0; i < unitCount; ++i)
            {
                UnitInfo info = new UnitInfo();
                info.Unpack(reader);
                unitInfos.Add(info);
            }
        }
    }
}
