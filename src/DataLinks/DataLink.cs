using UnityEngine;

namespace DataLinks
{
    /// <summary>
    /// Online services over the engine's Social API: sign-in, leaderboards and the connection state.
    /// </summary>
    public class DataLink
    {
        public static DataLinkLeaderboards leaderboards = new DataLinkLeaderboards();

        /// <summary>
        /// Called once the sign-in Initialize started is over.
        /// </summary>
        protected static BaseDelegate onInitialized;

        /// <summary>
        /// Read live on every call, so callers can poll it.
        /// </summary>
        public static bool internetActive
        {
            get { return Application.internetReachability != NetworkReachability.NotReachable; }
        }

        /// <summary>
        /// Signs the local user in unless already signed in, then calls onDone; it is called
        /// whether the sign-in succeeded or not, so the caller always goes on.
        /// </summary>
        public static void Initialize(BaseDelegate onDone)
        {
            if (Social.localUser.authenticated)
            {
                onDone();
            }
            else
            {
                onInitialized = onDone;
                Social.localUser.Authenticate(AuthenticateDone);
            }
        }

        protected static void AuthenticateDone(bool success)
        {
            onInitialized();
        }
    }
}
