using System;
using System.IO;
using System.Reflection;

/// <summary>
/// dotnet run --project datapack: packs data/balance.csv into src/Resources/Data/balance.bytes
/// with the project's own stat.Stats.Pack, and data/stages/*.txt into src/Resources/Data/Stage (PackStages).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string root = args.Length > 0 ? args[0] : FindRoot();
		string[] lines = File.ReadAllLines(Path.Combine(root, "data", "balance.csv"));
		string[] columns = lines[0].Split(',');
		stat.Stats stats = new stat.Stats();
		for(int i = 1; i < lines.Length; ++i)
		{
			if(lines[i].Trim().Length == 0) continue;
			string[] values = lines[i].Split(',');
			stat.Stat s = new stat.Stat();
			for(int c = 0; c < columns.Length; ++c)
			{
				FieldInfo field = typeof(stat.Stat).GetField(columns[c]);
				field.SetValue(s, field.FieldType == typeof(int) ? (object)int.Parse(values[c]) : values[c]);
			}
			stats.stats.Add(s);
		}
		Write(Path.Combine(root, "src", "Resources", "Data", "balance.bytes"), stats.Pack);
		Console.WriteLine("balance: " + stats.stats.Count + " records");
		PackStages(root);
	}

	/// <summary>
	/// data/stages/LEVEL.txt into src/Resources/Data/Stage/LEVEL.bytes with stage.StageData.Pack: a
	/// line "nation NAME" (the enemy's), then one unit a line "UID x y" in map coordinates (y < 0 is
	/// DOWN's half).
	/// </summary>
	static void PackStages(string root)
	{
		string[] paths = Directory.GetFiles(Path.Combine(root, "data", "stages"), "*.txt");
		foreach(string path in paths)
		{
			stage.StageData data = new stage.StageData();
			data.no = int.Parse(Path.GetFileNameWithoutExtension(path));
			foreach(string line in File.ReadAllLines(path))
			{
				string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if(w.Length == 0) continue;
				if(w[0] == "nation") data.nation = (int)Enum.Parse<game.NATION>(w[1]);
				else data.unitInfos.Add(new stage.UnitInfo { uid = (int)Enum.Parse<game.UID>(w[0]), x = int.Parse(w[1]), y = int.Parse(w[2]) });
			}
			Write(Path.Combine(root, "src", "Resources", "Data", "Stage", data.no + ".bytes"), data.Pack);
		}
		Console.WriteLine("stages: " + paths.Length);
	}

	static void Write(string path, Action<BinaryWriter> pack)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		using(BinaryWriter writer = new BinaryWriter(File.Create(path)))
		{
			pack(writer);
		}
	}

	static string FindRoot()
	{
		string dir = Directory.GetCurrentDirectory();
		while(!File.Exists(Path.Combine(dir, "Game.slnx"))) dir = Path.GetDirectoryName(dir);
		return dir;
	}
}
