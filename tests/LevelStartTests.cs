using UnityEngine;
using Xunit;

public class LevelStartTests
{
    [Fact]
    public void Level_start_resets_lives_and_score_and_opens_the_view_after_the_intro()
    {
        DeathTransition.livesRemaining = 1;
        DaruStates.score = 50;
        using (Play play = new Play(3))
        {
            play.Frames(1);
            Assert.Equal(3, DeathTransition.livesRemaining);
            Assert.Equal(0, DaruStates.score);
            Assert.False(HighScore.startHighScore || DeathTransition.hideDeath || DaruStates.AlreadyDead);
            Assert.Contains("THE JOURNEY BEGINS...", play.Screen);
            Assert.Equal(1, UnityEngine.Camera.main.farClipPlane);
            play.Frames(101);
            Assert.DoesNotContain("THE JOURNEY BEGINS...", play.Screen);
            Assert.True(UnityEngine.Camera.main.farClipPlane > 100);
        }
    }
}
