/*
 * Holds the loaded language's texts, English from Awake on; each load replaces the whole
 * dictionary, and a key not found comes back as itself.
 */
using System.Collections.Generic;
using UnityEngine;

// Language files are text assets of KEY=text lines
public class LocalizationManager : MonoBehaviour
{
	public static LocalizationManager Ins;

	private Dictionary<string, string> localizedText = new Dictionary<string, string>();

	void Awake()
	{
		Ins = this;
		LoadLocalizedText(LocKeys.SC_LOC_EN);
	}

	public void LoadLocalizedText(string _fileName)
	{
		TextAsset _file = Resources.Load<TextAsset>(_fileName);
		localizedText = new Dictionary<string, string>();

		foreach (string _line in _file.text.Split('\n'))
		{
			int _sep = _line.IndexOf('=');
			// Splits at the first '=' and skips lines that have none or start with one; a repeated
			// key keeps its last text.
			if (_sep > 0)
			{
				localizedText[_line.Substring(0, _sep).Trim()] = _line.Substring(_sep + 1).TrimEnd('\r');
			}
		}
	}

	public string GetLocalizedValue(string _key)
	{
		string _value;
		if (localizedText.TryGetValue(_key, out _value))
		{
			return _value;
		}
		return _key;
	}
}
