/*
 * Tests the game's audio, particle, level and texture tables, each reached through objects built
 * the way the game builds them. Every test first calls World.Isolate and stops if it returns true,
 * and theories pass their arguments to it as well. The checks then cover the objects returned
 * together with the ordered load and play notes gathered in Host.Notes.
 */
using System;
using System.Collections.Generic;
using Extensions.Audio;
using Extensions.ExScreen;
using Extensions.ParticleSystem;
using Extensions.Resources.Textures;
using UnityEngine;
using Xunit;

/// <summary>The game's sounds, particles, level prefabs and textures, through its own resource tables.</summary>
public class ResourceTests
{
    /// <summary>The audio player as Main's UpdateValues makes it.</summary>
    private static AudioPlayer<AudioModeType, SourceType, ClipType> Player()
    {
        // The player hangs off an AudioController on an object named Main Camera, and the resource
        // table is converted before it is handed over.
        return new GameObject("Main Camera").AddComponent<AudioController>()
            .GetAudioPlayer<AudioModeType, SourceType, ClipType>(MyAudioResources.Resources.Convert());
    }

    /// <summary>The particle controller as Main's Awake builds it.</summary>
    private static ParticleController<ParticleModeType, ParticleType, IParticle> Particles()
    {
        // The controller starts in 4G-and-better mode, so 4G-only entries show until SetMode
        // changes it.
        return new ParticleController<ParticleModeType, ParticleType, IParticle>(
            MyParticleResources.Resources.Convert(), ParticleModeType._4G_And_Better) { Enable = true };
    }

    [Fact]
    public void AClipTypePlaysItsSoundFromItsPath()
    {
        if (World.Isolate(this)) return;
        Player().PlaySound(SourceType.GUI, ClipType.Pause);
        // One play of the pause clip gives two notes, first the load and then the play.
        Assert.Equal(new[] { "load sound: Sounds/Whip_Buh_tr01", "sound: Sounds/Whip_Buh_tr01" }, Host.Notes);
    }

    [Fact]
    public void ARandomClipNeverPlaysTheSameSoundTwiceInARow()
    {
        if (World.Isolate(this)) return;
        AudioPlayer<AudioModeType, SourceType, ClipType> player = Player();
        List<string> sounds = new List<string>();
        for (int i = 0; i < 20; i++)
        {
            // As Main.Win plays the house sound at the end of each level.
            player.PlaySound(SourceType.GUI, ClipType.HippoHome);
            // Only play notes are kept, so the first round's load notes drop out; clearing after
            // each round keeps the rounds apart.
            sounds.AddRange(Host.Notes.FindAll(note => note.StartsWith("sound: ")));
            Host.Notes.Clear();
        }
        Assert.Equal(20, sounds.Count);
        Assert.All(sounds, sound => Assert.Contains(sound, new[] { "sound: Sounds/Hippo_Home_01", "sound: Sounds/Hippo_Home_02", "sound: Sounds/Hippo_Home_03" }));
        // Neighbours are compared: 01, 02, 01 passes, while 01, 01 fails at i = 1; the message
        // counts plays from 1.
        for (int i = 1; i < sounds.Count; i++)
            Assert.True(sounds[i] != sounds[i - 1], "plays " + i + " and " + (i + 1) + " are both " + sounds[i] + ": " + string.Join(", ", sounds));
    }

    [Fact]
    public void AParticleShowsACopyOfItsPrefabAtThePositionPlusItsOffset()
    {
        if (World.Isolate(this)) return;
        GameObject shown = (GameObject)Particles().ShowParticle(ParticleType.Wood, new Vector3(1f, 2f, 0f), Quaternion.Euler(0f, 0f, 90f));
        Assert.Equal("Particles/ParticleWood(Clone)", shown.name);
        // Shown at (1, 2, 0), the copy is expected at (1, 2, -1), which means the wood entry's
        // offset is (0, 0, -1).
        Assert.Equal(new Vector3(1f, 2f, -1f), shown.transform.position);
        // Rounding to three places absorbs the float error of the rotation's round trip through a
        // quaternion.
        Assert.Equal(90.0, Math.Round(shown.transform.rotation.eulerAngles.z, 3));
    }

    [Fact]
    public void NoParticleShowsWhenTheControllerTheModeOrTheParticleIsDisabled()
    {
        if (World.Isolate(this)) return;
        ParticleController<ParticleModeType, ParticleType, IParticle> particles = Particles();
        particles.Enable = false;
        Assert.Null(particles.ShowParticle(ParticleType.Wood, Vector3.zero));
        // A null result with no notes means nothing was loaded.
        Assert.Empty(Host.Notes);
    }

