using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The menu jobs, from the start of the game, as the player runs them.</summary>
public class MenuTests
{
    [Fact]
    public void StartScreenAtLaunchWithMusic()
    {
        if (World.Isolate(this)) return;
        Game game = new Game();
        List<string> look = game.Run("look");
        Assert.Equal(new[] { "StartWindow" }, game.Windows);
        Assert.Contains("  texture Textures/800_480/StartScreen (0, 0, 800, 480)", look);
        Assert.True(Main.Player.GetSourceBackground(SourceType.background1).isPlaying);
    }
}
