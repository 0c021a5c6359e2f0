/*
 * Exercises one level by using Put to move the hero Hakumen onto the x, y spots where trigger
 * volumes sit, stepping frames, and checking the hero, camera, spawners, props and audio, along
 * with the harness's Text log and Screen text. Each test opens the level with Play.Level() inside
 * a using block, so the coordinates here are tied to that level's layout.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class WorldTests
{
    [Fact]
    public void Volumes_launch_heal_once_push_right_and_the_goal_starts_the_high_score_and_the_walk()
    {
        using (Play play = Play.Level())
        {
            Daru hero = play.Hero;
            // At x 1224 the fire volume launches the hero, takes 10 of 100 health and plays a lava
            // sound.
            play.Put("Hakumen", 1224, 0);
            play.Frames(2);
            Assert.Equal(DaruStates.PlayerModes.LaunchedByEnemy, hero.playerMode);
            Assert.Equal(90, hero.DaruCurrentHealth);
            Assert.Matches("sound: Lava[123] on FireVolume", play.Text);
            play.Frames(200);
            play.Put("Hakumen", 1264, 0);
            play.Frames(2);
            Assert.Equal(100, hero.DaruCurrentHealth);
            // Leaving the heal at 1264, setting health to 40 and re-entering leaves it at 40, so
            // the heal only works on the first entry.
            play.Put("Hakumen", 1240, 0);
            play.Frames(2);
            hero.DaruCurrentHealth = 40;
            play.Put("Hakumen", 1264, 0);
            play.Frames(2);
            Assert.Equal(40, hero.DaruCurrentHealth);

            Assert.DoesNotContain("FIRE DEATH TRIGGERED", play.Text);
            play.Put("Hakumen", 1170, 0);
            // Holding S, Up and Right for 5 frames near 1170 should destroy FireEnemy, which logs
            // the fire-death line that was absent before.
            play.Do("wait 2", "hold S", "hold UpArrow", "hold RightArrow", "wait 5", "release S", "release UpArrow", "release RightArrow", "wait 30");
            Assert.Null(play.Find("FireEnemy"));
            Assert.Contains("FIRE DEATH TRIGGERED", play.Text);

            // On collision enter, the push volume at 1054 moves the hero 20 units to 1074 within
            // one frame. On collision stay at 1104, it keeps pushing the hero past 1120.
            play.Put("Hakumen", 1054, 0);
            play.Frames(1);
            Assert.Equal(1074, hero.transform.position.x, 1);
            Assert.Contains("GOT YOU COVERED BRO 1 ON COLLISION ENTER", play.Text);
            play.Put("Hakumen", 1104, 0);
            play.Frames(3);
            Assert.Contains("GOT YOU COVERED BRO 1 ON COLLISION STAY", play.Text);
            Assert.True(hero.transform.position.x > 1120);

            // At 2705 the goal sets the static high-score flag, disables its own collider and puts
            // the hero in cinematic mode walking right at 70.
            play.Put("Hakumen", 2705, 0);
            play.Frames(2);
            Assert.True(HighScore.startHighScore);
            Assert.False(play.Get<Collider>("Goal").enabled);
            Assert.Equal(DaruStates.PlayerModes.CinematicMode, hero.playerMode);
            Assert.Equal(70, hero.velocity.x);
        }
    }

    [Fact]
    public void The_camera_follows_with_lead_and_snap_and_obeys_its_triggers()
    {
        using (Play play = Play.Level())
        {
            GameObject camera = play.Find("Main Camera");
            cameraMoveScript script = camera.GetComponent<cameraMoveScript>();
            // Sixty frames of right input set the lead offset to +1 on x and carry the camera past
            // x 20 at smoothness 0.97.
            play.Do("axis Horizontal 1", "wait 60");
            Assert.Equal(new Vector3(1, 0, 0), script.offsetModifier);
            Assert.True(camera.transform.position.x > 20);
            Assert.Equal(0.97f, script.smoothness, 3);
            play.Do("axis Horizontal 0");
            // Placing the hero far away at 300, 600 drops smoothness below 0.9 for the snap.
            play.Put("Hakumen", 300, 600);
            play.Frames(30);
            Assert.True(script.smoothness < 0.9f);

            // The triggers at 424 and 466 set the offset depth to -238 and -245. The second also
            // enters the hub state, which eases the camera to within 80 units of (470, 100, -300)
            // in 300 frames.
            play.Put("Hakumen", 424, 0);
            play.Frames(2);
            Assert.Equal(-238, script.newOffset.z);
            play.Put("Hakumen", 466, 0);
            play.Frames(2);
            Assert.Equal(-245, script.newOffset.z);
            Assert.Equal(cameraMoveScript.CameraStates.HubCameraState, script.cameraStates);
            play.Frames(300);
            Assert.True(Vector3.Distance(camera.transform.position, new Vector3(470, 100, -300)) < 80);
            // The lock at 506 holds the camera exactly still for 10 frames, and 570 lies past it,
            // which restores following.
            play.Put("Hakumen", 506, 0);
            play.Frames(2);
            Assert.Equal(cameraMoveScript.CameraStates.HorizontalLock, script.cameraStates);
            Vector3 held = camera.transform.position;
            play.Frames(10);
            Assert.Equal(held, camera.transform.position);
            play.Put("Hakumen", 540 + 30, 0);
            play.Frames(2);
            Assert.Equal(cameraMoveScript.CameraStates.FollowDaru, script.cameraStates);

            // EnemyLaunched leaves the state at FollowDaru. The xUnit precision arguments check
            // FollowCamera against CameraTarget to 0 decimals and CameraTarget against the hero to
            // 1 decimal.
            script.EnemyLaunched();
            play.Frames(1);
            Assert.Equal(cameraMoveScript.CameraStates.FollowDaru, script.cameraStates);
            GameObject follower = play.Find("FollowCamera");
            play.Frames(100);
            Assert.Equal(play.Find("CameraTarget").transform.position.x, follower.transform.position.x, 0);
            Assert.Equal(play.Hero.transform.position.x, play.Find("CameraTarget").transform.position.x, 1);
        }
    }

    [Fact]
    public void Waves_spawn_in_turn_complete_the_battle_and_leaving_early_resets_it()
    {
        using (Play play = Play.Level())
        {
            // A null sits between the two spawn entries. Once every live enemy dies, the wave
            // index goes from 0 to 2, so the empty slot is passed over.
            SpawnVolumeScript battle = play.Get<SpawnVolumeScript>("BattleVolume");
            battle.enemySpawnsInArea1 = new[] { battle.enemySpawnsInArea1[0], null, battle.enemySpawnsInArea1[1] };
            play.Put("Hakumen", 760, 0);
            play.Frames(2);
            Assert.Equal(2, Regex.Matches(string.Join(",", Engine.SceneObjects().ConvertAll(o => o.name)), "Light_Enemy\\(Clone\\)").Count);
            // Leaving to 700 before the battle ends removes all spawned enemies and resets the
            // wave to 0.
            play.Put("Hakumen", 700, 0);
            play.Frames(2);
            Assert.Null(play.Find("Light_Enemy(Clone)"));
            Assert.Equal(0, battle.currentWave);

            play.Put("Hakumen", 760, 0);
            play.Frames(2);
            // A thrown enemy at speed 100 and a launched hero at 149 must both stay inside about
            // 780 to 855 while right is held.
            EnemyHitBehaviour thrown = play.Find("Light_Enemy(Clone)").GetComponent<EnemyHitBehaviour>();
            thrown.DaruFinalAttackHit();
            thrown.velocity.x = 100;
            play.Do("axis Horizontal 1", "wait 150", "axis Horizontal 0");
            Assert.InRange(thrown.transform.position.x, 780f, 850f);
            Assert.InRange(play.Hero.transform.position.x, 800f, 850f);
            play.Hero.LaunchedByHeavy();
            play.Hero.velocity.x = 149;
            play.Do("axis Horizontal 1", "wait 150", "axis Horizontal 0");
            Assert.InRange(play.Hero.transform.position.x, 800f, 855f);
            // Killing the current clones advances to wave 2, and killing its enemy completes the
            // battle. The door then rises 60 units in 60 frames and the hero can walk past 870.
            foreach (GameObject o in Engine.SceneObjects())
                if (o.name == "Light_Enemy(Clone)") o.GetComponent<EnemyHitBehaviour>().KillSelf();
            play.Frames(1);
            Assert.Equal(2, battle.currentWave);
            play.Find("Light_Enemy(Clone)").GetComponent<EnemyHitBehaviour>().KillSelf();
            play.Frames(1);
            Assert.True(battle.BattleComplete);
            Vector3 door = play.Find("BattleDoor").transform.position;
            play.Frames(60);
            Assert.Equal(door.y + 60, play.Find("BattleDoor").transform.position.y, 3);
            play.Do("axis Horizontal 1", "wait 20", "axis Horizontal 0");
            Assert.True(play.Hero.transform.position.x > 870);
            Assert.True(play.Get<iTweenEvent>("FireWall").playing || play.Find("FireWall").transform.position.y < 100);

            // The separate WaveSpawner answers sent messages: SpawnEnemy creates a clone,
            // KillEnemy removes it, and NextWave leaves currentWave at 0.
            play.Do("send WaveSpawner SpawnEnemy", "wait 1");
            Assert.NotNull(play.Find("Light_Enemy(Clone)"));
            play.Do("send WaveSpawner KillEnemy", "wait 1");
            Assert.Null(play.Find("Light_Enemy(Clone)"));
            play.Do("send WaveSpawner NextWave");
            Assert.Equal(0, play.Get<EnemyWaveSpawner>("WaveSpawner").currentWave);
        }
    }

    [Fact]
    public void Dialogue_shows_a_cycling_portrait_and_steps_through_its_text_once()
    {
        using (Play play = Play.Level())
        {
            // Within 30 frames the trigger at 392 shows the first line, with a portrait frame
            // named HawkageTalk plus a digit that changes within 5 frames.
            play.Put("Hakumen", 392, 0);
            play.Frames(30);
            Assert.Contains("Hawkage: Wake up, Hakumen.", play.Screen);
            Assert.Matches(@"\[HawkageTalk\d\]", play.Screen);
            string portrait = play.Screen;
            play.Frames(5);
            Assert.NotEqual(portrait, play.Screen);
            // After the second line the box clears and the trigger's collider is disabled, so the
            // dialogue plays once.
            play.Frames(50);
            Assert.Contains("Hawkage: The tower is ahead.", play.Screen);
            play.Frames(50);
            Assert.DoesNotContain("Hawkage", play.Screen);
            Assert.False(play.Get<Collider>("Dialogue").enabled);
            play.Do("send TestDialogue TriggerDialogue", "wait 1");
            Assert.True(play.Get<Renderer>("UItest").enabled);
        }
    }

    [Fact]
    public void Tweened_props_open_and_close_fall_move_rotate_chain_and_reset()
    {
        using (Play play = Play.Level())
        {
            // The volume at 340 raises the gate 50 units in 60 frames with an open sound. Moving
            // to 385 lowers it back with a close sound.
            float gate = play.Find("Gate").transform.position.y;
            play.Put("Hakumen", 340, 0);
            play.Frames(60);
            Assert.Equal(gate + 50, play.Find("Gate").transform.position.y, 3);
            Assert.Contains("sound: openSound on GateVolume", play.Text);
            play.Put("Hakumen", 385, 0);
            play.Frames(60);
            Assert.Equal(gate, play.Find("Gate").transform.position.y, 3);
            Assert.Contains("sound: closeSound on GateVolume", play.Text);

            // Passing 644 and then 684 chains the tower moves: after 110 frames TowerPlatOne is at
            // y 0, and FinalPlatform is at y 120, rotated 90 degrees.
            play.Put("Hakumen", 644, 0);
            play.Frames(2);
            play.Put("Hakumen", 684, 0);
            play.Frames(110);
            Assert.Equal(0, play.Find("TowerPlatOne").transform.position.y, 3);
            Assert.Equal(120, play.Find("FinalPlatform").transform.position.y, 3);
            Assert.Equal(Quaternion.Euler(0, 0, 90), play.Find("FinalPlatform").transform.rotation);

            // DropDownComplete starts a move and rotation that end at (1000, 200, 0) and 180
            // degrees within 160 frames.
            play.Do("send FireWall DropDownComplete", "wait 160");
            GameObject fire = play.Find("FireWall");
            Assert.Equal(new Vector3(1000, 200, 0), fire.transform.position);
            Assert.Equal(Quaternion.Euler(0, 0, 180), fire.transform.rotation);

            Assert.Contains("called back", play.Text);
            Assert.Contains("sound: BellSound on CallbackBell", play.Text);
            Assert.Equal(0.5f, play.Get<AudioSource>("CallbackBell").volume);
            Assert.Equal(Color.yellow, play.Get<Renderer>("CallbackBell").material.color);

            // TandemEngine starts on animation 0, more than 20 units right of its home at (-40,
            // 40, 0). InstaKill sent to the hero returns it home within 50 frames.
            GameObject engine = play.Find("TandemEngine");
            Assert.Equal(0, engine.GetComponent<SuperSprite>().GetCurAnim().index);
            Vector3 home = new Vector3(-40, 40, 0);
            Assert.True(engine.transform.localPosition.x > home.x + 20);
            play.Do("send Hakumen InstaKill", "wait 50");
            Assert.Equal(home, engine.transform.localPosition);
        }
    }

    [Fact]
    public void Footsteps_and_landings_sound_by_ground_and_the_fight_music_replaces_the_calm_inside_its_volume()
    {
        using (Play play = Play.Level())
        {
            // Walking right first gives bamboo steps with smoke, then wood steps, and only one
            // landing sound is logged by then.
            play.Do("axis Horizontal 1", "wait 30");
            Assert.Matches("sound: BambooWalk[1-6] at", play.Text);
            Assert.NotNull(play.Find("WalkingSmoke(Clone)"));
            play.Do("wait 120", "axis Horizontal 0", "wait 30");
            Assert.Matches("sound: WoodWalk[1-6] at", play.Text);
            Assert.Single(Regex.Matches(play.Text, "sound: [A-Za-z]+Land"));
            // Dropping from y 40 picks the landing set by the ground below: wood at 230, dirt at
            // 700.
            play.Put("Hakumen", 230, 40);
            play.Frames(30);
            Assert.Matches("sound: WoodLand[1-3] on Hakumen", play.Text);
            play.Put("Hakumen", 700, 40);
            play.Frames(30);
            Assert.Matches("sound: DirtLand[1-3] on Hakumen", play.Text);

            // Inside the volume at 570 the fight music is at full volume and the calm music is
            // muted. At 620 they swap back within 3 frames.
            AudioSource fight = play.Get<AudioSource>("BasementFight");
            AudioSource calm = play.Get<AudioSource>("BasementCalm");
            Assert.Equal(0, fight.volume);
            Assert.Equal(1, calm.volume);
            play.Put("Hakumen", 570, 0);
            play.Frames(3);
            Assert.Equal(1, fight.volume);
            Assert.Equal(0, calm.volume);
            play.Put("Hakumen", 620, 0);
            play.Frames(3);
            Assert.Equal(0, fight.volume);
            Assert.Equal(1, calm.volume);
        }
    }
}
