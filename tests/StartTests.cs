using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void Splash_screens_load_the_next_scene_after_six_seconds()
    {
        using (Play play = new Play(0))
        {
            play.Frames(300);
            Assert.Equal(0, Application.loadedLevel);
            play.Frames(1);
            Assert.Equal(1, Application.loadedLevel);
            Assert.NotNull(play.Find("Splash").GetComponent<WORK>());
            play.Frames(301);
            Assert.Equal(2, Application.loadedLevel);
            Assert.Contains("load: level 2", play.Text);
        }
    }
}
