using System;
using System.Collections.Generic;

/// <summary>
/// The language table is tab-separated: a first line "KEY\tEnglish\tKorean", then one key a line
/// with its text in each language.
/// </summary>
public static class Lang
{
    static Dictionary<string, string> _strings = new Dictionary<string, string>();

    public static bool Init(string language, string text)
    {
        _strings.Clear();
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        string[] lines = text.Replace("\r", "").Split('\n');
        int column = Array.IndexOf(lines[0].Split('\t'), language);
        if (column < 1)
        {
            return false;
        }
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].Split('\t');
            if (cells.Length > column)
            {
                _strings[cells[0]] = cells[column];
            }
        }
        return true;
    }

    /// <summary>
    /// A key the table lacks is shown as itself.
    /// </summary>
    public static string Get(string key)
    {
        string value;
        return _strings.TryGetValue(key, out value) ? value : key;
    }
}
