/*
 * These tests drive the game one host frame at a time. They check that a pointer pressed, moved
 * and released becomes a single touch with Began, Moved, Stationary and Ended phases on both a
 * desktop and an iPhone. They also check that TouchController passes a tap to the piece under it
 * unless a GUI button took the tap first. Each test returns at once when World.Isolate gives true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Touches from the mouse or the device, and the taps that reach the level's pieces.</summary>
public class InputTests
{
    /// <summary>Runs a frame with the pointer (screen pixels) and tells the touch that MyInput then reports.</summary>
    private static string Frame(bool pressed, float x, float y)
    {
        // The pointer is set before Host.Frame, so the touch read afterwards is the one that frame
        // made from it.
        Host.SetPointer(pressed, new Vector2(x, y));
        Host.Frame();
        if (MyInput.Input.touchCount == 0)
            return "none";
        // The pointer must never yield more than one touch, since TouchController ignores every
        // frame whose touchCount is not exactly 1.
        Assert.Single(MyInput.Input.touches);
        MyInput.Touch touch = MyInput.Input.GetTouch(0);
        return string.Format("{0} at {1},{2} tap {3}", touch.phase, touch.position.x, touch.position.y, touch.tapCount);
    }

    /// <summary>
    /// Pressing again right after the first release counts as tap 2. A held frame with no move
    /// gives Stationary, and the released frame after Ended gives none.
    /// </summary>
    [Theory]
    [InlineData("LinuxPlayer")]
    [InlineData("IPhonePlayer")]
    public void PressMoveAndReleaseGiveOneTouchThatBeginsMovesAndEnds(string platform)
    {
        if (World.Isolate(this, new object[] { platform })) return;
        Host.SetDevice((RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform), iPhoneGeneration.iPhone4);
        // Before any frame has run with the pointer pressed, there is no touch.
        Assert.Equal(0, MyInput.Input.touchCount);
        // A tap, then a second one at once that holds, moves, stays and lets go.
        Assert.Equal(new[] {
                "Began at 100,200 tap 1", "Ended at 100,200 tap 1",
                "Began at 100,200 tap 2", "Moved at 150,230 tap 2", "Stationary at 150,230 tap 2", "Ended at 150,230 tap 2", "none" },
            new[] {
                Frame(true, 100f, 200f), Frame(false, 100f, 200f),
                Frame(true, 100f, 200f), Frame(true, 150f, 230f), Frame(true, 150f, 230f), Frame(false, 150f, 230f), Frame(false, 150f, 230f) });
    }

    [Fact]
    public void ATapOnAPieceReachesItsOnTouchAndOnTouched()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.Grass(HippoObjectType.SquaredGrass, new Vector3(2f, 0f, 0f));
        level.Bomb(new Vector3(-2f, 0f, 0f), 10f);
        Game game = new Game();
        game.StartLevel();
        GameObject grass = Level.Loaded("Grass"), bomb = Level.Loaded("Bomb");

        // The ray hits the grass, whose handler deactivates it and plays one of the grass sounds.
        List<string> output = game.TapAt(grass.transform.position);
        Assert.False(grass.active);
        Assert.Contains(output, line => line.StartsWith("sound: Sounds/Hippo_Grass_tr"));

        // The bomb's OnTouch grabs it and lights its fuse.
        output = game.TapAt(bomb.transform.position);
        // LastHit is set on Began whenever the ray hits, before any OnTouch handler runs.
        Assert.Same(bomb, TouchController.LastHit.collider.gameObject);
        Assert.True(bomb.GetComponent<Bomb>().Activated);
        Assert.Contains("sound: Sounds/sparkler", output);
    }

    [Fact]
    public void ThePauseButtonOverAPieceKeepsTheTapFromIt()
    {
        if (World.Isolate(this)) return;
        Game game = new Game();
        // A destructible grass under the pause button (72x72 at the top left of an 800x480 screen).
        new Level().Grass(HippoObjectType.SquaredGrass, Main.Camera.ScreenToWorldPoint(new Vector3(36f, Screen.height - 36f, 10f)));
        game.StartLevel();
        GameObject grass = Level.Loaded("Grass");

        // The grass sits under the pause button's centre, so the ray still hits it and sets
        // LastHit. The button's click opens the pause menu and keeps the touch from the grass,
        // which therefore stays active and plays no grass sound.
        List<string> output = game.Run("tap 36 36");
        Assert.Same(grass, TouchController.LastHit.collider.gameObject);
        Assert.Contains("sound: Sounds/Whip_Buh_tr01", output);
        Assert.Equal(new[] { "pauseMenu" }, game.Windows);
        Assert.True(grass.active);
        Assert.DoesNotContain(output, line => line.StartsWith("sound: Sounds/Hippo_Grass_tr"));
    }

    [Fact]
    public void ATapOnNothingCallsNothing()
    {
        if (World.Isolate(this)) return;
        new Level().Grass(HippoObjectType.SquaredGrass, new Vector3(2f, 0f, 0f));
        Game game = new Game();
        game.StartLevel();

        List<string> output = game.TapAt(new Vector3(-2f, -2f, 0f));
        // TouchController sets LastHit only when the ray hits something, and no tap in this test
        // has hit anything, so its collider stays null.
        Assert.Null(TouchController.LastHit.collider);
        Assert.Empty(Game.Sounds(output));
        Assert.True(Level.Loaded("Grass").active);
    }
}
