/*
 * Runs a pause overlay whose left-hand panel and its buttons slide in over 0.3 seconds of real
 * time while the game clock is stopped. Awake sizes and places the GUITextures, then builds
 * animation curves from their resting positions. Resize rebuilds the same layout and curves when
 * the screen changes. OnShow freezes time and starts the slide-in, which Update drives. A button
 * or a tap outside the panel starts the reverse slide, and that slide ends in Hide and
 * OnBackToGame. The static button callbacks reach the menu through THIS, which the constructor
 * sets.
 */
using System;
using System.Collections.Generic;
using Extensions.Audio;
using Extensions.ExScreen;
using Extensions.Fonts;
using Extensions.MYGUI;
using UnityEngine;
using Extensions.Resources.Textures;
using Extensions.Windows;
using Extensions.UserSettings;

public class PauseMenu : Window {
    public delegate void PauseMenuEventHandler();

    public event PauseMenuEventHandler OnBackToMenu;
    public event PauseMenuEventHandler OnBackToGame;
    public event PauseMenuEventHandler OnRestart;

	/// <summary>
	/// Panel width in design units; Awake and Resize negate its scaled value as padding when sizing
	/// the panel, and the caption is then centred with its absolute value as padding.
	/// </summary>
	private const float gameMenuWidth = 210f;
	/// <summary>
	/// Slide length in seconds for both directions; it is the time of the last keyframe of every
	/// curve.
	/// </summary>
	private const float gameMenuAnimationTime = 0.3f;
	
	/// <summary>
	/// Static so the static button callbacks can play sounds; filled from Main.Player in Awake.
	/// </summary>
	private static IAudioPlayer<AudioModeType, SourceType, ClipType> Player;
    private Texture gameSoundOffTexture;
    private Texture gameMusicOffTexture;
    private Texture pauseTextTexture;
    private Texture[] gameHippoSexTextures;
    private IScreenIndexableTexture gameMenuTexture;
    /// <summary>
    /// Lets the static callbacks in mode reach instance state; the most recently constructed menu
    /// is the one they act on.
    /// </summary>
    private static PauseMenu THIS;
	private GUITexture gameSoundOff;
    private GUITexture gameMusicOff;
	private GUITexture gameMenu;
    private GUITexture pauseText;
	private GUITexture gameHippoSexButton;
	private Transform fonPlane;
	/// <summary>
	/// These rects sit on the button column of mode: buttons start at y 228 and step 104, so
	/// indices 2, 3 and 4 fall at y 436, 540 and 644, under the sound, music and HippoSex overlays.
	/// </summary>
	private readonly Rect gameMusicOffPosition = new Rect(53f,541f,94f,95f);
	private readonly Rect gameSoundOffPosition = new Rect(53f, 437f, 94f, 95f);
	private readonly Rect gameHippoSexButtonPosition = new Rect(53f, 644f, 94f, 94f);
	private static AnimationCurve gameAnimationCurve;
	private static AnimationCurve gameSoundButtonAnimationCurve;
	private static AnimationCurve gameTextAnimationCurve;
    private GUIText levelInfo;
    private Fonts fonts;
    /// <summary>
    /// Real-time mark: the start of the slide-in (set in OnShow), or the end of the slide-out (set
    /// in FonClick).
    /// </summary>
    private float time;
	private bool gameMenuAnimation;
	private bool gameMenuAnimationReverse;
	
	/// <summary>
	/// Five stacked 95x95 buttons report their index to ButtonGameMenuAction, and a rect from x 210
	/// covering the rest of the screen sends taps outside the panel to FonClick.
	/// </summary>
	private IGUIMode mode = new SimpleMode<ScreenFormat>(new KeyValuePair<ScreenFormat, IBunch[]>(ScreenFormat._All, new IBunch[] { new ButtonLineBunch(new Point(53f, 228f), new ButtonSize(95f, 95f), new ButtonSize(0f, 104f), new ButtonArrayActionOne(5, ButtonGameMenuAction)), new ButtonOneBunch(new Rect(gameMenuWidth, 0f, 2048f, 2048f), new ButtonAction(FonClick))}));

	public PauseMenu(ButtonSize size, Ex_Resolution resolution) : base(size, resolution) {
		THIS = this;
        OnHide += PauseMenu_OnHide;
        OnShow += PauseMenu_OnShow;
	}

