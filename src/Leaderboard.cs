/*
 * Fills parallel name and score text slots from an online leaderboard at start. It can also upload
 * a new entry and then refresh the slots once the upload answers.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Dan.Main;
    using Dan.Models;



public class Leaderboard : MonoBehaviour
{
    private string publicLeaderboardKey = "YOUR_PUBLIC_LEADERBOARD_KEY";
    [SerializeField]
    private List<TextMeshProUGUI> names;

    [SerializeField]
    private List<TextMeshProUGUI> scores;
    void Start()
    {
        GetLeaderboard();
    }

    public void GetLeaderboard()
    {
        LeaderboardCreator.GetLeaderboard(publicLeaderboardKey, ((msg) =>{
            // Rows filled are the lesser of entries and slots: 3 entries with 10 slots fill rows 0
            // to 2 and leave the rest unchanged.
            int loopLength = (msg.Length < names.Count) ? msg.Length : names.Count;
				for (int i = 0; i < loopLength; i++)
                {
                    names[i].text = msg[i].Username;
                    scores[i].text = msg[i].Score.ToString();
                }
        }));
    }

    public void SetLeaderboardEntry(string username, int score)
    {
        LeaderboardCreator.UploadNewEntry(publicLeaderboardKey, username, score,((msg) => {
            GetLeaderboard();
        }));
        // ResetPlayer runs right after the upload is requested, without waiting for its callback.
        LeaderboardCreator.ResetPlayer();
    }
}
