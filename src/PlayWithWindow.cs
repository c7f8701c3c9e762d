using UnityEngine;
using System.Collections.Generic;
using Extensions.Windows;
using Extensions.MYGUI;
using Extensions.ExScreen;
using static Extensions.ExScreen.Scaler;
using Extensions.Resources.Textures;
using Extensions.UserSettings;

/// <summary>
/// Окно выбора пола
/// </summary>
public class PlayWithWindow : Window
{
    #region Types
    /// <summary>
    /// Метод, описывающий дейсвтие для события OnChoosed
    /// </summary>
    /// <param name="Sex">Выбранный пол</param>
    public delegate void OnChoosedEventHandler(Hippo.HippoSex Sex);
    #endregion


    #region Events
    /// <summary>
    /// Событие, вызываемое при выборе пола
    /// </summary>
    public event OnChoosedEventHandler OnChoosed;
    #endregion


    #region Constants
    /// <summary>
    /// Время перемещения для выбранного пола
    /// </summary>
    private const float TIME_FOR_MOVE_CHOOSED = 0.3f;

    /// <summary>
    /// Время перемещения для не выбранного пола
    /// </summary>
    private const float TIME_FOR_MOVE_NOT_CHOOSED = 0.1f;

    /// <summary>
    /// Полное время анимации
    /// </summary>
    private const float FULL_TIME_ANIMATION = 0.4f;

    /// <summary>
    /// Время ожидания
    /// </summary>
    private const float WAIT_TIME = 0.5f;
    #endregion


    #region Textures

    /// <summary>
    /// Index 0 of each hippo array is the idle texture and index 1 the active one, matching the key
    /// order passed to the resource lookup in the constructor.
    /// </summary>
    private readonly IScreenIndexableTexture BackgroundTexture;
    private readonly IScreenIndexableTexture[] HippoGay;
    private readonly IScreenIndexableTexture[] HippoGirl;

    #endregion


    #region AnimationCurve

    /// <summary>
    /// Кривая для локальной координаты X- пола, который был выбран
    /// </summary>
    private AnimationCurve ChoosedPositionCurveGay;

    /// <summary>
    /// Кривая для локальной координаты X- пола, который не был выбран
    /// </summary>
    private AnimationCurve NotChoosedPositionCurveGay;

    /// <summary>
    /// Кривая для локальной координаты X- пола, который был выбран
    /// </summary>
    private AnimationCurve ChoosedPositionCurveGirl;

    /// <summary>
    /// Кривая для локальной координаты X- пола, который не был выбран
    /// </summary>
    private AnimationCurve NotChoosedPositionCurveGirl;

    #endregion


    #region Textures

    /// <summary>
    /// Используемая текстура гиппозаура-мальчика
    /// </summary>
    private GUITexture GUIButtonGay;

    /// <summary>
    /// Используемая текстура гиппозаура-девочки
    /// </summary>
    private GUITexture GUIButtonGirl;

    /// <summary>
    /// Используемая текстура для фона
    /// </summary>
    private GUITexture GUIBackground;

    #endregion


    #region Variables

    /// <summary>
    /// Per-format placement of the boy button; Resize picks the rect for the current
    /// SCREEEN_FORMAT, so every format used at run time needs an entry here.
    /// </summary>
    private readonly EnumUserSettings<ScreenFormat, Rect> GUIGayRectangle =
        new EnumUserSettings<ScreenFormat, Rect>
            (
                new Setting<ScreenFormat, Rect>(ScreenFormat._480_320, new Rect(-2f, 47f, 256f, 256f)),
                new Setting<ScreenFormat, Rect>(ScreenFormat._800_480, new Rect(50f, 100f, 350f, 350f)),
                new Setting<ScreenFormat, Rect>(ScreenFormat._1024_600, new Rect(512f - 512f, 88f, 512f, 512f)),
                new Setting<ScreenFormat, Rect>(ScreenFormat._1280_800, new Rect(64f, 207f, 512f, 512f))
            );

