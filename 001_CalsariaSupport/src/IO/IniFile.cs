using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Calsaria.Support.IO
{
	/// <summary>
	/// Reads and writes values of an .ini file ([section] and key=value lines).
	/// </summary>
	public class IniFile
	{
		private readonly string _path;

		public IniFile(string path)
		{
			_path = path;
		}

		/// <summary>
		/// Value of key in section, "" when the file, section or key is missing.
		/// </summary>
		public string ReadValue(string section, string key)
		{
			if (!File.Exists(_path)) return "";
			string current = null;
			foreach (string raw in File.ReadAllLines(_path))
			{
				string line = raw.Trim();
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					current = line.Substring(1, line.Length - 2).Trim();
					continue;
				}
				int eq = line.IndexOf('=');
				if (eq > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase)
					&& string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
				{
					return line.Substring(eq + 1).Trim();
				}
			}
			return "";
		}

		/// <summary>
		/// Sets key in section to value, adding the section or key when missing.
		/// </summary>
		public void WriteValue(string section, string key, string value)
		{
			List<string> lines = File.Exists(_path) ? new List<string>(File.ReadAllLines(_path)) : new List<string>();
			string current = null;
			int sectionEnd = -1;
			for (int i = 0; i < lines.Count; i++)
			{
				string line = lines[i].Trim();
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					current = line.Substring(1, line.Length - 2).Trim();
					continue;
				}
				if (!string.Equals(current, section, StringComparison.OrdinalIgnoreCase)) continue;
				sectionEnd = i + 1;
				int eq = line.IndexOf('=');
				if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
				{
					lines[i] = key + "=" + value;
					File.WriteAllLines(_path, lines);
					return;
				}
			}
			if (sectionEnd < 0)
			{
				int header = lines.FindIndex(l => string.Equals(l.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase));
				if (header < 0)
				{
					lines.Add("[" + section + "]");
					sectionEnd = lines.Count;
				}
				else
				{
					sectionEnd = header + 1;
				}
			}
			lines.Insert(sectionEnd, key + "=" + value);
			File.WriteAllLines(_path, lines);
		}
	}
}
