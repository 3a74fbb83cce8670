using UnityEngine;

namespace DataLinks
{
    /// <summary>
    /// Online services over the engine's Social API: sign-in, leaderboards and the connection state.
    /// </summary>
    public static class DataLink
    {
        public static readonly DataLinkLeaderboards leaderboards = new DataLinkLeaderboards();

        /// <summary>
        /// Read live on every call, so callers can poll it.
        /// </summary>
        public static bool internetActive
        {
            get { return Application.internetReachability != NetworkReachability.NotReachable; }
        }

        /// <summary>
        /// Signs the local user in unless already signed in, then calls onInitialized; it is called
        /// whether the sign-in succeeded or not, so the caller always goes on.
        /// </summary>
        public static void Initialize(BaseDelegate onInitialized)
        {
            if (Social.localUser.authenticated)
            {
                onInitialized();
            }
            else
            {
                Social.localUser.Authenticate(success => onInitialized());
            }
        }
    }
}