    /// <summary>
    /// Girl button placement per format; each rect sits to the right of the boy rect, e.g. at
    /// 1024x600 the boy starts at x 0 and the girl at x 512, each 512 wide.
    /// </summary>
    private readonly EnumUserSettings<ScreenFormat, Rect> GUIGirlRectangle =
        new EnumUserSettings<ScreenFormat, Rect>
            (
                new Setting<ScreenFormat, Rect>(ScreenFormat._480_320, new Rect(226.5f, 47f, 256f, 256f)),
                new Setting<ScreenFormat, Rect>(ScreenFormat._800_480, new Rect(400f, 100f, 350f, 350f)),
                new Setting<ScreenFormat, Rect>(ScreenFormat._1024_600, new Rect(512f, 88f, 512f, 512f)),
                new Setting<ScreenFormat, Rect>(ScreenFormat._1280_800, new Rect(704f, 207f, 512f, 512f))
            );

    /// <summary>
    /// Обзранный пол
    /// </summary>
    private int Choosed = -1;

    /// <summary>
    /// Время начала движения
    /// </summary>
    private float startTime;

    /// <summary>
    /// Локальное время
    /// </summary>
    private float elapsed;

    /// <summary>
    /// Используемый режим для GUI
    /// </summary>
    private IGUIMode Mode;

    #endregion


    /// <summary>
    /// Конструктор по-умолчанию
    /// </summary>
    public PlayWithWindow()
        : base(MyTextureResources.Resources[TextureType.PlayWith][SCREEEN_FORMAT].Size, RESOLUTION)
    {
        // The handler is attached to Window.OnHide, and it frees the GUI objects and textures once
        // the window is hidden.
        OnHide += PlayWithWindow_OnHide;

        this.BackgroundTexture = MyTextureResources.Resources[TextureType.PlayWith];

        // Key order matters: element 0 is shown at start and element 1 is swapped in when the hero
        // is chosen.
        this.HippoGay = MyTextureResources.Resources[TextureType.Hippo_Boy, TextureType.Hippo_BoyActive];
        this.HippoGirl = MyTextureResources.Resources[TextureType.Hippo_Girl, TextureType.Hippo_GirlActive];
    }


    #region Methods

    #region Unity
    /// <summary>
    /// Метод, вызываемый при инициализации экземпляра
    /// </summary>
    public override void Awake()
    {
        // Scaling is turned off and alignment set to the top-left corner, so the per-format rects
        // below are applied as they stand.
        this.scaler.scaleMode = ScaleMode.None;
        this.scaler.aligment = Aligment.Left_Top;
    }

    /// <summary>
    /// Метод отправки вывода GUI
    /// </summary>
    public override void OnGUI()
    {
        // Mode is assigned in Start and cleared in the hide handler, so this call depends on
        // running between those two points.
        this.Mode.OnGUI();
    }

