using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// Reads and writes the account and the game save: two JSON files in the data path, and a cloud
/// form (base64 of the gzip-compressed JSON of both) for PlayFab.
/// </summary>
public static class GameSaveManager
{
	private const string ACCOUNT_FILE_NAME = "account.json";
	private const string GAME_SAVE_FILE_NAME = "gamesave.json";

	// The cloud form holds both objects in one JSON document
	private class CloudSaveData
	{
		public DataAccount account;
		public GameSave gameSave;
	}

	// Saves what the engine's serializer would: fields and settable properties, never computed
	// get-only properties (they reach into the defs, e.g. DataHeroSkin.heroSkinDef).
	private class SaveContractResolver : DefaultContractResolver
	{
		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
		{
			JsonProperty property = base.CreateProperty(member, memberSerialization);
			PropertyInfo propertyInfo = member as PropertyInfo;
			if (propertyInfo != null)
			{
				if (propertyInfo.GetSetMethod(true) == null)
					property.Ignored = true;
				else
					property.Writable = true;
			}
			return property;
		}
	}

	private static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
	{
		ContractResolver = new SaveContractResolver(),
		ObjectCreationHandling = ObjectCreationHandling.Replace,
		DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
		Formatting = Formatting.Indented,
	};

	public static string dataPath
	{
		get { return Application.persistentDataPath; }
	}

	private static bool SaveFilesExist()
	{
		return File.Exists(Path.Combine(dataPath, ACCOUNT_FILE_NAME)) && File.Exists(Path.Combine(dataPath, GAME_SAVE_FILE_NAME));
	}

	/// <summary>
	/// False when there are no save files. A file that cannot be read throws.
	/// </summary>
	public static bool Load(out DataAccount dataAccount, out GameSave gameSave)
	{
		dataAccount = null;
		gameSave = null;
		if (!SaveFilesExist())
			return false;

		dataAccount = JsonConvert.DeserializeObject<DataAccount>(File.ReadAllText(Path.Combine(dataPath, ACCOUNT_FILE_NAME)), s_Settings);
		gameSave = JsonConvert.DeserializeObject<GameSave>(File.ReadAllText(Path.Combine(dataPath, GAME_SAVE_FILE_NAME)), s_Settings);
		return true;
	}

	public static void Save(DataAccount dataAccount, GameSave gameSave)
	{
		Directory.CreateDirectory(dataPath);
		File.WriteAllText(Path.Combine(dataPath, ACCOUNT_FILE_NAME), JsonConvert.SerializeObject(dataAccount, s_Settings));
		File.WriteAllText(Path.Combine(dataPath, GAME_SAVE_FILE_NAME), JsonConvert.SerializeObject(gameSave, s_Settings));
	}

	public static string GetSaveDataAsBase64StringCompressed(DataAccount dataAccount, GameSave gameSave)
	{
		CloudSaveData cloudSaveData = new CloudSaveData { account = dataAccount, gameSave = gameSave };
		byte[] jsonBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(cloudSaveData, s_Settings));

		using (MemoryStream output = new MemoryStream())
		{
			using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
			{
				gzip.Write(jsonBytes, 0, jsonBytes.Length);
			}
			return Convert.ToBase64String(output.ToArray());
		}
	}

	/// <summary>
	/// Fills dataAccount and gameSave from the cloud form. Returns false (and leaves them as they
	/// were) when the string is not a valid save.
	/// </summary>
	public static bool ExtractSaveDataFromBase64StringCompressed(string base64String, ref DataAccount dataAccount, ref GameSave gameSave)
	{
		if (string.IsNullOrEmpty(base64String))
			return false;

		try
		{
			string json;
			using (MemoryStream input = new MemoryStream(Convert.FromBase64String(base64String)))
			using (GZipStream gzip = new GZipStream(input, CompressionMode.Decompress))
			using (StreamReader reader = new StreamReader(gzip, Encoding.UTF8))
			{
				json = reader.ReadToEnd();
			}

			CloudSaveData cloudSaveData = JsonConvert.DeserializeObject<CloudSaveData>(json, s_Settings);
			if (cloudSaveData == null || cloudSaveData.account == null || cloudSaveData.gameSave == null)
				return false;

			dataAccount = cloudSaveData.account;
			gameSave = cloudSaveData.gameSave;
			return true;
		}
		catch (Exception e)
		{
			Session.Log("GameSaveManager.ExtractSaveDataFromBase64StringCompressed - invalid save data: {0}", e.Message);
			return false;
		}
	}
}