	/// <summary>
	/// Per screen format: the design font size, which is multiplied by the horizontal resolution
	/// scale, then the viewport x and y of the level label.
	/// </summary>
	private static readonly List<KeyValuePair<ScreenFormat, float[]>> LevelInfoSettings = new List<KeyValuePair<ScreenFormat, float[]>>(new []{
		new KeyValuePair<ScreenFormat, float[]>(ScreenFormat._480_320, new float[] {28f, 0.086f, 0.9f }),
		new KeyValuePair<ScreenFormat, float[]>(ScreenFormat._800_480, new float[] {42f,0.08f, 0.9f}),
		new KeyValuePair<ScreenFormat, float[]>(ScreenFormat._1024_600, new float[] { 56f, 0.078f, 0.9f }),
		new KeyValuePair<ScreenFormat, float[]>(ScreenFormat._1280_800, new float[] { 65f, 0.082f, 0.93f })
	});
	private static readonly ButtonSize ButtonSize_116_116 = new ButtonSize(116f, 116f);
	private static readonly ButtonSize ButtonSize_232_232 = new ButtonSize(232f, 232f);
	private static readonly ButtonSize ButtonSize_256_256 = new ButtonSize(256f, 256f);

	/// <summary>
	/// Design size of the pause caption's scaler per screen format; the two largest formats share
	/// 256x256.
	/// </summary>
	private static readonly EnumUserSettings<ScreenFormat, ButtonSize> PauseSizes = new EnumUserSettings<ScreenFormat, ButtonSize>(new ISetting<ScreenFormat, ButtonSize>[]{
		new Setting<ScreenFormat, ButtonSize>(ScreenFormat._480_320, ButtonSize_116_116),
		new Setting<ScreenFormat,ButtonSize>(ScreenFormat._800_480, ButtonSize_232_232),
		new Setting<ScreenFormat,ButtonSize>(ScreenFormat._1024_600, ButtonSize_256_256),
		new Setting<ScreenFormat,ButtonSize>(ScreenFormat._1280_800, ButtonSize_256_256),
	});

	/// <summary>
	/// Textures, fonts, levelInfo and fonPlane must be assigned through the properties before this
	/// runs.
	/// </summary>
	public override void Awake() {
		Player = Main.Player;

        gameMenu = CreateGUITexture("GameMenu", new Vector3(0f, 1f, 0f));
        gameMenu.texture = gameMenuTexture[Window.SCREEEN_FORMAT].Texture;

        scaler.aligment = Scaler.Aligment.Left_Top;
		scaler.scaleMode = Scaler.ScaleMode.ScaleToFit;
		float width = -scaler.PaddingResize(gameMenuWidth);
		scaler.padding = new Scaler.Padding(width);
		// The panel is resized with the negative padding, and the padding is reset at once so the
		// button rects below are not shifted by it.
		scaler.Resize(ref gameMenu);
		scaler.padding = Scaler.Padding.zero;

        gameSoundOff = CreateGUITexture("GameSoundOff", new Vector3(0f, 0f, 2f));
        gameSoundOff.texture = gameSoundOffTexture;
        scaler.Resize(ref gameSoundOff, gameSoundOffPosition);

        gameMusicOff = CreateGUITexture("GameMusicOff", new Vector3(0f, 0f, 2f));
        gameMusicOff.texture = gameMusicOffTexture;
        scaler.Resize(ref gameMusicOff, gameMusicOffPosition);

        gameHippoSexButton = CreateGUITexture("GameHippoTexture", new Vector3(0f, 0f, 2f));
		// Texture index 1 means Gay and index 0 anything else; case 4 of ButtonGameMenuAction
		// keeps the same mapping.
		gameHippoSexButton.texture = Hippo.DefaultSex == Hippo.HippoSex.Gay ? gameHippoSexTextures[1] : gameHippoSexTextures[0];
		scaler.Resize(ref gameHippoSexButton, gameHippoSexButtonPosition);

		KeyValuePair<ScreenFormat, float[]> levelInfoSetting = LevelInfoSettings.Find(x => x.Key.CompareTo(Window.SCREEEN_FORMAT) == 0);
		levelInfo.enabled = true;
		// Example: at 800x480 the font asked for is 42 times the resolution's x scale.
		levelInfo.font = fonts[levelInfoSetting.Value[0] * Window.RESOLUTION.Scale.x].Font;
        levelInfo.transform.position = new Vector3(levelInfoSetting.Value[1], levelInfoSetting.Value[2], levelInfo.transform.position.z);
        levelInfo.font.material.color = new Color(1f, 205f / 255f, 0f);

		// Curves are built only after every item is placed. The panel goes from its resized x to
		// 0, and the buttons and label start offset by the panel's x so they travel with it and
		// end at their own resting x.
		gameAnimationCurve = new AnimationCurve(new Keyframe(0f, gameMenu.transform.position.x), new Keyframe(gameMenuAnimationTime, 0f));
		gameSoundButtonAnimationCurve = new AnimationCurve(new Keyframe(0f, gameMenu.transform.position.x + gameSoundOff.transform.position.x), new Keyframe(gameMenuAnimationTime, gameSoundOff.transform.position.x));
		gameTextAnimationCurve = new AnimationCurve(new Keyframe(0f, gameMenu.transform.position.x + levelInfo.transform.position.x), new Keyframe(gameMenuAnimationTime, levelInfo.transform.position.x));

		// mode holds the scaled copy; Resize goes back to mode.Original before scaling again.
		mode = scaler.Resize(ref mode);
		mode.SetScreenResolution(Window.SCREEEN_FORMAT);
		
		width = Mathf.Abs(width);

		// A separate scaler centres the caption in the area right of the panel at a fixed size for
		// the format.
		Scaler scale = new Scaler(PauseSizes[Window.SCREEEN_FORMAT], Window.RESOLUTION) {
			aligment = Scaler.Aligment.Center_Center,
			scaleMode = Scaler.ScaleMode.None,
			padding = new Scaler.Padding(width)
		};
		pauseText = CreateGUITexture("PauseText", new Vector3(0f, 0f, 1f));
		pauseText.texture = pauseTextTexture;
		scale.Resize(ref pauseText);

		// Everything starts hidden; OnShow turns it on, and Update the caption once the slide ends.
		pauseText.enabled = gameMenu.enabled = gameHippoSexButton.enabled = gameSoundOff.enabled = gameMusicOff.enabled = levelInfo.enabled = false;
	}

