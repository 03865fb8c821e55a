// Stand-in for the Google Play Games plug-in and Unity's Social API. A sign-in service is not
// rebuilt: this signs a local player in, keeps each board's best reported score and prints a board
// when it is shown.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine
{
    /// <summary>Hands each call on to the active platform.</summary>
    public static class Social
    {
        public static ISocialPlatform Active;
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        readonly Dictionary<string, long> best = new Dictionary<string, long>();
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; internal set; }
        public bool authenticated { get; private set; }
        public ILocalUser localUser => this;

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
        {
            // The configuration argument is ignored here, whereas the plug-in's InitializeInstance
            // sets up its client from it.
            if (Instance == null) Instance = new PlayGamesPlatform();
        }

        /// <summary>Makes this platform Social.Active.</summary>
        public static PlayGamesPlatform Activate()
        {
            InitializeInstance(null);
            Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in here always succeeds at once, whereas the plug-in's Authenticate can call
            // back with false.
            authenticated = true;
            Console.WriteLine("[play games] local player signed in");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated && (!best.TryGetValue(board, out long b) || score > b)) best[board] = score;
            callback(authenticated);
        }

        public void ShowLeaderboardUI(string board)
        {
            best.TryGetValue(board, out long b);
            Console.WriteLine($"[play games] leaderboard {board}: local player {b}");
        }

        public void SignOut()
        {
            authenticated = false;
            Console.WriteLine("[play games] signed out");
        }
    }
}
