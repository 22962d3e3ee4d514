using UnityEngine;

using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GooglePlayManager : MonoBehaviour
{
    #region Variables Leaderboards
    static bool signedIn = false;
    private static string leaderboardID = "YOUR_LEADERBOARD_ID";
    #endregion

    void Start()
    {
        
        signedIn = false;
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
        SignIn();

        Social.CreateLeaderboard();
    }



    #region Leaderboards
    public static void SignIn()
    {
        Social.localUser.Authenticate((bool obj) =>
        {
            HasSignedIn(obj);
        });
    }

    static void HasSignedIn(bool obj)
    {
        if (obj)
        {
            Debug.LogWarning(" Authentification réussie leaderboard");
        }
        else
        {
            Debug.LogWarning("Authentification ratée leaderboard");
        }
        signedIn = obj;
    }
    #endregion

    #region Achievements
    public static void UnlockAchievement(string id)
    {
        Social.ReportProgress(id, 100.0f, (bool success) => {
        });
    }

    public static void IncrementAchievement(string id, int stepsToIncrement)
    {
        PlayGamesPlatform.Instance.IncrementAchievement(id, stepsToIncrement, (bool success) => {
        });
    }

    public static void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }
    #endregion

    #region LeaderBoard
    public static void AddScoreToLeaderBoard(long score)
    {
        Social.ReportScore(score, leaderboardID, (bool success) => {
            Debug.Log(" Bien envoyé le score " + score);
        });
    }

    public static void ShowLeaderboardUI()
    {
        if(signedIn)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            Social.localUser.Authenticate((bool obj) =>
            {
                HasSignedInBeforeLeaderboard(obj);
            });
        }

    }

    static void HasSignedInBeforeLeaderboard(bool obj)
    {
        signedIn = obj;
        if (obj)
        {
            ShowLeaderboardUI();
        }
        else
        {
            Debug.LogWarning("Failed to log. Please check your connection and try again.");
        }
    }
    #endregion
}
