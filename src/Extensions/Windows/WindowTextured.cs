/*
 * Window like the standard one, except that its size and background texture come from an indexable
 * texture picked by the current screen format. The constructor indexes it with that format for the
 * base size and the initial background. It also installs a default OnResize callback that swaps in
 * the texture for the new format and returns its size with the new resolution. Per-frame calls,
 * background showing and hiding, and resizing then follow the same event-driven pattern as the
 * standard window.
 */
using System.Collections.Generic;
using Extensions.ExScreen;
using Extensions.MYGUI;
using Extensions.Resources.Textures;
using UnityEngine;

namespace Extensions.Windows
{
    /// <summary>
    /// Аналог WindowSample только использует текстуру размер и формат в чем будет зависить
    /// от текущего выбранного ScreenFormat WindowSample.SCREEEN_FORMAT
    /// </summary>
    public class WindowTextured : Window
    {
        #region HANDLERS
        public delegate KeyValuePair<ButtonSize, Ex_Resolution> OnResizeHandler();
        public OnResizeHandler OnResize;
        public delegate void WindowActionHandler();

        public event WindowActionHandler OnUpdate;
        public event WindowActionHandler OnOnGUI;
        public event WindowActionHandler OnFixedUpdate;
        public event WindowActionHandler OnStart;
        public event WindowActionHandler OnAwake;
        public event WindowActionHandler OnLateUpdate;
        public event WindowCall.WindowCallEventHandler OnResizing;
        public event WindowCall.WindowCallEventHandler OnResized;
        #endregion

        private IGUIMode mode;
        private bool modeScaling = true;
        /// <summary>
        /// Indexed by screen format; each entry supplies a Size and a Texture.
        /// </summary>
        private IScreenIndexableTexture Texture;
        private Texture backgroundTexture;
        protected GUITexture background;
        private IBackgroundAnimator animator;

        /// <summary>
        /// Reading SCREEEN_FORMAT runs Window's static constructor first if needed, so the format
        /// is already chosen when the texture is indexed.
        /// </summary>
        public WindowTextured(IScreenIndexableTexture texture, Ex_Resolution resolution) :
            base(texture[WindowSample.SCREEEN_FORMAT].Size, resolution)
        {
            Texture = texture;
            backgroundTexture = Texture[WindowSample.SCREEEN_FORMAT].Texture;
            OnShow += WindowSample_Show;
            OnHide += WindowSample_Hide;
            // Default resize callback; assigning another one to OnResize drops the texture swap.
            OnResize = _OnResize;
        }

        private KeyValuePair<ButtonSize, Ex_Resolution> _OnResize()
        {
            // Runs after the resize broadcast has recomputed SCREEEN_FORMAT and RESOLUTION, so it
            // picks the new format's entry; going through the property also updates a live
            // background at once.
            BackgroundTexture = Texture[WindowSample.SCREEEN_FORMAT].Texture;
            return new KeyValuePair<ButtonSize, Ex_Resolution>(Texture[WindowSample.SCREEEN_FORMAT].Size, RESOLUTION);
        }
        #region VIRTUAL METHODS
        public override void Update()
        {
            if (OnUpdate != null)
                OnUpdate();
        }

        public override void Awake()
        {
            if (OnAwake != null)
                OnAwake();
        }

        public override void FixedUpdate()
        {
            if (OnFixedUpdate != null)
                OnFixedUpdate();
        }

        public override void LateUpdate()
        {
            if (OnLateUpdate != null)
                OnLateUpdate();
        }

        public override void OnGUI()
        {
            if (OnOnGUI != null)
                OnOnGUI();
            if (mode != null)
                mode.OnGUI();
        }

        public override void Start()
        {
            if (OnStart != null)
                OnStart();
        }
        #endregion

        private void WindowSample_Hide()
        {
            if (background != null)
                background.enabled = false;
        }

        private void WindowSample_Show()
        {
            if (background == null)
            {
                // (0, 1) in viewport space is the top-left corner; the first show applies the
                // stored texture and sizes the new background.
                background = CreateGUITexture(string.Empty, new Vector3(0, 1, 0));
                if (backgroundTexture != null)
                    background.texture = backgroundTexture;
                _resize();
            }

            background.enabled = true;
        }

        public new GUITexture CreateGUITexture(string name, Vector3 position)
        {
            // Hides the base method; the prefix applies only to calls made through this type.
            return base.CreateGUITexture("WindowTextured Background #" + WindowID + " " + name, position);
        }

        public override void Resize()
        {
            if (OnResize != null)
            {
                // With the default callback, this has already switched the background texture
                // before OnResizing fires and before the scaler takes the new size.
                KeyValuePair<ButtonSize, Ex_Resolution> resized = OnResize();
                if (OnResizing != null)
                    OnResizing();
                scaler.ChangeSize(resized.Key, resized.Value);
                _resize();
            }
            if (OnResized != null)
                OnResized();
        }

        private void _resize()
        {
            // The background is sized first, then the mode; the mode is rebuilt from mode.Original
            // when scaling is on, and only given the current format when it is off.
            if (background != null)
                scaler.Resize(ref background);
            if (mode != null)
            {
                if (modeScaling)
                {
                    mode = mode.Original;
                    mode = scaler.Resize(ref mode);
                }
                mode.SetScreenResolution(SCREEEN_FORMAT);
            }
        }

        public Texture BackgroundTexture
        {
            get { return backgroundTexture; }
            set
            {
                if (background != null)
                {
                    backgroundTexture = value;
                    background.texture = backgroundTexture;
                }
                else
                    backgroundTexture = value;
            }
        }

        public bool ModeScaling
        {
            get { return modeScaling; }
            set { modeScaling = value; }
        }

        public Scaler Scaler
        {
            get { return scaler; }
            set { scaler = value; }
        }

        public IGUIMode Mode
        {
            get { return mode; }
            // A mode set after the first show keeps its size until the next Resize.
            set { mode = value; }
        }

        public IBackgroundAnimator Animator
        {
            get { return animator; }
            set { animator = value; }
        }
    }
}
