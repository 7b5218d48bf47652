// Stands in for the Google Sheets For Unity client (CloudConnectorCore, GSFUJsonHelper): a table request is answered
// with the table of that name from the Resources folder (a CSV with a header row), as JSON, to the listeners.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;
using UnityEngine;

public static class CloudConnectorCore
{
	public enum QueryType { getTable }

	// Listeners get the query, the table names and one JSON array of row objects per table.
	public static event Action<QueryType, List<string>, List<string>> processedResponseCallback;

	public static void GetTable (string tableTypeName, bool runtime)
	{
		TextAsset csv = Resources.Load<TextAsset> (tableTypeName);
		if (csv == null) {
			Host.Out.WriteLine ("Cloud: no table " + tableTypeName);
			return;
		}
		string[] lines = csv.text.Replace ("\r", "").Split ('\n');
		string[] header = lines [0].Split (',');
		StringBuilder json = new StringBuilder ("[");
		for (int i = 1; i < lines.Length; i++) {
			if (lines [i].Trim () == "") continue;
			string[] cells = lines [i].Split (',');
			json.Append (json.Length > 1 ? ",{" : "{");
			bool first = true;
			for (int c = 0; c < header.Length && c < cells.Length; c++) {
				string v = cells [c].Trim ();
				if (v == "") continue;
				long n;
				bool number = long.TryParse (v, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out n);
				json.Append (first ? "" : ",").Append (JsonSerializer.Serialize (header [c].Trim ())).Append (':');
				json.Append (number ? n.ToString (CultureInfo.InvariantCulture) : JsonSerializer.Serialize (v));
				first = false;
			}
			json.Append ('}');
		}
		json.Append (']');
		Host.Out.WriteLine ("Cloud: table " + tableTypeName + " sent");
		if (processedResponseCallback != null)
			processedResponseCallback (QueryType.getTable, new List<string> { tableTypeName }, new List<string> { json.ToString () });
	}

	public static void HostReset ()
	{
		processedResponseCallback = null;
	}
}

public static class GSFUJsonHelper
{
	public static T[] JsonArray<T> (string json)
	{
		return JsonSerializer.Deserialize<T[]> (json, new JsonSerializerOptions { IncludeFields = true });
	}
}
