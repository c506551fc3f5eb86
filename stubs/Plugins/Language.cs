// Stands in for the localization kit: the current language's strings, read from Resources/Languages/<code> (KEY=text lines).
using System.Collections.Generic;
using UnityEngine;

public enum LanguageCode
{
	EN,
	MK
}

public static class Language
{
	static Dictionary<string, string> m_strings = new Dictionary<string, string>();
	static string m_loaded;

	// the key's text in the current language, or the key itself when the language has none
	public static string Get(string key)
	{
		string code = PlayerPrefs.GetString("language", "EN");
		if (code != m_loaded)
		{
			Load(code);
		}
		string text;
		return key != null && m_strings.TryGetValue(key, out text) ? text : key;
	}

	// the choice is kept in PlayerPrefs, so the next start uses it
	public static void SwitchLanguage(LanguageCode code)
	{
		PlayerPrefs.SetString("language", code.ToString());
		Load(code.ToString());
	}

	static void Load(string code)
	{
		m_loaded = code;
		m_strings.Clear();
		TextAsset txt = Resources.Load("Languages/" + code) as TextAsset;
		if (txt == null)
		{
			Debug.LogWarning("No strings for language " + code);
			return;
		}
		foreach (string line in txt.text.Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq > 0)
			{
				m_strings[line.Substring(0, eq)] = line.Substring(eq + 1).TrimEnd('\r');
			}
		}
	}
}
