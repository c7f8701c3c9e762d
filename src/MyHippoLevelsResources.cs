/*
 * Builds a shared table of level prefab locations, five stages of 21 levels each, and passes it to
 * the LevelPrefabsResources base class. The static constructor creates the single instance on
 * first access to the type. That instance's constructor evaluates _Container() as the
 * base-constructor argument, so the stage array is filled before the base receives it. Each stage
 * pairs a folder prefix with an ordered list of level names. Other code reaches the table only
 * through Resources.
 */
using Extensions;
using Extensions.Collections.Generic;
using Extensions.Resources.Levels;
using Extensions.Resources.Levels.Interfaces;

/// <summary>
/// Adds only the singleton and its data; any lookups come from LevelPrefabsResources.
/// </summary>
public class MyHippoLevelsResources : LevelPrefabsResources
{
    /// <summary>
    /// Holds the one instance; it is assigned only in the static constructor, and nothing else in
    /// the class writes it.
    /// </summary>
    private static MyHippoLevelsResources THIS;

    /// <summary>
    /// Private so no second table can be built; _Container() runs before the base constructor body.
    /// </summary>
    private MyHippoLevelsResources() : base(_Container()) { }

    /// <summary>
    /// Runs once, on first access to any static member, so all 105 level entries are created at
    /// that moment. An exception here leaves the type unusable and surfaces as
    /// TypeInitializationException when Resources is read.
    /// </summary>
    static MyHippoLevelsResources() { THIS = new MyHippoLevelsResources(); }



