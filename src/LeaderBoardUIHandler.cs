/*
 * Exposes public parameterless methods, suited to UI button events, that forward to the shared
 * leaderboard manager instance.
 */
using UnityEngine;

public class LeaderBoardUIHandler : MonoBehaviour
{
    public void SignIn()
    {
        LeaderboardManager.Instance.signin();
    }

    public void SubmitScore()
    {
        LeaderboardManager.Instance.UpdateScore(3000);
    }

    public void showLeaderBoard()
    {
        LeaderboardManager.Instance.ShowLeaderBoard();
    }

    public void SignOut()
    {
        LeaderboardManager.Instance.Signout();
    }
}
