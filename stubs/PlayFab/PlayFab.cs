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

    public enum PlayFabErrorCode
    {
        InvalidParams,
        AccountNotFound,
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

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            if (string.IsNullOrEmpty(request.CustomId))
            {
                Fail(errorCallback, PlayFabErrorCode.InvalidParams, "CustomId is required");
                return;
            }
            Dictionary<string, Account> accounts = ReadAccounts();
            Account account;
            bool created = false;
            if (!accounts.TryGetValue(request.CustomId, out account))
            {
                if (!request.CreateAccount)
                {
                    Fail(errorCallback, PlayFabErrorCode.AccountNotFound, "User not found");
                    return;
                }
                account = new Account { PlayFabId = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant() };
                accounts[request.CustomId] = account;
                WriteJson("accounts.json", accounts);
                created = true;
            }
            s_LoggedInPlayFabId = account.PlayFabId;

            var result = new LoginResult
            {
                PlayFabId = account.PlayFabId,
                NewlyCreated = created
            };
            if (request.InfoRequestParameters != null && request.InfoRequestParameters.GetUserAccountInfo)
            {
                result.InfoResultPayload = new GetPlayerCombinedInfoResultPayload
                {
                    AccountInfo = new UserAccountInfo { TitleInfo = new UserTitleInfo { DisplayName = account.DisplayName } }
                };
            }
            if (resultCallback != null)
            {
                resultCallback(result);
            }
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            if (!CheckLoggedIn(errorCallback))
            {
                return;
            }
            Dictionary<string, Account> accounts = ReadAccounts();
            foreach (Account account in accounts.Values)
            {
                if (account.PlayFabId == s_LoggedInPlayFabId)
                {
                    account.DisplayName = request.DisplayName;
                }
            }
            WriteJson("accounts.json", accounts);
            if (resultCallback != null)
            {
                resultCallback(new UpdateUserTitleDisplayNameResult { DisplayName = request.DisplayName });
            }
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            if (!CheckLoggedIn(errorCallback))
            {
                return;
            }
            string playFabId = string.IsNullOrEmpty(request.PlayFabId) ? s_LoggedInPlayFabId : request.PlayFabId;
            bool known = false;
            foreach (Account account in ReadAccounts().Values)
            {
                known |= account.PlayFabId == playFabId;
            }
            if (!known)
            {
                Fail(errorCallback, PlayFabErrorCode.AccountNotFound, "No player with PlayFabId " + playFabId);
                return;
            }
            Dictionary<string, UserDataRecord> stored = ReadUserData(playFabId);
            var data = new Dictionary<string, UserDataRecord>();
            foreach (KeyValuePair<string, UserDataRecord> pair in stored)
            {
                if (request.Keys == null || request.Keys.Contains(pair.Key))
                {
                    data[pair.Key] = pair.Value;
                }
            }
            if (resultCallback != null)
            {
                resultCallback(new GetUserDataResult { Data = data });
            }
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            if (!CheckLoggedIn(errorCallback))
            {
                return;
            }
            Dictionary<string, UserDataRecord> stored = ReadUserData(s_LoggedInPlayFabId);
            if (request.Data != null)
            {
                foreach (KeyValuePair<string, string> pair in request.Data)
                {
                    if (pair.Value == null)
                    {
                        stored.Remove(pair.Key);
                    }
                    else
                    {
                        stored[pair.Key] = new UserDataRecord { Value = pair.Value, LastUpdated = DateTime.UtcNow };
                    }
                }
            }
            WriteJson(s_LoggedInPlayFabId + ".json", stored);
            if (resultCallback != null)
            {
                resultCallback(new UpdateUserDataResult());
            }
        }

        private static bool CheckLoggedIn(Action<PlayFabError> errorCallback)
        {
            if (s_LoggedInPlayFabId != null)
            {
                return true;
            }
            Fail(errorCallback, PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
            return false;
        }

        private static void Fail(Action<PlayFabError> errorCallback, PlayFabErrorCode code, string message)
        {
            if (errorCallback != null)
            {
                errorCallback(new PlayFabError { Error = code, ErrorMessage = message });
            }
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
        public DateTime LastUpdated { get; set; }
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
        public string DisplayName;
    }
}
