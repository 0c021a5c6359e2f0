/*
 * Drives the hero through scripted input in scene 3. It checks the shared static input flags,
 * running speed, jumping and landing, contact with walls and ceilings, the gravity and friction
 * steps called directly, and the dash modes. Each test opens its own Play, so the game's statics
 * and saved preferences start from their first values. Every check reads state after a set number
 * of frames, so the frame counts in the scripts are part of what is tested.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HeroTests
{
    [Fact]
    public void Input_becomes_the_shared_flags()
    {
        using (Play play = new Play(3))
        {
            play.Do("press RightArrow");
            Assert.True(InputHandler.rightPressed);
            // A press lasts one frame here: after a frame and a LeftArrow press, rightPressed is
            // expected false again.
            play.Do("wait 1", "press LeftArrow");
            Assert.True(InputHandler.leftPressed && !InputHandler.rightPressed);
            play.Do("wait 1", "axis Horizontal -1", "wait 1");
            // The look direction follows the axis sign, so -1 sets lookingLeft and clears
            // lookingRight.
            Assert.True(InputHandler.leftPressed && InputHandler.lookingLeft && !InputHandler.lookingRight);
            play.Do("axis Horizontal 0", "press Jump");
            Assert.True(InputHandler.upPressed);
            // upPressed is expected to drop after six frames of holding Jump, so it marks the
            // start of a jump rather than a held button.
            play.Do("hold Jump", "wait 6");
            Assert.False(InputHandler.upPressed);
            play.Do("hold W", "hold S", "hold D", "axis LeftTrigger 1", "axis RightTrigger 1", "press Dash");
            Assert.True(InputHandler.WPressed && InputHandler.ChargePressed && InputHandler.DPressed && InputHandler.DashPressed);
            // With both triggers at 1 and W, S and D held, superSpecialTime is expected to be set.
            Assert.True(InputHandler.superSpecialTime);
            play.Do("axis RightTrigger 0", "release W", "release D", "wait 1");
            // It stays set a frame after the right trigger returns to 0, while the W, D and dash
            // flags clear.
            Assert.True(InputHandler.superSpecialTime);
            Assert.False(InputHandler.WPressed || InputHandler.DPressed || InputHandler.DashPressed);
        }
    }

    [Fact]
    public void Hero_runs_with_friction_jumps_and_lands_with_a_landing_effect()
    {
        using (Play play = new Play(3))
        {
            Daru hero = play.Hero;
            play.Do("wait 5", "axis Horizontal 1", "wait 40");
            // After 40 frames at full axis the speed is expected to sit just at or under 100, the
            // level it settles at.
            Assert.InRange(hero.velocity.x, 95f, 100.01f);
            Assert.InRange(hero.transform.position.x, 50f, 90f);
            play.Do("axis Horizontal 0", "wait 30");
            // Waiting 30 frames after letting go lets friction stop the hero, so the jump starts
            // from rest and the landing height can be compared with start.y.
            Vector3 start = hero.transform.position;
            play.Do("press Jump", "wait 20");
            Assert.True(hero.transform.position.y > 25);
            play.Do("wait 40");
            Assert.Equal(start.y, hero.transform.position.y);
            Assert.NotNull(GameObject.Find("LandingDust(Clone)"));

            // At half time a frame may run no physics step; letting go of up cuts a hop on either.
            for (int i = 0; i < 5; i++) play.Do("send Hakumen DecreaseTimeScale");
            for (int frames = 6; frames <= 7; frames++)
            {
                // The hop is cut if vertical speed is zero or falling two frames after UpArrow is
                // released, and the 100-frame wait lands him before the next try.
                play.Do("hold UpArrow", "press Jump", "wait " + frames, "release UpArrow", "wait 2");
                Assert.True(hero.velocity.y <= 0);
                play.Do("wait 100");
            }
        }
    }

    [Fact]
    public void Walls_stop_the_hero_climbing_walls_hold_and_kick_him_and_ceilings_push_him_down()
    {
        using (Play play = new Play(3))
        {
            Daru hero = play.Hero;
            // Walking left for 60 frames ends against a wall at x -90 to -85.
            play.Do("wait 5", "axis Horizontal -1", "wait 60");
            Assert.InRange(hero.transform.position.x, -90f, -85f);
            play.Do("axis Horizontal 0");
            // Pushing into the climbing wall from high up should give a slide speed between -21
            // and -15, exactly one slide sound, and no drop below y 50.
            play.Put("Hakumen", -240, 120);
            play.Do("axis Horizontal -1", "wait 10");
            Assert.InRange(hero.velocity.y, -21f, -15f);
            Assert.Single(Regex.Matches(play.Text, "sound: slideSound"));
            Assert.True(hero.transform.position.y > 50);
            play.Do("press Jump", "wait 1");
            // A jump off the wall kicks the hero to the right at exactly 450.
            Assert.Equal(450f, hero.velocity.x);
            play.Do("axis Horizontal 0");
            // From x 130, after settling, a jump is expected to be pushed back down within two
            // frames and stay below y 10.
            play.Put("Hakumen", 130, 0);
            play.Do("wait 60", "press Jump", "wait 2");
            Assert.True(hero.velocity.y < 0);
            Assert.True(hero.transform.position.y < 10);
        }
    }

    [Fact]
    public void Gravity_caps_the_fall_before_subtracting_and_friction_levels_off_at_move_speed()
    {
        using (Play play = new Play(3))
        {
            Daru hero = play.Hero;
            play.Put("Hakumen", 0, 500);
            // Starting from -150, one Gravity call is expected to give -106, which is above the
            // start, so the fall speed is capped before the step's gravity is taken off rather
            // than after.
            hero.velocity.y = -150;
            hero.Gravity();
            Assert.Equal(-106f, hero.velocity.y);
            // Friction is expected to return exactly 100/130, and 100 matches the running speed
            // the run test settles at.
            Assert.Equal(100f / 130f, hero.Friction());
        }
    }

    [Fact]
    public void Double_tap_and_the_dash_button_dash_for_half_a_second_then_cool_down()
    {
        using (Play play = new Play(3))
        {
            Daru hero = play.Hero;
            // Two RightArrow presses two frames apart count as a double tap and start a dash
            // faster than 70.
            play.Do("wait 5", "press RightArrow", "wait 2", "press RightArrow");
            Assert.Equal(DaruStates.PlayerModes.Dashing, hero.playerMode);
            Assert.True(hero.velocity.x > 70);
            play.Do("wait 26");
            // Twenty-six frames later the dash has ended and the hero is back in Standard mode.
            Assert.Equal(DaruStates.PlayerModes.Standard, hero.playerMode);
            play.Do("wait 80", "press Dash", "wait 1");
            Assert.Equal(DaruStates.PlayerModes.Dashing, hero.playerMode);
            // The dash button sets dashLimiter. A press 41 frames later must not dash, but one
            // about 100 frames after the first dash does, which bounds the cooldown between those
            // spans.
            Assert.True(hero.dashProperties.dashLimiter);
            play.Do("wait 40", "press Dash", "wait 1");
            Assert.NotEqual(DaruStates.PlayerModes.Dashing, hero.playerMode);
            play.Do("wait 60", "press Dash", "wait 1");
            Assert.Equal(DaruStates.PlayerModes.Dashing, hero.playerMode);
        }
    }
}