	/// <summary>
	/// Uses realtimeSinceStartup because OnShow sets timeScale to 0, so scaled time would not
	/// advance while the menu is open.
	/// </summary>
	public override void Update() {
		if(gameMenuAnimation) {
            Vector3 position;
            float curveMark;

            if (gameMenuAnimationReverse) {
                position = gameMenu.transform.position;
                // FonClick set time to now plus 0.3, so this mark runs from 0.3 down to 0 and
                // plays the curves backwards; 0.1 s after the tap it is 0.2.
                curveMark = time - Time.realtimeSinceStartup;
                position.x = gameAnimationCurve.Evaluate(curveMark);
                gameMenu.transform.position = position;

                position = levelInfo.transform.position;
                position.x = gameTextAnimationCurve.Evaluate(curveMark);
                levelInfo.transform.position = position;

                position = gameSoundOff.transform.position;
                // All three overlays share one column, so the x evaluated for the sound button is
                // reused for the other two.
                position.x = curveMark = gameSoundButtonAnimationCurve.Evaluate(curveMark);
                gameSoundOff.transform.position = position;

                position = gameHippoSexButton.transform.position;
                position.x = curveMark;
                gameHippoSexButton.transform.position = position;

                position = gameMusicOff.transform.position;
                position.x = curveMark;
                gameMusicOff.transform.position = position;

                // Once the reverse time is used up, Hide clears the flags and restores timeScale
                // before listeners hear OnBackToGame.
                if (time - Time.realtimeSinceStartup <= 0) {
                    Hide();
                    if (OnBackToGame != null) {
                        OnBackToGame();
                    }
                }
            } else {
                // Forward mark counts up from the OnShow time; past 0.3 the curves hold their last
                // key, which is 0 for the panel.
                curveMark = Time.realtimeSinceStartup - time;

                position = gameSoundOff.transform.position;
                position.x = curveMark = gameSoundButtonAnimationCurve.Evaluate(curveMark);
                gameSoundOff.transform.position = position;

                position = gameMusicOff.transform.position;
                position.x = curveMark;
                gameMusicOff.transform.position = position;

                position = gameHippoSexButton.transform.position;
                position.x = curveMark;
                gameHippoSexButton.transform.position = position;

                // Recomputed because curveMark was overwritten with the sound button's x just
                // above.
                curveMark = Time.realtimeSinceStartup - time;

                position = levelInfo.transform.position;
                position.x = gameTextAnimationCurve.Evaluate(curveMark);
                levelInfo.transform.position = position;

                position = gameMenu.transform.position;
                position.x = gameAnimationCurve.Evaluate(curveMark);
                gameMenu.transform.position = position;

                // The panel reaching x 0 ends the slide-in, and only then do the background plane
                // and the caption appear.
                if (position.x == 0f) {
                    gameMenuAnimation = false;
                    fonPlane.gameObject.active = true;
                    pauseText.enabled = true;
                }
            }
        }
	}

