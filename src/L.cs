using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

// Localized text. Only English exists: Resources/strings_en.json, a flat JSON object.
public static class L
{
	private static Dictionary<string, string> s_Strings;

	// The args format the key (L.Get("HeroSkinName_{0}", 3) -> "HeroSkinName_3") or, when that
	// key does not exist, the text of the raw key. A missing key returns the (formatted) key.
	public static string Get(string key, params object[] args)
	{
		Dictionary<string, string> strings = LoadStrings();
		string text;
		if (args == null || args.Length == 0)
		{
			return strings.TryGetValue(key, out text) ? text : key;
		}

		string formattedKey = SafeFormat(key, args);
		if (strings.TryGetValue(formattedKey, out text))
		{
			return text;
		}
		if (strings.TryGetValue(key, out text))
		{
			return SafeFormat(text, args);
		}
		return formattedKey;
	}

	private static string SafeFormat(string format, object[] args)
	{
		try
		{
			return string.Format(format, args);
		}
		catch (FormatException)
		{
			return format;
		}
	}

	private static Dictionary<string, string> LoadStrings()
	{
		if (s_Strings == null)
		{
			TextAsset strings = Resources.Load<TextAsset>("strings_en");
			s_Strings = strings != null
				? JsonConvert.DeserializeObject<Dictionary<string, string>>(strings.text)
				: new Dictionary<string, string>();
		}
		return s_Strings;
	}
}
