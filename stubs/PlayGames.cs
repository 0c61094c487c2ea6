// Stand-in for Google Play Games and Unity's Social API: signing in succeeds once the platform is
// activated; reports and the lists are printed. No real sign-in service.
using System;

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    /// <summary>
    /// Unlike the real platform, this stub's activation only sets a flag that
    /// LocalUser.Authenticate reads.
    /// </summary>
    public class PlayGamesPlatform
    {
        internal static bool activated;
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            activated = true;
            return Instance;
        }

        /// <summary>
        /// The configuration is ignored by this stub. The real InitializeInstance applies it to the
        /// Play Games client.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            Console.WriteLine("Play Games: achievement " + achievementID + " incremented by " + steps);
            callback(UnityEngine.Social.localUser.authenticated);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder RequestEmail() => this;
            public Builder RequestServerAuthCode(bool forceRefresh) => this;
            public Builder RequestIdToken() => this;
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated { get; internal set; }

        /// <summary>Signs in once Play Games is activated, and answers false before.</summary>
        public void Authenticate(Action<bool> callback)
        {
            // Sign-in succeeds exactly when Activate has run, and no sign-in service is contacted.
            authenticated = GooglePlayGames.PlayGamesPlatform.activated;
            Console.WriteLine("Play Games: sign-in " + (authenticated ? "succeeded" : "failed"));
            callback(authenticated);
        }
    }

    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("Play Games: achievement " + achievementID + " at " + progress + "%");
            callback(localUser.authenticated);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Play Games: score " + score + " to " + board);
            callback(localUser.authenticated);
        }

        public static void ShowAchievementsUI() => Console.WriteLine("Play Games: showing the achievements");
        public static void ShowLeaderboardUI() => Console.WriteLine("Play Games: showing the leaderboard");
    }
}
