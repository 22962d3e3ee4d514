/*
 * Sets up Google Play Games on Start, signs the player in, and tracks the sign-in result in a
 * static flag. That flag decides whether the leaderboard UI opens at once or only after a new
 * sign-in attempt. Achievements and scores are reported through the Social API, which Activate
 * points at Play Games, so Start has to run before the static calls reach Play Games.
 */
using UnityEngine;

using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GooglePlayManager : MonoBehaviour
{
    #region Variables Leaderboards
    /// <summary>
    /// Set only from sign-in callbacks; it stays false until one reports success.
    /// </summary>
    static bool signedIn = false;
    private static string leaderboardID = "YOUR_LEADERBOARD_ID";
    #endregion

    void Start()
    {
        
        // Cleared at every Start, so the flag reflects only the sign-in begun below.
        signedIn = false;
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        // Makes Play Games the active Social platform, so the Social calls in this class go to it.
        PlayGamesPlatform.Activate();
        SignIn();

        Social.CreateLeaderboard();
    }



    #region Leaderboards
    public static void SignIn()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            HasSignedIn(success);
        });
    }

    static void HasSignedIn(bool success)
    {
        if (success)
        {
            Debug.LogWarning(" Authentification réussie leaderboard");
        }
        else
        {
            Debug.LogWarning("Authentification ratée leaderboard");
        }
        // The flag is stored after logging; a failed attempt also resets it to false.
        signedIn = success;
    }
    #endregion

    #region Achievements
    public static void UnlockAchievement(string id)
    {
        // 100.0 reports the achievement as fully complete; the result in the callback is ignored.
        Social.ReportProgress(id, 100.0f, (bool success) => {
        });
    }

    public static void IncrementAchievement(string id, int stepsToIncrement)
    {
        // The step count is sent to Play Games as given; failures are not reported back.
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
            // Logs on every callback, whether or not success is true.
            Debug.Log(" Bien envoyé le score " + score);
        });
    }

    public static void ShowLeaderboardUI()
    {
        // If the player is not signed in, this authenticates first, and the callback shows the UI
        // only when sign-in succeeds.
        if(signedIn)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                HasSignedInBeforeLeaderboard(success);
            });
        }

    }

    static void HasSignedInBeforeLeaderboard(bool success)
    {
        // The flag is set before the call to ShowLeaderboardUI, so that call takes the show branch
        // and does not loop back into authentication.
        signedIn = success;
        if (success)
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
