// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): a sign-in service
// and its leaderboards kept in memory, answering callbacks at once. Sign-in succeeds unless a test
// sets refuseSignIn; each board keeps the player's best reported score.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }

    public enum LeaderboardStart { TopScores, PlayerCentered }

    public enum LeaderboardCollection { Public, Social }

    public enum LeaderboardTimeSpan { Daily, Weekly, AllTime }

    public class LeaderboardScoreData
    {
        /// <summary>Null where the player has no entry on the board.</summary>
        public IScore PlayerScore;
    }
}

namespace GooglePlayGames
{
    public class PlayGamesScore : IScore
    {
        public long value { get; set; }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = !PlayGamesPlatform.refuseSignIn;
            callback(authenticated);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance;
        public static bool DebugLogEnabled;

        /// <summary>Set by a test to have the service refuse sign-in.</summary>
        public static bool refuseSignIn;

        Dictionary<string, long> bests = new Dictionary<string, long>();

        public ILocalUser localUser { get; } = new PlayGamesLocalUser();

        /// <summary>
        /// The configuration is ignored here, while the real plug-in builds its client from it.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
            Instance = new PlayGamesPlatform();
        }

        public static void Activate()
        {
            Social.Active = Instance;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated && (!bests.TryGetValue(board, out long best) || best < score))
            {
                bests[board] = score;
            }
            callback(localUser.authenticated);
        }

        public void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            IScore entry = PlayerEntry(leaderboardID);
            callback(entry == null ? new IScore[0] : new[] { entry });
        }

        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            callback(new LeaderboardScoreData { PlayerScore = PlayerEntry(leaderboardId) });
        }

        /// <summary>
        /// Logs the player's own best score instead of opening the leaderboard screen as the real
        /// plug-in does.
        /// </summary>
        public void ShowLeaderboardUI(string leaderboardId)
        {
            IScore entry = PlayerEntry(leaderboardId);
            Debug.Log("Leaderboard " + leaderboardId + ": " + (entry == null ? "no entries" : "you, " + entry.value));
        }

        IScore PlayerEntry(string board)
        {
            return bests.TryGetValue(board, out long best) ? new PlayGamesScore { value = best } : null;
        }
    }
}