    public override void OnGUI() {
		mode.OnGUI();
	}


    /// <summary>
    /// While shown, the flag is raised so Update puts the items back on the rebuilt curves; with
    /// the old show time the mark is past 0.3, so they land at rest.
    /// </summary>
    public override void Resize() {
        if (Showed)
            gameMenuAnimation = true;

        scaler.ChangeSize(gameMenuTexture[Window.SCREEEN_FORMAT].Size, Window.RESOLUTION);

		// Before Awake has created the textures, only the scaler's size is updated.
		if (gameMenu == null)
			return;

		scaler.aligment = Scaler.Aligment.Left_Top;
		scaler.scaleMode = Scaler.ScaleMode.ScaleToFit;
		float width = -scaler.PaddingResize(gameMenuWidth);
		scaler.padding = new Scaler.Padding(width);
		scaler.Resize(ref gameMenu);
		scaler.padding = Scaler.Padding.zero;

		scaler.Resize(ref gameSoundOff, gameSoundOffPosition);
        scaler.Resize(ref gameMusicOff, gameMusicOffPosition);
		scaler.Resize(ref gameHippoSexButton, gameHippoSexButtonPosition);

		KeyValuePair<ScreenFormat, float[]> levelInfoSetting = LevelInfoSettings.Find(x => x.Key.CompareTo(Window.SCREEEN_FORMAT) == 0);
		levelInfo.font = fonts[levelInfoSetting.Value[0] * Window.RESOLUTION.Scale.x].Font;
        levelInfo.transform.position = new Vector3(levelInfoSetting.Value[1], levelInfoSetting.Value[2], levelInfo.transform.position.z);
        levelInfo.font.material.color = new Color(1f, 205f/255f, 0f);

        gameAnimationCurve = new AnimationCurve(new Keyframe(0f, gameMenu.transform.position.x), new Keyframe(gameMenuAnimationTime, 0f));
        gameSoundButtonAnimationCurve = new AnimationCurve(new Keyframe(0f, gameMenu.transform.position.x + gameSoundOff.transform.position.x), new Keyframe(gameMenuAnimationTime, gameSoundOff.transform.position.x));
        gameTextAnimationCurve = new AnimationCurve(new Keyframe(0f, gameMenu.transform.position.x + levelInfo.transform.position.x), new Keyframe(gameMenuAnimationTime, levelInfo.transform.position.x));

        // Scaling starts from the unscaled layout so repeated resizes do not compound.
        mode = mode.Original;
        mode = scaler.Resize(ref mode);
        mode.SetScreenResolution(Window.SCREEEN_FORMAT);

		width = Mathf.Abs(width);
		Scaler scale = new Scaler(PauseSizes[Window.SCREEEN_FORMAT], Window.RESOLUTION);
		scale.aligment = Scaler.Aligment.Center_Center;
		scale.scaleMode = Scaler.ScaleMode.None;
		scale.padding = new Scaler.Padding(width);
		scale.Resize(ref pauseText);
    }

