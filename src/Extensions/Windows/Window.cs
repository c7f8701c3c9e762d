/*
 * Base for every on-screen window: it gives each window an ID and a scaler, tracks it in a list of
 * all windows, and enters it in a pool of shown windows whose per-frame calls a host component
 * forwards. The static constructor picks the current screen format and resolution, creates the
 * host object, and subscribes to its resize signal. That signal re-picks the format and then calls
 * Resize on every window. Show and Hide raise events whose first handlers move the window into or
 * out of the pool and call Awake once.
 */
using Extensions.ExScreen;
using Extensions.MYGUI;
using UnityEngine;

namespace Extensions.Windows
{
    /// <summary>
    /// Базовая имплементация для окон
    /// </summary>
    public abstract class Window
    {
        #region STATIC
        /// <summary>
        /// Next ID to hand out; IDs go 0, 1, 2 in construction order.
        /// </summary>
        private static int count;
        #endregion

        private readonly int windowID;
        protected Scaler scaler;        

        #region STATIC FIELDS AND PROPERTIES
        public static ScreenFormat SCREEEN_FORMAT;
        public static Ex_Resolution RESOLUTION;
        protected static readonly ResolutionsKeeper<ScreenFormat> RESOLUTIONS_KEEPER = ResolutionsKeeper<ScreenFormat>.GetObject;
        
        private static ScreenResolutionDefiner<ScreenFormat> _RESOLUTIONS_DEFINER = null;
        public static ScreenResolutionDefiner<ScreenFormat> RESOLUTIONS_DEFINER
        {
            get { return _RESOLUTIONS_DEFINER; }
        }
        #endregion

        /// <summary>
        /// Pool node, created on the first show and reused on later shows; it is separate from the
        /// node kept in the all-windows list.
        /// </summary>
        private WindowsListNode node = null;
        private static readonly Transform GUI_ELEMENTS;
        private bool awaked = false;
        private bool showed = false;

        public event WindowSimpleActionHandler OnHide;
        public event WindowSimpleActionHandler OnShow;


        #region STATIC METHODS

        static Window()
        {
            // Runs before the host exists, so the format and resolution are set before any window
            // or subclass reads them.
            Window_Resize();
            GameObject elements = new GameObject("GUI Elements");
            elements.AddComponent<WindowCall>();
            WindowCall.OnResized += new WindowCall.WindowCallEventHandler(Window_OnResize);
            GUI_ELEMENTS = elements.transform;
            GUI_ELEMENTS.position = Vector3.zero;
        }

        private static void Window_OnResize()
        {
            Window_Resize();
            // Walks every constructed window, not just the shown ones, after the statics have been
            // recomputed, so each Resize reads the new format.
            for (WindowsListNode node = WindowsAll.GetFirst; node != null; node = node.Next)
                node.Current.Resize();
        }

        private static void Window_Resize()
        {
            // The definer is built once from the keeper's lists and refreshed on later calls; its
            // Resolution pair gives the format as Key and the resolution as Value.
            if (_RESOLUTIONS_DEFINER == null)
                _RESOLUTIONS_DEFINER = new ScreenResolutionDefiner<ScreenFormat>(RESOLUTIONS_KEEPER.GetListOfResolutios_Name,
                                RESOLUTIONS_KEEPER.GetListOfResolutions);
            else
                _RESOLUTIONS_DEFINER.Update(RESOLUTIONS_KEEPER.GetListOfResolutios_Name, RESOLUTIONS_KEEPER.GetListOfResolutions);
            var resolution = _RESOLUTIONS_DEFINER.Resolution;
            SCREEEN_FORMAT = resolution.Key;
            RESOLUTION = resolution.Value;
        }
        #endregion

        public Window(ButtonSize size, Ex_Resolution resolution)
        {
            windowID = count;
            ++count;
            scaler = new Scaler(size, resolution);
            // Subscribed before any subclass handler, so pool entry and Awake happen before a
            // subclass shows its background.
            OnHide += _Hide;
            OnShow += _Show;
            WindowsAll.Add_Last(new WindowsListNode(null, null, this));
        }

        public GUITexture CreateGUITexture(string name, Vector3 position)
        {
            GameObject obj = new GameObject(name);
            GUITexture texture = obj.AddComponent<GUITexture>();
            obj.transform.position = position;
            // Zero x and y scale makes the GUITexture's on-screen size come from its pixel inset
            // alone.
            obj.transform.localScale = new Vector3(0,0, 1);
            obj.transform.parent = GUI_ELEMENTS;
            return texture;
        }
        #region VIRTUAL METHODS
        public virtual void Update()
        {
        }

        public virtual void OnGUI()
        {
        }

        public virtual void FixedUpdate()
        {
        }

        public virtual void Start()
        {
        }

        public virtual void Awake()
        {
        }

        public virtual void LateUpdate()
        {
        }
        #endregion

        private void _Hide()
        {
            if (node != null && !node.removed)
                WindowsPool.Remove(node);
        }

        private void _Show()
        {
            if (node == null)
            {
                node = new WindowsListNode(null, null, this);
                WindowsPool.Add_Last(node);
            }
            else if (node.removed)
                WindowsPool.Add_Last(node);
            // This path runs Awake once per window, on its first show.
            if (!node.Current.awaked)
            {
                node.Current.Awake();
                node.Current.awaked = true;
            }
        }


        public void Show()
        {
            // The showed flag makes repeated Show or Hide calls do nothing. Start runs after
            // OnShow handlers on every show; before the host has started, its Start does that.
            if (!showed)
            {
                showed = true;
                if (OnShow != null)
                    OnShow();
                if (WindowCall.started)
                    Start();
            }
        }

        public void Hide()
        {
            if (showed)
            {
                showed = false;
                if (OnHide != null)
                    OnHide();
            }
        }

        public bool Showed
        {
            get { return showed; }
        }

        public int WindowID
        {
            get { return windowID; }
        }

        public Vector2 Position
        {
            get { return new Vector2(scaler.padding.Left, scaler.padding.Top); }
            // Sets the left and top padding from x and y, keeping right and bottom.
            set { scaler.padding = new Scaler.Padding(value.x, scaler.padding.Right, value.y, scaler.padding.Bottom); }
        }

        public abstract void Resize();
    }
}
