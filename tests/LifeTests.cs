/*
 * Covers taking hits, falling to death, the fade and lives count, respawning at the last gate
 * reached, and the switch to high score entry when no lives remain. Each test sends messages to
 * the hero and steps frames.
 */
using UnityEngine;
using Xunit;

public class LifeTests
{
    [Fact]
    public void A_hit_costs_ten_health_with_a_red_flash_and_knockback()
    {
        using (Play play = new Play(3))
        {
            play.Frames(5);
            play.Do("send Hakumen TakeAHit", "wait 1");
            // One hit is expected to take 10 from 100 health, push the hero back at -10, turn the
            // background red and close the far clip plane to 1, with black restored within four
            // frames.
            Assert.Equal(90, play.Hero.DaruCurrentHealth);
            Assert.Equal(-10, play.Hero.velocity.x);
            Assert.Equal(Color.red, UnityEngine.Camera.main.backgroundColor);
            Assert.Equal(1, UnityEngine.Camera.main.farClipPlane);
            play.Do("wait 4");
            Assert.Equal(Color.black, UnityEngine.Camera.main.backgroundColor);
            play.Do("wait 50");
            Assert.Equal(DaruStates.PlayerModes.Standard, play.Hero.playerMode);

            // A hit, a heavy launch and an instant kill in turn must leave the hero Dead.
            play.Do("send Hakumen TakeAHit", "wait 2", "send Hakumen LaunchedByHeavy", "wait 150", "send Hakumen InstaKill", "wait 2");
            Assert.Equal(DaruStates.PlayerModes.Dead, play.Hero.playerMode);
        }
    }

    [Fact]
    public void Death_fades_to_black_shows_the_lives_takes_one_and_respawns_at_the_last_gate()
    {
        using (Play play = new Play(3))
        {
            play.Frames(5);
            // Passing x 184 is expected to set the respawn point to (185, 25, 0).
            play.Put("Hakumen", 184, 0);
            play.Frames(3);
            Assert.Equal(new Vector3(185, 25, 0), DaruStates.respawnLocation);
            play.Put("Hakumen", 955, 0);
            // Dropped at x 955, the hero must die within 60 frames, checked frame by frame, and
            // end below y -20.
            for (int i = 0; i < 60 && play.Hero.playerMode != DaruStates.PlayerModes.Dead; i++) play.Frames(1);
            Assert.Equal(DaruStates.PlayerModes.Dead, play.Hero.playerMode);
            Assert.True(play.Hero.transform.position.y < -20);
            Renderer overlay = play.Get<Renderer>("DeathTransition");
            play.Frames(100);
            // The overlay alpha is about half after 100 frames and fully opaque after 201.
            Assert.InRange(overlay.material.color.a, 0.45f, 0.55f);
            play.Frames(101);
            Assert.Equal(1f, overlay.material.color.a);
            Assert.Contains("YOU DIED.. 3 LIVES REMAIN", play.Screen);
            play.Frames(76);
            // The lives message counts down from 3 to 2 on the black screen. 175 frames later the
            // hero is back near x 185 with full health.
            Assert.Contains("YOU DIED.. 2 LIVES REMAIN", play.Screen);
            play.Frames(175);
            Assert.InRange(play.Hero.transform.position.x, 183f, 187f);
            Assert.InRange(play.Hero.transform.position.y, 0f, 25f);
            Assert.Equal(100, play.Hero.DaruCurrentHealth);
            Assert.Equal(2, DeathTransition.livesRemaining);
            Assert.False(HighScore.startHighScore);

            for (int lives = 1; lives >= 0; lives--)
            {
                // Each pass walks right from x 880 and waits out the death, leaving one life and
                // then none. After that, high score entry starts.
                play.Put("Hakumen", 880, 0);
                play.Do("axis Horizontal 1", "wait 60", "axis Horizontal 0", "wait 500");
                Assert.Equal(lives, DeathTransition.livesRemaining);
            }
            Assert.True(HighScore.startHighScore);
        }
    }

    [Fact]
    public void Losing_the_last_life_starts_the_high_score_instead_of_a_respawn()
    {
        using (Play play = new Play(3))
        {
            play.Frames(5);
            DeathTransition.livesRemaining = 1;
            play.Do("send Hakumen InstaKill");
            // After 280 frames the lives reach 0 and high score entry starts. 200 frames later the
            // hero is still Dead and the name prompt replaces the lives message.
            play.Frames(200 + 80);
            Assert.Equal(0, DeathTransition.livesRemaining);
            Assert.True(HighScore.startHighScore);
            play.Frames(200);
            Assert.Equal(DaruStates.PlayerModes.Dead, play.Hero.playerMode);
            Assert.DoesNotContain("LIVES REMAIN", play.Screen);
            Assert.Contains("CLICK HERE,TYPE NAME THEN, PRESS A", play.Screen);
        }
    }
}