	/// <summary>
	/// Index 0 restarts, 1 returns to the main menu, 2 toggles effects, 3 toggles music, and 4
	/// swaps the HippoSex default and its texture.
	/// </summary>
	private static void ButtonGameMenuAction(int index) {
		switch(index) {
			// Restart resets the level and tells listeners, then closes the menu through the same
			// path as a tap outside; the index is not used there.
			case 0:
                Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
                Info.LevelController.Reset();
                if (THIS.OnRestart != null) {
                    THIS.OnRestart();
                }
				FonClick(index); 
				TouchController.NextTouched = false;
				break;
			case 1:
                Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
                // Time is restored before Hide, and Hide's handler sets it to 1 again.
                Time.timeScale = 1f;
                THIS.Hide();
                TouchController.NextTouched = false;
                if (THIS.OnBackToMenu != null) {
                    THIS.OnBackToMenu();
                }
				break;
			case 2:
                Player.Effects = !Player.Effects;
				// An overlay shows exactly when its channel is off; OnShow resyncs both from the
				// player's flags.
				THIS.gameSoundOff.enabled = !Player.Effects;
                Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
				break;
			case 3:
                Player.Music = !Player.Music;
				THIS.gameMusicOff.enabled = !Player.Music;
                Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
				break;
			case 4:
				Main.Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
				if(Hippo.DefaultSex == Hippo.HippoSex.Gay) {
					Hippo.DefaultSex = Hippo.HippoSex.Girl;
					THIS.gameHippoSexButton.texture = THIS.gameHippoSexTextures[0];
				} else {
					Hippo.DefaultSex = Hippo.HippoSex.Gay;
					THIS.gameHippoSexButton.texture = THIS.gameHippoSexTextures[1];
				}
				break;
		}
	}

    /// <summary>
    /// The index is ignored. The slide-out runs until realtimeSinceStartup reaches time, so Update
    /// counts 0.3 s down to zero.
    /// </summary>
    public static void FonClick(int index) {
		Player.PlaySound(SourceType.GUI, ClipType.Pause);
        THIS.gameMenuAnimation = true;
        THIS.gameMenuAnimationReverse = true;
        THIS.time = Time.realtimeSinceStartup + gameMenuAnimationTime;
    }

    /// <summary>
    /// Both animation flags are cleared here too, so the next show starts a fresh forward slide.
    /// </summary>
    private void PauseMenu_OnHide() {
        Time.timeScale = 1f;
        levelInfo.enabled = pauseText.enabled = gameHippoSexButton.enabled = gameSoundOff.enabled = gameMusicOff.enabled = gameMenuAnimation = gameMenuAnimationReverse = gameMenu.enabled = fonPlane.gameObject.active = levelInfo.enabled = false;
	}

    /// <summary>
    /// The caption and background plane stay off here; Update turns them on when the slide-in
    /// finishes.
    /// </summary>
    private void PauseMenu_OnShow() {
        levelInfo.enabled = gameMenu.enabled = gameHippoSexButton.enabled = gameSoundOff.enabled = gameMusicOff.enabled = levelInfo.enabled = true;
		
		Time.timeScale = 0f;
		THIS.gameMenuAnimation = true;
		THIS.time = Time.realtimeSinceStartup;
        THIS.gameMusicOff.enabled = !Player.Music;
        THIS.gameSoundOff.enabled = !Player.Effects;
        // Stage and level are shown 1-based: stage 0, level 2 reads "1-3".
        THIS.levelInfo.text = string.Format("{0}-{1}", Info.LevelController.CURRENT_STAGE + 1, Info.LevelController.CURRENT_LEVEL + 1);
    }

    /// <summary>
    /// Indexed by screen format; Awake takes the panel texture from it, and Resize takes the scaler
    /// size from it.
    /// </summary>
    public IScreenIndexableTexture GameMenuTexture {
        get { return gameMenuTexture; }
        set { gameMenuTexture = value; }
    }
    
    /// <summary>
    /// Index 0 is shown for every sex but Gay, and index 1 for Gay; the array needs both entries
    /// before Awake.
    /// </summary>
    public Texture[] GameHippoSexTextures {
        set { gameHippoSexTextures = value; }
    }


    public Texture GameSoundOffTexture {
        get { return gameSoundOffTexture; }
        set { gameSoundOffTexture = value; }
    }

    public Texture GameMusicOffTexture {
        get { return gameMusicOffTexture; }
        set { gameMusicOffTexture = value; }
    }

    /// <summary>
    /// Background object; it is activated when the slide-in ends and deactivated on hide.
    /// </summary>
    public Transform FonPlane {
        get { return fonPlane; }
        set { fonPlane = value; }
    }

    /// <summary>
    /// Label for the stage and level numbers; its font, position and colour are set again on each
    /// Awake and Resize.
    /// </summary>
    public GUIText LevelInfo {
        get { return levelInfo; }
        set { levelInfo = value; }
    }

    public Fonts Fonts {
        get { return fonts; }
        set { fonts = value; }
    }

    public Texture PauseTextTexture {
        get { return pauseTextTexture; }
        set { pauseTextTexture = value; }
    }
}
