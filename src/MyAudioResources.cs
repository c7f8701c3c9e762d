/*
 * Builds one shared table that maps each sound-effect and music clip type to its audio under the
 * Sounds/ folder, and hands that table to the AudioResources base class. The static constructor
 * creates the single instance the first time the type is touched. That instance's constructor
 * calls Container() as the base-constructor argument, so the table is complete before the base
 * class receives it. Callers reach the table only through Resources, since the private constructor
 * blocks other instances. Every entry is registered for the _4G_And_Better audio mode.
 */
using Extensions;
using Extensions.Resources.Audio;
using System.Collections.Generic;

/// <summary>
/// Closes the generic base over AudioModeType and ClipType, so each container below is keyed by one
/// value of each enum.
/// </summary>
public class MyAudioResources : AudioResources<AudioModeType, ClipType>

{
    /// <summary>
    /// Holds the only instance; readonly means it is assigned once, in the static constructor, and
    /// never replaced.
    /// </summary>
    static readonly MyAudioResources resources;


    /// <summary>
    /// Private so outside code cannot build a second table; the argument Container() is evaluated
    /// before the base constructor runs.
    /// </summary>
    private MyAudioResources() : base(Container()) { }
    /// <summary>
    /// Runs once, before the first use of Resources or any other static member, so the table is
    /// built on first access rather than at startup. If building it throws, the exception surfaces
    /// as TypeInitializationException and the type stays unusable for the rest of the run.
    /// </summary>
    static MyAudioResources() { resources = new MyAudioResources(); }

    /// <summary>
    /// Every caller gets the same object, so any state the base class keeps is shared by all of
    /// them.
    /// </summary>
    public static MyAudioResources Resources => resources;

    /// <summary>
    /// Returns an array rather than the list because the base constructor takes IAudioContainer[].
    /// To register a new sound, append another AudioContainer to the list; nothing else in this
    /// file has to change.
    /// </summary>
    static AudioResources<AudioModeType, ClipType>.IAudioContainer[] Container()
    {
        // 50 is only the initial capacity, and the list holds 25 entries. Entries with several
        // variants give the folder once as a prefix and then list bare clip names. Single-clip
        // entries carry the full path instead, such as Sounds/Cage_Down.
        List<AudioResources<AudioModeType, ClipType>.IAudioContainer> containerArray = new List<AudioResources<AudioModeType, ClipType>.IAudioContainer>(50)
        {
            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.GameOverRED,
            new AudioClipRandomlyInResources("Sounds/",
            new RandomAudioClip("Boo_01"),
            new RandomAudioClip("Boo_02"))),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.GameOverFallOut,
            new AudioClipInResources("Sounds/Disappear_tr03")),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.ButtonClick,
            new AudioClipRandomlyInResources("Sounds/",
            new RandomAudioClip("Button_Click_01"),
            new RandomAudioClip("Button_Click_02"))),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.Explosion,
            new AudioClipRandomlyInResources("Sounds/",
            new RandomAudioClip("Explosion_Bomb"),
            new RandomAudioClip("Explosion_Bomb_02"))),



            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.GrassDestroyed,
            new AudioClipRandomlyInResources("Sounds/",
            new RandomAudioClip("Hippo_Grass_tr01"),
            new RandomAudioClip("Hippo_Grass_tr02"),
            new RandomAudioClip("Hippo_Grass_tr03"))),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.HippoHome,
            new AudioClipRandomlyInResources("Sounds/",
            new RandomAudioClip("Hippo_Home_01"),
            new RandomAudioClip("Hippo_Home_02"),
            new RandomAudioClip("Hippo_Home_03"))),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.IceDestroyed,
            new AudioClipRandomlyInResources("Sounds/",
            new RandomAudioClip("Hippo_ice_01"),
            new RandomAudioClip("Hippo_ice_02"),
            new RandomAudioClip("Hippo_ice_03"))),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.Hippo_Fall,
            new AudioClipRandomlyInResources("Sounds/",
            new RandomAudioClip("Hippo_Move_tr01"),
            new RandomAudioClip("Hippo_Move_tr02"),
            new RandomAudioClip("Hippo_Move_tr03"),
            new RandomAudioClip("Hippo_Move_tr04"))),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.Hippo_FallB,
            new AudioClipRandomlyInResources("Sounds/",
            new RandomAudioClip("Hippo_MoveB_01"),
            new RandomAudioClip("Hippo_MoveB_02"),
            new RandomAudioClip("Hippo_MoveB_03"),
            new RandomAudioClip("Hippo_MoveB_04"))),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.RockFall,
            new AudioClipRandomlyInResources("Sounds/",
            new RandomAudioClip("Hippo_rock_01"),
            new RandomAudioClip("Hippo_rock_02"),
            new RandomAudioClip("Hippo_rock_03"))),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.No,
            new AudioClipRandomlyInResources("Sounds/",
            new RandomAudioClip("URHURH_01"),
            new RandomAudioClip("URHURH_02"))),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.WoodDestroy,
            new AudioClipRandomlyInResources("Sounds/",
            new RandomAudioClip("Hippo_Wood_tr01"),
            new RandomAudioClip("Hippo_Wood_tr02"),
            new RandomAudioClip("Hippo_Wood_tr03"),
            new RandomAudioClip("Hippo_Wood_tr04"))),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.Slide,
            new AudioClipRandomlyInResources("Sounds/",
            new RandomAudioClip("Whip_tr01"),
            new RandomAudioClip("Whip_tr02"),
            new RandomAudioClip("Whip_tr03"))),


            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.WoodWithFixedPointScrip,
            new AudioClipRandomlyInResources("Sounds/",
            new RandomAudioClip("skrip_rotate_01"),
            new RandomAudioClip("skrip_rotate_02"))),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better, ClipType.KernelBall,
            new AudioClipInResources("Sounds/Hippo_Ball_Snow")),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better, ClipType.KernelBallRopeBreak,
            new AudioClipInResources("Sounds/Hippo_Ball_rope")),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better, ClipType.Pause,
            new AudioClipInResources("Sounds/Whip_Buh_tr01")),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.CageDestroyed,
            new AudioClipInResources("Sounds/Cage_Sound")),


            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better, ClipType.CageFall,
            new AudioClipInResources("Sounds/Cage_Down")),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.BombCountDown,
            new AudioClipInResources("Sounds/sparkler")),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.Spring,
            new AudioClipInResources("Sounds/SpringNEW")),
            
            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.WindDriver_Scrip,
            new AudioClipInResources("Sounds/Hippo_Propeller_Rotation")),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.Background,
            new AudioClipInResources("Sounds/happydays_fix_16000")),

            new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.GameWin,
             new AudioClipInResources("Sounds/Pause")),

             new AudioResources<AudioModeType, ClipType>.AudioContainer(AudioModeType._4G_And_Better,ClipType.Elements,
            new AudioClipInResources("Sounds/Thud-Sam_R-2016_01"))
        };

        // ToArray copies the 25 entries into a new array whose length is the count, not the
        // capacity of 50.
        return containerArray.ToArray();
    }
}
