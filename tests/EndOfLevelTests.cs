/*
 * Plays levels to their end by faking a collision between two loaded pieces, then steps time with
 * waits to check when the end window appears, what its buttons do and what the prefs keep. Most
 * tests build a level with a hippo, a red smiley and a house in a row, write a prefs file with a
 * chosen count of open levels, and start a Game on it. The end window appears between 1.4 s and
 * 1.6 s after the touch, and its buttons appear about 0.5 s later, so most steps wait 2.2 s before
 * tapping. One test quits, shuts the host down and reads the same prefs file in a second run.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Game over and win, which the level's pieces raise, and the windows they bring (800x480).</summary>
public class EndOfLevelTests
{
    /// <summary>
    /// These are taps on the end windows' buttons at 800x480; the win and game over windows put
    /// their replay buttons at slightly different x.
    /// </summary>
    private const string Back = "tap 207 288", WinReplay = "tap 399 288", WinNext = "tap 591 288", GameOverReplay = "tap 593 288";

    /// <summary>
    /// Sends the first piece an OnCollisionEnter as though the second piece had hit it along -x.
    /// Hippo on house starts the win, and hippo on smiley starts the game over.
    /// </summary>
    private static void Touch(string piece, string other)
    {
        Host.Send(Level.Loaded(piece), "OnCollisionEnter", Level.Hit(Level.Loaded(other), -Vector3.right));
    }

    /// <summary>
    /// The pieces sit at x -2, -1 and 1 in the level at levelPath. The prefs file is written before
    /// the Game is built, so the player reads OpenLevels from it at launch, and lite goes into the
    /// player options.
    /// </summary>
    private static Game StartWith(string prefs, bool lite, int openLevels, string levelPath, params string[] pieces)
    {
        Level level = new Level(levelPath);
        level.Hippo(new Vector3(-2f, 0f, 0f));
        level.Red(new Vector3(-1f, 0f, 0f));
        level.House(new Vector3(1f, 0f, 0f));
        File.WriteAllLines(prefs, new[] { "NotFirst=0", "Effects=1", "Music=1", "OpenLevels=" + openLevels });
        return new Game(new Player.Options { PrefsPath = prefs, Lite = lite });
    }

    [Fact]
    public void RedSmileyEndsTheLevelAndOtherTapsSayNo()
    {
        if (World.Isolate(this)) return;
        Game game = StartWith(World.TempPrefs(), false, 1, "Levels/Stage_01/Level_01");
        game.StartLevel();
        Touch("Hippo", "RED");
        // At 1.4 s the boo sound has played and the smiley's happy animation is running, but the
        // game over window is not up yet.
        List<string> output = game.Run("wait 1.4");
        Assert.Contains(output, line => line.StartsWith("sound: Sounds/Boo_"));
        Assert.False(Level.Loaded("Hippo").active);
        Assert.True(Level.Loaded("RED").GetComponent<RED>().Happy.GetComponent<Animation>().isPlaying);
        Assert.Equal(new[] { "GameWindow" }, game.Windows);

        // By 1.6 s the window is up and time is stopped; its texture is still moving and it has no
        // buttons yet.
        output = game.Run("wait 0.2\nlook");
        Assert.Equal(new[] { "GameOverWindow" }, game.Windows);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains(output, line => line.StartsWith("  gui texture Textures/800_480/GameOver"));
        Assert.DoesNotContain(output, line => line.StartsWith("  gui button"));

        output = game.Run("wait 0.5\nlook");
        // The settled texture is centred: (800 − 512) / 2 = 144 and (480 − 256) / 2 = 112.
        Assert.Contains("  texture Textures/800_480/GameOver (144, 112, 512, 256)", output);
        Assert.Contains("  gui button (144, 225, 126, 126)", output);
        // A tap away from the buttons gets the refusal sound and leaves the window in place.
        output = game.Run("tap 400 100");
        Assert.Contains(output, line => line.StartsWith("sound: Sounds/URHURH_"));
        Assert.Equal(new[] { "GameOverWindow" }, game.Windows);
    }

    [Fact]
    public void APauseBeforeTheGameOverScreenKeepsItForAfterTheResume()
    {
        if (World.Isolate(this)) return;
        Game game = StartWith(World.TempPrefs(), false, 1, "Levels/Stage_01/Level_01");
        game.StartLevel();
        Touch("Hippo", "RED");
        // The pause comes 0.5 s after the touch, before the window is due; the window must neither
        // open during the pause nor be lost when 400 300 resumes.
        game.Run("wait 0.5\nkey Escape\nwait 0.4\ntap 400 300\nwait 0.4");
        Assert.Equal(new[] { "GameWindow" }, game.Windows);
        // The window arrives during this wait, after the resume.
        game.Run("wait 1.1");
        Assert.Equal(new[] { "GameOverWindow" }, game.Windows);

        // Leaving the level from the pause menu drops the screen.
        game.Run("wait 0.5\n" + GameOverReplay);
        Touch("Hippo", "RED");
        // The 1.6 s wait covers the whole delay, so a window that was still pending would have
        // appeared by now.
        game.Run("key Escape\nwait 0.4\ntap 60 225\nwait 1.6");
        Assert.Equal(new[] { "levelChooser" }, game.Windows);
    }

    [Fact]
    public void GameOverReplaysTheLevelOrGoesBack()
    {
        if (World.Isolate(this)) return;
        Game game = StartWith(World.TempPrefs(), false, 1, "Levels/Stage_01/Level_01");
        game.StartLevel();
        Touch("Hippo", "RED");
        // 2.2 s covers the 1.6 s until the window appears and the roughly 0.5 s more until its
        // buttons are drawn.
        List<string> output = game.Run("wait 2.2\n" + GameOverReplay);
        Assert.Contains("level started: stage 1, level 1", output);
        Assert.Equal(new[] { "GameWindow" }, game.Windows);
        Assert.True(Level.Loaded("Hippo").active);
        // Replay brings back the normal time that the window had stopped.
        Assert.Equal(1f, Time.timeScale);

        Touch("Hippo", "RED");
        output = game.Run("wait 2.2\n" + Back);
        // Back unloads the level before the chooser shows.
        Assert.Contains("level: none", output);
        Assert.Equal(new[] { "levelChooser" }, game.Windows);
    }

    [Fact]
    public void WinReplaysTheLevelOrGoesBack()
    {
        if (World.Isolate(this)) return;
        Game game = StartWith(World.TempPrefs(), false, 1, "Levels/Stage_01/Level_01");
        game.StartLevel();
        Touch("Hippo", "House");
        List<string> output = game.Run("wait 2.2\n" + WinReplay);
        Assert.Contains("level started: stage 1, level 1", output);
        Assert.Equal(new[] { "GameWindow" }, game.Windows);

        Touch("Hippo", "House");
        game.Run("wait 2.2\n" + Back);
        Assert.Equal(new[] { "levelChooser" }, game.Windows);
    }

    [Fact]
    public void WinOpensTheNextLevelAndTheNextStartShowsItOpen()
    {
        if (World.Isolate(this)) return;
        string prefs = World.TempPrefs();
        Game game = StartWith(prefs, false, 1, "Levels/Stage_01/Level_01");
        game.StartLevel();
        Touch("Hippo", "House");
        List<string> output = game.Run("wait 1.4");
        Assert.Contains(output, line => line.StartsWith("sound: Sounds/Hippo_Home_"));
        Assert.Contains("load prefab: Particles/HouseParticle", output);
        // By 1.4 s the win has stored the raised count in the prefs, before the window appears.
        Assert.Equal(2, PlayerPrefs.GetInt("OpenLevels"));

        output = game.Run("wait 0.8\n" + WinNext);
        Assert.Contains("load prefab: Levels/Stage_01/Level_02", output);
        Assert.Contains("level started: stage 1, level 2", output);
        Assert.Equal(new[] { "GameWindow" }, game.Windows);
        // quit and Host.Shutdown end this run; World.Run then calls SecondLevelIsOpen with the
        // same prefs file, as a fresh launch would.
        game.Run("quit");
        Host.Shutdown();
        World.Run(GetType(), nameof(SecondLevelIsOpen), prefs);
    }

    /// <summary>
    /// With OpenLevels at 2, the chooser draws no lock on level 2 (second column, x 182.9) and
    /// still locks level 3 (x 274.3).
    /// </summary>
    internal void SecondLevelIsOpen(string prefs)
    {
        Game game = new Game(new Player.Options { PrefsPath = prefs });
        List<string> output = game.Run("tap 400 350\ntap 200 250\nwait 1\nlook");
        Assert.DoesNotContain("  gui texture LockButton (182.9, 114.3, 68.6, 68.6)", output);
        Assert.Contains("  gui texture LockButton (274.3, 114.3, 68.6, 68.6)", output);
    }

    [Fact]
    public void WinningTheLastLevelOfAStageGoesToTheNextStage()
    {
        if (World.Isolate(this)) return;
        Game game = StartWith(World.TempPrefs(), false, 21, "Levels/Stage_01/Level_21");
        // 674 331 is the centre of level 21: the seventh button (91.4 × 7 = 640) of the third row
        // (y 297.1), the last level of the stage.
        game.Run("tap 400 350\ntap 200 250\nwait 1\ntap 674 331");
        Touch("Hippo", "House");
        List<string> output = game.Run("wait 2.2\n" + WinNext + "\nlook");
        // After the stage's last level, Next opens stage 2's map in the chooser instead of a
        // level, and that stage's first level is now unlocked.
        Assert.Equal(22, Info.LevelController.Open_Levels);
        Assert.Equal(new[] { "levelChooser" }, game.Windows);
        Assert.Contains("  texture Textures/800_480/LevelMap_02 (0, 0, 800, 480)", output);
        Assert.DoesNotContain("  gui texture LockButton (91.4, 114.3, 68.6, 68.6)", output);
    }

    [Fact]
    public void LiteEditionStopsAtTenLevels()
    {
        if (World.Isolate(this)) return;
        // Thirty open levels are stored, yet the lite edition still stops at ten.
        Game game = StartWith(World.TempPrefs(), true, 30, "Levels/Stage_01/Level_10");
        List<string> output = game.Run("tap 400 350\ntap 200 250\nwait 1\nlook");
        // Row two starts with level 8 at x 91.4, so level 10 at 274.3 shows open while level 11 at
        // 365.7 is locked.
        Assert.DoesNotContain("  gui texture LockButton (274.3, 205.7, 68.6, 68.6)", output);
        Assert.Contains("  gui texture LockButton (365.7, 205.7, 68.6, 68.6)", output);

        // 308 240 is the centre of level 10 (274.3 + 34.3, 205.7 + 34.3).
        game.Run("tap 308 240");
        Touch("Hippo", "House");
        output = game.Run("wait 2.2\n" + WinNext);
        // Winning level 10 leaves the count at 10, and Next falls back to the chooser.
        Assert.Equal(10, Info.LevelController.Open_Levels);
        Assert.DoesNotContain("level started: stage 1, level 11", output);
        Assert.Equal(new[] { "levelChooser" }, game.Windows);
    }

    /// <summary>On an iPhone 3G: level 1 started and the hippo at its house.</summary>
    private static Game HomeOnA3GDevice()
    {
        Level level = new Level();
        level.Hippo(new Vector3(-1f, 0f, 0f));
        level.House(new Vector3(0f, 0f, 0f));
        // The platform and the device generation come from the player options, which puts the
        // particles into the 3G mode.
        Game game = new Game(new Player.Options { PrefsPath = World.TempPrefs(), Platform = RuntimePlatform.IPhonePlayer, Generation = iPhoneGeneration.iPhone3G });
        game.StartLevel();
        Touch("Hippo", "House");
        return game;
    }

    [Fact]
    public void OnA3GDeviceTheHouseEffectIsTheAnimatedWindow()
    {
        if (World.Isolate(this)) return;
        Game game = HomeOnA3GDevice();
        Assert.Equal(ParticleModeType._3G, Main.Particles.CurrentMode);
        // In 3G mode the house effect is a textured window rather than a particle prefab, and by
        // 1.3 s it has closed.
        List<string> output = game.Run("wait 0.1\nlook");
        Assert.DoesNotContain("load prefab: Particles/HouseParticle", output);
        Assert.Contains("house3GAnimationWindow", game.Windows);
        Assert.Contains(output, line => line.StartsWith("  gui texture Textures/800_480/3G_Effect"));
        game.Run("wait 1.2");
        Assert.DoesNotContain("house3GAnimationWindow", game.Windows);
    }

    [Fact]
    public void OnA3GDeviceTheHouseEffectGoesWhenTheGameReturns()
    {
        if (World.Isolate(this)) return;
        Game game = HomeOnA3GDevice();
        // Escape, then 60 165, the pause menu's restart, while the effect is showing; afterwards
        // only the game window remains.
        game.Run("wait 0.1\nkey Escape\nwait 0.3\ntap 60 165\nwait 0.3");
        Assert.Equal(new[] { "GameWindow" }, game.Windows);
    }
}
