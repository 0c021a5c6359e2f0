/*
 * Checks what starting level 3 resets, how the camera opens after the intro text, and that a game
 * begun again from the title starts in the same state as the first.
 */
using UnityEngine;
using Xunit;

public class LevelStartTests
{
    [Fact]
    public void Level_start_resets_lives_and_score_and_opens_the_view_after_the_intro()
    {
        // Lives and score are changed before the scene starts, so the test can see level start put
        // them back to 3 and 0.
        DeathTransition.livesRemaining = 1;
        DaruStates.score = 50;
        using (Play play = new Play(3))
        {
            play.Frames(1);
            Assert.Equal(3, DeathTransition.livesRemaining);
            Assert.Equal(0, DaruStates.score);
            Assert.False(HighScore.startHighScore || DeathTransition.hideDeath || DaruStates.AlreadyDead);
            Assert.Contains("THE JOURNEY BEGINS...", play.Screen);
            // During the intro the far clip plane is 1, which hides the level; after the text goes
            // it grows each frame and settles near 9000.
            Assert.Equal(1, UnityEngine.Camera.main.farClipPlane);
            play.Frames(101);
            Assert.DoesNotContain("THE JOURNEY BEGINS...", play.Screen);
            float clip = UnityEngine.Camera.main.farClipPlane;
            Assert.True(clip > 100);
            play.Frames(1);
            Assert.True(UnityEngine.Camera.main.farClipPlane > clip);
            play.Frames(600);
            Assert.InRange(UnityEngine.Camera.main.farClipPlane, 8990f, 9000f);
        }
    }

    [Fact]
    public void A_second_game_from_the_title_starts_as_the_first()
    {
        // Play.Level starts five frames in. The jump presses and waits then carry the game from x
        // 2705 through loads of levels 0, 2 and 3, in that order.
        using (Play play = Play.Level())
        {
            play.Put("Hakumen", 278, 0);
            DaruStates.score = 9000;
            DaruStates.finalAttackMeter = 1;
            play.Frames(300);
            Assert.Matches("Special[1-4]", play.Screen);
            play.Put("Hakumen", 2705, 0);
            play.Do("wait 2", "press Jump", "wait 1", "press Jump", "wait 150", "press Jump", "wait 610", "press Jump", "wait 5");
            Assert.Matches("load: level 0(.|\n)*load: level 2(.|\n)*load: level 3", play.Text);
            // The new run must show a Standard hero, a zero score and count, no Special label, and
            // full speed in both directions.
            Assert.Equal(DaruStates.PlayerModes.Standard, play.Hero.playerMode);
            Assert.Contains(" | 0 | 0 of 6", play.Screen);
            Assert.DoesNotMatch("Special[1-4]", play.Screen);
            play.Do("axis Horizontal 1", "wait 30");
            Assert.True(play.Hero.velocity.x > 90);
            play.Do("axis Horizontal -1", "wait 30");
            Assert.True(play.Hero.velocity.x < -90);
        }
    }
}
