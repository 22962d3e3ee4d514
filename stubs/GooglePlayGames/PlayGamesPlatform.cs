// Stand-in for Google Play Games: the platform set-up and incremental achievements kept in memory.
using System;
using System.Collections.Generic;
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
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static readonly Dictionary<string, int> Steps = new Dictionary<string, int>();

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            Console.WriteLine("[Social] Play Games platform active");
            return Instance;
        }

        /// <summary>
        /// Steps go to an uncapped count and the callback always gets true; Play Games caps
        /// progress and may report failure.
        /// </summary>
        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            Steps.TryGetValue(achievementID, out int done);
            Steps[achievementID] = done + steps;
            Console.WriteLine("[Social] achievement " + achievementID + " +" + steps + " = " + (done + steps));
            callback?.Invoke(true);
        }
    }
}
