using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

// Localized text. Only English exists: Resources/strings_en.json, a flat JSON object.
public static class L
{
	private static Dictionary<string, string> s_Strings;

	// The args format the key (L.Get("HeroSkinName_{0}", 3) -> "HeroSkinName_3"), then the key is
	// looked up. A missing key returns the (formatted) key.
	public static string Get(string key, params object[] args)
	{
		if (args.Length > 0)
		{
			key = string.Format(key, args);
		}
		string text;
		return LoadStrings().TryGetValue(key, out text) ? text : key;
	}

	private static Dictionary<string, string> LoadStrings()
	{
		if (s_Strings == null)
		{
			s_Strings = JsonConvert.DeserializeObject<Dictionary<string, string>>(Resources.Load<TextAsset>("strings_en").text);
		}
		return s_Strings;
	}
}