    /// <summary>
    /// Level names repeat in every stage, so a level is only unique through its stage folder:
    /// "Levels/Stage_02/" plus "Level_07" gives "Levels/Stage_02/Level_07". The array length, Info.STAGES,
    /// must match the number of stages filled below. An unfilled slot would stay null and be passed
    /// to the container as is.
    /// </summary>
    static ArrayContainer<IStageResourcesComponent> _Container()
    {
        // The size comes from Info.STAGES, not from the five assignments below. If Info.STAGES is
        // less than 5, the assignment to array[4] throws IndexOutOfRangeException inside the type
        // initializer.
        IStageResourcesComponent[] array = new IStageResourcesComponent[Info.STAGES];

        // Indices are zero-based while folder names start at 01, so slot 0 holds Stage_01 and slot
        // 4 holds Stage_05. Levels are listed in argument order, with Level_01 first.
        array[0]= new StageResourcesComponent("Levels/Stage_01/",
            new ArrayContainer<ILevelResourceComponent>(
                new LevelResourceComponent("Level_01"),
            new LevelResourceComponent("Level_02"),
            new LevelResourceComponent("Level_03"),
            new LevelResourceComponent("Level_04"),
            new LevelResourceComponent("Level_05"),
            new LevelResourceComponent("Level_06"),
            new LevelResourceComponent("Level_07"),
            new LevelResourceComponent("Level_08"),
            new LevelResourceComponent("Level_09"),
            new LevelResourceComponent("Level_10"),
            new LevelResourceComponent("Level_11"),
            new LevelResourceComponent("Level_12"),
            new LevelResourceComponent("Level_13"),
            new LevelResourceComponent("Level_14"),
            new LevelResourceComponent("Level_15"),
            new LevelResourceComponent("Level_16"),
            new LevelResourceComponent("Level_17"),
            new LevelResourceComponent("Level_18"),
            new LevelResourceComponent("Level_19"),
            new LevelResourceComponent("Level_20"),
            new LevelResourceComponent("Level_21")));

        // Uses the same 21 names as Stage_01; only the prefix differs, which gives paths such as
        // Levels/Stage_02/Level_21.
        array[1]= new StageResourcesComponent("Levels/Stage_02/",
            new ArrayContainer<ILevelResourceComponent>(
                new LevelResourceComponent("Level_01"),
            new LevelResourceComponent("Level_02"),
            new LevelResourceComponent("Level_03"),
            new LevelResourceComponent("Level_04"),
            new LevelResourceComponent("Level_05"),
            new LevelResourceComponent("Level_06"),
            new LevelResourceComponent("Level_07"),
            new LevelResourceComponent("Level_08"),
            new LevelResourceComponent("Level_09"),
            new LevelResourceComponent("Level_10"),
            new LevelResourceComponent("Level_11"),
            new LevelResourceComponent("Level_12"),
            new LevelResourceComponent("Level_13"),
            new LevelResourceComponent("Level_14"),
            new LevelResourceComponent("Level_15"),
            new LevelResourceComponent("Level_16"),
            new LevelResourceComponent("Level_17"),
            new LevelResourceComponent("Level_18"),
            new LevelResourceComponent("Level_19"),
            new LevelResourceComponent("Level_20"),
            new LevelResourceComponent("Level_21")));
        // array[2] is the third stage, in folder Stage_03; to add a level, append a
        // LevelResourceComponent to this argument list.
        array[2]= new StageResourcesComponent("Levels/Stage_03/",
            new ArrayContainer<ILevelResourceComponent>(
                new LevelResourceComponent("Level_01"),
            new LevelResourceComponent("Level_02"),
            new LevelResourceComponent("Level_03"),
            new LevelResourceComponent("Level_04"),
            new LevelResourceComponent("Level_05"),
            new LevelResourceComponent("Level_06"),
            new LevelResourceComponent("Level_07"),
            new LevelResourceComponent("Level_08"),
            new LevelResourceComponent("Level_09"),
            new LevelResourceComponent("Level_10"),
            new LevelResourceComponent("Level_11"),
            new LevelResourceComponent("Level_12"),
            new LevelResourceComponent("Level_13"),
            new LevelResourceComponent("Level_14"),
            new LevelResourceComponent("Level_15"),
            new LevelResourceComponent("Level_16"),
            new LevelResourceComponent("Level_17"),
            new LevelResourceComponent("Level_18"),
            new LevelResourceComponent("Level_19"),
            new LevelResourceComponent("Level_20"),
            new LevelResourceComponent("Level_21")));

        // The trailing slash in the prefix is what separates the folder from the level name;
        // without it the path would read Levels/Stage_04Level_01.
        array[3]= new StageResourcesComponent("Levels/Stage_04/",
            new ArrayContainer<ILevelResourceComponent>(
                new LevelResourceComponent("Level_01"),
            new LevelResourceComponent("Level_02"),
            new LevelResourceComponent("Level_03"),
            new LevelResourceComponent("Level_04"),
            new LevelResourceComponent("Level_05"),
            new LevelResourceComponent("Level_06"),
            new LevelResourceComponent("Level_07"),
            new LevelResourceComponent("Level_08"),
            new LevelResourceComponent("Level_09"),
            new LevelResourceComponent("Level_10"),
            new LevelResourceComponent("Level_11"),
            new LevelResourceComponent("Level_12"),
            new LevelResourceComponent("Level_13"),
            new LevelResourceComponent("Level_14"),
            new LevelResourceComponent("Level_15"),
            new LevelResourceComponent("Level_16"),
            new LevelResourceComponent("Level_17"),
            new LevelResourceComponent("Level_18"),
            new LevelResourceComponent("Level_19"),
            new LevelResourceComponent("Level_20"),
            new LevelResourceComponent("Level_21")));


        // This is the last index written; with Info.STAGES at 5 it fills the final slot, and no
        // array entry is left null.
        array[4] = new StageResourcesComponent("Levels/Stage_05/",
            new ArrayContainer<ILevelResourceComponent>(
                new LevelResourceComponent("Level_01"),
            new LevelResourceComponent("Level_02"),
            new LevelResourceComponent("Level_03"),
            new LevelResourceComponent("Level_04"),
            new LevelResourceComponent("Level_05"),
            new LevelResourceComponent("Level_06"),
            new LevelResourceComponent("Level_07"),
            new LevelResourceComponent("Level_08"),
            new LevelResourceComponent("Level_09"),
            new LevelResourceComponent("Level_10"),
            new LevelResourceComponent("Level_11"),
            new LevelResourceComponent("Level_12"),
            new LevelResourceComponent("Level_13"),
            new LevelResourceComponent("Level_14"),
            new LevelResourceComponent("Level_15"),
            new LevelResourceComponent("Level_16"),
            new LevelResourceComponent("Level_17"),
            new LevelResourceComponent("Level_18"),
            new LevelResourceComponent("Level_19"),
            new LevelResourceComponent("Level_20"),
            new LevelResourceComponent("Level_21")));

        // Passes the five stage slots in index order, so Stage_01 sits at index 0 of the array
        // given to ArrayContainer.
        return new ArrayContainer<IStageResourcesComponent>(array);
    }



    /// <summary>
    /// Returns the same instance on every read; the getter does no work of its own.
    /// </summary>
    public static MyHippoLevelsResources Resources => THIS;
}
