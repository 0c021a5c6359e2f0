/*
 * Exercises the HUD, the high score entry, the pause menu and collectibles in scene 3. Each test
 * sets the game's static state directly, runs frames, and then reads the joined GUI lines from
 * Screen or the printed log from Text.
 */
using UnityEngine;
using Xunit;

public class InterfaceTests
{
    [Fact]
    public void The_hud_eases_its_bars_and_score_counts_collectibles_and_flashes_when_the_meter_is_full()
    {
        using (Play play = new Play(3))
        {
            healthBarUIScript hud = play.Get<healthBarUIScript>("HUD");
            play.Frames(150);
            // After 150 frames the health bar has eased close to full but may still lag just below
            // 1.
            Assert.InRange(hud.lerpHealth, 0.9f, 1f);
            DaruStates.score = 100;
            DaruStates.collectiblesCollected = 2;
            DaruStates.finalAttackMeter = 1;
            play.Frames(2);
            // Two frames after the values jump, the charge bar and the shown score have only
            // started toward them; 200 frames later the shown score reaches exactly 100.
            Assert.InRange(hud.lerpCharge, 0.01f, 0.1f);
            Assert.InRange(DaruStates.lerpyScore, 1f, 20f);
            play.Frames(200);
            Assert.Equal(100, DaruStates.lerpyScore);
            Assert.Contains(" | " + DaruStates.lerpyScore + " | 2 of 6", play.Screen);
            // With the meter full, a Special label with one digit is shown, and the screen is
            // expected to change within five frames as it flashes.
            Assert.Matches(@"\[Special\d\]", play.Screen);
            string notice = play.Screen;
            play.Frames(5);
            Assert.NotEqual(notice, play.Screen);
        }
    }

    [Fact]
    public void The_high_score_takes_a_name_enters_the_score_with_the_collectible_bonus_and_returns_to_the_splash()
    {
        using (Play play = new Play(3))
        {
            play.Frames(5);
            DaruStates.score = 1234.7f;
            DaruStates.collectiblesCollected = 2;
            HighScore.startHighScore = true;
            // The 34 backspaces clear the name field's default text before ZED is typed.
            play.Do("type " + new string('\b', 34) + "ZED", "wait 1");
            Assert.Contains("ZED", play.Screen);
            play.Do("press Jump");
            // 5234 is 1234 plus 4000 for the two collectibles, and the .7 of the score is dropped
            // rather than rounded.
            Assert.Equal(5234, PlayerPrefs.GetInt("0HScore"));
            Assert.Equal("ZED", PlayerPrefs.GetString("0HScoreName"));
            play.Frames(1);
            Assert.Contains("HIGH SCORES", play.Screen);
            Assert.Contains("ZED   5234", play.Screen);
            play.Do("press Jump", "wait 1");
            // Jump leaves the table for level 3, and after 150 more frames a second Jump loads
            // level 0.
            Assert.Equal(3, Application.loadedLevel);
            play.Do("wait 150", "press Jump", "wait 1");
            Assert.Equal(0, Application.loadedLevel);
        }
    }

    [Fact]
    public void Return_pauses_time_and_actors_the_selection_stays_in_one_to_three_and_item_one_resumes()
    {
        using (Play play = new Play(3))
        {
            play.Frames(5);
            play.Do("press Return", "axis Horizontal 1", "wait 20");
            // While paused, the time scale is 0 and the held axis does not move the hero off x 0.
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(0, play.Hero.transform.position.x);
            Assert.Contains("MENU ITEM SELECTED | 1", play.Screen);
            // Three ups from item 1 stop at 3 and later three downs stop at 1, so the selection is
            // clamped rather than wrapped. Return on item 3 keeps the game paused.
            play.Do("press UpArrow", "press UpArrow", "press UpArrow", "wait 1");
            Assert.Contains("MENU ITEM SELECTED | 3", play.Screen);
            play.Do("press Return", "wait 1");
            Assert.Equal(0, Time.timeScale);
            play.Do("press DownArrow", "press DownArrow", "press DownArrow", "wait 1");
            Assert.Contains("MENU ITEM SELECTED | 1", play.Screen);
            play.Do("press Return", "wait 10");
            // Return on item 1 restores the time scale, and the hero moves again.
            Assert.Equal(1, Time.timeScale);
            Assert.True(play.Hero.transform.position.x > 5);
            Assert.DoesNotContain("MENU ITEM SELECTED", play.Screen);
        }
    }

    [Fact]
    public void Collectibles_vanish_count_on_the_hero_burst_and_two_of_them_open_the_gate()
    {
        using (Play play = new Play(3))
        {
            play.Frames(5);
            Vector3 gate = play.Find("Gate").transform.position;
            // x 278 is on Collectible2. Three frames later it is gone, counted once in both
            // counters, and its burst has been spawned.
            play.Put("Hakumen", 278, 0);
            play.Frames(3);
            Assert.Null(play.Find("Collectible2"));
            Assert.Equal(1, DaruStates.collectiblesCollected);
            Assert.Equal(1, DaruStates.gateActivatorCollected);
            Assert.NotNull(play.Find("CollectBurst2(Clone)"));
            // Taking the second collectible at x 298 brings the gate counter to 2. Within 60
            // frames the gate has risen by 100 and the sparkle has stopped emitting.
            play.Put("Hakumen", 298, 0);
            play.Frames(60);
            Assert.Equal(2, DaruStates.gateActivatorCollected);
            Assert.Contains("COLLECTED THAT JUNK # 3", play.Text);
            Assert.Equal(gate.y + 100, play.Find("Gate").transform.position.y, 3);
            Assert.False(play.Find("CollectibleSparkle3").GetComponent<ParticleEmitter>().emit);
        }
    }
}
