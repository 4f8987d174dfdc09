/*
 * Drives a player on flat ground with held keys and direct messages, checking running, facing and
 * tilt, jump counts, damage with knockback and the delayed game-over screen, stomping enemies,
 * item pickup and stage clear. PlayerRuleTests covers the edge rules these paths depend on: an
 * extra air jump when the jump count is raised, an enemy that survives one stomp, and damage sent
 * with no source.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void Run_moves_faces_and_tilts_the_player()
    {
        Scenes.NewGround(0, -0.5f, 20);
        var player = Scenes.NewPlayer(0, 0.5f).transform;
        // The first frame starts the scripts; Update reads the keys, the next FixedUpdate moves.
        Run(11, "right");
        Assert.Equal(1, player.position.x, 3);
        // Holding right faces the player right with scale 1 and tilts it by -2 degrees; pressing
        // left flips both signs on the very next frame.
        Assert.Equal(1, player.localScale.x);
        Assert.Equal(-2, player.eulerAngles.z);
        Run(1, "left");
        Assert.Equal(-1, player.localScale.x);
        Assert.Equal(2, player.eulerAngles.z);
        Run(1);
        // With no key held, the tilt returns to zero after one frame.
        Assert.Equal(0, player.eulerAngles.z);
    }

    [Fact]
    public void Jump_works_once_in_the_air_and_again_after_landing()
    {
        Scenes.NewGround(0, -0.5f, 20);
        var player = Scenes.NewPlayer(0, 0.5f);
        var body = player.GetComponent<Rigidbody2D>();
        // Two frames let the scripts start and the ground check see the floor before the jump.
        Run(2);
        Run(1, "space");
        // The jump sets vertical velocity to 9 on the same frame that space is pressed.
        Assert.Equal(9, body.velocity.y);
        Run(10);
        float rising = body.velocity.y;
        Run(1, "space");
        // A second press while rising must not add velocity, so gravity keeps lowering it.
        Assert.True(body.velocity.y < rising);
        RunUntil(() => player.transform.position.y < 0.51f && body.velocity.y == 0, 100);
        // The ground check runs in FixedUpdate, so the count is reset a frame after landing.
        Run(1);
        // Sending ButtonJump takes the same jump path as the key, and the velocity of 9 shows the
        // count was reset.
        player.SendMessage("ButtonJump");
        Assert.Equal(9, body.velocity.y);
    }

    [Fact]
    public void Enemy_side_touch_hurts_and_the_last_hp_ends_the_game()
    {
        Scenes.NewGround(0, -0.5f, 20);
        var player = Scenes.NewPlayer(0, 0.5f);
        var stats = player.GetComponent<Player>();
        stats.hpMax = 2;
        Scenes.NewPatroller(2, 0.5f).speed = 0;
        var playMgr = Scenes.NewPlayMgr();
        // With hpMax 2 and a stationary patroller at x 2, walking right ends in a side touch that
        // costs one hp.
        RunUntil(() => stats.hp == 1, 40, "right");
        Assert.Equal(1, stats.hp);
        float hitX = player.transform.position.x;
        Run(10);
        // Within 10 frames the knockback must push the player back more than 0.3 and lift it above
        // 0.8.
        Assert.True(player.transform.position.x < hitX - 0.3f);
        Assert.True(player.transform.position.y > 0.8f);

        RunUntil(() => stats.hp == 0, 100, "right");
        // Losing the last hp disables both movement and jumping.
        Assert.False(player.GetComponent<PlayerMove>().enabled);
        Assert.False(player.GetComponent<PlayerJump>().enabled);
        Run(45);
        Assert.False(playMgr.uiGameOver.activeSelf);
        Run(10);
        // The game-over screen appears between 45 and 55 frames after hp reaches 0, and time is
        // stopped once it shows.
        Assert.True(playMgr.uiGameOver.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Stomp_kills_the_enemy_and_bounces_the_player()
    {
        Scenes.NewGround(0, -0.5f, 20);
        var enemy = Scenes.NewPatroller(0, 0.5f);
        enemy.speed = 0;
        var player = Scenes.NewPlayer(0, 3);
        var stats = enemy.GetComponent<Enemy>();
        Run(1);
        // Dropping the player from y 3 onto the stationary patroller must stomp it within 60
        // frames.
        RunUntil(() => stats.hp == 0, 60);
        Assert.Equal(0, stats.hp);
        Assert.Equal(3, player.GetComponent<Player>().hp);
        // The stomper keeps all its hp and is bounced up faster than 5.
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 5);
        Assert.False(enemy.GetComponent<BoxCollider2D>().enabled);
        Assert.False(enemy.enabled);
        Assert.True(enemy.GetComponent<SpriteRenderer>().flipY);
        Assert.Equal(0.5f, enemy.GetComponent<SpriteRenderer>().color.a);
        Run(10);
        // The dead enemy is flipped, half transparent and without a collider; it rises at first
        // and is destroyed within the next 40 frames.
        Assert.True(enemy.transform.position.y > 0.6f);
        Run(40);
        Assert.Null(GameObject.Find("Patroller"));
    }

    [Fact]
    public void Apple_is_taken_and_the_goal_clears_the_stage()
    {
        Scenes.NewGround(0, -0.5f, 20);
        var player = Scenes.NewPlayer(0, 0.5f);
        Scenes.NewItem("Apple", 1, 1.5f, 0.5f);
        Scenes.NewItem("Goal", 0, 3, 0.5f);
        var playMgr = Scenes.NewPlayMgr();
        // Walking right for 15 frames reaches the apple, which logs its pickup and is destroyed.
        Assert.Contains("Apple get", Printed(() => Run(15, "right")));
        Assert.Null(GameObject.Find("Apple"));
        Run(15, "right");
        Assert.True(playMgr.uiGameClear.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(player.GetComponent<PlayerMove>().enabled);
        player.SendMessage("Damaged", playMgr.gameObject);
        // Damage sent after the stage is cleared leaves hp unchanged.
        Assert.Equal(3, player.GetComponent<Player>().hp);
    }
}

/// <summary>
/// Rules the player jobs rest on.
/// </summary>
public class PlayerRuleTests : SceneTest
{
    [Fact]
    public void Max_jump_count_two_allows_exactly_one_jump_in_the_air()
    {
        Scenes.NewGround(0, -0.5f, 20);
        var player = Scenes.NewPlayer(0, 0.5f);
        player.GetComponent<PlayerJump>().maxJumpCount = 2;
        var body = player.GetComponent<Rigidbody2D>();
        Run(2);
        Run(1, "space");
        Run(10);
        float rising = body.velocity.y;
        Run(1, "space");
        // With maxJumpCount 2 the air jump raises velocity by more than 8, but a third press no
        // longer does.
        Assert.True(body.velocity.y > rising + 8);
        Run(10);
        rising = body.velocity.y;
        Run(1, "space");
        Assert.True(body.velocity.y < rising);
    }

    [Fact]
    public void Enemy_with_two_hp_survives_the_first_stomp()
    {
        Scenes.NewGround(0, -0.5f, 20);
        var enemy = Scenes.NewPatroller(0, 0.5f);
        enemy.speed = 0;
        var stats = enemy.GetComponent<Enemy>();
        stats.hpMax = 2;
        Scenes.NewPlayer(0, 3);
        RunUntil(() => stats.hp == 1, 60);
        // One more frame confirms that hp stays at 1 and that the enemy script and collider remain
        // active.
        Run(1);
        Assert.Equal(1, stats.hp);
        Assert.True(enemy.enabled);
        Assert.True(enemy.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void Damage_without_an_enemy_costs_hp_without_knockback()
    {
        Scenes.NewGround(0, -0.5f, 20);
        var player = Scenes.NewPlayer(0, 0.5f);
        Run(2);
        player.SendMessage("Damaged", null);
        Assert.Equal(2, player.GetComponent<Player>().hp);
        Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.x);
        // A null source costs one hp but gives no knockback on either axis.
        Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.y);
    }
}
