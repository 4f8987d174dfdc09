/*
 * Checks a one-way platform: the player jumps up through it and lands on top at y 2.1, falls back
 * to the ground while down is held, then jumps and lands on it again.
 */
using UnityEngine;
using Xunit;

public class OneWayPlatformTests : SceneTest
{
    [Fact]
    public void Player_jumps_up_through_lands_drops_with_down_and_lands_again()
    {
        Scenes.NewGround(0, -0.5f, 20);
        Scenes.NewOneWayPlatform(0, 1.5f, 2);
        var player = Scenes.NewPlayer(0, 0.5f).transform;
        Run(2);
        Run(1, "space");
        Run(60);
        Assert.Equal(2.1f, player.position.y, 2);
        Run(30, "down");
        Assert.Equal(0.5f, player.position.y, 2);
        Run(1, "space");
        Run(60);
        Assert.Equal(2.1f, player.position.y, 2);
    }
}
