// Stand-in for the PlayFab SDK (the cloud-save server): the client calls are answered at once from
// a small store of accounts and user data in $PLAYFAB_SERVER_DIR (default: playfab-server/ beside
// Application.persistentDataPath), so a save uploaded from one data path can be downloaded by another.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public static class PlayFabSettings
    {
        public static string TitleId = "";
    }

    // The game reads these codes from errors; the server stand-in answers every call it makes.
    public enum PlayFabErrorCode
    {
        InvalidSessionTicket,
        NotAuthenticated
    }

    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;
    }

    public static class PlayFabClientAPI
    {
        private class Account
        {
            public string PlayFabId { get; set; }
            public string DisplayName { get; set; }
        }

        // The player this client is logged in as; null before login.
        private static string s_LoggedInPlayFabId;

        // Logs in to the account of the custom id, made on first login.
        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Dictionary<string, Account> accounts = ReadAccounts();
            // An unknown custom id always gets a new account here and CreateAccount is ignored,
            // whereas PlayFab returns an error for an unknown id when CreateAccount is false.
            bool created = !accounts.TryGetValue(request.CustomId, out Account account);
            if (created)
            {
                account = new Account { PlayFabId = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant() };
                accounts[request.CustomId] = account;
                WriteJson("accounts.json", accounts);
            }
            s_LoggedInPlayFabId = account.PlayFabId;

            var result = new LoginResult
            {
                PlayFabId = account.PlayFabId,
                NewlyCreated = created
            };
            if (request.InfoRequestParameters.GetUserAccountInfo)
            {
                result.InfoResultPayload = new GetPlayerCombinedInfoResultPayload
                {
                    AccountInfo = new UserAccountInfo { TitleInfo = new UserTitleInfo { DisplayName = account.DisplayName } }
                };
            }
            // The callback runs before this call returns and errorCallback is never used, unlike
            // the SDK, which answers on a later frame after a web request.
            resultCallback(result);
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Dictionary<string, Account> accounts = ReadAccounts();
            foreach (Account account in accounts.Values)
            {
                if (account.PlayFabId == s_LoggedInPlayFabId)
                {
                    // Any display name is stored, without PlayFab's length and uniqueness checks.
                    account.DisplayName = request.DisplayName;
                }
            }
            WriteJson("accounts.json", accounts);
            resultCallback(new UpdateUserTitleDisplayNameResult());
        }

        // The player's stored values of the keys asked for.
        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var data = new Dictionary<string, UserDataRecord>();
            foreach (KeyValuePair<string, UserDataRecord> pair in ReadUserData(request.PlayFabId))
            {
                // Keys must be set here; PlayFab returns every key when Keys is null.
                if (request.Keys.Contains(pair.Key))
                {
                    data[pair.Key] = pair.Value;
                }
            }
            resultCallback(new GetUserDataResult { Data = data });
        }

        // Stores the values for the logged-in player.
        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Dictionary<string, UserDataRecord> stored = ReadUserData(s_LoggedInPlayFabId);
            foreach (KeyValuePair<string, string> pair in request.Data)
            {
                stored[pair.Key] = new UserDataRecord { Value = pair.Value };
            }
            WriteJson(s_LoggedInPlayFabId + ".json", stored);
            resultCallback(new UpdateUserDataResult());
        }

        private static string ServerDir()
        {
            string dir = Environment.GetEnvironmentVariable("PLAYFAB_SERVER_DIR");
            if (string.IsNullOrEmpty(dir))
            {
                string dataPath = Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                dir = Path.Combine(Path.GetDirectoryName(dataPath), "playfab-server");
            }
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static Dictionary<string, Account> ReadAccounts()
        {
            return ReadJson<Dictionary<string, Account>>("accounts.json");
        }

        private static Dictionary<string, UserDataRecord> ReadUserData(string playFabId)
        {
            return ReadJson<Dictionary<string, UserDataRecord>>(playFabId + ".json");
        }

        private static T ReadJson<T>(string fileName) where T : new()
        {
            string path = Path.Combine(ServerDir(), fileName);
            if (!File.Exists(path))
            {
                return new T();
            }
            return JsonSerializer.Deserialize<T>(File.ReadAllText(path));
        }

        private static void WriteJson<T>(string fileName, T value)
        {
            File.WriteAllText(Path.Combine(ServerDir(), fileName), JsonSerializer.Serialize(value, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}

namespace PlayFab.ClientModels
{
    public class GetPlayerCombinedInfoRequestParams
    {
        public bool GetUserAccountInfo;
    }

    public class LoginWithCustomIDRequest
    {
        public string TitleId;
        public string CustomId;
        public bool CreateAccount;
        public GetPlayerCombinedInfoRequestParams InfoRequestParameters;
    }

    public class UserTitleInfo
    {
        public string DisplayName;
    }

    public class UserAccountInfo
    {
        public UserTitleInfo TitleInfo;
    }

    public class GetPlayerCombinedInfoResultPayload
    {
        public UserAccountInfo AccountInfo;
    }

    public class LoginResult
    {
        public string PlayFabId;
        public bool NewlyCreated;
        public GetPlayerCombinedInfoResultPayload InfoResultPayload;
    }

    public class UserDataRecord
    {
        public string Value { get; set; }
    }

    public class GetUserDataRequest
    {
        public string PlayFabId;
        public List<string> Keys;
    }

    public class GetUserDataResult
    {
        public Dictionary<string, UserDataRecord> Data;
    }

    public class UpdateUserDataRequest
    {
        public Dictionary<string, string> Data;
    }

    public class UpdateUserDataResult
    {
    }

    public class UpdateUserTitleDisplayNameRequest
    {
        public string DisplayName;
    }

    public class UpdateUserTitleDisplayNameResult
    {
    }
}
