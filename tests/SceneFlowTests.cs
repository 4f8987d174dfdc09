/*
 * Loads scenes through the host and sends button messages, checking that the title's two buttons
 * open stages 1 and 2, that restart returns to the title, and that escape requests quit.
 */
using UnityEngine;
using Xunit;

public class SceneFlowTests : SceneTest
{
    [Fact]
    public void Title_buttons_load_the_two_stages()
    {
        Host.Load(0);
        // Des loads stage 1, whose player object must exist after the next frame.
        GameObject.Find("Main").SendMessage("Des");
        Run(1);
        Assert.Equal(1, Host.sceneIndex);
        Assert.NotNull(GameObject.Find("Player"));

        Host.Load(0);
        GameObject.Find("Main").SendMessage("Sea");
        Run(1);
        Assert.Equal(2, Host.sceneIndex);
    }

    [Fact]
    public void Restart_loads_the_title_and_escape_quits()
    {
        Host.Load(1);
        Run(1);
        GameObject.Find("PlayMgr").SendMessage("GameRestart");
        Run(1);
        Assert.Equal(0, Host.sceneIndex);
        Assert.Null(GameObject.Find("Player"));

        Host.Load(2);
        Run(1, "escape");
        Assert.True(Host.quitRequested);
    }
}
