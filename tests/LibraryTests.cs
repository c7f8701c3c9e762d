/*
 * Checks parts of the support library directly: an array container with empty slots, the GUI
 * table's resolution hook, drawing after a mode is scaled and moved, and the update and start
 * order of textured windows. The window tests start a Game or build a scene so that frames run;
 * the first three tests need no scene at all.
 */
using System.Collections.Generic;
using Extensions.Collections.Generic;
using Extensions.ExScreen;
using Extensions.MYGUI;
using Extensions.Resources.Textures;
using Extensions.Windows;
using UnityEngine;
using Xunit;

/// <summary>The support library's container, GUI modes and windows, which every menu rests on.</summary>
public class LibraryTests
{
    [Fact]
    public void AnArrayContainerWithEmptySlotsDoesNotContainAValue()
    {
        // Three empty slots and a value that is not there: the search has to pass over the empty
        // slots and answer false.
        Assert.False(new ArrayContainer<string>(3).ContainsValue("Levels/Stage_01/Level_01"));
    }

    [Fact]
    public void AModeThatTheResolutionHandlerReplacesIsTheOneTheTableKeeps()
    {
        GUITable<ScreenFormat> table = new GUITable<ScreenFormat>(null, false);
        IGUIMode replacement = new SimpleMode<ScreenFormat>();
        // The handler takes the mode by ref, so whatever it assigns is what the table stores; both
        // Add forms, with and without the third flag, go through it.
        table.SetResolutionForAllModes += (ref IGUIMode mode) => mode = replacement;
        table.Add(ScreenFormat._800_480, new SimpleMode<ScreenFormat>());
        table.Add(ScreenFormat._1024_600, new SimpleMode<ScreenFormat>(), true);
        Assert.Same(replacement, table.GetMode(ScreenFormat._800_480));
        Assert.Same(replacement, table.GetMode(ScreenFormat._1024_600));
    }

    [Fact]
    public void AModeStillDrawsAfterAScaledAndAMovedCopyAreMadeOfIt()
    {
        // As Main scales the pause button's mode and the scaler moves a window's mode.
        IGUIMode mode = new SimpleMode<ScreenFormat>(new KeyValuePair<ScreenFormat, IBunch[]>(ScreenFormat._All,
            new IBunch[] { new ButtonOneBunch(new Rect(0f, 0f, 72f, 72f), new ButtonAction(index => { })) }));
        // There is no assert: the test passes if drawing after Scale and after Move does not
        // throw.
        mode.Scale(new Vector2(2f, 2f));
        mode.OnGUI();
        mode.Move(new Vector2(10f, 0f));
        mode.OnGUI();
    }

    private static WindowTextured HelpPage(TextureType page)
    {
        // Builds a full-screen textured window from the texture resource table.
        return new WindowTextured(MyTextureResources.Resources[page], Window.RESOLUTION);
    }

    [Fact]
    public void AWindowThatHidesItselfInItsUpdateLeavesTheNextWindowItsUpdate()
    {
        if (World.Isolate(this)) return;
        Game game = new Game();
        WindowTextured first = HelpPage(TextureType.Help_01), second = HelpPage(TextureType.Help_02);
        int updates = 0;
        // first hides itself in its own update, and second's update must still run exactly once in
        // the single 0.02 s frame.
        first.OnUpdate += first.Hide;
        second.OnUpdate += () => updates++;
        first.Show();
        second.Show();
        game.Run("wait 0.02");
        Assert.Equal(1, updates);
    }

    [Fact]
    public void AWindowShownBeforeTheFirstFrameStartsOnce()
    {
        if (World.Isolate(this)) return;
        // As Main shows the start screen while the scene wakes.
        Player.Scene.Build(new Player.Options { PrefsPath = World.TempPrefs() });
        WindowTextured window = HelpPage(TextureType.Help_01);
        int starts = 0;
        window.OnStart += () => starts++;
        window.Show();
        // One frame after Show, OnStart has run exactly once.
        Host.Frame();
        Assert.Equal(1, starts);
    }
}
