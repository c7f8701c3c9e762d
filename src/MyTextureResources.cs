using Extensions.ExScreen;
using Extensions.Resources.Textures;

/// <summary>
/// Maps each texture to its name under Resources/Textures/{format}/ and its size in each screen
/// format. It is a singleton like the audio registry, built once by its static constructor.
/// </summary>
public class MyTextureResources : TextureResources<TextureType>
{
    static readonly MyTextureResources resources;

    private MyTextureResources() : base(Container()) { }

    static MyTextureResources() { resources = new MyTextureResources(); }

    public static MyTextureResources Resources => resources;

    /// <summary>
    /// A texture with no size is full screen, the format's own size. One size serves every format;
    /// four are for 480x320, 800x480, 1024x600 and 1280x800. The pause button is as large as its
    /// button, and the pause panel, the win and game-over windows and the hero buttons are laid out in
    /// their own pixels, which their buttons' rectangles give.
    /// </summary>
    static TextureContainer[] Container()
    {
        TextureSize hero_480 = new TextureSize(256, 256), hero_800 = new TextureSize(350, 350), hero_1024 = new TextureSize(512, 512);
        TextureSize elements = new TextureSize(1024, 1024);
        return new TextureContainer[]
        {
            new TextureContainer(TextureType.StartScreen, new TextureInResources("StartScreen")),
            new TextureContainer(TextureType.Help_01, new TextureInResources("Help_01")),
            new TextureContainer(TextureType.Help_02, new TextureInResources("Help_02")),
            new TextureContainer(TextureType.LevelMap_01, new TextureInResources("LevelMap_01")),
            new TextureContainer(TextureType.LevelMap_02, new TextureInResources("LevelMap_02")),
            new TextureContainer(TextureType.LevelMap_03, new TextureInResources("LevelMap_03")),
            new TextureContainer(TextureType.LevelMap_04, new TextureInResources("LevelMap_04")),
            new TextureContainer(TextureType.LevelMap_05, new TextureInResources("LevelMap_05")),
            new TextureContainer(TextureType.GamePauseButton, new TextureInResources("GamePauseButton",
                new TextureSize(45, 45), new TextureSize(72, 72), new TextureSize(92, 92), new TextureSize(92, 92))),
            new TextureContainer(TextureType.GameMenu, new TextureInResources("GameMenu", new TextureSize(210, 800))),
            new TextureContainer(TextureType.GameOver, new TextureInResources("GameOver", new TextureSize(512, 256))),
            new TextureContainer(TextureType.GameComplete, new TextureInResources("GameComplete", new TextureSize(512, 256))),
            new TextureContainer(TextureType._3G_Effect, new TextureInResources("3G_Effect", new TextureSize(128, 128))),
            new TextureContainer(TextureType.BG_01_01, new TextureInResources("BG_01_01")),
            new TextureContainer(TextureType.BG_01_02, new TextureInResources("BG_01_02")),
            new TextureContainer(TextureType.BG_02_01, new TextureInResources("BG_02_01")),
            new TextureContainer(TextureType.BG_02_02, new TextureInResources("BG_02_02")),
            new TextureContainer(TextureType.BG_03_01, new TextureInResources("BG_03_01")),
            new TextureContainer(TextureType.BG_03_02, new TextureInResources("BG_03_02")),
            new TextureContainer(TextureType.BG_04_01, new TextureInResources("BG_04_01")),
            new TextureContainer(TextureType.BG_04_02, new TextureInResources("BG_04_02")),
            new TextureContainer(TextureType.PlayWith, new TextureInResources("PlayWith")),
            new TextureContainer(TextureType.Hippo_Boy, new TextureInResources("Hippo_Boy", hero_480, hero_800, hero_1024, hero_1024)),
            new TextureContainer(TextureType.Hippo_Girl, new TextureInResources("Hippo_Girl", hero_480, hero_800, hero_1024, hero_1024)),
            new TextureContainer(TextureType.Hippo_BoyActive, new TextureInResources("Hippo_BoyActive", hero_480, hero_800, hero_1024, hero_1024)),
            new TextureContainer(TextureType.Hippo_GirlActive, new TextureInResources("Hippo_GirlActive", hero_480, hero_800, hero_1024, hero_1024)),
            new TextureContainer(TextureType.Elements_01, new TextureInResources("Elements_01", elements)),
            new TextureContainer(TextureType.Elements_02, new TextureInResources("Elements_02", elements))
        };
    }
}
