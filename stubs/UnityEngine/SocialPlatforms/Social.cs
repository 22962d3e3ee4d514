// Stand-in for Unity's social API: sign-in while online, a leaderboard and achievements kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ILeaderboard
    {
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static readonly List<(long score, string board)> Scores = new List<(long score, string board)>();
        public static readonly Dictionary<string, double> Progress = new Dictionary<string, double>();

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Scores.Add((score, board));
            Console.WriteLine("[Social] score " + score + " reported to " + board);
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Progress[achievementID] = progress;
            Console.WriteLine("[Social] achievement " + achievementID + " at " + progress + "%");
            callback?.Invoke(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[Social] leaderboard: " + (Scores.Count == 0 ? "no scores" : "best " + Scores.Max(s => s.score)));
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("[Social] achievements: " + (Progress.Count == 0 ? "none" : string.Join(", ", Progress.Select(p => p.Key + " " + p.Value + "%"))));
        }

        public static ILeaderboard CreateLeaderboard()
        {
            return new Leaderboard();
        }

        class Leaderboard : ILeaderboard
        {
        }

        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                bool authenticated = Application.internetReachability != NetworkReachability.NotReachable;
                Console.WriteLine(authenticated ? "[Social] signed in" : "[Social] sign-in failed");
                callback(authenticated);
            }
        }
    }
}
