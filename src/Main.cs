/*
 * Main is the single scene controller that builds and wires every screen: start, help, hero
 * choice, level chooser, the in-game pause button window, the pause menu, and the win and
 * game-over windows. Awake works in a fixed order: particle mode, then audio and saved settings,
 * then a snapshot of the screen format, then windows sized from that snapshot, and finally the
 * start screen is shown. Control moves between windows only through their Show/Hide events and the
 * static button callbacks, which reach the instance through THIS. The win and game-over windows
 * stop game time while they are shown, and sound settings are persisted through PlayerPrefs.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Extensions;
using Extensions.Audio;
using Extensions.ExScreen;
using Extensions.MYGUI;
using Extensions.Resources.Textures;
using Extensions.ParticleSystem;
using Extensions.Windows;

public partial class Main: MonoBehaviour
{
	public bool HD = false;
	
	/// <summary>
	/// These inspector textures are copied into the level chooser and the pause menu once, in
	/// Awake.
	/// </summary>
	public Texture NextButtonTexture;
	public Texture BackButtonTexture;
	public Texture LockButtonTexture;
	public Texture LockClosedButtonTexture;
	public Texture[]   NumberTextures;
	public Texture[]   gameHippoSexTextures;
	public Texture[] LevelMapNumbers;
  	
  	public Texture FonTexture;
	public Texture GameMusicOffTexture;
	public Texture GameSoundOffTexture;
	public Texture PauseTextTexture;
	
	public Texture LevelMapCheckedPoint;
	public Texture LevelMapPoints;
	
	public Transform FonPlane;
	public GUIText LevelInfo;

	public Extensions.ParticleSystem.Particles particles;

	[SerializeField]
	public Extensions.Fonts.Fonts fonts;

	/// <summary>
	/// Set in Awake from this object's camera. HouseParticle3G uses it to project world positions
	/// onto the screen.
	/// </summary>
	public static Camera Camera;
	/// <summary>
	/// Turned off when the level chooser shows and back on when a level is chosen.
	/// </summary>
	public Transform BackgroundParticle;

	/// <summary>
	/// Copied into the particle controller's Enable once, in Awake.
	/// </summary>
	[SerializeField]
	private bool Enable_Particle = true;

	private const string ITUNES_LINK = "http://itunes.apple.com/us/app/hippo-adventure/idYOUR_APP_ID?mt=8";
	private const string ITUNES_LINK_HD = "http://itunes.apple.com/us/app/hippo-adventure-hd/idYOUR_HD_APP_ID?mt=8";
	/// <summary>
	/// Pages opened by start-screen buttons 4, 5 and 3.
	/// </summary>
	private const string FACEBOOK_LINK = "http://www.facebook.com/sharer/sharer.php?u=http://mivibex.example";
	private const string TWITTER_LINK = "http://twitter.com/?status=http://mivibex.example";
	private const string HIPPO_CARD = "http://mivibex.example/card/";

	/// <summary>
	/// Matches the four formats the constructor registers and the four entries in each layout
	/// table.
	/// </summary>
	public const int COUN_OF_RESOLUTIONS = 4;

	/// <summary>
	/// Passed to LevelController.Lite in UpdateValues and exposed through the static Lite property.
	/// </summary>
	[SerializeField]
	private bool lite;

    /// <summary>
    /// Used both where music starts at launch and where it starts later from Player_SoundChange.
    /// </summary>
    private const float BACKGROUND_VOLUME = 0.4f;
    public const float HIPPO_VOLUME = 1f;

    /// <summary>
    /// Passed to ConvertToPool for the Elements source in UpdateValues.
    /// </summary>
    private const int ELEMENTS_SOUND_COUNT = 5;

    private const float GAME_WIN_OVER_TIME = 0.3f;
    private const int GAME_WIN_OVER_ROTATION_SPEED = 2;
	
	/// <summary>
	/// Set in the constructor, so it holds the last Main built. The static callbacks and the static
	/// properties all go through it, which assumes there is one Main per scene.
	/// </summary>
	private static Main THIS;
	
	/// <summary>
	/// Snapshot refreshed by WindowCall_OnResized. Handlers that run during a resize read
	/// Window.SCREEEN_FORMAT instead, because this copy can still hold the old format.
	/// </summary>
	private ScreenFormat screenFormat;
	private Ex_Resolution resolution;

	public static IAudioPlayer<AudioModeType, SourceType, ClipType> Player;
	/// <summary>
	/// True once the background track has been started. After that, turning music back on resumes
	/// the track with Play instead of starting it again.
	/// </summary>
	private bool PlayBackground;

	private WindowTextured StartWindow;
	private WindowTextured GameOverWindow;
	private WindowTextured GameWinWindow;
	private HouseParticle3G house3GAnimationWindow;
	private WindowSample GameWindow;
	private HelpWindow InfoWindow;
	private LevelChooser levelChooser;
	private PauseMenu pauseMenu;
	private PlayWithWindow _PlayWidthWindow;
	/// <summary>
	/// Once a hero is chosen, the Play button goes straight to the level chooser.
	/// </summary>
	private bool heroChosen;

	/// <summary>
	/// Sound-off overlay drawn over the start screen's sound button. It is visible only while the
	/// start screen shows and sound is off.
	/// </summary>
	private GUITexture StartScreenAllSoundOff;

	private IParticleController<ParticleModeType, ParticleType, IParticle> particleController;

	/// <summary>
	/// Music state as of the last sound change, used to detect a switch from off to on.
	/// </summary>
	private bool lastStateSound;

	/// <summary>
	/// One square button at the top-left corner for each format. Its width also sets the size of
	/// the whole pause window in Awake and in GameWindow.OnResize.
	/// </summary>
	private readonly GUIMode gameMenuPauseMode = new SimpleMode<ScreenFormat>(
		new KeyValuePair<ScreenFormat, IBunch[]>(ScreenFormat._480_320, new IBunch[] {
			new ButtonOneBunch(new Rect(0f, 0f, 44.5f, 44.5f), ButtonGameMenuPauseAction)}),
		new KeyValuePair<ScreenFormat, IBunch[]>(ScreenFormat._800_480, new IBunch[] {
			new ButtonOneBunch(new Rect(0f, 0f, 72f, 72f), ButtonGameMenuPauseAction)}),
		new KeyValuePair<ScreenFormat, IBunch[]>(ScreenFormat._1024_600, new IBunch[] {
			new ButtonOneBunch(new Rect(0f, 0f, 92f, 92f), ButtonGameMenuPauseAction)}),
		new KeyValuePair<ScreenFormat, IBunch[]>(ScreenFormat._1280_800, new IBunch[] {
			new ButtonOneBunch(new Rect(0f, 0f, 92f, 92f), ButtonGameMenuPauseAction)}));

	/// <summary>
	/// The count 2 here and 3 in the win bunch match the cases handled by ButtonGameOverAction (0,
	/// 1) and ButtonGameWinAction (0, 1, 2).
	/// </summary>
	private readonly IBunch gameOverButtonsBunch = new ButtonLineBunch(
		new Point(0f, 113f),
		new ButtonSize(126f, 126f),
		new ButtonSize(386f, 0f),
		new ButtonArrayActionOne(2, ButtonGameOverAction));

	private readonly IBunch gameWinButtonsBunch = new ButtonLineBunch(
		new Point(0f, 113f),
		new ButtonSize(126f, 126f),
		new ButtonSize(192f, 0f),
		new ButtonArrayActionOne(3, ButtonGameWinAction));

	/// <summary>
	/// Each resource is indexed by ScreenFormat to get the texture and its size for that format.
	/// </summary>
	private readonly IScreenIndexableTexture StartScreenTextures = MyTextureResources.Resources[TextureType.StartScreen];
	private IScreenIndexableTexture[] InfoScreenTextures = MyTextureResources.Resources[new TextureType[] { TextureType.Help_01, TextureType.Help_02 }];
	private IScreenIndexableTexture[] LevelMap = MyTextureResources.Resources[new TextureType[] {
		TextureType.LevelMap_01, TextureType.LevelMap_02, TextureType.LevelMap_03, TextureType.LevelMap_04, TextureType.LevelMap_05 }];
	private readonly IScreenIndexableTexture GameMenuPauseTexture = MyTextureResources.Resources[TextureType.GamePauseButton];
	private readonly IScreenIndexableTexture GameMenuTexture = MyTextureResources.Resources[TextureType.GameMenu];
	private readonly IScreenIndexableTexture GameOverTexture = MyTextureResources.Resources[TextureType.GameOver];
	private readonly IScreenIndexableTexture GameWinTexture = MyTextureResources.Resources[TextureType.GameComplete];
	private readonly IScreenIndexableTexture _3GTextureHouse = MyTextureResources.Resources[TextureType._3G_Effect];

	/// <summary>
	/// Registers the four supported formats with the shared resolutions keeper and sets _All as
	/// SimpleMode's all-formats key. The win and game-over modes are keyed by _All.
	/// </summary>
	public Main()
	{
		ResolutionsKeeper<ScreenFormat> keeper = ResolutionsKeeper<ScreenFormat>.GetObject;
		keeper.AddResolutions(ScreenResolutions.GetResolutions(new ScreenFormat[] {
			ScreenFormat._480_320, ScreenFormat._800_480, ScreenFormat._1024_600, ScreenFormat._1280_800 }));
		SimpleMode<ScreenFormat>.AllElement = ScreenFormat._All;
		THIS = this;
	}

	private void Awake()
	{
		particleController = new ParticleController<ParticleModeType, ParticleType, IParticle>(
			MyParticleResources.Resources.Convert(), ParticleModeType._4G_And_Better) { Enable = Enable_Particle };
		// This must follow the controller's creation, and THIS must already be set by the
		// constructor, because Detect_3G switches THIS.particleController.
		Detect_3G();

		Camera = GetComponent<Camera>();
		gameObject.AddComponent<TouchController>();
		// This creates Player and loads the saved settings. It has to run before StartWindow.Show,
		// whose OnShow handler reads Player.Sound.
		UpdateValues();

		// Called once directly so screenFormat and resolution are filled before the windows below
		// are sized with them. It also makes Window subscribe first, so a resize refreshes the
		// format before this handler copies it.
		WindowCall_OnResized();
		WindowCall.OnResized += WindowCall_OnResized;

		StartWindow = new WindowTextured(StartScreenTextures, resolution);
		StartWindow.Scaler.scaleMode = Scaler.ScaleMode.None;
		StartWindow.Scaler.aligment = Scaler.Aligment.Left_Top;
		StartWindow.Mode = startMenuMode;
		// The overlay is built hidden and fitted to rectangle 2, the sound button, of the current
		// format's start layout.
		StartScreenAllSoundOff = StartWindow.CreateGUITexture("MusicOffTexture", new Vector3(0f, 0f, 1f));
		StartScreenAllSoundOff.enabled = false;
		StartWindow.Scaler.Resize(ref StartScreenAllSoundOff, ((startMenuMode as SimpleMode<ScreenFormat>).GetBunches(screenFormat)[0] as ButtonBunch)[2]);
		StartScreenAllSoundOff.texture = GameSoundOffTexture;
		StartWindow.OnHide += StartWindow_OnHide;
		StartWindow.OnShow += StartWindow_OnShow;
		StartWindow.OnResized += StartWindow_OnResized;
		StartWindow.OnUpdate += StartWindow_OnUpdate;

		InfoWindow = new HelpWindow() { Textures = InfoScreenTextures };
		InfoWindow.OnHide += Hide_Help;

		// Sized from the first level map's size in the current format.
		levelChooser = new LevelChooser(LevelMap[0][screenFormat].Size, resolution)
		{
			BackTexture = BackButtonTexture,
			NextTexture = NextButtonTexture,
			Lock = LockButtonTexture,
			LockClosed = LockClosedButtonTexture,
			LevelMap = LevelMap,
			NumberTextures = NumberTextures,
			LevelNumbers = LevelMapNumbers,
			Points = LevelMapPoints,
			CheckedPoint = LevelMapCheckedPoint
		};
		levelChooser.OnStartMenuChoose += levelChooser_OnStartMenuChoose;
		levelChooser.OnLevelChoosed += levelChooser_OnLevelChoosed;
		levelChooser.OnShow += () =>
		{
			BackgroundParticle.gameObject.active = false;
		};

		// The pause window is the pause button itself, scaled to the screen. For example, in the
		// 800x480 format the width is 72, and with Scale (1.5, 1.5) the window becomes 108x108 at
		// the origin.
		float pauseButtonWidth = ((ButtonOneBunch)((SimpleMode<ScreenFormat>)gameMenuPauseMode).GetBunches(screenFormat)[0]).Button.width;
		Ex_Resolution pauseResolution = new Ex_Resolution(
			(int)(pauseButtonWidth * resolution.Scale.x),
			(int)(pauseButtonWidth * resolution.Scale.y),
			0, 0, resolution.Scale, resolution.BackScale);

		GameWindow = new WindowSample(GameMenuPauseTexture[screenFormat].Size, pauseResolution);
		GameWindow.Scaler.aligment = Scaler.Aligment.Left_Top;
		GameWindow.Scaler.scaleMode = Scaler.ScaleMode.StretchToFill;
		GameWindow.BackgroundTexture = GameMenuPauseTexture[screenFormat].Texture;
		// Automatic mode scaling is off, so the layout is scaled once here by resolution.Scale.
		GameWindow.ModeScaling = false;
		GameWindow.Mode = gameMenuPauseMode.Scale(resolution.Scale);
		GameWindow.OnUpdate += GameWindow_OnUpdate;
		// On resize, the size is recomputed from Window's fresh format and resolution. The layout
		// is rescaled from Original so that each resize does not compound the previous scale.
		GameWindow.OnResize = () =>
		{
			float width = ((ButtonOneBunch)((SimpleMode<ScreenFormat>)gameMenuPauseMode).GetBunches(Window.SCREEEN_FORMAT)[0]).Button.width;
			Ex_Resolution newResolution = new Ex_Resolution(
				(int)(width * Window.RESOLUTION.Scale.x),
				(int)(width * Window.RESOLUTION.Scale.y),
				0, 0, Window.RESOLUTION.Scale, resolution.BackScale);
			GameWindow.Mode = gameMenuPauseMode.Original.Scale(Window.RESOLUTION.Scale);
			GameWindow.Mode.SetScreenResolution(Window.RESOLUTION);
			return new KeyValuePair<ButtonSize, Ex_Resolution>(GameMenuPauseTexture[screenFormat].Size, newResolution);
		};

		pauseMenu = new PauseMenu(GameMenuTexture[screenFormat].Size, resolution)
		{
			FonPlane = FonPlane,
			GameMenuTexture = GameMenuTexture,
			GameMusicOffTexture = GameMusicOffTexture,
			GameSoundOffTexture = GameSoundOffTexture,
			PauseTextTexture = PauseTextTexture,
			LevelInfo = LevelInfo,
			Fonts = fonts,
			GameHippoSexTextures = gameHippoSexTextures
		};
		pauseMenu.OnBackToGame += pauseMenu_OnBackToGame;
		pauseMenu.OnBackToMenu += pauseMenu_OnBackToMenu;
		// Restart and back-to-menu both also run GameWindow_OnShow.
		pauseMenu.OnRestart += GameWindow_OnShow;
		pauseMenu.OnBackToMenu += GameWindow_OnShow;

		// The window is animated, scaled down only, centered, and padded by 100 units on the left
		// and right.
		GameWinWindow = new AnimatedWindowT(GameWinTexture, resolution, BackgroundAnimator.CREATER(2f, GAME_WIN_OVER_TIME));
		GameWinWindow.Scaler.scaleMode = Scaler.ScaleMode.ScaleDown;
		GameWinWindow.Scaler.aligment = Scaler.Aligment.Center_Center;
		GameWinWindow.Scaler.padding = new Scaler.Padding(100f, 100f, 0f, 0f);
		// The second bunch is a rectangle from -2048 to 2000 on both axes, covering the whole
		// screen. A tap on it plays the No sound.
		GameWinWindow.Mode = new SimpleMode<ScreenFormat>(
			new KeyValuePair<ScreenFormat, IBunch[]>(ScreenFormat._All, new IBunch[] {
				gameWinButtonsBunch,
				new ButtonOneBunch(new Rect(-2048f, -2048f, 4048f, 4048f), new ButtonAction((int x) =>
				{
					Player.PlaySound(SourceType.Elements, ClipType.No);
				}))}));
		GameWinWindow.OnShow += GameWinWindow_OnShow;
		GameWinWindow.OnHide += GameWinWindow_OnHide;

		GameOverWindow = new AnimatedWindowT(GameOverTexture, resolution, BackgroundAnimator.CREATER(2f, GAME_WIN_OVER_TIME));
		GameOverWindow.Scaler.scaleMode = Scaler.ScaleMode.ScaleDown;
		GameOverWindow.Scaler.aligment = Scaler.Aligment.Center_Center;
		GameOverWindow.Scaler.padding = new Scaler.Padding(100f, 100f, 0f, 0f);
		GameOverWindow.Mode = new SimpleMode<ScreenFormat>(
			new KeyValuePair<ScreenFormat, IBunch[]>(ScreenFormat._All, new IBunch[] {
				gameOverButtonsBunch,
				new ButtonOneBunch(new Rect(-2048f, -2048f, 4048f, 4048f), new ButtonAction((int x) =>
				{
					Player.PlaySound(SourceType.Elements, ClipType.No);
				}))}));
		// Game over shares the win window's handlers, so it also freezes time, shows FonPlane and
		// hides the pause button.
		GameOverWindow.OnHide += GameWinWindow_OnHide;
		GameOverWindow.OnShow += GameWinWindow_OnShow;

		// The house window is built only in 3G mode, where it is registered as that mode's House
		// particle.
		if (particleController.CurrentMode == ParticleModeType._3G)
		{
			house3GAnimationWindow = new HouseParticle3G(_3GTextureHouse, resolution,
				BackgroundAnimatorRotateAndScaleBack.CREATER(0f, 0.5f, 2f, GAME_WIN_OVER_TIME));
			house3GAnimationWindow.Scaler.scaleMode = Scaler.ScaleMode.None;
			house3GAnimationWindow.Scaler.aligment = Scaler.Aligment.Left_Top;
			particleController.GetMode(ParticleModeType._3G)[ParticleType.House] = house3GAnimationWindow;
		}

		_PlayWidthWindow = new PlayWithWindow();
		_PlayWidthWindow.OnHide += _PlayWidthWindow_OnHide;
		_PlayWidthWindow.OnChoosed += _PlayWidthWindow_OnChoosed;

		// Shown last, after every window and handler is wired.
		StartWindow.Show();
	}

	/// <summary>
	/// Escape, which is the Android back key, acts like a tap on the pause button.
	/// </summary>
	private void GameWindow_OnUpdate()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
			ButtonGameMenuPauseAction.Click(0);
	}

	private void StartWindow_OnUpdate()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
			Application.Quit();
	}

	public static void game_Over()
	{
		// Delayed by 1.5 s of game time, which stops while paused; GameWindow_OnShow cancels this
		// call by name, so the name must match Game_Over_Show.
		THIS.Invoke("Game_Over_Show", 1.5f);
	}

	/// <summary>
	/// The level is marked complete at once, while the win window appears 1.5 s of game time later.
	/// GameWindow_OnShow cancels that delayed call by name.
	/// </summary>
	public static void Win()
	{
		Player.PlaySound(SourceType.GUI, ClipType.HippoHome);
		Info.LevelController.LevelComplete();
		THIS.Invoke("Game_Win_Show", 1.5f);
	}

	private void StartWindow_OnResized()
	{
		// Windows are resized before screenFormat is refreshed, so the new format is read from Window.
		StartWindow.Scaler.Resize(ref StartScreenAllSoundOff, ((startMenuMode as SimpleMode<ScreenFormat>).GetBunches(Window.SCREEEN_FORMAT)[0] as ButtonBunch)[2]);
		// Accelerometer.Resize runs on every start-window resize.
		Accelerometer.Resize();
	}

	private void WindowCall_OnResized()
	{
		screenFormat = Window.SCREEEN_FORMAT;
		resolution = Window.RESOLUTION;
		print(screenFormat);
	}

	private static void Detect_3G()
	{
		// The iPhones and iPod touches before the iPhone 4 get the lighter effects.
		if (iPhone.generation >= iPhoneGeneration.iPhone && iPhone.generation <= iPhoneGeneration.iPodTouch3Gen)
		{
			// Awake builds the house window only when this mode was set.
			THIS.particleController.SetMode(ParticleModeType._3G);
			EffectsOff = true;
		}
	}

	/// <summary>
	/// Creates the audio player and, on first launch, writes default settings: effects on, music
	/// on, one open level. Only the presence of the NotFirst key is checked; its value does not
	/// matter.
	/// </summary>
	private void UpdateValues()
	{
		Player = gameObject.AddComponent<AudioController>().GetAudioPlayer<AudioModeType, SourceType, ClipType>(MyAudioResources.Resources.Convert());

		if (!PlayerPrefs.HasKey("NotFirst"))
		{
			PlayerPrefs.SetInt("NotFirst", 0);
			PlayerPrefs.SetInt("Effects", 1);
			PlayerPrefs.SetInt("Music", 1);
			PlayerPrefs.SetInt("OpenLevels", 1);
			PlayerPrefs.Save();
			print("PlayerPrefs first start");
		}

		Player.Effects = PlayerPrefs.GetInt("Effects") == 1;
		lastStateSound = Player.Music = PlayerPrefs.GetInt("Music") == 1;

		Info.LevelController.Lite = lite;
		print("AllLevelsOpen");
		// The stored value is clamped to the range from 1 to the version's maximum. For example, 0
		// becomes 1, and 12 with a maximum of 10 becomes 10.
		Info.LevelController.Open_Levels = Mathf.Min(Mathf.Max(PlayerPrefs.GetInt("OpenLevels"), 1), Info.LevelController.Get_MaxLevelsForVersion);

		Player.OnSoundChange += Player_SoundChange;

		// With music off, nothing starts here; Player_SoundChange starts the track later when
		// music is turned on.
		if (lastStateSound)
		{
			PlayBackground = true;
			Player.PlaySoundInBackground(SourceType.background1, ClipType.Background, BACKGROUND_VOLUME);
			// Unity treats priority 0 as most important, so 255 puts the music near the bottom
			// when voices run short.
			Player.GetSourceBackground(SourceType.background1).Original.priority = 255;
		}

		Player.ConvertToPool(SourceType.Elements, ELEMENTS_SOUND_COUNT);
		Player.GetSource(SourceType.Hippo).volume = HIPPO_VOLUME;
	}

	/// <summary>
	/// Saves both flags on every change. When music goes from off to on, an already-started track
	/// is resumed, and a track that never started is started now. Turning music off takes neither
	/// branch.
	/// </summary>
	private void Player_SoundChange()
	{
		PlayerPrefs.SetInt("Effects", Player.Effects ? 1 : 0);
		PlayerPrefs.SetInt("Music", Player.Music ? 1 : 0);

		if (PlayBackground && Player.Music && lastStateSound != Player.Music)
		{
			Player.GetSourceBackground(SourceType.background1).Play();
			lastStateSound = Player.Music;
		}
		else if (!PlayBackground && Player.Music)
		{
			PlayBackground = true;
			Player.PlaySoundInBackground(SourceType.background1, ClipType.Background, BACKGROUND_VOLUME);
		}
		lastStateSound = Player.Music;
	}

	/// <summary>
	/// Index 0 returns to the level chooser, 1 replays the level and 2 goes to the next level.
	/// Every path sets timeScale back to 1, because the window froze time when it was shown.
	/// </summary>
	private static void ButtonGameWinAction(int index)
	{
		Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
		switch (index)
		{
			case 1:
				// The level is reset before the pause button window returns.
				Info.LevelController.Reset();
				THIS.GameWinWindow.Hide();
				Time.timeScale = 1f;
				THIS.GameWindow.Show();
				break;
			case 0:
				Info.LevelController.Back();
				Accelerometer.Hide();
				Time.timeScale = 1f;
				THIS.GameWinWindow.Hide();
				THIS.levelChooser.Show();
				break;
			case 2:
				// Next level: Win advances the level controller before the game window returns; when
				// it went back to the chooser instead (lite's last level, a stage's last level), no
				// level is loaded and the game window stays hidden.
				Info.LevelController.Win();
				THIS.GameWinWindow.Hide();
				if (Info.LevelController.CURRENT_LEVEL >= 0)
					THIS.GameWindow.Show();
				Time.timeScale = 1f;
				break;
		}
		// Cleared after any button, whichever index was handled.
		TouchController.NextTouched = false;
	}

	/// <summary>
	/// Index 0 returns to the level chooser and index 1 retries the level.
	/// </summary>
	private static void ButtonGameOverAction(int index)
	{
		Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
		switch (index)
		{
			case 1:
				Info.LevelController.Reset();
				THIS.GameOverWindow.Hide();
				THIS.GameWindow.Show();
				Time.timeScale = 1f;
				break;
			case 0:
				Info.LevelController.Back();
				Accelerometer.Hide();
				Time.timeScale = 1f;
				THIS.GameOverWindow.Hide();
				THIS.levelChooser.Show();
				break;
		}
		TouchController.NextTouched = false;
	}

	private void StartWindow_OnHide()
	{
		StartScreenAllSoundOff.enabled = false;
	}

	private void StartWindow_OnShow()
	{
		// The overlay is shown only while sound is off.
		StartScreenAllSoundOff.enabled = !Player.Sound;
	}

	/// <summary>
	/// The indexes follow the order of the start layout's rectangles. Case 6 plays only the click
	/// sound.
	/// </summary>
	private static void ButtonStartScreenClick(int index)
	{
		switch (index)
		{
			case 0:
				Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
				THIS.StartWindow.Hide();
				if (THIS.heroChosen)
					THIS.levelChooser.Show();
				else
					THIS._PlayWidthWindow.Show();
				break;
			case 1:
				Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
				THIS.StartWindow.Hide();
				THIS.InfoWindow.Show();
				break;
			case 2:
				Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
				// The overlay is set from the state before the toggle: if sound was on, it is
				// being turned off, so the overlay appears. The click is replayed after sound
				// comes back on, so it is audible.
				THIS.StartScreenAllSoundOff.enabled = Player.Sound;
				Player.Sound = !Player.Sound;
				if (Player.Sound)
					Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
				break;
			case 3:
				Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
				Application.OpenURL(HIPPO_CARD);
				break;
			case 4:
				Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
				Application.OpenURL(FACEBOOK_LINK);
				break;
			case 5:
				Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
				Application.OpenURL(TWITTER_LINK);
				break;
			case 6:
				Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
				break;
		}
	}

	/// <summary>
	/// Runs on the help window's OnHide and returns to the start screen.
	/// </summary>
	private void Hide_Help()
	{
		InfoWindow.Hide();
		StartWindow.Show();
	}

	/// <summary>
	/// The index is ignored. The pause button window is hidden and the pause menu is shown.
	/// </summary>
	private static void ButtonGameMenuPause(int index)
	{
		Player.PlaySound(SourceType.GUI, ClipType.Pause);
		TouchController.NextTouched = false;
		THIS.GameWindow.Hide();
		THIS.pauseMenu.Show();
	}

	/// <summary>
	/// Shared by the win and game-over windows. Restores game time and hides the backdrop plane.
	/// </summary>
	private void GameWinWindow_OnHide()
	{
		Time.timeScale = 1f;
		FonPlane.gameObject.active = false;
	}

	/// <summary>
	/// The level chooser follows whenever the hero window closes.
	/// </summary>
	private void _PlayWidthWindow_OnHide()
	{
		levelChooser.Show();
	}

	private void _PlayWidthWindow_OnChoosed(Hippo.HippoSex Sex)
	{
		Hippo.DefaultSex = Sex;
		heroChosen = true;
	}

	/// <summary>
	/// Freezing time also pauses pending Invoke calls, and hiding the pause button window keeps it
	/// from being tapped behind the overlay.
	/// </summary>
	private void GameWinWindow_OnShow()
	{
		Time.timeScale = 0f;
		FonPlane.gameObject.active = true;
		GameWindow.Hide();
	}

	private void pauseMenu_OnBackToMenu()
	{
		Info.LevelController.Back();
		Accelerometer.Hide();
		levelChooser.Show();
	}

	private void pauseMenu_OnBackToGame()
	{
		GameWindow.Show();
	}

	/// <summary>
	/// Loads the level, then shows the accelerometer, the pause button window and the background
	/// particles.
	/// </summary>
	private void levelChooser_OnLevelChoosed(int index)
	{
		Info.LevelController.LoadLevel(index);
		Accelerometer.Show();
		GameWindow.Show();
		BackgroundParticle.gameObject.active = true;
	}

	private void levelChooser_OnStartMenuChoose()
	{
		StartWindow.Show();
	}

	private void Game_Over_Show()
	{
		Player.PlaySound(SourceType.ClickSource, ClipType.GameWin);
		GameOverWindow.Show();
	}

	private void Game_Win_Show()
	{
		Player.PlaySound(SourceType.ClickSource, ClipType.GameWin);
		GameWinWindow.Show();
	}

	private void GameWindow_OnShow()
	{
		// Restarting or leaving the level from the pause menu cancels a pending delayed win or
		// game-over screen; a plain resume keeps it.
		THIS.CancelInvoke("Game_Over_Show");
		THIS.CancelInvoke("Game_Win_Show");
		// EffectsOff is set together with 3G mode, the only case in which Awake builds
		// house3GAnimationWindow.
		if (EffectsOff)
			THIS.house3GAnimationWindow.Hide();
	}

	public static IParticleController<ParticleModeType, ParticleType, IParticle> Particles
	{
		get { return THIS.particleController; }
	}

	public static bool Lite
	{
		get { return THIS.lite; }
	}

	/// <summary>
	/// Lets other code send the player back to the level chooser.
	/// </summary>
	internal static void ChooseLevel()
	{
		Accelerometer.Hide();
		THIS.levelChooser.Show();
	}

	/// <summary>
	/// In 3G mode, this window stands in for the House particle. Show projects a world position to
	/// GUI coordinates and centers the texture there. The rotation is ignored. Show returns false
	/// when disabled and returns itself otherwise.
	/// </summary>
	public class HouseParticle3G : AnimatedWindowTHideAfterAnimate, IParticle, IParticleBody
	{
		private bool enable = true;

		public HouseParticle3G(IScreenIndexableTexture texture, Ex_Resolution resolution, IBackgroundAnimator emptyAnimator)
			: base(texture, resolution, emptyAnimator)
		{
		}

		public bool Enable
		{
			get { return enable; }
			set { enable = value; }
		}

		public object Show(Vector3 position, Quaternion rotation)
		{
			if (!enable)
				return false;

			position.x += 0.4339f;
			position = Main.Camera.WorldToScreenPoint(position);
			// Unity screen points count y from the bottom, while GUI coordinates count it from the
			// top. For example, with a height of 960, y = 300 becomes 660.
			position.y = Window.RESOLUTION.Height - position.y;
			// BackScale converts screen pixels to the format's units. With BackScale 0.5, the y of
			// 660 above becomes 330.
			position = new Vector2(position.x * Window.RESOLUTION.BackScale.x, position.y * Window.RESOLUTION.BackScale.y);

			TextureSize size = Main.THIS._3GTextureHouse[Window.SCREEEN_FORMAT].Size;
			// Subtracting half the texture size centers it on the point. For example, a 100x80
			// texture at (200, 330) is placed at (150, 290).
			Main.THIS.house3GAnimationWindow.Position = new Vector2(position.x - size.Width / 2f, position.y - size.Height / 2f);
			Main.THIS.house3GAnimationWindow.Show();
			return this;
		}
	}
}
