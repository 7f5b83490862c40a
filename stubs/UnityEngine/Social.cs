// Stand-in for the Unity engine's Social API (UnityEngine), the platform sign-in: the user comes from $GAME_SIGNED_IN_USER ("id" or "id:name").
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity's IUserProfile also has isFriend, state and image, and its ILocalUser adds friends,
    /// underage and LoadFriends; these interfaces keep only the name, id, Authenticate and
    /// authenticated.
    /// </summary>
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        sealed class LocalUser : ILocalUser
        {
            public string userName { get; private set; } = "";
            public string id { get; private set; } = "";
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                string user = Environment.GetEnvironmentVariable("GAME_SIGNED_IN_USER");
                authenticated = !string.IsNullOrEmpty(user);
                if (authenticated)
                {
                    int colon = user.IndexOf(':');
                    id = colon < 0 ? user : user.Substring(0, colon);
                    userName = colon < 0 ? user : user.Substring(colon + 1);
                }
                else id = userName = "";
                if (callback != null) callback(authenticated);
            }
        }

        static LocalUser s_LocalUser = new LocalUser();

        public static ILocalUser localUser { get { return s_LocalUser; } }

        internal static void Reset() { s_LocalUser = new LocalUser(); }
    }
}
