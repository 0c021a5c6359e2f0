/*
 * Drives the opening scenes through the Play harness by stepping frames and injected input, then
 * checks the loaded scene index and the title menu's static selection and object positions.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void Splash_screens_load_the_next_scene_after_six_seconds()
    {
        using (Play play = new Play(0))
        {
            // The switch is exact: after 300 frames scene 0 is still loaded, and the very next
            // frame loads scene 1.
            play.Frames(300);
            Assert.Equal(0, Application.loadedLevel);
            play.Frames(1);
            Assert.Equal(1, Application.loadedLevel);
            Assert.NotNull(play.Find("Splash").GetComponent<WORK>());
            // The second splash takes 301 more frames before scene 2 loads and is logged in
            // play.Text.
            play.Frames(301);
            Assert.Equal(2, Application.loadedLevel);
            Assert.Contains("load: level 2", play.Text);
        }
    }
}

public class TitleTests
{
    [Fact]
    public void The_title_steps_its_selection_eases_the_marker_and_camera_and_start_loads_the_level()
    {
        using (Play play = new Play(2))
        {
            GameObject camera = play.Find("Main Camera");
            play.Do("wait 2", "axis Horizontal 1", "wait 2", "axis Horizontal 0", "wait 150");
            Assert.Equal(2, TitleScreen.menuSelection);
            Assert.InRange(play.Find("MenuMarker").transform.position.x, -1f, 0.1f);
            play.Do("press Jump", "wait 110");
            Assert.Equal(new Vector3(100, 0, -10), camera.transform.position);
            play.Do("press Jump", "wait 110");
            Assert.Equal(new Vector3(0, 0, -10), camera.transform.position);
            // Three steps right stop at 3 and three steps left stop at 1, so the selection clamps
            // to 1..3 instead of wrapping.
            for (int i = 0; i < 3; i++) play.Do("axis Horizontal 1", "wait 1", "axis Horizontal 0", "wait 1");
            Assert.Equal(3, TitleScreen.menuSelection);
            for (int i = 0; i < 3; i++) play.Do("axis Horizontal -1", "wait 1", "axis Horizontal 0", "wait 1");
            Assert.Equal(1, TitleScreen.menuSelection);
            play.Do("wait 60", "press Jump", "wait 1");
            Assert.Equal(3, Application.loadedLevel);
        }
    }
}
