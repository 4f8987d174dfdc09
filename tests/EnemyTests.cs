/*
 * Builds small scenes with one enemy of each kind and steps them frame by frame through the
 * SceneTest helpers, checking movement against fixed per-frame distances and x ranges. Patrollers
 * and chasers are checked for speed, turning at walls and ledges, and random direction changes.
 * The chaser and flyer are checked for reacting to a nearby player, the jumper for its hop timing,
 * and the loaded first stage for its gizmo output.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    [Fact]
    public void Patroller_walks_at_speed_and_turns_at_walls()
    {
        Scenes.NewGround(0, -0.5f, 20);
        Scenes.NewWall(-2, 1, 2);
        Scenes.NewWall(2, 1, 2);
        var patroller = Scenes.NewPatroller(0, 0.5f).transform;
        // The first frame only starts the scripts, so the distance is measured over the second
        // frame.
        Run(1);
        float x = patroller.position.x;
        Run(1);
        // One frame must move the patroller 0.04 in x, in whichever direction it is walking.
        Assert.Equal(0.04f, Math.Abs(patroller.position.x - x), 3);
        var (min, max) = RangeOfX(patroller, 150);
        // Over 150 frames the x range must reach -1 and 1 to one decimal, so the patroller walks
        // both ways and turns back each time.
        Assert.Equal(-1, min, 1);
        Assert.Equal(1, max, 1);
    }

    [Fact]
    public void Patroller_with_random_direction_picks_minus_one_zero_or_one_every_2_to_4_seconds()
    {
        Scenes.NewGround(0, -0.5f, 200);
        var patroller = Scenes.NewPatroller(0, 0.5f);
        patroller.randomDirection = true;
        Run(2);
        var directions = new HashSet<int>();
        int direction = 0, since = 0;
        for (int frame = 0; frame < 1000; frame++)
        {
            float x = patroller.transform.position.x;
            Run(1);
            // Dividing the one-frame step by 0.04 and rounding gives the direction: a step of
            // -0.04 gives -1, and standing still gives 0.
            int now = (int)Math.Round((patroller.transform.position.x - x) / 0.04f);
            // Frame 0 is skipped because direction starts at 0 and has no real previous value;
            // each later change must come at least 99 frames after the last one.
            if (frame > 0 && now != direction)
            {
                Assert.True(frame - since >= 99);
                since = frame;
            }
            direction = now;
            directions.Add(now);
        }
        // Across 1000 frames with the fixed seed, all three directions must have been seen.
        Assert.Equal(new HashSet<int> { -1, 0, 1 }, directions);
    }

    [Fact]
    public void Chaser_patrols_and_walks_to_the_player_on_either_side()
    {
        Scenes.NewGround(0, -0.5f, 40);
        var chaser = Scenes.NewChaser(0, 0.5f).transform;
        var player = Scenes.NewPlayer(-15, 0.5f).transform;
        Run(10);
        // With the player 15 away the chaser only patrols, and after 10 frames it is 0.4 from its
        // start in either direction.
        Assert.Equal(0.4f, Math.Abs(chaser.position.x), 2);
        player.position = chaser.position + new Vector3(-3, 0, 0);
        float x = chaser.position.x;
        Run(10);
        Assert.True(chaser.position.x < x - 0.3f);
        player.position = chaser.position + new Vector3(3, 0, 0);
        x = chaser.position.x;
        Run(10);
        Assert.True(chaser.position.x > x + 0.3f);
    }

    [Fact]
    public void Flyer_flies_to_and_fro_and_to_the_player_within_range()
    {
        Scenes.NewGround(0, 2.5f, 40);
        var flyer = Scenes.NewFlyer(0, 5);
        flyer.limtDistance = 1;
        var player = Scenes.NewPlayer(15, 3.5f).transform;
        // With limtDistance 1 the flyer swings between x -1 and 1 without changing height.
        var (min, max) = RangeOfX(flyer.transform, 150);
        Assert.Equal(-1, min, 3);
        Assert.Equal(1, max, 3);
        Assert.Equal(5, flyer.transform.position.y);
        // Placing the player 1.5 to the side and 1.5 below must pull the flyer down within 10
        // frames.
        player.position = flyer.transform.position + new Vector3(1.5f, -1.5f, 0);
        Run(10);
        Assert.True(flyer.transform.position.y < 4.8f);
    }

    [Fact]
    public void Jumper_hops_every_jump_delay_time()
    {
        Scenes.NewGround(0, -0.5f, 20);
        var jumper = Scenes.NewJumper(0, 0.5f);
        jumper.jumpDelayTime = 0.5f;
        var body = jumper.GetComponent<Rigidbody2D>();
        var hops = new List<int>();
        for (int frame = 1; frame <= 100; frame++)
        {
            float before = body.velocity.y;
            Run(1);
            if (body.velocity.y > before)
            {
                hops.Add(frame);
            }
        }
        // A 0.5 delay giving hops at frames 25, 50, 75 and 100 means each frame counts as 0.02
        // seconds; a hop is seen as a rise in vertical velocity.
        Assert.Equal(new List<int> { 25, 50, 75, 100 }, hops);
    }

    [Fact]
    public void Patroller_and_chaser_turn_back_at_ledges()
    {
        Scenes.NewGround(0, -0.5f, 10);
        Scenes.NewGround(30, -0.5f, 10);
        var patroller = Scenes.NewPatroller(0, 0.5f).transform;
        var chaser = Scenes.NewChaser(30, 0.5f).transform;
        var (min, max) = RangeOfX(patroller, 400);
        // Staying within 5 of each ground's centre while spanning more than 8 means the enemy
        // turns back near both ledges instead of falling off.
        Assert.True(min > -5 && max < 5 && max - min > 8);
        (min, max) = RangeOfX(chaser, 400);
        Assert.True(min > 25 && max < 35 && max - min > 8);
        // The chaser's y still being 0.5 shows it never left its ground.
        Assert.Equal(0.5f, chaser.position.y, 2);
    }

    [Fact]
    public void Editor_previews_draw_the_search_lines_range_and_ground_check()
    {
        Host.Load(1);
        Run(1);
        string drawn = Printed(() =>
        {
            GameObject.Find("Chaser").SendMessage("OnDrawGizmosSelected");
            GameObject.Find("Flyer").SendMessage("OnDrawGizmosSelected");
            GameObject.Find("Player").SendMessage("OnDrawGizmosSelected");
        });
        // Splitting on the marker and subtracting one counts its occurrences, so exactly two lines
        // must be drawn.
        Assert.Equal(2, drawn.Split("Gizmos line").Length - 1);
        Assert.Contains("wire sphere", drawn);
        Assert.Contains("wire cube", drawn);
    }
}
