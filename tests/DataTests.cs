/*
 * Checks the shipped balance data and the binary formats. Stat.LoadData must give props for each
 * UID, with deploy and second-arm references that resolve. stat.Stats and stage.StageData must
 * write back what they read. An unknown unit name drops its record, and an unknown deploy name is
 * cleared while the rest still load.
 */
using System.IO;
using game;
using Xunit;

public class DataTests
{
	[Fact]
	public void ShippedStatsGivePropsForEveryUnitABattleCreates()
	{
		Assert.True(Stat.LoadData(RecordingFactory.Balance()));
		// Every UID strictly between the None and Size bounds of the enum.
		for(UID uid = UID.None + 1; uid < UID.Size; ++uid)
		{
			Props props = Stat.Get(uid);
			Assert.NotNull(props);
			Assert.Equal(uid, props._uid);
			if(props._deploy != UID.None) Assert.NotNull(Stat.Get(props._deploy));
			if(props._arm2uid != UID.None) Assert.NotNull(Stat.Get(props._arm2uid));
		}
		Assert.Equal(NATION.GER, Stat.Get(UID.G_Tiger)._nation);
		Assert.True(Stat.Get(UID.U_Sherman)._turret);
	}

	[Fact]
	public void StatsPackThenUnpackGivesTheSameRecords()
	{
		stat.Stats stats = new stat.Stats();
		stats.Unpack(new BinaryReader(new MemoryStream(RecordingFactory.Balance())));
		MemoryStream ms = new MemoryStream();
		stats.Pack(new BinaryWriter(ms));
		stat.Stats again = new stat.Stats();
		again.Unpack(new BinaryReader(new MemoryStream(ms.ToArray())));

		// Byte for byte equal to the source, so Pack writes back exactly what Unpack read.
		Assert.Equal(RecordingFactory.Balance(), ms.ToArray());
		Assert.Equal(stats.stats.Count, again.stats.Count);
		Assert.Equal("U_Rifle", again.stats[0].uid);
		Assert.Equal(stats.stats[5].deploy, again.stats[5].deploy);
	}

	[Fact]
	public void UnknownUidNamesAreSkippedAndOthersStillLoad()
	{
		stat.Stats stats = new stat.Stats();
		stats.Unpack(new BinaryReader(new MemoryStream(RecordingFactory.Balance())));
		// Record 0 is U_Rifle, as the round-trip test shows, so U_Rifle should go missing; record
		// 1's bad deploy should read as UID.None.
		stats.stats[0].uid = "NoSuchUnit";
		stats.stats[1].deploy = "NoSuchShot";
		MemoryStream ms = new MemoryStream();
		stats.Pack(new BinaryWriter(ms));

		try
		{
			Assert.True(Stat.LoadData(ms.ToArray()));
			Assert.Null(Stat.Get(UID.U_Rifle));
			Assert.Equal(UID.None, Stat.Get(UID.U_SMG)._deploy);
		}
		finally
		{
			// Reloads the shipped data even after a failure, since Stat is shared with the other
			// tests.
			Stat.LoadData(RecordingFactory.Balance());
		}
	}

	[Fact]
	public void StagePackThenUnpackGivesTheSameStage()
	{
		stage.StageData data = new stage.StageData { no = 3, nation = (int)NATION.GER, salary = 500 };
		data.unitInfos.Add(new stage.UnitInfo { uid = (int)UID.G_Rifle, x = -1200, y = 2500 });
		data.unitInfos.Add(new stage.UnitInfo { uid = (int)UID.U_Sherman, x = 300, y = -2000 });
		MemoryStream ms = new MemoryStream();
		data.Pack(new BinaryWriter(ms));
		stage.StageData again = new stage.StageData();
		again.Unpack(new BinaryReader(new MemoryStream(ms.ToArray())));

		Assert.Equal(3, again.no);
		Assert.Equal((int)NATION.GER, again.nation);
		Assert.Equal(500, again.salary);
		Assert.Equal(2, again.unitInfos.Count);
		Assert.Equal((int)UID.U_Sherman, again.unitInfos[1].uid);
		Assert.Equal(-2000, again.unitInfos[1].y);
	}
}
