/*
 * Runs the level's small decorative and helper behaviours in scene 3 and the prototype room in
 * scene 5. The tests check positions, rotations, material values, spawned clones and logged text
 * after fixed numbers of frames.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PropTests
{
    [Fact]
    public void The_small_behaviours_of_the_level_turn_fade_scroll_bob_look_and_follow()
    {
        using (Play play = new Play(3))
        {
            play.Frames(10);
            // Ten frames in, the windmill stands at 10 degrees about z and the ghost sign is fully
            // transparent.
            Assert.Equal(Quaternion.Euler(0, 0, 10), play.Find("Windmill").transform.rotation);
            Renderer ghost = play.Get<Renderer>("GhostSign");
            Assert.Equal(0, ghost.material.color.a);
            play.Do("hold B", "wait 1");
            // Holding B for a frame sets the river offset to 0.22. The printed show output rounds
            // it to 0.2, and by then the windmill has turned to 11.
            Assert.Equal(new Vector2(0.22f, 0), play.Get<Renderer>("River").material.textureOffsets["_MainTex"]);
            play.Do("show Windmill", "show River");
            Assert.Contains("Windmill at (120.0, 80.0, 0.0) rotation (0.0, 0.0, 11.0)", play.Text);
            Assert.Contains("offset=(0.2, 0.0), scale=(1.0, 1.0)", play.Text);
            Assert.True(play.Find("Cloud").transform.position.y > 150.2f);
            Vector3 toHero = play.Hero.transform.position - play.Find("Eyeball").transform.position;
            // A dot product above 0.9999 means the eyeball's forward axis points at the hero.
            Assert.True(Vector3.Dot(play.Find("Eyeball").transform.forward, toHero.normalized) > 0.9999f);
            play.Put("Hakumen", 20, 0);
            play.Frames(1);
            // One frame after the hero moves, the final attack center sits 10 above him.
            Assert.Equal(new Vector3(20, 10, 0), play.Find("FinalAttackCenter").transform.position);

            // UpArrow with D spawns a question mark 25 above the hero that is gone within 50
            // frames; RightArrow with D spawns pedals.
            play.Do("hold UpArrow", "press D", "wait 1", "release UpArrow");
            GameObject question = play.Find("QuestionMark(Clone)");
            Assert.Equal(play.Hero.transform.position + new Vector3(0, 25, 0), question.transform.position);
            play.Frames(50);
            Assert.Null(play.Find("QuestionMark(Clone)"));
            play.Put("Hakumen", 0, 0);
            play.Do("wait 5", "hold RightArrow", "press D", "wait 2", "release RightArrow");
            Assert.NotNull(play.Find("Pedals(Clone)"));
            float faded = ghost.material.color.a;
            // While B is held the ghost sign has faded in to between 0.05 and 0.1. Ten frames
            // after B is released it has faded below that.
            Assert.InRange(faded, 0.05f, 0.1f);
            play.Do("release B", "wait 10");
            Assert.InRange(ghost.material.color.a, 0.01f, faded - 0.0001f);
        }
    }

    [Fact]
    public void The_prototype_room_runs_its_projectiles_hitbox_tiles_and_character()
    {
        using (Play play = new Play(5))
        {
            play.Frames(50);
            // Fifty frames into scene 5, the fists and the disabled sword hitbox have logged their
            // lines, the projectile is at x -90, and Jimmy faces Left.
            Assert.Contains("RightFist jab", play.Text);
            Assert.Contains("LeftFist hook", play.Text);
            Assert.Contains("COLLIDER OFFLINE", play.Text);
            Assert.False(play.Get<Collider>("SwordHitbox").enabled);
            Assert.Equal(-100 + 10, play.Find("Projectile").transform.position.x, 1);
            Assert.Equal(JimmyTheProjectile.Direction.Left, play.Get<JimmyTheProjectile>("Jimmy").direction);
            Assert.Contains("log: 1 1", play.Text);
            play.Put("Hakumen", 150, 5);
            // With the hero at (150, 5), SpecialEngaged enables the sword hitbox. One frame later
            // the hitbox is off again, and exactly one HIT line has been logged.
            play.Do("send SwordHitbox SpecialEngaged", "wait 10");
            Assert.Contains("SPECIAL BRO", play.Text);
            Assert.True(play.Get<Collider>("SwordHitbox").enabled);
            play.Frames(1);
            Assert.False(play.Get<Collider>("SwordHitbox").enabled);
            Assert.False(play.Get<HitboxScript>("SwordHitbox").lSwordActive);
            Assert.Single(Regex.Matches(play.Text, "log: HIT$", RegexOptions.Multiline));
            // By 2000 frames the projectile has been destroyed.
            play.Frames(2000);
            Assert.Null(play.Find("Projectile"));
        }
    }

    [Fact]
    public void Prototype_controllers_move_on_input_and_land_on_ground()
    {
        using (Play play = new Play(5))
        {
            GameObject platformer = play.Find("Platformer");
            play.Frames(20);
            // The platformer settles grounded at y 1, then walks right and rises on a jump while
            // its body stays unrotated.
            Assert.Equal(1, platformer.transform.position.y, 3);
            Assert.True(platformer.GetComponent<CharacterController>().isGrounded);
            play.Do("axis Horizontal 1", "wait 30");
            Assert.True(platformer.transform.position.x > 5);
            play.Do("press Jump", "wait 3");
            Assert.True(platformer.transform.position.y > 1.2f);
            Assert.Equal(Quaternion.identity, play.Find("PlatformerBody").transform.rotation);

            GameObject mover = play.Find("Hakumen");
            play.Do("hold RightArrow", "wait 10", "release RightArrow");
            // Ten held frames of 0.02 at speed 430 add 86, taking x from -100 to -14 while y stays
            // at 30.
            Assert.Equal(-100 + 10 * 0.02f * 430, mover.transform.position.x, 1);
            Assert.Equal(30, mover.transform.position.y);
            for (int jump = 0; jump < 3; jump++)
            {
                // Each of three jumps rises above 5, lands between -1 and 1 within 60 frames and
                // stays there, so landing repeats reliably.
                play.Do("press UpArrow", "wait 10");
                Assert.True(mover.transform.position.y > 5);
                play.Do("wait 50");
                float landed = mover.transform.position.y;
                Assert.InRange(landed, -1f, 1f);
                play.Do("wait 10");
                Assert.Equal(landed, mover.transform.position.y);
            }
        }
    }
}
