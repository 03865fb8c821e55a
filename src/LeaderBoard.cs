/*
 * Connects to the Google Play Games leaderboard. Start stores the static instance and, after 2
 * seconds, initializes and activates the Play Games platform. ShowLeaderBoard reports the best
 * endless xp and opens the leaderboard UI when the user is signed in. Otherwise it starts sign-in,
 * whose success callback calls ShowLeaderBoard again.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class LeaderBoard : MonoBehaviour {
	public static LeaderBoard instance;
	public string leaderBoardId = "YOUR_LEADERBOARD_ID";

	void Start () {
		
		instance = this;
		Invoke ("init", 2f);
	}

	void init()
	{
		var config = new PlayGamesClientConfiguration.Builder()

			.Build();

		PlayGamesPlatform.InitializeInstance(config);

		// sets the logging detail (verbose for debugging):

		PlayGamesPlatform.DebugLogEnabled = true;

		PlayGamesPlatform.Activate();
	}

	void SignIn()
	{
		Social.localUser.Authenticate((bool success) =>
			{
				if(success)
				{
					ShowLeaderBoard();
					Debug.Log("Sign-in to LeaderBoard Successfully");
				}
				else
				{
					Debug.Log("Error Sign-in to LeaderBoard");
				}
			});
	}

	public void UpdateScore(int score)
	{
		Social.ReportScore(score,leaderBoardId,(bool success)=>
			{
				if(success)
				{
					Debug.Log("Score Updated Successfully");
				}
				else
				{
					Debug.Log("Error in score Update");
				}
			});
	}

	public void ShowLeaderBoard()
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("ShowLeaderBoard");
		if(Social.localUser.authenticated)
		{
			// Only a positive high score is reported, rounded to a whole number.
			if (UserPrefs.highestEndlessXp > 0)
			{
				UpdateScore(Mathf.RoundToInt(UserPrefs.highestEndlessXp));
			}
			PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoardId);
			Debug.Log("LeaderBoard Shown Successfully");
		}
		else
		{
			SignIn();
			Debug.Log("LeaderBoard is not initialized");
		}
	}
}
