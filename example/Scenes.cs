using System;
using UnityEngine;

/// <summary>
/// The scenes that the Unity editor would hold, built in code: one small method for each kind of
/// object, like a prefab, with its fields set as a scene's inspector would set them.
/// </summary>
public static class Scenes
{
    /// <summary>Layer of the ground, walls and platforms that the ground checks look for.</summary>
    public const int platformLayer = 8;
    /// <summary>Layer of the player, which the enemies search and stomp checks look for.</summary>
    public const int playerLayer = 9;

    /// <summary>Build settings: the title, then the stages Des and Sea.</summary>
    public static readonly Action[] buildSettings = { Title, Stage, Stage };

    public static void Title()
    {
        new GameObject("Main").AddComponent<Main>();
    }

    /// <summary>
    /// Two grounds with a gap between them, a low wall in the middle of the right one, walls at
    /// both ends and a one-way platform over the start.
    /// </summary>
    public static void Stage()
    {
        NewGround(-4, -0.5f, 20);
        NewGround(19, -0.5f, 22);
        NewWall(-14.5f, 1, 4);
        NewWall(19, 0.5f, 1);
        NewWall(30.5f, 1, 4);
        NewOneWayPlatform(1.5f, 1.5f, 2);
        NewPlayer(0, 0.5f);
        NewItem("Apple", 1, -3, 0.5f);
        NewItem("Goal", 0, 28.5f, 0.5f);
        NewPatroller(-10, 0.5f).randomDirection = true;
        NewChaser(13, 0.5f);
        NewFlyer(-6, 5);
        NewJumper(24, 0.5f);
        NewPlayMgr();
    }

    static GameObject NewBox(string name, float x, float y, float width, float height, int layer)
    {
        var box = new GameObject(name) { layer = layer };
        box.transform.position = new Vector3(x, y, 0);
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return box;
    }

    public static GameObject NewGround(float x, float y, float width)
    {
        return NewBox("Ground", x, y, width, 1, platformLayer);
    }

    /// <summary>
    /// Tagged as the enemies' obstacleTag, so they turn at it.
    /// </summary>
    public static GameObject NewWall(float x, float y, float height)
    {
        var wall = NewBox("Wall", x, y, 1, height, platformLayer);
        wall.tag = "Wall";
        return wall;
    }

    /// <summary>
    /// Thin, on the platform layer, so the player can stand and jump on it.
    /// </summary>
    public static GameObject NewOneWayPlatform(float x, float y, float width)
    {
        var platform = NewBox("OneWayPlatform", x, y, width, 0.2f, platformLayer);
        platform.AddComponent<PlatformEffector2D>();
        platform.AddComponent<OneWayPlatform>();
        return platform;
    }

    public static GameObject NewPlayer(float x, float y)
    {
        var player = NewBox("Player", x, y, 1, 1, playerLayer);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>().gravityScale = 2;
        player.AddComponent<Animator>();
        var state = player.AddComponent<PlayerTranformState>();
        state.previewCollider = true;
        state.platformCheckBoxOffset = new Vector3(0, -0.5f, 0);
        state.platformCheckBoxSize = new Vector3(0.8f, 0.1f, 0);
        state.platformLayer = 1 << platformLayer;
        var move = player.AddComponent<PlayerMove>();
        move.speed = 5;
        move.useAnimation = true;
        var jump = player.AddComponent<PlayerJump>();
        jump.jumpForce = 9;
        jump.useAnimation = true;
        player.AddComponent<Player>().hpMax = 3;
        return player;
    }

    /// <summary>
    /// What every enemy has: Enemy with the stomp on, a body, a box and a sprite.
    /// </summary>
    static GameObject NewEnemy(string name, float x, float y, bool useAnimation)
    {
        var enemy = NewBox(name, x, y, 1, 1, 0);
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<SpriteRenderer>();
        if (useAnimation)
        {
            enemy.AddComponent<Animator>();
        }
        var stats = enemy.AddComponent<Enemy>();
        stats.useSteppedMod = true;
        stats.checkLayer = 1 << playerLayer;
        return enemy;
    }

    public static EnemyTypeMove NewPatroller(float x, float y)
    {
        var patroller = NewEnemy("Patroller", x, y, true).AddComponent<EnemyTypeMove>();
        patroller.useAnimation = true;
        patroller.speed = 2;
        patroller.platformLayer = 1 << platformLayer;
        patroller.obstacleTag = "Wall";
        return patroller;
    }

    public static EnemyTypeChaser NewChaser(float x, float y)
    {
        var chaser = NewEnemy("Chaser", x, y, true).AddComponent<EnemyTypeChaser>();
        chaser.useAnimation = true;
        chaser.speed = 2;
        chaser.platformLayer = 1 << platformLayer;
        chaser.obstacleTag = "Wall";
        chaser.previewDistance = true;
        chaser.searchDistance = 5;
        chaser.searchLayer = 1 << playerLayer;
        return chaser;
    }

    /// <summary>
    /// No gravity, so it stays in the air.
    /// </summary>
    public static EnemyTypeFly NewFlyer(float x, float y)
    {
        var flyer = NewEnemy("Flyer", x, y, false);
        flyer.GetComponent<Rigidbody2D>().gravityScale = 0;
        var fly = flyer.AddComponent<EnemyTypeFly>();
        fly.speed = 2;
        fly.limtDistance = 3;
        fly.useChaser = true;
        fly.previewRange = true;
        fly.searchRange = 2;
        fly.searchLayer = 1 << playerLayer;
        return fly;
    }

    public static EnemyTypeJump NewJumper(float x, float y)
    {
        var jumper = NewEnemy("Jumper", x, y, false).AddComponent<EnemyTypeJump>();
        jumper.jumpForce = 6;
        jumper.jumpDelayTime = 2;
        return jumper;
    }

    /// <summary>
    /// Id 1 is the apple, which goes when taken; id 0 is the goal.
    /// </summary>
    public static GameObject NewItem(string name, int id, float x, float y)
    {
        var item = NewBox(name, x, y, 0.5f, 0.5f, 0);
        item.GetComponent<BoxCollider2D>().isTrigger = true;
        var pickup = item.AddComponent<Item>();
        pickup.id = id;
        pickup.doDestroy = id == 1;
        return item;
    }

    public static PlayMgr NewPlayMgr()
    {
        var playMgr = new GameObject("PlayMgr").AddComponent<PlayMgr>();
        playMgr.uiGameOver = new GameObject("UIGameOver");
        playMgr.uiGameOver.SetActive(false);
        playMgr.uiGameClear = new GameObject("UIGameClear");
        playMgr.uiGameClear.SetActive(false);
        return playMgr;
    }
}
