using Extensions.ExScreen;
using Extensions.MYGUI;
using UnityEngine;

namespace Extensions.Windows
{
    /// <summary>
    /// Перенаправляет все монобеховые методы для обработки существующих окон
    /// </summary>
    public class WindowCall : MonoBehaviour
    {
        /// <summary>
        /// The screen size is polled every 2 seconds of real time rather than every frame.
        /// </summary>
        public const float SCREEN_SIZE_TIME_DETECTION = 2;

        private float time = 0;
        private ButtonSize lastResolution;

        public delegate void WindowCallEventHandler();
        public static event WindowCallEventHandler OnResized;

        /// <summary>
        /// Set once the host has started the windows shown before it; from then on Show starts
        /// a window.
        /// </summary>
        internal static bool started;

        /// <summary>
        /// The loops read Next before calling each window, since a window that hides itself during
        /// its call unlinks its node and clears Next.
        /// </summary>
        private void Update()
        {
            //Обрабатываем окна через пул окон
            for (WindowsListNode node = WindowsPool.GetFirst, next; node != null; node = next)
            {
                next = node.Next;
                node.Current.Update();
            }
            if (Time.realtimeSinceStartup - time > SCREEN_SIZE_TIME_DETECTION)
            {
                screenChange();
                time = Time.realtimeSinceStartup;
            }
        }

        private void OnGUI()
        {
            for (WindowsListNode node = WindowsPool.GetFirst, next; node != null; node = next)
            {
                next = node.Next;
                node.Current.OnGUI();
            }
        }

        private void FixedUpdate()
        {
            for (WindowsListNode node = WindowsPool.GetFirst, next; node != null; node = next)
            {
                next = node.Next;
                node.Current.FixedUpdate();
            }
        }

        private void Start()
        {
            for (WindowsListNode node = WindowsPool.GetFirst; node != null; node = node.Next)
                node.Current.Start();
            started = true;
        }

        private void Awake()
        {
            // Turning off GUILayout skips the layout pass, so OnGUI is called once per event
            // instead of twice.
            if (useGUILayout)
                useGUILayout = false;
            for (WindowsListNode node = WindowsPool.GetFirst; node != null; node = node.Next)
                node.Current.Awake();
            lastResolution = new ButtonSize(Screen.width, Screen.height);
        }

        private void LateUpdate()
        {
            for (WindowsListNode node = WindowsPool.GetFirst, next; node != null; node = next)
            {
                next = node.Next;
                node.Current.LateUpdate();
            }
        }

        private void screenChange()
        {
            // The saved size is updated after OnResized runs, so handlers still see the change as
            // new.
            if (lastResolution.Width != Screen.width || lastResolution.Height != Screen.height)
            {
                if (OnResized != null)
                    OnResized();
                lastResolution = new ButtonSize(Screen.width, Screen.height);
                print(string.Format("Resized to {0} {1}", lastResolution.Width, lastResolution.Height));
            }
        }
    }
}
