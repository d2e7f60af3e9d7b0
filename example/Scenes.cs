using UnityEngine;

/// <summary>
/// The scenes, built in code as the host's scene files would hold them: objects, components, tags and
/// inspector fields. The example plays them; the tests build theirs here too.
/// </summary>
public static class Scenes
{
    public static Basics Basics()
    {
        Engine.Clear();
        var basics = new GameObject("basics").AddComponent<Basics>();
        basics.cubeA = new GameObject("cubeA").transform;
        basics.cubeA.position = new Vector3(-3, 0, 0);
        basics.cubeB = new GameObject("cubeB").transform;
        basics.cubeB.position = new Vector3(3, 0, 0);
        return basics;
    }

    public static Sequences Sequences()
    {
        Engine.Clear();
        var sequences = new GameObject("sequences").AddComponent<Sequences>();
        sequences.target = new GameObject("target").transform;
        sequences.target.position = new Vector3(-2, 0, 0);
        return sequences;
    }
}
