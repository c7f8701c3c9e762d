using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Game over and win, which the level's pieces raise, and the windows they bring.</summary>
public class EndOfLevelTests
{
    private static Collision Contact(GameObject other, Vector3 normal)
    {
        return new Collision(other.GetComponent<Collider>(), new ContactPoint(other.transform.position, normal));
    }

    [Fact]
    public void RedSmileyEndsTheLevelAndReplayStartsItAgain()
    {
        if (World.Isolate(this)) return;
        Level level = new Level();
        level.Hippo(new Vector3(-2f, 0f, 0f));
        level.Red(new Vector3(-1f, 0f, 0f));
        Game game = new Game();
        game.StartLevel();
        GameObject hippo = Level.Loaded("Hippo"), red = Level.Loaded("RED");

        Host.Send(hippo, "OnCollisionEnter", Contact(red, -Vector3.right));
        List<string> output = game.Run("wait 1.4");
        Assert.Contains("sound: Sounds/Boo_01", output);
        Assert.False(hippo.active);
        Assert.True(red.GetComponent<RED>().Happy.GetComponent<Animation>().isPlaying);
        Assert.Equal(new[] { "GameWindow" }, game.Windows);

        output = game.Run("wait 0.2\nlook");
        Assert.Equal(new[] { "GameOverWindow" }, game.Windows);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains(output, line => line.StartsWith("  gui texture Textures/800_480/GameOver"));
        Assert.DoesNotContain(output, line => line.StartsWith("  gui button"));

        output = game.Run("wait 0.5\nlook");
        Assert.Contains(output, line => line.StartsWith("  texture Textures/800_480/GameOver"));
        Assert.Contains(output, line => line.StartsWith("  gui button"));
        output = game.Run("tap 400 100");
        Assert.Contains("sound: Sounds/URHURH_01", output);
        Assert.Equal(new[] { "GameOverWindow" }, game.Windows);
    }
}
