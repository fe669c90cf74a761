/*
 * Checks that the leaderboard panel fills its three name and score slots from stored entries,
 * highest score first, and leaves unused slots blank. Also checks that submitting at a round's end
 * puts the player's name and final score on the board. When the score text is empty, Submit fails
 * with a FormatException and the board is unchanged.
 */
using System.Linq;
using Dan.Main;
using TMPro;
using UnityEngine;
using Xunit;

public class LeaderboardTests : GameTest
{
    /// <summary>
    /// Reads the three text slots named slot plus 1, 2 and 3, for example Name1 to Name3.
    /// </summary>
    static string[] Column(string slot) => Enumerable.Range(1, 3).Select(i => Text(slot + i)).ToArray();

    [Fact]
    public void LeaderboardFillsAsManySlotsAsItHasEntries()
    {
        foreach (var (name, score) in new[] { ("ann", 30), ("bob", 50) })
        {
            LeaderboardCreator.UploadNewEntry("YOUR_PUBLIC_LEADERBOARD_KEY", name, score, ok => { });
            LeaderboardCreator.ResetPlayer();
        }
        Menu();
        Engine.Frame();
        Press("Leaderboard");
        Assert.DoesNotContain("Exception", Log(Engine.Frame));
        // Two entries fill two slots in descending score, 50 before 30, and the third slot stays
        // empty.
        Assert.Equal(new[] { "bob", "ann", "" }, Column("Name"));
        Assert.Equal(new[] { "50", "30", "" }, Column("Score"));
    }

    [Fact]
    public void SubmittedScoreReachesTheBoardAndAnEmptyScoreUploadsNothing()
    {
        Engine.Load("Easy");
        Engine.Run(0.1f);
        // One tapped blue crow and then the end of the round give a final score of 1.
        Engine.Tap(First("Blue"));
        Engine.Run(61);
        Find("Name").GetComponent<TMP_InputField>().text = "ann";
        Press("Submit");
        Assert.Equal(new[] { "ann", "", "" }, Column("Name"));
        Assert.Equal(new[] { "1", "", "" }, Column("Score"));

        // Blanking the score text makes Submit fail on parsing it, so nothing new reaches the
        // board.
        Find("FinalScore").GetComponent<TextMeshProUGUI>().text = "";
        Assert.Contains("FormatException", Log(() => Press("Submit")));
        Assert.Equal(new[] { "ann", "", "" }, Column("Name"));
    }
}
