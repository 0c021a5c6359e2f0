/*
 * Tests hero combat through the Play harness: each builds a scene with new Play(3) or
 * Play.Level(), moves objects with Put, steps frames, and feeds scripted input as strings such as
 * "press A", "hold S" or "wait 30". They then check DaruStates static fields, component state and
 * the log in play.Text. Because DaruStates holds static fields, tests also set them directly, such
 * as currentCombo, chargePower, chargeLevel or finalAttackMeter, to reach a state without playing
 * up to it. Private methods are reached by reflection where needed. Rock adds a bare enemy-layer
 * body so hits and links can be checked against it.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CombatTests
{
    /// <summary>A body on the enemy layer without an enemy script.</summary>
    static void Rock(Vector3 position)
    {
        // Rocks are placed at the dummy's spot before a launch, and left of the hero as a link
        // target. Those tests then expect no "error:" line in the log.
        GameObject rock = new GameObject("Rock");
        rock.layer = Scenes.EnemyLayer;
        rock.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
        rock.transform.position = position;
    }

    static Play AtDummy()
    {
        // Scene 3 with the hero at x 40, y 0. The five frames let the scene's scripts start before
        // any input. The first test shows this spot is within swing reach of TrainingDummy.
        Play play = new Play(3);
        play.Put("Hakumen", 40, 0);
        play.Frames(5);
        return play;
    }

    [Fact]
    public void A_swing_hits_the_enemy_in_reach_and_raises_combo_score_and_meter()
    {
        using (Play play = AtDummy())
        {
            // At x 20 the swing misses, so Combo stays 0. Back at 40 the same press lands.
            play.Put("Hakumen", 20, 0);
            play.Do("press A", "wait 30");
            Assert.Equal(0, DaruStates.Combo);
            play.Put("Hakumen", 40, 0);
            play.Do("press A", "wait 15");
            Assert.Equal(1, DaruStates.Combo);
            // After one hit the score is 10, and after the second it is 30. Each hit adds ten
            // times the new combo count (10, then 20), as the callout test also expects.
            Assert.Equal(10, DaruStates.score);
            Assert.Equal(0.1f, DaruStates.finalAttackMeter);
            Assert.Equal(1, DaruStates.currentCombo);
            // Index 2 is the animation Dummy.Hit switches to in the enemy tests.
            Assert.Equal(2, play.Get<SuperSprite>("TrainingDummy").GetCurAnim().index);
            Assert.Contains("CONFIRMED", play.Text);
            // "press Attack" is expected to chain the next swing as A does. The sound pattern
            // accepts DaruAttack2 or DaruAttack2b.
            play.Do("wait 30", "press Attack", "wait 15");
            Assert.Equal(2, DaruStates.Combo);
            Assert.Equal(30, DaruStates.score);
            Assert.Matches("sound: DaruAttack2b? on Hakumen", play.Text);
        }
    }

    [Fact]
    public void The_gun_step_shoots_three_rays_of_150_units_and_ends_the_chain()
    {
        using (Play play = AtDummy())
        {
            // A combo of 5 before the two presses reaches the gun step. Three "log: TrainingDummy"
            // lines are expected, one per ray, and the chain is expected to end with currentCombo
            // at 0.
            DaruStates.currentCombo = 5;
            play.Do("press A", "wait 25", "press A", "wait 40");
            Assert.Equal(0, DaruStates.currentCombo);
            Assert.Equal(3, Regex.Matches(play.Text, "log: TrainingDummy").Count);
            Assert.Matches("sound: DaruAttack8[bc]? on Hakumen", play.Text);
            Assert.DoesNotContain("error:", play.Text);
            Assert.Contains("ATTACK 7 SHOT 3", play.Text);
            Assert.Contains("i found RespawnGate insted", play.Text);
        }
    }

    [Fact]
    public void The_callout_is_set_four_seconds_after_the_last_hit_by_the_highest_threshold()
    {
        using (Play play = new Play(3))
        {
            Daru hero = play.Hero;
            play.Frames(1);
            // ComboCountUp is called without input. Four hits add 10 + 20 + 30 + 40 = 100 to the
            // score, which the later sum subtracts. After 201 quiet frames the callout is still a
            // single space and Combo is back to 0.
            for (int i = 0; i < 4; i++) hero.ComboCountUp();
            play.Frames(201);
            Assert.Equal(" ", DaruStates.comboCallout);
            Assert.Equal(0, DaruStates.Combo);
            for (int i = 0; i < 5; i++) hero.ComboCountUp();
            Assert.Equal(10 + 20 + 30 + 40 + 50, DaruStates.score - 100);
            // 150 frames after the fifth hit the combo still stands. By 201 frames the callout for
            // five hits has been set.
            play.Frames(150);
            Assert.Equal(5, DaruStates.Combo);
            play.Frames(51);
            Assert.Equal("PRESIDENTS CHOICE!", DaruStates.comboCallout);
            // Combo0 at a combo of 80 sets the breaker callout at once. Within 151 frames it
            // clears to a single space.
            DaruStates.Combo = 80;
            hero.Combo0();
            Assert.Equal("C-C-C-COMBO BREAKER", DaruStates.comboCallout);
            play.Frames(151);
            Assert.Equal(" ", DaruStates.comboCallout);
        }
    }

    [Fact]
    public void Holding_S_charges_and_the_release_launches_the_enemy_in_reach_forward()
    {
        using (Play play = AtDummy())
        {
            Dummy dummy = play.Get<Dummy>("TrainingDummy");
            // RightArrow is held during the charge to aim it. After 30 frames the hero is Charging
            // at level 2, and the loop sound has started only once.
            play.Do("hold S", "wait 2", "hold RightArrow", "wait 30");
            Assert.Equal(DaruStates.PlayerModes.Charging, play.Hero.playerMode);
            Assert.Equal(2, DaruStates.chargeLevel);
            Assert.Single(Regex.Matches(play.Text, "sound: ChargeLoop"));
            // Two frames after release the dummy moves at (200, 20, 0), its health is 35 and the
            // charge is spent.
            play.Do("release S", "wait 2");
            Assert.Equal(new Vector3(200, 20, 0), dummy.velocity);
            Assert.Equal(35, dummy.enemyHealth);
            Assert.Equal(0, DaruStates.chargeLevel);
            // A Rock on the dummy puts a second enemy-layer body there with no enemy script. W
            // must still give the dummy the upward 400/3 that the enemy tests expect from a
            // level-1 Launched, with no error logged.
            Rock(dummy.transform.position);
            play.Do("release RightArrow", "wait 80", "press W", "wait 1");
            Assert.Equal(new Vector3(0, 400 / 3f, 0), dummy.velocity);
            Assert.DoesNotContain("error:", play.Text);
        }
    }

    [Fact]
    public void A_release_and_W_launch_every_enemy_in_reach_at_the_level_and_use_it_up_once()
    {
        using (Play play = Play.Level())
        {
            play.Put("Hakumen", 800, 0);
            // At x 800 in the level, two Light_Enemy clones are in reach. Each takes the release
            // as a hit down to health 10 and, two frames later, rises at 400/3 - 6 ≈ 127.333,
            // compared to three decimals.
            play.Do("wait 2", "hold S", "wait 5", "release S", "wait 2");
            List<EnemyHitBehaviour> enemies = Engine.SceneObjects().FindAll(o => o.name == "Light_Enemy(Clone)").ConvertAll(o => o.GetComponent<EnemyHitBehaviour>());
            Assert.Equal(2, enemies.Count);
            foreach (EnemyHitBehaviour enemy in enemies)
            {
                Assert.Equal(10, enemy.enemyHealth);
                Assert.Equal(400 / 3f - 6, enemy.velocity.y, 3);
            }
            Assert.Equal(0, DaruStates.chargeLevel);

            // The hero walks off for 60 frames and back, then waits 12 more before W. The enemies
            // are again expected at 400/3 - 6 one frame later, and chargeLevel stays 0, so the
            // charge is not used twice.
            play.Put("Hakumen", 700, 0);
            play.Frames(60);
            play.Put("Hakumen", 800, 0);
            play.Frames(12);
            play.Do("press W", "wait 1");
            enemies = Engine.SceneObjects().FindAll(o => o.name == "Light_Enemy(Clone)").ConvertAll(o => o.GetComponent<EnemyHitBehaviour>());
            Assert.All(enemies, enemy => Assert.Equal(400 / 3f - 6, enemy.velocity.y, 3));
            Assert.Equal(0, DaruStates.chargeLevel);
        }
    }

    [Fact]
    public void Charge_levels_rise_only_past_their_thresholds()
    {
        using (Play play = new Play(3))
        {
            // PowerChargeLevel is private, so it is invoked by reflection on the hero. Powers 48
            // and 50 give level 1, 52 and 100 give 2, and 102 gives 3, so a level rises only above
            // 50 or 100. The hero's vertical speed is 200 after the last call and 50 after the
            // power-0 call.
            MethodInfo level = typeof(DaruStates).GetMethod("PowerChargeLevel", BindingFlags.NonPublic | BindingFlags.Instance);
            int[] expected = { 1, 1, 2, 2, 3 };
            float[] powers = { 48, 50, 52, 100, 102 };
            for (int i = 0; i < powers.Length; i++)
            {
                DaruStates.chargePower = powers[i];
                level.Invoke(play.Hero, null);
                Assert.Equal(expected[i], DaruStates.chargeLevel);
            }
            Assert.Equal(200, play.Hero.velocity.y);
            DaruStates.chargePower = 0;
            level.Invoke(play.Hero, null);
            Assert.Equal(0, DaruStates.chargeLevel);
            Assert.Equal(50, play.Hero.velocity.y);
        }
    }

    [Fact]
    public void Link_throws_the_chain_to_the_enemy_in_the_held_direction_and_the_hero_travels_and_hits()
    {
        using (Play play = new Play(3))
        {
            play.Frames(5);
            // A link is expected to work from a single-frame press of D with RightArrow held. The
            // sparks sit 10 above and 5 nearer the camera than the dummy.
            play.Do("hold RightArrow", "press D", "wait 1", "release RightArrow");
            Assert.Equal(DaruStates.PlayerModes.Linking, play.Hero.playerMode);
            Assert.Equal("TrainingDummy", DaruStates.linkedDude.name);
            Assert.True(play.Find("Chain").GetComponent<LineRenderer>().enabled);
            Assert.Equal(play.Find("TrainingDummy").transform.position + new Vector3(0, 10, -5), play.Find("HitSparks(Clone)").transform.position);
            play.Do("wait 60");
            // After 60 frames the hero has travelled to x 50 to 63 and is Standard again. The
            // dummy is kept in linkStorage.
            Assert.InRange(play.Hero.transform.position.x, 50f, 63f);
            Assert.Equal(DaruStates.PlayerModes.Standard, play.Hero.playerMode);
            Assert.Equal("TrainingDummy", DaruStates.linkStorage.name);
            play.Put("Hakumen", 0, 0);
            // "press Link" from x 0 must also end in Standard within 60 frames without an error
            // logged.
            play.Do("wait 40", "hold RightArrow", "press Link", "wait 1", "release RightArrow", "wait 60");
            Assert.Equal(DaruStates.PlayerModes.Standard, play.Hero.playerMode);
            Assert.DoesNotContain("error:", play.Text);
            // A link upward, where nothing stands, spawns a QuestionMark.
            play.Do("hold UpArrow", "press Link", "wait 1", "release UpArrow");
            Assert.NotNull(play.Find("QuestionMark(Clone)"));

            play.Put("Hakumen", 1340, 0);
            // With FireEnemy moved to x 1270, left of the hero at 1340, a left link is expected to
            // catch the object named MediumEnemy.
            play.Put("FireEnemy", 1270, 0);
            play.Do("wait 2", "hold LeftArrow", "press D", "wait 1", "release LeftArrow");
            Assert.Equal("MediumEnemy", DaruStates.linkedDude.name);

            play.Frames(60);
            Rock(new Vector3(-60, 0, 0));
            play.Put("Hakumen", 0, 0);
            // The right stick at -1 links left as well, here to the Rock at x -60.
            play.Do("wait 2", "axis RightAnalogX -1", "wait 2", "axis RightAnalogX 0");
            Assert.Equal("Rock", DaruStates.linkedDude.name);
            Assert.DoesNotContain("error:", play.Text);
        }
    }

    [Fact]
    public void The_final_attack_zooms_out_explodes_and_hits_everything_near_five_times()
    {
        using (Play play = AtDummy())
        {
            cameraMoveScript camera = play.Get<cameraMoveScript>("Main Camera");
            // A full meter with both triggers held starts the final attack: the camera offset goes
            // to -50 z, then to -900 within 40 frames after release. In the next 60 frames the
            // explosion takes the dummy to 0 health with five hits, then hides, and "DONE 1" is
            // logged.
            DaruStates.finalAttackMeter = 1;
            play.Do("axis LeftTrigger 1", "axis RightTrigger 1", "wait 2");
            Assert.Equal(DaruStates.PlayerModes.FinalAttack, play.Hero.playerMode);
            Assert.Equal(-50, camera.newOffset.z);
            play.Do("axis LeftTrigger 0", "axis RightTrigger 0", "wait 40");
            Assert.Equal(-900, camera.newOffset.z);
            GameObject explosion = play.Find("FinalExplosion(Clone)");
            Assert.True(explosion.GetComponent<Renderer>().enabled);
            play.Do("wait 60");
            Assert.Equal(0, play.Get<Dummy>("TrainingDummy").enemyHealth);
            Assert.Equal(5, DaruStates.Combo);
            Assert.False(explosion.GetComponent<Renderer>().enabled);
            Assert.Contains("DONE 1", play.Text);
        }
    }
}
