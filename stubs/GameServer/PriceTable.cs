// Stand-in for the game's gate and play servers: the game's own XML tables (the ones the client reads from its patch
// data: CharTable, EquipTable, PetTable, ItemTable, MoneyTable, CashTable, NationTable, TeamSkillTable, QuestTable,
// RouletteTable, RankWeekRewardTable, ...), read from the Tables folder of the settings. Every element with attributes
// is kept, in file order, by table, so that prices, amounts and rewards come from the same data the client shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace GameServer
{
	public class PriceTable
	{
		// table -> its elements in file order; an element's name is kept as the attribute "#element"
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
				foreach (XmlNode node in doc.SelectNodes("//*[@*]"))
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

		public bool Has(string table)
		{
			return m_tables.ContainsKey(table);
		}

		/// <summary>The elements of a table (of one element name, when given) in file order; none when it is not there.</summary>
		public List<Dictionary<string, string>> Rows(string table, string element = null)
		{
			List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
			if (m_tables.TryGetValue(table, out var rows))
				list.AddRange(rows.FindAll(row => element == null || row["#element"] == element));
			return list;
		}

		/// <summary>The first element of the table whose attribute has the value (of that element name, when given), or null.</summary>
		public Dictionary<string, string> Find(string table, string attribute, string value, string element = null)
		{
			if (value == null)
				return null;
			foreach (Dictionary<string, string> row in Rows(table, element))
			{
				if (row.TryGetValue(attribute, out string v) && string.Compare(v, value, true) == 0)
					return row;
			}
			return null;
		}

		/// <summary>The first element of the table with the tid (of that element name, when given), or null.</summary>
		public Dictionary<string, string> Row(string table, string tid, string element = null)
		{
			return Find(table, "tid", tid, element);
		}

		/// <summary>An integer attribute of an element; 0 when it is not there.</summary>
		public static int Int(Dictionary<string, string> row, string name)
		{
			if (row == null || !row.TryGetValue(name, out string value))
				return 0;
			int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result);
			return result;
		}

		/// <summary>A text attribute of an element; empty when it is not there.</summary>
		public static string Text(Dictionary<string, string> row, string name)
		{
			return row != null && row.TryGetValue(name, out string value) ? value : string.Empty;
		}

		/// <summary>The tid of the table's first element with one (the game's first character, for a new account), or null.</summary>
		public string FirstTid(string table)
		{
			foreach (Dictionary<string, string> row in Rows(table))
			{
				if (row.ContainsKey("tid"))
					return row["tid"];
			}
			return null;
		}
	}
}
