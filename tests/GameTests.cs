using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>The game scene with only the clock running: no drain, no tally, no wires, no pickups.</summary>
    static gc Quiet()
    {
        var game = Scenes.Game();
        game.chanceLostEnergy = 100;
        game.pointsByTime = 0;
        game.tempoRespawnFio = 1000;
        game.timeEnableAddEnergy = 1000;
        return game;
    }

    static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    static alfa Mask => GameObject.FindGameObjectWithTag("bg-verde").GetComponent<alfa>();
    static Vector2 Scroll => Engine.Objects.Single(o => o.name == "background").GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
    static int Points(gc game) => int.Parse(game.pointsTxt.text);

    static string Button(PressButton pressButton) => pressButton switch
    {
        PressButton.A => "Fire1",
        PressButton.X => "Fire2",
        PressButton.B => "Fire3",
        _ => "Jump",
    };

    /// <summary>Presses in one frame; the next frame shows the texts.</summary>
    static void Press(string button)
    {
        Input.PressButton(button);
        Engine.Play(Frames.Step);
        Engine.Play(Frames.Step);
    }

    static void Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; !condition(); t += Frames.Step)
        {
            Assert.True(t < seconds, "did not happen in time");
            Engine.Play(Frames.Step);
        }
    }

    [Fact]
    public void Clock_tallies_points_and_drains_energy_into_the_bar()
    {
        var game = Scenes.Game();
        game.chanceLostEnergy = 0;
        game.tempoRespawnFio = 1000;
        Frames.Play(3.1f);
        Assert.Equal("0:0:3", game.timerTxt.text);
        Assert.Equal("3", game.pointsTxt.text);
        Assert.Equal("Energy:97", game.energyTxt.text);
        Assert.Equal(0.97f, game.barraEnergy.transform.localScale.x, 3);
        // A roll under chanceLostEnergy skips the loss.
        game.chanceLostEnergy = 100;
        Frames.Play(2);
        Assert.Equal("Energy:97", game.energyTxt.text);
    }

    [Fact]
    public void Clock_rolls_seconds_over_into_minutes()
    {
        var game = Quiet();
        for (int i = 0; i < 122; i++) Engine.Play(0.5f);
        Assert.Equal("0:1:1", game.timerTxt.text);
    }

    [Fact]
    public void Prompt_right_button_adds_points_and_wrong_button_costs_energy()
    {
        var game = Quiet();
        Frames.Play(5.1f);
        Assert.True(game.opTxt.enabled);
        Assert.Equal("PRESS " + game.getPressButton(), game.opTxt.text);
        Press(Button(game.getPressButton()));
        Assert.InRange(Points(game), 1, 10);
        Frames.Play(1.2f);
        Press(game.getPressButton() == PressButton.Y ? "Fire1" : "Jump");
        Assert.InRange(game.getEnergy(), 85, 95);
        Assert.Equal(game.getEnergy() / 100f, game.barraEnergy.transform.localScale.x, 3);
    }

    [Fact]
    public void Prompt_takes_presses_only_while_open_and_no_flash_runs()
    {
        var game = Quiet();
        var player = Player.GetComponent<player>();
        Frames.Play(1);
        Press("Fire2");
        Assert.Equal(PlayerDirection.UP, player.getPlayerDirection());
        Assert.Equal("0", game.pointsTxt.text);
        Assert.Equal(100, game.getEnergy());
        Frames.Play(4.1f);
        Press("Fire2");
        Assert.Equal(PlayerDirection.RIGHT, player.getPlayerDirection());
        int points = Points(game), energy = game.getEnergy();
        Press("Fire1");
        Assert.Equal(PlayerDirection.RIGHT, player.getPlayerDirection());
        Assert.Equal((points, energy), (Points(game), game.getEnergy()));
        Frames.Play(3);
        Assert.False(game.opTxt.enabled);
        Press("Fire1");
        Assert.Equal(PlayerDirection.RIGHT, player.getPlayerDirection());
    }

    [Fact]
    public void A_press_turns_the_player_flashes_the_mask_and_turns_the_scroll()
    {
        Quiet();
        Frames.Play(5.1f);
        Press("Fire2");
        Assert.Equal(FadingState.up, Mask.getFadingState());
        Frames.Play(0.3f);
        Assert.Equal(-90, Player.transform.eulerAngles.z, 3);
        float brightest = 0;
        Until(() =>
        {
            brightest = Math.Max(brightest, Mask.GetComponent<SpriteRenderer>().color.a);
            return Mask.getFadingState() == FadingState.none;
        }, 2);
        Assert.True(brightest >= 1);
        Assert.Equal(0.6f, Mask.GetComponent<SpriteRenderer>().color.a, 3);
        Assert.True(Scroll.x > 0 && Scroll.y == 0, $"scroll {Scroll}");
    }

    [Fact]
    public void Scroll_turns_only_in_the_falling_phase_and_not_for_its_current_heading()
    {
        Quiet();
        var background = Engine.Objects.Single(o => o.name == "background");
        Frames.Play(0.1f);
        background.SendMessage("mudarSentido", 1);
        Engine.Play(Frames.Step);
        Assert.Equal(FadingState.none, Mask.getFadingState());
        background.SendMessage("mudarSentido", 4);
        Until(() => Mask.getFadingState() == FadingState.down, 1);
        Assert.True(Scroll.x == 0 && Scroll.y > 0, $"scroll {Scroll}");
        Frames.Play(Frames.Step);
        Assert.True(Scroll.x < 0 && Scroll.y == 0, $"scroll {Scroll}");
    }

    [Fact]
    public void Axes_set_the_player_velocity()
    {
        Quiet();
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", -1);
        Frames.Play(1);
        var body = Player.GetComponent<Rigidbody2D>();
        Assert.Equal((5f, -5f), (body.velocity.x, body.velocity.y));
        Assert.InRange(Player.transform.position.x, 4.85f, 5.01f);
        Assert.InRange(Player.transform.position.y, -5.01f, -4.85f);
    }

    [Fact]
    public void A_pickup_slides_in_gives_energy_on_touch_and_slides_back()
    {
        var game = Quiet();
        game.timeEnableAddEnergy = 1;
        var starts = new[] { game.addEnergyUp, game.addEnergyRight, game.addEnergyDown, game.addEnergyLeft }
            .ToDictionary(p => p, p => p.transform.position);
        Until(() => game.enableAddEnergyGo != null, 1.1f);
        game.timeEnableAddEnergy = 1000;
        var pickup = game.enableAddEnergyGo;
        Assert.True(pickup.GetComponent<BoxCollider2D>().enabled);
        Frames.Play(26 * Frames.Step);
        var start = starts[pickup];
        var moved = pickup.transform.position - start;
        Assert.Equal(7.8f, Math.Abs(moved.x) + Math.Abs(moved.y), 3);
        Assert.True(Math.Abs(pickup.transform.position.x) < 8 && Math.Abs(pickup.transform.position.y) < 5);
        Player.transform.position = pickup.transform.position;
        Engine.Play(Frames.Step);
        Assert.Equal(110, game.getEnergy());
        Assert.Equal(1.1f, game.barraEnergy.transform.localScale.x, 3);
        Frames.Play(game.addEnergyActive + 26 * Frames.Step);
        Assert.False(pickup.GetComponent<BoxCollider2D>().enabled);
        Frames.Near(start, pickup.transform.position);
    }

    [Fact]
    public void A_pickup_cut_short_stays_where_it_stopped()
    {
        var game = Quiet();
        game.timeEnableAddEnergy = 1;
        game.addEnergyActive = 0.1f;
        Until(() => game.enableAddEnergyGo != null, 1.1f);
        game.timeEnableAddEnergy = 1000;
        Until(() => !game.enableAddEnergyGo.GetComponent<BoxCollider2D>().enabled, 0.2f);
        Engine.Play(Frames.Step);
        var stopped = game.enableAddEnergyGo.transform.position;
        Frames.Play(1);
        Frames.Near(stopped, game.enableAddEnergyGo.transform.position);
    }

    static GameObject SpawnWire(gc game)
    {
        game.tempoRespawnFio = 1;
        game.chanceDeRespawnFio = 100;
        Until(() => Engine.Objects.Any(o => o.name == "fio(Clone)"), 1.1f);
        game.tempoRespawnFio = 1000;
        return Engine.Objects.Single(o => o.name == "fio(Clone)");
    }

    static void Touch(GameObject wire)
    {
        Player.transform.position = wire.transform.position;
        Engine.Play(Frames.Step);
    }

    [Fact]
    public void A_wire_scores_darkens_flashes_the_mask_and_leaves_the_view()
    {
        var game = Quiet();
        var wire = SpawnWire(game);
        Touch(wire);
        Assert.InRange(Points(game), 10, 19);
        Assert.InRange(game.getEnergy(), 95, 99);
        var mask = Mask.GetComponent<SpriteRenderer>();
        Until(() => mask.color.a == 0, 1);
        Assert.Equal(0, wire.GetComponent<SpriteRenderer>().color.r);
        foreach (var (wait, alpha) in new[] { (0.3f, 0.2f), (0.2f, 0.4f), (0.2f, 0.6f) })
        {
            Frames.Play(wait);
            Assert.Equal(alpha, mask.color.a, 3);
        }
        Until(() => !Engine.Objects.Contains(wire), 5);
    }

    [Fact]
    public void A_wire_scores_only_on_its_first_touch()
    {
        var game = Quiet();
        var wire = SpawnWire(game);
        Touch(wire);
        int points = Points(game), energy = game.getEnergy();
        Player.transform.position = Vector3.zero;
        Engine.Play(Frames.Step);
        Touch(wire);
        Assert.Equal((points, energy), (Points(game), game.getEnergy()));
    }

    [Fact]
    public void Wires_start_at_the_anchors_of_the_heading_turned_to_their_side()
    {
        var game = Quiet();
        Engine.Play(Frames.Step);
        // Heading, anchor and turn on a roll over 49, anchor and turn otherwise, inward direction
        // from the first anchor, and the fixed shift sideways headings take.
        var headings = new (PlayerDirection, GameObject, float, GameObject, float, Vector3, float)[]
        {
            (PlayerDirection.RIGHT, game.ab, 90, game.bb, -90, new Vector3(0, -1, 0), 3),
            (PlayerDirection.LEFT, game.aa, 90, game.ba, -90, new Vector3(0, -1, 0), 3),
            (PlayerDirection.UP, game.aa, 180, game.ab, 0, new Vector3(1, 0, 0), 0),
            (PlayerDirection.DOWN, game.ba, 180, game.bb, 0, new Vector3(1, 0, 0), 0),
        };
        foreach (var (heading, high, highTurn, low, lowTurn, inward, shift) in headings)
            for (int i = 0; i < 30; i++)
            {
                game.gameObject.SendMessage("instantiateFioDesencapado", heading);
                var wire = Engine.Objects.Last().transform;
                bool isHigh = wire.eulerAngles.z == highTurn;
                Assert.True(isHigh || wire.eulerAngles.z == lowTurn, $"{heading} turned {wire.eulerAngles.z}");
                var along = isHigh ? inward : inward * -1;
                var offset = wire.position - (isHigh ? high : low).transform.position - along * shift;
                float depth = offset.x * along.x + offset.y * along.y;
                Assert.True(depth >= 0 && depth <= 4 && depth == (int)depth, $"{heading} at {wire.position}");
                Frames.Near(along * depth, offset);
            }
    }
}
