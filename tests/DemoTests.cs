using UnityEngine;
using Xunit;

// The scene is static: test classes must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Frames
{
    public const float Step = 0.02f;

    /// <summary>Plays the given seconds in frames of Step.</summary>
    public static void Play(float seconds)
    {
        for (int i = (int)System.Math.Round(seconds / Step); i > 0; i--) Engine.Play(Step);
    }

    public static void Near(Vector3 expected, Vector3 actual)
    {
        var d = expected - actual;
        Assert.True(System.Math.Abs(d.x) + System.Math.Abs(d.y) + System.Math.Abs(d.z) < 1e-3, $"expected {expected}, was {actual}");
    }
}

public class DemoTests
{
    [Fact]
    public void Basics_cubes_swing_by_the_offset_and_back_forever()
    {
        var basics = Scenes.Basics();
        Vector3 a = basics.cubeA.position, b = basics.cubeB.position, offset = new Vector3(-2, 2, 0);
        for (int swing = 0; swing < 3; swing++)
        {
            Frames.Play(1);
            Frames.Near(a + offset, basics.cubeA.position);
            Frames.Near(b + offset, basics.cubeB.position);
            Frames.Play(1);
            Frames.Near(a, basics.cubeA.position);
            Frames.Near(b, basics.cubeB.position);
        }
    }

    [Fact]
    public void Sequence_steps_play_in_order_and_four_yoyo_loops_end_at_the_start()
    {
        var target = Scenes.Sequences().target;
        Vector3 start = target.position;
        Frames.Play(1);
        Frames.Near(new Vector3(start.x + 2, 2, 0), target.position);
        Frames.Near(new Vector3(0, 135, 0), target.eulerAngles);
        Frames.Near(new Vector3(1, 1, 1), target.localScale);
        Frames.Play(1);
        Frames.Near(new Vector3(start.x + 4, 2, 0), target.position);
        Frames.Near(new Vector3(1, 0.2f, 1), target.localScale);
        Frames.Play(2);
        Frames.Near(start, target.position);
        Frames.Near(Vector3.zero, target.eulerAngles);
        // The fourth loop ends at 8 s; a fifth would have moved it on by 9 s.
        Frames.Play(5);
        Frames.Near(start, target.position);
        Frames.Near(new Vector3(1, 1, 1), target.localScale);
    }
}
