using UnityEngine;

/// <summary>
/// Shows the leaderboard and reports scores to it. The first instance is kept across scenes.
/// </summary>
public class LeaderBoardHandler : MonoBehaviour
{
    public static LeaderBoardHandler leaderBoardHandler;

    void Awake()
    {
        if (leaderBoardHandler == null)
        {
            leaderBoardHandler = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void showLeaderBoardUI()
    {
        Social.ShowLeaderboardUI();
    }

    public void addScoreToLeaderBoard(string leaderBoardId, int score)
    {
        Social.ReportScore(score, leaderBoardId, (bool success) =>
        {
            Debug.Log("LeaderBoard: score " + score + " reported " + success);
        });
    }
}