    /// <summary>
    /// Метод, вызываемый при создании экземпляра
    /// </summary>
    public override void Start()
    {
        // First Resize runs before the GUI textures exist, so it only sizes the scaler from the
        // background texture and returns early.
        this.Resize();

        #region Creating textures

        // The background gets z 0 and both buttons z 1, so the buttons draw above the background.
        this.GUIBackground = this.CreateGUITexture("Background", Vector3.zero);
        this.GUIButtonGirl = this.CreateGUITexture("Girl", Vector3.forward);
        this.GUIButtonGay = this.CreateGUITexture("Boy", Vector3.forward);

        #endregion

        // Button index 0 is the boy and 1 is the girl, following the array order here;
        // PlayWidthChoose and Update rely on that mapping.
        this.Mode = new SimpleMode<ScreenFormat>(
             new KeyValuePair<ScreenFormat, IBunch[]>(
                 ScreenFormat._All,
                 new IBunch[]
                {
                    new TexturedButtonBunch(new [] {this.GUIButtonGay, this.GUIButtonGirl}, new ButtonAction(this.PlayWidthChoose))
                }));

        // The second Resize runs after the textures exist, so it places them using the per-format
        // rects.
        this.Mode.SetScreenResolution(SCREEEN_FORMAT);
        this.Resize();

        this.GUIBackground.texture = this.BackgroundTexture[SCREEEN_FORMAT].Texture;
        this.GUIButtonGay.texture = this.HippoGay[0][SCREEEN_FORMAT].Texture;
        this.GUIButtonGirl.texture = this.HippoGirl[0][SCREEEN_FORMAT].Texture;
        this.GUIButtonGay.enabled = this.GUIBackground.enabled = this.GUIButtonGirl.enabled = true;


        #region AnimationCurve

        #region Boy is choosed

        // Start x comes from the transform after Resize; the target centres the button, e.g. width
        // 480 and button 256 give (240 - 128) / 480 = 0.233.
        this.ChoosedPositionCurveGay = new AnimationCurve(new Keyframe[] 
        { 
            new Keyframe(0, GUIButtonGay.transform.position.x), 
            new Keyframe(TIME_FOR_MOVE_CHOOSED, (RESOLUTION.RealWidth / 2 - GUIButtonGay.pixelInset.width / 2) / RESOLUTION.RealWidth) 
        });
        // The unchosen girl slides past the right edge to x 1.1 over the full 0.4 s.
        this.NotChoosedPositionCurveGirl = new AnimationCurve(
            new Keyframe(0, GUIButtonGirl.transform.position.x),
            new Keyframe(FULL_TIME_ANIMATION, 1.1f));

        #endregion


        #region Girl is choosed

        // The centred target uses the boy button's width, which matches the girl's because the two
        // rects share a size in every format.
        this.ChoosedPositionCurveGirl = new AnimationCurve(new Keyframe[] 
        { 
            new Keyframe(0, GUIButtonGirl.transform.position.x), 
            new Keyframe(TIME_FOR_MOVE_CHOOSED, (RESOLUTION.RealWidth / 2 - GUIButtonGay.pixelInset.width / 2) / RESOLUTION.RealWidth) 
        });
        // The unchosen boy ends one button width plus 0.1 left of the screen, so it is fully off
        // screen.
        this.NotChoosedPositionCurveGay = new AnimationCurve(
            new Keyframe(0, GUIButtonGay.transform.position.x),
            new Keyframe(FULL_TIME_ANIMATION, -0.1f - GUIButtonGay.pixelInset.width / RESOLUTION.RealWidth));

        #endregion

        #endregion
    }

    /// <summary>
    /// Метод, вызываемый при обязательном обновлении у объектов
    /// </summary>
    public override void Update()
    {
        Vector3 position;
        // Choosed is -1 until a button is clicked, so nothing moves before a choice is made.
        if (this.Choosed == 0)
        {
            // Curves clamp past their last key, so from 0.3 or 0.4 s the buttons stay still until
            // the 0.9 s hand-off.
            this.elapsed = Time.time - this.startTime;
            position = this.GUIButtonGay.transform.position;
            position.x = this.ChoosedPositionCurveGay.Evaluate(this.elapsed);
            this.GUIButtonGay.transform.position = position;
            position = this.GUIButtonGirl.transform.position;
            position.x = this.NotChoosedPositionCurveGirl.Evaluate(this.elapsed);
            this.GUIButtonGirl.transform.position = position;
            if (this.elapsed > 0.9f)
            {
                // Here Choosed is 0, so the cast gives sex 0; the event may have no subscribers.
                if (this.OnChoosed != null)
                    this.OnChoosed((Hippo.HippoSex)(this.Choosed == 0 ? 0 : 1));
                // The hide handler sets Choosed back to -1, so this runs once per choice.
                this.Hide();
            }
        }
        else if(this.Choosed == 1)
        {
            this.elapsed = Time.time - this.startTime;
            position = this.GUIButtonGirl.transform.position;
            position.x = this.ChoosedPositionCurveGirl.Evaluate(this.elapsed);
            this.GUIButtonGirl.transform.position = position;
            position = this.GUIButtonGay.transform.position;
            position.x = this.NotChoosedPositionCurveGay.Evaluate(this.elapsed);
            this.GUIButtonGay.transform.position = position;
            if (this.elapsed > 0.9f)
            {
                if (this.OnChoosed != null)
                    this.OnChoosed((Hippo.HippoSex)(this.Choosed == 0 ? 0 : 1));
                this.Hide();
            }
        }
    }

