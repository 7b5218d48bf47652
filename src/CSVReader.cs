/*
 * Turns a CSV text asset into a list of rows, each a dictionary from trimmed header name to cell
 * value; blank lines are skipped, and a row with fewer cells than the header simply lacks the
 * later keys.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Reads a comma separated table from Resources: a header line, then one row a line
public class CSVReader
{
	public static List<Dictionary<string, object>> Read(string _file)
	{
		List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
		TextAsset data = Resources.Load<TextAsset>(_file);
		string[] lines = data.text.Replace("\r", "").Split('\n');
		string[] header = lines[0].Split(',');

		for (int i = 1; i < lines.Length; i++)
		{
			if (lines[i].Trim() == "")
				continue;

			string[] values = lines[i].Split(',');
			Dictionary<string, object> entry = new Dictionary<string, object>();
			for (int j = 0; j < header.Length && j < values.Length; j++)
			{
				string value = values[j].Trim();
				int n;
				float f;
				// Int is tried first, so "3" stays an int and "3.5" becomes a float; anything else
				// is kept as trimmed text.
				if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
					entry[header[j].Trim()] = n;
				else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
					entry[header[j].Trim()] = f;
				else
					entry[header[j].Trim()] = value;
			}
			list.Add(entry);
		}
		return list;
	}
}
