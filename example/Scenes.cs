using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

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

    /// <summary>
    /// The game in a view of 16 by 10 units around the origin: gc with its texts, bar, corner anchors,
    /// pickups and wire prefab; the player; the scrolling background; the flashing mask.
    /// </summary>
    public static gc Game()
    {
        Engine.Clear();

        var mask = Sprite("mask", 0, 0, 16, 10);
        mask.tag = "bg-verde";
        mask.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.6f);
        mask.AddComponent<alfa>();

        var background = Sprite("background", 0, 0, 16, 10);
        background.AddComponent<moveBg>().mask = mask;

        var gameController = new GameObject("gc") { tag = "gc" };
        var game = gameController.AddComponent<gc>();
        game.pointsTxt = Label("points");
        game.timerTxt = Label("timer");
        game.opTxt = Label("prompt");
        game.energyTxt = Label("energy");
        game.barraEnergy = new GameObject("energy bar");
        // Just outside the view's corners.
        game.aa = new GameObject("aa");
        game.aa.transform.position = new Vector3(-8.5f, 5.5f, 0);
        game.ab = new GameObject("ab");
        game.ab.transform.position = new Vector3(8.5f, 5.5f, 0);
        game.ba = new GameObject("ba");
        game.ba.transform.position = new Vector3(-8.5f, -5.5f, 0);
        game.bb = new GameObject("bb");
        game.bb.transform.position = new Vector3(8.5f, -5.5f, 0);
        // Just outside the view on their own side, 1.5 units beside the player's path: their 7.8-unit
        // slide brings them near the player.
        game.addEnergyUp = Pickup("addEnergyUp", 1.5f, 5.5f);
        game.addEnergyUp.AddComponent<addEnergyUp>().gainEnergy = 10;
        game.addEnergyRight = Pickup("addEnergyRight", 8.5f, 1.5f);
        game.addEnergyRight.AddComponent<addEnergyRight>().gainEnergy = 10;
        game.addEnergyDown = Pickup("addEnergyDown", -1.5f, -5.5f);
        game.addEnergyDown.AddComponent<addEnergyDown>().gainEnergy = 10;
        game.addEnergyLeft = Pickup("addEnergyLeft", -8.5f, -1.5f);
        game.addEnergyLeft.AddComponent<addEnergyLeft>().gainEnergy = 10;

        var wire = Sprite("fio", 0, 0, 2, 0.3f);
        wire.AddComponent<BoxCollider2D>();
        var fio = wire.AddComponent<fioDesencapado>();
        fio.velocidadeMudanca = 2;
        fio.velocidadeDeslocamento = 3;
        fio.points = 10;
        Engine.AsPrefab(wire);
        game.preFabFio = wire;

        game.tempoChoiceDirection = 5;
        game.enableChoiseDirection = 3;
        game.timeBypoints = 1;
        game.pointsByTime = 1;
        game.energyByTime = 1;
        game.chanceLostEnergy = 30;
        game.tempoRespawnFio = 3;
        game.chanceDeRespawnFio = 50;
        game.timeEnableAddEnergy = 8;
        game.addEnergyActive = 4;

        var body = new GameObject("player") { tag = "Player" };
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<BoxCollider2D>();
        var player = body.AddComponent<player>();
        player.velocidade = 5;
        player.moveBg = background;
        player.alfa = mask;
        typeof(player).GetField("rotationSpeed", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(player, 0.3f);
        return game;
    }

    static GameObject Sprite(string name, float x, float y, float width, float height)
    {
        var sprite = new GameObject(name);
        sprite.transform.position = new Vector3(x, y, 0);
        sprite.transform.localScale = new Vector3(width, height, 1);
        sprite.AddComponent<SpriteRenderer>();
        return sprite;
    }

    static GameObject Pickup(string name, float x, float y)
    {
        var pickup = Sprite(name, x, y, 1, 1);
        pickup.AddComponent<BoxCollider2D>();
        return pickup;
    }

    static Text Label(string name) => new GameObject(name).AddComponent<Text>();
}
