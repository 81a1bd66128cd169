// Stand-in for the game's gate and play servers: the game's own XML tables (the ones the client reads from its patch
// data: CharTable, EquipTable, PetTable, ItemTable, MoneyTable, CashTable, NationTable, ...), read from the Tables
// folder of the settings. Every element with a tid is kept with its attributes, by table, so that prices and
// amounts come from the same data the client shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace GameServer
{
	public class PriceTable
	{
		// table -> rows in file order; a row's element name is kept as the attribute "#element"
		readonly Dictionary<string, List<Dictionary<string, string>>> m_tables =
			new Dictionary<string, List<Dictionary<string, string>>>(StringComparer.OrdinalIgnoreCase);

		public PriceTable(string folder)
		{
			if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
				return;
			foreach (string file in Directory.GetFiles(folder, "*.xml"))
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(file);
				List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
				foreach (XmlNode node in doc.SelectNodes("//*[@tid]"))
				{
					Dictionary<string, string> attrs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					foreach (XmlAttribute a in node.Attributes)
						attrs[a.Name] = a.Value;
					attrs["#element"] = node.Name;
					rows.Add(attrs);
				}
				m_tables[Path.GetFileNameWithoutExtension(file)] = rows;
			}
		}

		/// <summary>The attributes of the first row with the tid in the table (of that element, when given), or null.</summary>
		public Dictionary<string, string> Row(string table, string tid, string element = null)
		{
			if (tid == null || !m_tables.TryGetValue(table, out var rows))
				return null;
			foreach (Dictionary<string, string> row in rows)
			{
				if (string.Compare(row["tid"], tid, true) == 0 && (element == null || row["#element"] == element))
					return row;
			}
			return null;
		}

		/// <summary>An integer attribute of a row; 0 when it is not there.</summary>
		public static int Int(Dictionary<string, string> row, string name)
		{
			if (row == null || !row.TryGetValue(name, out string value))
				return 0;
			int.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int result);
			return result;
		}

		/// <summary>The first tid of a table (the game's first character, for a new account), or null.</summary>
		public string FirstTid(string table)
		{
			if (!m_tables.TryGetValue(table, out var rows) || rows.Count == 0)
				return null;
			return rows[0]["tid"];
		}

		/// <summary>The rows of a table in the order of the file (none when the table is not there).</summary>
		public List<Dictionary<string, string>> Rows(string table)
		{
			List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
			if (m_tables.TryGetValue(table, out var rows))
				list.AddRange(rows);
			return list;
		}

		public bool Has(string table)
		{
			return m_tables.ContainsKey(table);
		}
	}
}
