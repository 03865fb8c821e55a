/*
 * Sets up Google Play Games as the social platform when the object starts and signs the local user
 * in. It then offers score reporting, the leaderboard screen and sign-out for the leaderboard
 * named by Leaderboard_ID. Sign-in and score results are only written to the log.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LeaderboardManager : SingletonForScripts<LeaderboardManager>
{
  /// <summary>
  /// Serialized, so it is set in the Inspector; both score reporting and the leaderboard screen
  /// read it.
  /// </summary>
  public string Leaderboard_ID;

     void Start()
    {
        // Keeps the manager alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
        init();
    }

    public void init()
    {

        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();

        GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        // Activate makes Play Games the Social.Active platform, which signin, UpdateScore and the
        // cast in Signout rely on.
        GooglePlayGames.PlayGamesPlatform.Activate();

        signin();

    }

    public void signin()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            // handle success or failure
            if (success)
            {
                Debug.Log("Successfully Signed-in to LeaderBoard");
            }
            else
            {
                Debug.Log("Error Sign-in to LeaderBoard");
            }
        });
    }
    public void UpdateScore(long score)
    {
        Social.ReportScore(score, Leaderboard_ID, (bool success) =>
        {
            // handle success or failure
            if (success)
            {
                Debug.Log("Score" + score + " Updated!!!");
            }
            else
            {
                Debug.Log("Score was not Updated!!!");
            }
        });
    }

    public void ShowLeaderBoard()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(Leaderboard_ID);
    }

    public void Signout()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }

}
