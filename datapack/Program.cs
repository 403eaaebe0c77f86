using System;
using System.IO;
using System.Reflection;

/// <summary>
/// dotnet run --project datapack: packs data/balance.csv into src/Resources/Data/balance.bytes
/// with the project's own stat.Stats.Pack.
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
