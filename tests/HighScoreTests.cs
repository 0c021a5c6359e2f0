/*
 * Checks that the high score table keeps ten scores in descending order in PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class HighScoreTests
{
    [Fact]
    public void Scores_are_inserted_in_descending_order_and_the_eleventh_is_dropped()
    {
        using (Play play = new Play(3))
        {
            HighScore table = play.Get<HighScore>("HighScore");
            for (int i = 1; i <= 10; i++) table.AddScore("P" + i, i * 10);
            // With 10 to 100 stored, 55 goes in at index 5 below 60. This pushes 50 to index 6 and
            // 20 to index 9, so 10 falls off. 5 is below all ten and is never written.
            table.AddScore("TOP", 55);
            table.AddScore("LOW", 5);
            Assert.Equal(100, PlayerPrefs.GetInt("0HScore"));
            Assert.Equal("TOP", PlayerPrefs.GetString("5HScoreName"));
            Assert.Equal(50, PlayerPrefs.GetInt("6HScore"));
            Assert.Equal(20, PlayerPrefs.GetInt("9HScore"));
            Assert.DoesNotContain("LOW", System.IO.File.ReadAllText(PlayerPrefs.path));
        }
    }
}
