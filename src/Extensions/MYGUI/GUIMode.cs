/*
 * Abstract base for GUI modes. It holds one GUIStyle in a static field that every mode shares, set
 * through the write-only Style property, and declares the drawing, transform, original-tracking,
 * resolution and style operations that subclasses provide.
 */
using UnityEngine;
namespace Extensions.MYGUI
{
    public abstract class GUIMode : IGUIMode
    {     
        #region fileds
      /// <summary>
      /// Static, so assigning Style changes the style for every mode at once.
      /// </summary>
      protected static GUIStyle style = GUIStyle.none;
        public static GUIStyle Style
        {
            set
            {
                style = value;
            }
        }
        #endregion
        #region methods
        public abstract void OnGUI();
        public abstract IGUIMode Scale(Vector2 scaleVector);

      public abstract IGUIMode Move(Vector2 moveVector);
        
        public abstract IGUIMode Original { get; }
        public abstract void MakeOriginal();
        public abstract bool SetScreenResolution(object ScreenID);
        public abstract void SetStyle(GUIStyle style);
        #endregion
    }
}
