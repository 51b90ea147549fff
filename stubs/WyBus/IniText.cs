// Stand-in for the maker's WyBus library (Calsaria.WyBus, WyBusCLR.dll), which can't be had.
// IniText: reads the plain "[Section]" / "Key=Value" text of the wyBus.ini file and of a .wyf
// firmware description (lines starting with ';' or '#' are comments). The library (001) references
// this assembly, so its IniFile can't be used here.
using System;
using System.Collections.Generic;
using System.IO;

namespace Calsaria.WyBus
{
	internal class IniSection
	{
		public string Name;
		public readonly Dictionary<string, string> Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public string Get(string key, string defaultValue = null) =>
			Values.TryGetValue(key, out string value) && value.Length > 0 ? value : defaultValue;
	}

	internal static class IniText
	{
		/// <summary>The sections in file order; keys before the first section go into one named "".</summary>
		public static List<IniSection> Parse(string text)
		{
			var sections = new List<IniSection>();
			IniSection current = null;
			using (var reader = new StringReader(text ?? ""))
			{
				string line;
				int lineNumber = 0;
				while ((line = reader.ReadLine()) != null)
				{
					lineNumber++;
					line = line.Trim();
					if (line.Length == 0 || line[0] == ';' || line[0] == '#') continue;
					if (line[0] == '[')
					{
						if (!line.EndsWith("]")) throw new FormatException($"line {lineNumber}: section name without ']'");
						current = new IniSection { Name = line.Substring(1, line.Length - 2).Trim() };
						sections.Add(current);
						continue;
					}
					int eq = line.IndexOf('=');
					if (eq <= 0) throw new FormatException($"line {lineNumber}: 'Key=Value' expected");
					if (current == null)
					{
						current = new IniSection { Name = "" };
						sections.Add(current);
					}
					current.Values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
			}
			return sections;
		}
	}
}