    #endregion


    #region Custom

    /// <summary>
    /// Метод создания GUITexture
    /// </summary>
    /// <param name="name">Имя объекта</param>
    /// <param name="position">Позиция объекта</param>
    /// <returns>GUITexture</returns>
    public GUITexture CreateGUITexture(string name, Vector3 position)
    {
        return base.CreateGUITexture("PlayWidth_" + name, position);
    }

    /// <summary>
    /// Order matters: Mode is cleared and the textures disabled before their objects are destroyed,
    /// and the fields are nulled so Resize takes its early-return branch. The choice is cleared for
    /// the next show.
    /// </summary>
    private void PlayWithWindow_OnHide()
    {
        this.Mode = null;
        this.Choosed = -1;

        this.GUIButtonGay.enabled = this.GUIBackground.enabled = this.GUIButtonGirl.enabled = false;
        
        Object.Destroy(this.GUIBackground.gameObject);
        Object.Destroy(this.GUIButtonGay.gameObject);
        Object.Destroy(this.GUIButtonGirl.gameObject);

        this.GUIButtonGay = this.GUIBackground = this.GUIButtonGirl = null;

        #region Free resources
        // All five textures this window loaded are released, and then unused assets are unloaded.
        MyTextureResources.Resources.Destroy(TextureType.Hippo_Boy);
        MyTextureResources.Resources.Destroy(TextureType.Hippo_BoyActive);
        MyTextureResources.Resources.Destroy(TextureType.Hippo_GirlActive);
        MyTextureResources.Resources.Destroy(TextureType.Hippo_Girl);
        MyTextureResources.Resources.Destroy(TextureType.PlayWith);
        MyTextureResources.Resources.UnloadUnusedResources();
        #endregion
    }

    /// <summary>
    /// Метод перемещения элементов в соответствии с новым разрешением
    /// </summary>
    public override void Resize()
    {
        // A null boy button marks the state before Start or after hide.
        if (this.GUIButtonGay == null)
        {
            this.scaler.ChangeSize(BackgroundTexture[SCREEEN_FORMAT].Size, RESOLUTION);
            return;
        }

        this.scaler.Resize(ref this.GUIBackground);
        this.scaler.Resize(ref this.GUIButtonGay, this.GUIGayRectangle[SCREEEN_FORMAT]);
        this.scaler.Resize(ref this.GUIButtonGirl, this.GUIGirlRectangle[SCREEEN_FORMAT]);
    }

    #endregion

    /// <summary>
    /// Метод, вызываемый при выборе пола
    /// </summary>
    /// <param name="index">Выбранный пол</param>
    private void PlayWidthChoose(int index)
    {
        // Only the first click counts; later clicks are ignored while the slide animation plays.
        if (this.Choosed == -1)
        {
            Main.Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
            switch (index)
            {
                // Swaps in the active texture; index values other than 0 or 1 leave the textures
                // unchanged.
                case 0: GUIButtonGay.texture = HippoGay[1][SCREEEN_FORMAT].Texture; break;
                case 1: GUIButtonGirl.texture = HippoGirl[1][SCREEEN_FORMAT].Texture; break;
            }
            this.Choosed = index;
            // The time of the choice is the origin for every curve evaluation in Update.
            this.startTime = Time.time;
        }
    }
    #endregion
}
