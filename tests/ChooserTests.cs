/*
 * Drives the level chooser through a Game's scripted tap, key, wait and look commands and checks
 * the windows, loaded prefabs, sounds and drawn rectangles that come back. At 800x480 the
 * chooser's buttons sit on a 91.4-pixel grid and are 68.6 square, so a button's corner plus 34.3
 * gives its centre. The last test switches the screen to 480x320 in the middle of a run and checks
 * that the start screen, the hero screen and the game are redrawn in that format.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The level chooser as Main builds it (800x480), and the screen's changes of format.</summary>
public class ChooserTests
{
    [Fact]
    public void OnlyOpenLevelsLoadAndBackAndNextMoveBetweenStages()
    {
        if (World.Isolate(this)) return;
        string prefs = World.TempPrefs();
        File.WriteAllLines(prefs, new[] { "NotFirst=0", "Effects=1", "Music=1", "OpenLevels=3" });
        Game game = new Game(new Player.Options { PrefsPath = prefs });
        // These three steps end on the level chooser, as the looks after the same steps in the
        // other tests show.
        game.Run("tap 400 350\ntap 200 250\nwait 1");
        // Level 4's button starts at (365.7, 114.3), so 400 148 is its centre; with OpenLevels=3
        // it is locked, and the tap only gets the refusal sound.
        List<string> output = game.Run("tap 400 148");
        Assert.Contains(output, line => line.StartsWith("sound: Sounds/URHURH_"));
        Assert.Equal(new[] { "levelChooser" }, game.Windows);
        // 308 148 is the centre of level 3 (274.3 + 34.3, 114.3 + 34.3), the last open level, so
        // this tap loads it.
        output = game.Run("tap 308 148");
        Assert.Contains("load prefab: Levels/Stage_01/Level_03", output);
        Assert.Equal(new[] { "GameWindow" }, game.Windows);

        // Escape opens the pause menu, 60 225 leaves for the chooser, and 743 423 moves on to
        // stage 2, whose first level is still locked at OpenLevels=3.
        output = game.Run("key Escape\nwait 0.4\ntap 60 225\ntap 743 423\nlook");
        Assert.Contains("  texture Textures/800_480/LevelMap_02 (0, 0, 800, 480)", output);
        Assert.Contains("  gui texture LevelMapCheckedPoint (342.9, 411.4, 22.9, 22.9)", output);
        Assert.Contains("  gui texture LockButton (91.4, 114.3, 68.6, 68.6)", output);
        output = game.Run("tap 57 423\ntap 57 423");
        Assert.Equal(new[] { "StartWindow" }, game.Windows);

        // Four Next taps go from stage 1 to stage 5, and the last map draws no Next button.
        output = game.Run("tap 400 350\ntap 743 423\ntap 743 423\ntap 743 423\ntap 743 423\nlook");
        Assert.Contains("  texture Textures/800_480/LevelMap_05 (0, 0, 800, 480)", output);
        Assert.Contains("  gui texture LockClosedButton (91.4, 114.3, 68.6, 68.6)", output);
        Assert.DoesNotContain(output, line => line.StartsWith("  gui texture NextButton"));
        game.Run("tap 125 148");
        Assert.Equal(new[] { "levelChooser" }, game.Windows);
    }

    [Fact]
    public void ATapOnALevelDoesNotAlsoTapTheNewLevelUnderIt()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        Game game = new Game();
        // ScreenToWorldPoint counts y from the bottom, so 330 is 150 from the top of the 480-high
        // screen, close to the centre (125, 148) of the chooser's level 1 button.
        level.Grass(HippoObjectType.TriangleGrass, Main.Camera.ScreenToWorldPoint(new Vector3(120f, 330f, 10f)));
        List<string> output = game.StartLevel();
        Assert.True(Level.Loaded("Grass").active);
        Assert.DoesNotContain(output, line => line.StartsWith("sound: Sounds/Hippo_Grass_"));
    }

    [Fact]
    public void AScreenSizeChangeLaysTheWindowsOutInTheNewFormat()
    {
        if (World.Isolate(this)) return;
        Game game = new Game();
        // 740 430 is the start screen's sound button; after the resize, its off icon is drawn at
        // the new format's size.
        List<string> output = game.Run("tap 740 430\nscreen 480 320\nlook");
        Assert.Contains("log: _480_320", output);
        Assert.Contains("  texture Textures/480_320/StartScreen (0, 0, 480, 320)", output);
        Assert.Contains("  texture GameSoundOff (424, 268, 45.5, 45.5)", output);
        Assert.Contains("  gui button (154, 211.5, 172.5, 53)", output);

        // 240 238 falls inside the button drawn at (154, 211.5, 172.5, 53), that is x 154 to 326.5
        // and y 211.5 to 264.5.
        output = game.Run("tap 240 238\nlook");
        Assert.Contains("  texture Textures/480_320/PlayWith (0, 0, 480, 320)", output);
        Assert.Contains("  texture Textures/480_320/Hippo_Boy (-2, 47, 256, 256)", output);
        output = game.Run("tap 100 150\nwait 1\ntap 70 100\nlook");
        // The pause button is 44 square here, where it is 72 square at 800x480.
        Assert.Contains(output, line => line.EndsWith("GamePauseButton (0, 0, 44, 44)"));
    }
}