    [Fact]
    public void AnAllEntryBelongsToBothModesAndA4GEntryIsMissingFrom3G()
    {
        if (World.Isolate(this)) return;
        ParticleController<ParticleModeType, ParticleType, IParticle> particles = Particles();
        particles.SetMode(ParticleModeType._3G);
        // Ice still shows in 3G mode because its entry belongs to both modes.
        GameObject ice = (GameObject)particles.ShowParticle(ParticleType.Ice, Vector3.zero);
        Assert.Equal("Particles/ParticleIce(Clone)", ice.name);
        // In 3G mode, the lookup without a mode returns the same item object as the explicit 4G
        // lookup.
        Assert.Same(particles.GetParticleItem(ParticleModeType._4G_And_Better, ParticleType.Ice), particles.GetParticleItem(ParticleType.Ice));
        // Grass gives null in 3G mode even though the 4G table holds an entry for it.
        Assert.Null(particles.ShowParticle(ParticleType.Grass, Vector3.zero));
        Assert.NotNull(particles.GetParticleItem(ParticleModeType._4G_And_Better, ParticleType.Grass));
    }

    [Fact]
    public void Stage2Level7LoadsItsPrefabOnceAndTheStagesDestroyDropsIt()
    {
        if (World.Isolate(this)) return;
        // Both indexes are zero-based: [1][6] is stage 2, level 7.
        Transform level = MyHippoLevelsResources.Resources[1][6].Object;
        Assert.Equal("Levels/Stage_02/Level_07", level.name);
        Assert.Same(level, MyHippoLevelsResources.Resources[1][6].Object);
        Assert.Equal(new[] { "load prefab: Levels/Stage_02/Level_07" }, Host.Notes);

        MyHippoLevelsResources.Resources[1].Destroy();
        // After the stage is destroyed, the next read loads the prefab again, adding a second
        // note, yet the host hands back the same object.
        Assert.Same(level, MyHippoLevelsResources.Resources[1][6].Object);
        Assert.Equal(new[] { "load prefab: Levels/Stage_02/Level_07", "load prefab: Levels/Stage_02/Level_07" }, Host.Notes);
    }

    /// <summary>Full-screen textures have the format's size; the others the size their layout gives them.</summary>
    [Theory]
    [InlineData("StartScreen", "_1024_600", "Textures/1024_600/StartScreen", 1024, 600)]
    [InlineData("GamePauseButton", "_800_480", "Textures/800_480/GamePauseButton", 72, 72)]
    [InlineData("GameOver", "_480_320", "Textures/480_320/GameOver", 512, 256)]
    public void ATextureOfATypeAndFormatHasItsPathAndSize(string type, string format, string path, int width, int height)
    {
        if (World.Isolate(this, new object[] { type, format, path, width, height })) return;
        // The names are parsed into enum values; format names keep their leading underscore, as
        // the theory data shows.
        ITextureResolutionItem texture = MyTextureResources.Resources[(TextureType)Enum.Parse(typeof(TextureType), type)][(ScreenFormat)Enum.Parse(typeof(ScreenFormat), format)];
        Assert.Equal(path, texture.Texture.name);
        Assert.Equal(new[] { width, height }, new[] { texture.Size.Width, texture.Size.Height });
        Assert.Equal(new[] { "load texture: " + path }, Host.Notes);
    }

    [Fact]
    public void DestroyMakesTheNextUseLoadTheTextureAgain()
    {
        if (World.Isolate(this)) return;
        IScreenIndexableTexture start = MyTextureResources.Resources[TextureType.StartScreen];
        Texture first = start[ScreenFormat._800_480].Texture;
        Assert.Same(first, start[ScreenFormat._800_480].Texture);
        // Two reads leave a single load note.
        Assert.Single(Host.Notes);

        // As PlayWithWindow lets go of its textures when it hides.
        MyTextureResources.Resources.Destroy(TextureType.StartScreen);
        // Destroy comes before UnloadUnusedResources; after both, the same format's texture is a
        // new object, loaded again from the same path.
        MyTextureResources.Resources.UnloadUnusedResources();
        Assert.NotSame(first, start[ScreenFormat._800_480].Texture);
        Assert.Equal(new[] { "load texture: Textures/800_480/StartScreen", "load texture: Textures/800_480/StartScreen" }, Host.Notes);
    }
}
