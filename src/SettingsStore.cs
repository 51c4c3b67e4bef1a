/*
 * Loads all name=value lines once, when constructed. Get answers from memory, and every Set
 * rewrites the whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Named settings kept between runs in a plain file of name=value lines in the user's
/// application data folder.
/// </summary>
internal class SettingsStore
{
    internal static string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Talritix", "settings.txt");

    private readonly Dictionary<string, string> _settings = new Dictionary<string, string>();

    public SettingsStore()
    {
        if (!File.Exists(FilePath))
            return;

        foreach (string line in File.ReadAllLines(FilePath))
        {
            // Each line is split at its first '=', so values may contain '='. For example,
            // "path=a=b" gives the name "path" and the value "a=b". Lines with no '=' or starting
            // with '=' are skipped, and when a name repeats, the later line wins.
            int index = line.IndexOf('=');

            if (index > 0)
                _settings[line.Substring(0, index)] = line.Substring(index + 1);
        }
    }

    public string Get(string name, string defaultValue)
    {
        return _settings.TryGetValue(name, out string value) ? value : defaultValue;
    }

    public void Set(string name, string value)
    {
        _settings[name] = value;

        Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
        File.WriteAllLines(FilePath, _settings.Select(t => t.Key + "=" + t.Value));
    }
}
