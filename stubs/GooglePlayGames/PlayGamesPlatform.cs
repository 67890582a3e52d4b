// Stand-in for the Google Play Games plugin: sign-in and leaderboards. No Play Games service is
// reached: sign-in succeeds, and each board keeps the scores reported to it for the run.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

        static PlayGamesPlatform()
        {
            Host.Resetting += boards.Clear;
        }

        /// <summary>Makes Play Games the platform that the Social calls go to.</summary>
        public static PlayGamesPlatform Activate()
        {
            var platform = new PlayGamesPlatform();
            Social.Active = platform;
            return platform;
        }

        public ILocalUser localUser { get { return this; } }

        public void Authenticate(Action<bool> callback)
        {
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!boards.ContainsKey(board)) boards[board] = new List<long>();
            boards[board].Add(score);
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards:" + (boards.Count == 0 ? " no scores yet" : ""));
            foreach (var board in boards)
                Debug.Log("  " + board.Key + ": " + string.Join(", ", board.Value));
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public interface OnStateLoadedListener { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class TurnBasedMatch { }
    public class Invitation { }
}
