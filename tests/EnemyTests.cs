/*
 * Tests enemy and boss scripts through the Play harness, in the level (Play.Level()), the training
 * scene with TrainingDummy (new Play(3)) and the boss scene (new Play(4)). Scripts are driven both
 * by stepping frames and by calling their public methods, such as Hit, Launched, Pounce, Retreat,
 * LaunchClock or KnockBack, directly. The tests then check the state enum, velocity, health,
 * SuperSprite animation index, log text and spawned objects found by name. Timed or random
 * behaviour is awaited by stepping one frame at a time up to a cap, and the assert after each loop
 * checks that the awaited state was reached.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void The_medium_enemy_idles_chases_winds_up_and_hits_reacts_is_launched_at_low_health_and_dies()
    {
        using (Play play = Play.Level())
        {
            MediumEnemyClass enemy = play.Get<MediumEnemyClass>("MediumEnemy");
            SuperSprite sprite = play.Get<SuperSprite>("MediumEnemy");
            // At start the enemy shows animation 0 and stands still.
            Assert.Equal(0, sprite.GetCurAnim().index);
            Assert.Equal(0, enemy.velocity.x);
            // Up to 500 frames are allowed for it to attack on its own. While attacking its
            // collider is a trigger, it shows animation 12 and it rises. After 160 more frames it
            // is Normal with a solid collider.
            for (int i = 0; i < 500 && enemy.enemystates != EnemyHitBehaviour.EnemyStates.Attacking; i++) play.Frames(1);
            Assert.True(enemy.collider.isTrigger);
            Assert.Equal(12, sprite.GetCurAnim().index);
            Assert.True(enemy.velocity.y > 0);
            play.Frames(160);
            Assert.Equal(EnemyHitBehaviour.EnemyStates.Normal, enemy.enemystates);
            Assert.False(enemy.collider.isTrigger);
            // With the hero at x 1340 it chases at speed 30. It winds up with animation 11 within
            // 15 units left of the hero. Thirty frames later the hero has gone from 100 to 90 and
            // one more cawDecisive has played.
            play.Put("Hakumen", 1340, 0);
            play.Frames(2);
            Assert.Equal(30, enemy.velocity.x);
            int decisive = Regex.Matches(play.Text, "sound: cawDecisive").Count;
            for (int i = 0; i < 150 && !enemy.aboutToAttack; i++) play.Frames(1);
            Assert.True(enemy.aboutToAttack);
            Assert.InRange(enemy.transform.position.x, 1325f, 1340f);
            Assert.Equal(11, sprite.GetCurAnim().index);
            play.Frames(30);
            Assert.Equal(90, play.Hero.DaruCurrentHealth);
            Assert.Equal(decisive + 1, Regex.Matches(play.Text, "sound: cawDecisive").Count);
            Assert.False(play.Get<LineRenderer>("MediumEnemy").enabled);

            // A direct Hit leaves health 40 and shows animation 1 with the line turned on.
            enemy.Hit();
            play.Frames(2);
            Assert.Equal(40, enemy.enemyHealth);
            Assert.Equal(1, sprite.GetCurAnim().index);
            Assert.True(play.Get<LineRenderer>("MediumEnemy").enabled);
            // The line's end, less the enemy's height, is expected 10 units right of the enemy, 25
            // up and at z 1. So positions[1] is (x + 10, y + 25, 1).
            Assert.Equal(new Vector3(enemy.transform.position.x + 10, 25, 1), play.Get<LineRenderer>("MediumEnemy").positions[1] - new Vector3(0, enemy.transform.position.y, 0));
            play.Frames(30);
            Assert.Equal(EnemyHitBehaviour.EnemyStates.Normal, enemy.enemystates);
            Assert.False(enemy.amIHit);

            play.Put("Hakumen", 1100, 0);
            play.Frames(60);
            // From health 10, the next Hit sends it FlyingUpwards with its first child's material
            // red. Within 200 frames it is removed and cawSurprise has been logged.
            enemy.enemyHealth = 10;
            enemy.Hit();
            play.Frames(2);
            Assert.Equal(EnemyHitBehaviour.EnemyStates.FlyingUpwards, enemy.enemystates);
            Assert.Equal(Color.red, enemy.transform.GetChild(0).renderer.material.color);
            play.Frames(200);
            Assert.Null(play.Find("MediumEnemy"));
            Assert.Contains("cawSurprise", play.Text);
        }
    }
}

public class EnemyKindTests
{
    [Fact]
    public void The_super_medium_dashes_retreats_alerts_at_zero_and_dies_only_from_a_landed_launch()
    {
        using (Play play = Play.Level())
        {
            SuperMediumEnemyClass enemy = play.Get<SuperMediumEnemyClass>("SuperMediumEnemy");
            play.Frames(1);
            // Pounce dashes left at 100 with a trigger collider. Retreat switches to Retreating
            // and moves right at 50.
            enemy.Pounce();
            Assert.Equal(-100, enemy.velocity.x);
            Assert.True(enemy.collider.isTrigger);
            enemy.Retreat();
            Assert.Equal(EnemyHitBehaviour.EnemyStates.Retreating, enemy.enemystates);
            Assert.Equal(50, enemy.velocity.x);
            play.Frames(120);
            // A Hit leaves health 40, and 40 frames later the enemy is Normal again.
            enemy.Hit();
            play.Frames(40);
            Assert.Equal(EnemyHitBehaviour.EnemyStates.Normal, enemy.enemystates);
            Assert.Equal(40, enemy.enemyHealth);
            // A Hit from 10 brings health to 0, but the enemy stays and its Y-button prompt
            // appears. Only Launched at charge level 1 then removes it within 300 frames, sets
            // deadLaunch and spawns its dead text.
            enemy.enemyHealth = 10;
            enemy.Hit();
            play.Frames(100);
            Assert.Equal(0, enemy.enemyHealth);
            Assert.NotNull(play.Find("SuperMediumEnemyYButton(Clone)"));
            Assert.NotNull(play.Find("SuperMediumEnemy"));
            DaruStates.chargeLevel = 1;
            enemy.Launched();
            for (int i = 0; i < 300 && play.Find("SuperMediumEnemy") != null; i++) play.Frames(1);
            Assert.Null(play.Find("SuperMediumEnemy"));
            Assert.True(enemy.deadLaunch);
            Assert.NotNull(play.Find("SuperMediumEnemyDeadText(Clone)"));
        }
    }

    [Fact]
    public void The_heavy_launches_the_hero_from_fifty_staggers_and_is_knocked_over_with_dust_and_a_shake()
    {
        using (Play play = Play.Level())
        {
            HeavyEnemyClass heavy = play.Get<HeavyEnemyClass>("HeavyEnemy");
            // With the hero at 1680 the heavy walks left at 20. It winds up 45 to 50 units right
            // of the hero and logs "ABOUT TO HIT YOU". Thirty frames later its blow has put the
            // hero in LaunchedByEnemy with health below 100.
            play.Put("Hakumen", 1680, 0);
            play.Frames(2);
            Assert.Equal(-20, heavy.velocity.x);
            Assert.False(heavy.aboutToAttack);
            for (int i = 0; i < 150 && !heavy.aboutToAttack; i++) play.Frames(1);
            Assert.InRange(heavy.transform.position.x - 1680, 45f, 50f);
            Assert.Contains("ABOUT TO HIT YOU", play.Text);
            play.Frames(30);
            Assert.Equal(DaruStates.PlayerModes.LaunchedByEnemy, play.Hero.playerMode);
            Assert.True(play.Hero.DaruCurrentHealth < 100);

            play.Put("Hakumen", 1500, 0);
            play.Frames(100);
            // The emitter is kept in a local so its count can still be read once the heavy is
            // gone.
            ParticleEmitter dust = heavy.particleEmitter;
            // After each of two Hits, exactly one frame in 200 may show velocity.y higher than the
            // frame before and above 50, and the heavy must end Normal. The two hits leave 80
            // health.
            for (int i = 0; i < 2; i++)
            {
                heavy.Hit();
                int falls = 0;
                for (int frame = 0; frame < 200; frame++)
                {
                    float rising = heavy.velocity.y;
                    play.Frames(1);
                    if (heavy.velocity.y > rising && heavy.velocity.y > 50) falls++;
                }
                Assert.Equal(1, falls);
                Assert.Equal(EnemyHitBehaviour.EnemyStates.Normal, heavy.enemystates);
            }
            Assert.Equal(80, heavy.enemyHealth);
            heavy.enemyHealth = 10;
            // The last Hit from 10 must play the camera's iTweenEvent on some frame and remove the
            // heavy within 400 frames. Dust must have been emitted more than once and
            // HeavyEnemyDeath spawned.
            heavy.Hit();
            bool shook = false;
            for (int i = 0; i < 400 && play.Find("HeavyEnemy") != null; i++)
            {
                play.Frames(1);
                shook |= play.Get<iTweenEvent>("Main Camera").playing;
            }
            Assert.True(shook);
            Assert.Null(play.Find("HeavyEnemy"));
            Assert.True(dust.particleCount > 1);
            Assert.NotNull(play.Find("HeavyEnemyDeath(Clone)"));
        }
    }

    [Fact]
    public void The_flyer_flits_swoops_when_level_hits_within_twelve_is_knocked_back_and_dies_with_its_text()
    {
        using (Play play = Play.Level())
        {
            FlyingEnemyClass flyer = play.Get<FlyingEnemyClass>("FlyingEnemy");
            // Twenty frames after the hero arrives the flyer has moved. For five pairs of
            // consecutive steps, the cross product of the two displacements must be at most 0.001,
            // so the steps lie on one line.
            Vector3 start = flyer.transform.position;
            play.Put("Hakumen", 2270, 0);
            play.Frames(20);
            Assert.NotEqual(start, flyer.transform.position);
            for (int i = 0; i < 5; i++)
            {
                Vector3 a = flyer.transform.position;
                play.Frames(1);
                Vector3 b = flyer.transform.position;
                play.Frames(1);
                Assert.InRange(Vector3.Cross(b - a, flyer.transform.position - b).magnitude, 0f, 0.001f);
            }
            // With the hero at the flyer's own height it switches to Attacking the next frame.
            // Within 60 frames the hero loses 10.
            play.Put("Hakumen", 2280, flyer.transform.position.y);
            play.Frames(1);
            Assert.Equal(EnemyHitBehaviour.EnemyStates.Attacking, flyer.enemystates);
            for (int i = 0; i < 60 && play.Hero.DaruCurrentHealth == 100; i++) play.Frames(1);
            Assert.Equal(90, play.Hero.DaruCurrentHealth);

            play.Frames(100);
            // GiveUp is scheduled through Invoke 0.1 s ahead. The Hit then leaves 20 health with a
            // sideways speed of 60 in either direction, and 60 frames later neither hit flag is
            // set.
            flyer.Invoke("GiveUp", 0.1f);
            flyer.Hit();
            play.Frames(2);
            Assert.Equal(20, flyer.enemyHealth);
            Assert.Equal(60, Mathf.Abs(flyer.velocity.x));
            play.Frames(60);
            Assert.False(flyer.hitTaken || flyer.amIHit);

            play.Put("Hakumen", 2280, 0);
            // Launched at charge level 1 takes it above 300 within 150 frames while it stays
            // Launched. Within 300 more frames it is back within 40 units of the hero. A Hit from
            // 10 then removes it within 40 frames and spawns its dead text.
            DaruStates.chargeLevel = 1;
            flyer.Invoke("GiveUp", 1f);
            flyer.Launched();
            play.Frames(150);
            Assert.True(flyer.transform.position.y > 300);
            Assert.Equal(EnemyHitBehaviour.EnemyStates.Launched, flyer.enemystates);
            play.Frames(300);
            Assert.InRange(Vector3.Distance(flyer.transform.position, play.Hero.transform.position), 0f, 40f);
            flyer.enemyHealth = 10;
            flyer.Hit();
            play.Frames(40);
            Assert.Null(play.Find("FlyingEnemy"));
            Assert.NotNull(play.Find("FlyingEnemyDeadText(Clone)"));
        }
    }

    [Fact]
    public void The_dummy_idles_sways_and_wakes_at_random_and_reacts_to_hits()
    {
        using (Play play = new Play(3))
        {
            SuperSprite sprite = play.Get<SuperSprite>("TrainingDummy");
            bool woke = false;
            // Up to 600 frames are allowed for animation 1, and 30 frames later it is back to 0.
            // Animation 3 comes at random, so up to 2600 frames are allowed before returning to 0.
            for (int i = 0; i < 600 && sprite.GetCurAnim().index != 1; i++) play.Frames(1);
            Assert.Equal(1, sprite.GetCurAnim().index);
            play.Frames(30);
            Assert.Equal(0, sprite.GetCurAnim().index);
            for (int i = 0; i < 2600 && !woke; i++)
            {
                play.Frames(1);
                woke |= sprite.GetCurAnim().index == 3;
            }
            Assert.True(woke);
            play.Frames(30);
            Assert.Equal(0, sprite.GetCurAnim().index);
            // Hit switches to animation 2 at once and to 3 twenty frames later.
            play.Get<Dummy>("TrainingDummy").Hit();
            Assert.Equal(2, sprite.GetCurAnim().index);
            play.Frames(20);
            Assert.Equal(3, sprite.GetCurAnim().index);
        }
    }

    [Fact]
    public void Enemies_react_with_launch_speeds_by_charge_level_recovery_clocks_knockback_and_a_hit_flash()
    {
        using (Play play = new Play(3))
        {
            play.Frames(2);
            Dummy enemy = play.Get<Dummy>("TrainingDummy");
            // Launched divides an upward 400 by 3, 2 and 1 for charge levels 1 to 3, giving about
            // 133.3, 200 and 400. Each call resets the level to 0.
            float[] divisors = { 3, 2, 1 };
            for (int level = 1; level <= 3; level++)
            {
                DaruStates.chargeLevel = level;
                enemy.Launched();
                Assert.Equal(new Vector3(0, 400, 0) / divisors[level - 1], enemy.velocity);
                Assert.Equal(0, DaruStates.chargeLevel);
            }
            // The left diagonal at level 2 gives (-200, 250) and the horizontal left at level 3
            // gives (-400, -40). The right diagonal at level 0 leaves that last velocity as it
            // was.
            DaruStates.chargeLevel = 2;
            enemy.LaunchedDiagonalLEFT();
            Assert.Equal(new Vector3(-200, 250, 0), enemy.velocity);
            DaruStates.chargeLevel = 3;
            enemy.LaunchedHorizontalLEFT();
            Assert.Equal(new Vector3(-400, -40, 0), enemy.velocity);
            DaruStates.chargeLevel = 0;
            enemy.LaunchedDiagonalRIGHT();
            Assert.Equal(new Vector3(-400, -40, 0), enemy.velocity);

            // 145 LaunchClock calls keep it Launched, and 155 in all bring it to Normal. After
            // LinkedTo, 55 LinkClock calls also end in Normal.
            for (int i = 0; i < 145; i++) enemy.LaunchClock();
            Assert.Equal(EnemyHitBehaviour.EnemyStates.Launched, enemy.enemystates);
            for (int i = 0; i < 10; i++) enemy.LaunchClock();
            Assert.Equal(EnemyHitBehaviour.EnemyStates.Normal, enemy.enemystates);
            enemy.LinkedTo();
            for (int i = 0; i < 55; i++) enemy.LinkClock();
            Assert.Equal(EnemyHitBehaviour.EnemyStates.Normal, enemy.enemystates);

            // With the player at the origin, KnockBack sets (60, 80, 0) and the KnockedOver state.
            enemy.playerPosition = new Vector3(0, 0, 0);
            enemy.KnockBack();
            Assert.Equal(new Vector3(60, 80, 0), enemy.velocity);
            Assert.Equal(EnemyHitBehaviour.EnemyStates.KnockedOver, enemy.enemystates);

            Renderer body = enemy.transform.GetChild(0).renderer;
            // The final-attack hit leaves 40 health, FlyingUpwards and a red body material, which
            // is white again 16 frames later.
            enemy.DaruFinalAttackHit();
            Assert.Equal(40, enemy.enemyHealth);
            Assert.Equal(EnemyHitBehaviour.EnemyStates.FlyingUpwards, enemy.enemystates);
            Assert.Equal(Color.red, body.material.color);
            play.Frames(16);
            Assert.Equal(Color.white, body.material.color);
        }
    }
}

public class BossTests
{
    [Fact]
    public void The_boss_enters_looks_around_and_every_ten_seconds_a_hand_attacks_while_the_other_falls_back()
    {
        using (Play play = new Play(4))
        {
            GameObject boss = play.Find("Boss");
            GameObject[] hands = { play.Find("LeftHand"), play.Find("RightHand") };
            bool looked = false, shook = false;
            float step = 0;
            // run steps frames one at a time. It records whether the boss ever turned and whether
            // the camera shake ever played. It also records the largest one-frame move of any hand
            // whose collider was off before that frame, meaning a hand not striking.
            System.Action<int> run = frames =>
            {
                for (int i = 0; i < frames; i++)
                {
                    Vector3[] before = { hands[0].transform.position, hands[1].transform.position };
                    bool[] striking = { hands[0].collider.enabled, hands[1].collider.enabled };
                    play.Frames(1);
                    looked |= boss.transform.rotation != Quaternion.identity;
                    shook |= play.Get<iTweenEvent>("Main Camera").playing;
                    for (int h = 0; h < 2; h++)
                        if (!striking[h]) step = System.Math.Max(step, Vector3.Distance(before[h], hands[h].transform.position));
                }
            };
            // After 260 frames the boss has entered past z 150 and is Standard. step is cleared so
            // the entrance moves are not counted.
            run(260);
            step = 0;
            Assert.Equal("Standard", BossControlScript.bossStateTransmitter);
            Assert.True(boss.transform.position.z > 150);
            // 242 more frames, 502 in all, reach the first Attack. HandChoice then names the
            // striking hand.
            run(242);
            Assert.Equal("Attack", BossControlScript.bossStateTransmitter);
            string attacker = BossControlScript.HandChoice == "Left" ? "LeftHand" : "RightHand";
            string other = attacker == "LeftHand" ? "RightHand" : "LeftHand";
            // Sixty frames in, the other hand is raised above 60 and the hero is unhurt. By 140
            // frames later the slam has cost 10 health, both log lines have appeared, the camera
            // has shaken, the boss is Standard and the striking hand's collider is off.
            run(60);
            Assert.True(play.Find(other).transform.position.y > 60);
            Assert.Equal(100, play.Hero.DaruCurrentHealth);
            run(140);
            Assert.Equal(90, play.Hero.DaruCurrentHealth);
            Assert.Contains("SLAMMING DOWN", play.Text);
            Assert.Contains("DONE ATTACKING", play.Text);
            Assert.True(shook);
            Assert.Equal("Standard", BossControlScript.bossStateTransmitter);
            Assert.False(play.Get<Collider>(attacker).enabled);
            play.Put("Hakumen", -7.5f, 0); // left of the middle, where a sweep's fastest step lands
            run(5700); // nine attacks, slams and both hands' sweeps, and each costs the hero 10
            // After the long run the hero is at 0 and the boss has turned at some point. No
            // non-striking hand has moved more than 15 units in one frame.
            Assert.Equal(0, play.Hero.DaruCurrentHealth);
            Assert.True(looked);
            Assert.InRange(step, 0f, 15f);

            // A Light_Enemy clone placed at x 0, height 55 is expected to hurt the boss within two
            // frames, as the log line shows.
            play.Put("Light_Enemy(Clone)", 0, 55);
            play.Frames(2);
            Assert.Contains("YOU HURT THE BOSS DAWG", play.Text);
        }
    }
}
