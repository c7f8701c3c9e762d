using UnityEngine;
using Extensions.ExScreen;
using Extensions.MYGUI;
using Extensions.Resources.Textures;
using Extensions.Windows;

/// <summary>
/// The level chooser: the current stage's map, its level buttons (ButtonsCount columns and rows) with
/// their numbers, Back, Next, and a point for each stage with the current one checked. A level is open
/// when stage * levels per stage + level is below Info.LevelController.Open_Levels; a closed one wears
/// the lock, and every level of a stage from NotBlockedStages on wears the closed lock. Back goes to the
/// previous stage, or from the first stage to the start menu (OnStartMenuChoose); Next goes on while
/// there is a next stage. A tap on an open level hides the chooser and raises OnLevelChoosed; a tap on a
/// closed one opens nothing.
/// </summary>
public class LevelChooser : Window
{
    public delegate void LevelChooserEventHandler();

    public delegate void LevelChoosedEventHandler(int level);

    public event LevelChooserEventHandler OnStartMenuChoose;

    public event LevelChoosedEventHandler OnLevelChoosed;

    /// <summary>
    /// Columns and rows of level buttons on a stage's map.
    /// </summary>
    public static readonly int[] ButtonsCount = { 7, 3 };

    private GUITexture map;
    private Rect[] levelRects;
    private Rect backRect, nextRect, stageRect;
    private Rect[] pointRects;

    public LevelChooser(ButtonSize size, Ex_Resolution resolution)
        : base(size, resolution)
    {
        OnShow += LevelChooser_OnShow;
        OnHide += LevelChooser_OnHide;
    }

    public IScreenIndexableTexture[] LevelMap { get; set; }
    public Texture BackTexture { get; set; }
    public Texture NextTexture { get; set; }
    public Texture Lock { get; set; }
    public Texture LockClosed { get; set; }
    /// <summary>
    /// The digits 0 to 9 that make the levels' numbers.
    /// </summary>
    public Texture[] NumberTextures { get; set; }
    /// <summary>
    /// Each stage's number, shown over its map.
    /// </summary>
    public Texture[] LevelNumbers { get; set; }
    public Texture Points { get; set; }
    public Texture CheckedPoint { get; set; }

    private static int LevelsInStage
    {
        get { return ButtonsCount[0] * ButtonsCount[1]; }
    }

    private void LevelChooser_OnShow()
    {
        if (map == null)
            map = CreateGUITexture("LevelMap", new Vector3(0f, 1f, 0f));
        Resize();
        map.enabled = true;
    }

    private void LevelChooser_OnHide()
    {
        map.enabled = false;
    }

    public override void OnGUI()
    {
        int stage = Info.LevelController.CURRENT_STAGE;
        bool closedStage = stage >= Info.LevelController.NotBlockedStages;

        GUI.DrawTexture(stageRect, LevelNumbers[stage]);
        for (int level = 0; level < LevelsInStage; level++)
        {
            bool open = !closedStage && stage * LevelsInStage + level < Info.LevelController.Open_Levels;
            DrawNumber(level + 1, levelRects[level]);
            if (!open)
                GUI.DrawTexture(levelRects[level], closedStage ? LockClosed : Lock);
            if (GUI.Button(levelRects[level], string.Empty, GUIStyle.none))
            {
                if (open)
                {
                    Main.Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
                    TouchController.NextTouched = false;
                    Hide();
                    if (OnLevelChoosed != null)
                        OnLevelChoosed(level);
                    return;
                }
                Main.Player.PlaySound(SourceType.Elements, ClipType.No);
            }
        }

        GUI.DrawTexture(backRect, BackTexture);
        if (GUI.Button(backRect, string.Empty, GUIStyle.none))
        {
            Main.Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
            if (stage == 0)
            {
                Hide();
                if (OnStartMenuChoose != null)
                    OnStartMenuChoose();
                return;
            }
            Info.LevelController.PrevStage();
            Resize();
        }

        if (Info.LevelController.CanBeNextStage())
        {
            GUI.DrawTexture(nextRect, NextTexture);
            if (GUI.Button(nextRect, string.Empty, GUIStyle.none))
            {
                Main.Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
                Info.LevelController.NextStage();
                Resize();
            }
        }

        for (int point = 0; point < pointRects.Length; point++)
            GUI.DrawTexture(pointRects[point], point == Info.LevelController.CURRENT_STAGE ? CheckedPoint : Points);
    }

    /// <summary>
    /// The number's digits side by side in the middle of the button.
    /// </summary>
    private void DrawNumber(int number, Rect button)
    {
        string digits = number.ToString();
        float width = button.width / 3f;
        float x = button.x + (button.width - width * digits.Length) / 2f;
        for (int i = 0; i < digits.Length; i++)
            GUI.DrawTexture(new Rect(x + i * width, button.y + button.height / 4f, width, button.height / 2f), NumberTextures[digits[i] - '0']);
    }

    /// <summary>
    /// Lays out the current stage's map in the current format: the buttons are a seventh of the map's
    /// height, a third of that apart, the grid in the middle, the stage's number above it, Back and
    /// Next in the bottom corners and the stage points between them.
    /// </summary>
    public override void Resize()
    {
        ITextureResolutionItem item = LevelMap[Info.LevelController.CURRENT_STAGE][SCREEEN_FORMAT];
        scaler.ChangeSize(item.Size, RESOLUTION);
        if (map == null)
            return;
        map.texture = item.Texture;
        scaler.Resize(ref map);

        float width = item.Size.Width, height = item.Size.Height;
        Rect element = scaler.GetScaledRectangle();
        Vector2 scale = new Vector2(element.width / width, element.height / height);
        float button = height / 7f, gap = button / 3f;
        float gridX = (width - ButtonsCount[0] * button - (ButtonsCount[0] - 1) * gap) / 2f;
        float gridY = (height - ButtonsCount[1] * button - (ButtonsCount[1] - 1) * gap) / 2f;
        levelRects = new Rect[LevelsInStage];
        for (int level = 0; level < LevelsInStage; level++)
            levelRects[level] = Place(element, scale, new Rect(gridX + level % ButtonsCount[0] * (button + gap), gridY + level / ButtonsCount[0] * (button + gap), button, button));
        stageRect = Place(element, scale, new Rect((width - button) / 2f, gap, button, button));
        backRect = Place(element, scale, new Rect(gap, height - gap - button, button, button));
        nextRect = Place(element, scale, new Rect(width - gap - button, height - gap - button, button, button));
        float point = button / 3f;
        int stages = Info.LevelController.CountOfStages;
        pointRects = new Rect[stages];
        for (int i = 0; i < stages; i++)
            pointRects[i] = Place(element, scale, new Rect((width - (2 * stages - 1) * point) / 2f + 2 * i * point, height - gap - (button + point) / 2f, point, point));
    }

    /// <summary>
    /// A rectangle in the map's pixels, where it lands on the screen: the map lands on element, at
    /// scale screen pixels to one of its own.
    /// </summary>
    private static Rect Place(Rect element, Vector2 scale, Rect rect)
    {
        return new Rect(element.x + rect.x * scale.x, element.y + rect.y * scale.y, rect.width * scale.x, rect.height * scale.y);
    }
}
