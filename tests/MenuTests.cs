/*
 * Runs the menus from launch through a Game's scripted taps, keys and waits, and checks which
 * windows are open, what is drawn where, which sounds and links come out and what lands in the
 * player prefs. Taps use 800x480 screen points. The pause menu is a 126-wide panel at the left,
 * with buttons at x 60 from top to bottom: restart at 165, chooser at 225, effects at 290, music
 * at 350 and look at 410. Two tests read, in a second launch, what the first run left in the
 * prefs.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The menu jobs, from the start of the game, as the player runs them (800x480).</summary>
public class MenuTests
{
    /// <summary>
    /// These are the start screen's buttons: sound at the lower right, help at the lower left and
    /// play in the middle.
    /// </summary>
    private const string SoundButton = "tap 740 430", HelpButton = "tap 50 430", PlayButton = "tap 400 350";

    [Fact]
    public void StartScreenAtLaunchWithMusic()
    {
        if (World.Isolate(this)) return;
        Game game = new Game();
        List<string> look = game.Run("look");
        Assert.Equal(new[] { "StartWindow" }, game.Windows);
        Assert.Contains("  texture Textures/800_480/StartScreen (0, 0, 800, 480)", look);
        // The music starts together with the start screen.
        Assert.True(Main.Player.GetSourceBackground(SourceType.background1).isPlaying);
    }

    [Fact]
    public void SoundOffAndOnFromTheStartScreenIsKept()
    {
        if (World.Isolate(this)) return;
        Game game = new Game();
        List<string> output = game.Run(SoundButton + "\nlook");
        Assert.Contains("  texture GameSoundOff (713, 402, 63, 63)", output);
        Assert.False(Main.Player.GetSourceBackground(SourceType.background1).isPlaying);
        // Effects and Music are each stored as 0 or 1, so a sum of 0 means both are off and a sum
        // of 2 means both are on.
        Assert.Equal(0, PlayerPrefs.GetInt("Effects") + PlayerPrefs.GetInt("Music"));

        output = game.Run(SoundButton + "\nlook");
        Assert.DoesNotContain("  texture GameSoundOff (713, 402, 63, 63)", output);
        // The click sound plays once effects are back on.
        Assert.Contains(output, line => line.StartsWith("sound: Sounds/Button_Click_"));
        Assert.True(Main.Player.GetSourceBackground(SourceType.background1).isPlaying);
        Assert.Equal(2, PlayerPrefs.GetInt("Effects") + PlayerPrefs.GetInt("Music"));
    }

    [Fact]
    public void SoundOnFromTheStartScreenAfterEffectsWentOffInThePauseMenuIsKept()
    {
        if (World.Isolate(this)) return;
        Game game = new Game();
        game.StartLevel();
        // Escape and 0.4 s for the panel, then 60 290 turns effects off, 60 225 leaves for the
        // chooser and 57 423 returns to the start screen; the sound button then has to turn both
        // settings on rather than flip each one.
        game.Run("key Escape\nwait 0.4\ntap 60 290\ntap 60 225\ntap 57 423\n" + SoundButton);
        Assert.True(Main.Player.Effects && Main.Player.Music);
        Assert.Equal(2, PlayerPrefs.GetInt("Effects") + PlayerPrefs.GetInt("Music"));
    }

    [Fact]
    public void SoundAndProgressAreRestoredAtTheNextStart()
    {
        if (World.Isolate(this)) return;
        string prefs = World.TempPrefs();
        File.WriteAllLines(prefs, new[] { "NotFirst=0", "Effects=1", "Music=1", "OpenLevels=1" });
        Game game = new Game(new Player.Options { PrefsPath = prefs });
        // The sound button turns both settings off, and quit ends the run before the host is shut
        // down.
        game.Run(SoundButton + "\nquit");
        Host.Shutdown();
        World.Run(GetType(), nameof(StartsSilent), prefs);
    }

    /// <summary>
    /// Runs as a fresh launch on the prefs file the first run left; with music off, the background
    /// source has no clip loaded.
    /// </summary>
    internal void StartsSilent(string prefs)
    {
        Game game = new Game(new Player.Options { PrefsPath = prefs });
        List<string> output = game.Run("look");
        Assert.Contains("  texture GameSoundOff (713, 402, 63, 63)", output);
        Assert.False(Main.Player.Effects || Main.Player.Music);
        Assert.Null(Main.Player.GetSourceBackground(SourceType.background1).clip);
    }

    [Fact]
    public void HelpPagesStepThroughAndBackToTheStartScreen()
    {
        if (World.Isolate(this)) return;
        Game game = new Game();
        Assert.Contains("  texture Textures/800_480/Help_01 (0, 0, 800, 480)", game.Run(HelpButton + "\nlook"));
        // A tap anywhere on a help page moves to the next one, and a tap on the second page brings
        // back the start screen.
        Assert.Contains("  texture Textures/800_480/Help_02 (0, 0, 800, 480)", game.Run("tap 400 200\nlook"));
        game.Run("tap 400 200");
        Assert.Equal(new[] { "StartWindow" }, game.Windows);
        // Help opens at the first page again.
        Assert.Contains("  texture Textures/800_480/Help_01 (0, 0, 800, 480)", game.Run(HelpButton + "\nlook"));
    }

    [Fact]
    public void CardFacebookAndTwitterOpenTheirLinks()
    {
        if (World.Isolate(this)) return;
        Game game = new Game();
        // The three taps along the bottom row each open one link, in this order.
        List<string> output = game.Run("tap 400 430\ntap 220 430\ntap 570 430");
        Assert.Equal(new[] { "url: http://mivibex.example/card/", "url: http://www.facebook.com/sharer/sharer.php?u=http://mivibex.example",
            "url: http://twitter.com/?status=http://mivibex.example" }, output.FindAll(line => line.StartsWith("url: ")));
    }

    [Fact]
    public void EscapeQuitsFromTheStartScreen()
    {
        if (World.Isolate(this)) return;
        Game game = new Game();
        // Escape on the start screen quits the session.
        Assert.Contains("quit", game.Run("key Escape"));
        Assert.True(game.Session.Quit);
    }

    [Fact]
    public void FirstPlayPicksTheHeroThenTheLevelChooser()
    {
        if (World.Isolate(this)) return;
        Game game = new Game();
        game.Run(PlayButton);
        Assert.Equal(new[] { "_PlayWidthWindow" }, game.Windows);
        // 600 250 picks the girl; 0.4 s later her picture sits centred at (225, 100, 350, 350),
        // since (800 − 350) / 2 = 225, and the boy's picture appears only at negative x.
        List<string> output = game.Run("tap 600 250\nwait 0.4\nlook");
        Assert.Contains("  texture Textures/800_480/Hippo_GirlActive (225, 100, 350, 350)", output);
        Assert.DoesNotContain(output, line => line.Contains("Hippo_Boy") && !line.Contains("(-"));
        // The choice becomes the default sex, and the chooser is up about a second after the tap.
        game.Run("wait 0.6");
        Assert.Equal(Hippo.HippoSex.Girl, Hippo.DefaultSex);
        Assert.Equal(new[] { "levelChooser" }, game.Windows);

        game.Run("tap 57 423");
        Assert.Equal(new[] { "StartWindow" }, game.Windows);
        // After the first play, Play goes straight to the chooser.
        game.Run(PlayButton);
        Assert.Equal(new[] { "levelChooser" }, game.Windows);
    }

    [Fact]
    public void ALaterPlayKeepsTheHeroLookChosenInThePauseMenu()
    {
        if (World.Isolate(this)) return;
        Game game = new Game();
        game.StartLevel();
        // 60 410 in the pause menu changes the look; then the chooser, the start screen and Play,
        // and the girl must still be the default.
        game.Run("key Escape\nwait 0.4\ntap 60 410\ntap 60 225\ntap 57 423\n" + PlayButton + "\nwait 1");
        Assert.Equal(Hippo.HippoSex.Girl, Hippo.DefaultSex);
        Assert.Equal(new[] { "levelChooser" }, game.Windows);
    }

    [Fact]
    public void ChoosingLevelOneStartsItWithThePauseButtonAndTheTiltBackground()
    {
        if (World.Isolate(this)) return;
        Game game = new Game();
        List<string> output = game.StartLevel();
        Assert.Contains("load prefab: Levels/Stage_01/Level_01", output);
        Assert.Contains("level started: stage 1, level 1", output);
        output = game.Run("look");
        Assert.Equal(new[] { "GameWindow" }, game.Windows);
        Assert.Contains("  texture Textures/800_480/GamePauseButton (0, 0, 72, 72)", output);
        Assert.Contains("  tilt layer BG_Layer_02 at x 0, texture Textures/800_480/BG_01_02", output);
        // Tilting to the left moves the background layer left, to x -0.486 after 2 s.
        Assert.Contains("  tilt layer BG_Layer_02 at x -0.486, texture Textures/800_480/BG_01_02", game.Run("tilt -0.6\nwait 2\nlook"));
    }

    [Fact]
    public void PauseMenuSlidesInStopsTimeAndTogglesSettings()
    {
        if (World.Isolate(this)) return;
        Game game = new Game();
        game.StartLevel();
        // Escape stops time at once, before the panel has slid in, and the label 1-1 shows stage
        // and level.
        List<string> output = game.Run("key Escape\nlook");
        Assert.Equal(new[] { "pauseMenu" }, game.Windows);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("  text \"1-1\"", output);
        Assert.Contains(output, line => line.StartsWith("  texture Textures/800_480/GameMenu (-"));
        output = game.Run("wait 0.4\nlook");
        // After 0.4 s the panel rests at x 0, 126 wide and the full 480 high, over a backdrop.
        Assert.Contains("  texture Textures/800_480/GameMenu (0, 0, 126, 480)", output);
        Assert.Contains("  texture GameHippoBoy (31.8, 386.4, 56.4, 56.4)", output);
        Assert.Contains("  backdrop FonPlane", output);

        // These are the effects, music and look buttons, from top to bottom.
        output = game.Run("tap 60 290\ntap 60 350\ntap 60 410\nlook");
        Assert.False(Main.Player.Effects || Main.Player.Music);
        Assert.Equal(Hippo.HippoSex.Girl, Hippo.DefaultSex);
        Assert.Contains("  texture GameSoundOff (31.8, 262.2, 56.4, 57)", output);
        Assert.Contains("  texture GameMusicOff (31.8, 324.6, 56.4, 57)", output);
        Assert.Contains("  texture GameHippoGirl (31.8, 386.4, 56.4, 56.4)", output);

        // 400 300 is outside the panel; the tap resumes the game and restores time.
        game.Run("tap 400 300\nwait 0.4");
        Assert.Equal(new[] { "GameWindow" }, game.Windows);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseMenuRestartsTheLevelOrGoesBackToTheChooser()
    {
        if (World.Isolate(this)) return;
        Game game = new Game();
        game.StartLevel();
        // 30 30 lands on the 72-square pause button at the top left and works as Escape does; 60
        // 165 restarts.
        List<string> output = game.Run("tap 30 30\nwait 0.3\ntap 60 165\nwait 0.4");
        Assert.Contains("level started: stage 1, level 1", output);
        Assert.Equal(new[] { "GameWindow" }, game.Windows);

        output = game.Run("tap 30 30\nwait 0.3\ntap 60 225");
        Assert.Contains("level: none", output);
        Assert.Equal(new[] { "levelChooser" }, game.Windows);
        // Leaving for the chooser brings back the time that the pause had stopped.
        Assert.Equal(1f, Time.timeScale);
    }
}
