/*
 * Standard window whose behaviour is supplied through events: each per-frame and lifecycle call
 * the host forwards is re-raised, and OnGUI also draws the assigned GUI mode. Its background
 * GUITexture is created on the first show, then enabled on show and disabled on hide. Resizing
 * asks the OnResize callback for a new size and resolution, resizes the scaler, and reapplies it
 * to the background and the mode.
 */
using System.Collections.Generic;
using Extensions.ExScreen;
using Extensions.MYGUI;
using UnityEngine;

namespace Extensions.Windows
{
    /// <summary>
    /// Стандартное окно
    /// </summary>
    public class WindowSample : Window
    {
        #region HANDLERS
        public delegate KeyValuePair<ButtonSize, Ex_Resolution> OnResizeHandler();
        /// <summary>
        /// A plain delegate rather than an event, so assigning it replaces any earlier callback;
        /// when it is null, Resize changes no sizes and only raises OnResized.
        /// </summary>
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
        /// Texture to put on the background; held here until the background exists.
        /// </summary>
        private Texture backgroundTexture;
        protected GUITexture background;
        private IBackgroundAnimator animator;

        public WindowSample(ButtonSize size, Ex_Resolution resolution) :
            base(size, resolution)
        {
            OnShow += WindowSample_Show;
            OnHide += WindowSample_Hide;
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
                // Viewport point (0, 1) is the screen's top-left corner; a texture set earlier
                // through BackgroundTexture is applied now, and the new background is sized at
                // once.
                background = CreateGUITexture(string.Empty, new Vector3(0, 1, 0));
                if (backgroundTexture != null)
                    background.texture = backgroundTexture;
                _resize();
            }

            background.enabled = true;
        }

        /// <summary>
        /// Hides the base method, so calls made through a Window reference get the base name
        /// without this prefix.
        /// </summary>
        public new GUITexture CreateGUITexture(string name, Vector3 position)
        {
            return base.CreateGUITexture("WindowSample Background #" + WindowID + " " + name, position);
        }

        public override void Resize()
        {
            if (OnResize != null)
            {
                KeyValuePair<ButtonSize, Ex_Resolution> resized = OnResize();
                // OnResizing fires after the callback has supplied the new values but before the
                // scaler changes.
                if (OnResizing != null)
                    OnResizing();
                scaler.ChangeSize(resized.Key, resized.Value);
                _resize();
            }
            if(OnResized != null)
                OnResized();
        }

        private void _resize()
        {
            if (background != null)
                scaler.Resize(ref background);
            if (mode != null)
            {
                if (modeScaling)
                {
                    // With scaling on, the mode is rebuilt each time by scaling whatever
                    // mode.Original returns rather than the current mode; with scaling off, only
                    // its screen format changes.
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
            // Replacing the scaler changes the sizing used by later resizes and by Position.
            set { scaler = value; }
        }

        public IGUIMode Mode
        {
            get { return mode; }
            // A mode assigned after the first show is not scaled until the next Resize.
            set { mode = value; }
        }

        public IBackgroundAnimator Animator
        {
            get { return animator; }
            set { animator = value; }
        }
    }
}
