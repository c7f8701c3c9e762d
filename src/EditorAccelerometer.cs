/*
 * Emulates an accelerometer in the editor. Pressing A toggles two on-screen sliders, and their
 * values in [-1, 1] become the X and Y of the reported acceleration; while the sliders are hidden,
 * the Horizontal and Vertical input axes are used instead. Awake fixes the orientation once from
 * the screen shape. Update lays out the slider rectangles each time the GUI is toggled, OnGUI
 * draws the sliders and writes X and Y, and the acceleration property reads them back.
 */
using UnityEngine;
class EditorAccelerometer : MonoBehaviour, IAccelerometerInputer
{
    #region FilelsMenbers
    // screen dimensions
    const float DEFAULT_SCROLL_BAR_HEIGHT = 25.0f;
    /// <summary>
    /// Toggled by the A key; while true, acceleration comes from the sliders instead of the input
    /// axes.
    /// </summary>
    bool showGUI = false;
    bool portraitOrientation = false;
    /// <summary>
    /// Last slider values, kept in [-1, 1] by the sliders and reset to zero when the sliders are
    /// hidden.
    /// </summary>
    float X;
    float Y;
    #region Rects
    // rects
    Rect HorizontalRect;
    Rect VerticalRect;
    Rect HorizontalLabelRect;
    
    Rect VerticalLabelRect;
    #endregion Rects
    #endregion FilelsMenbers
    public EditorAccelerometer()
    {
    }
    public static EditorAccelerometer Get
    {
        get
        {
            // Each read of this property creates a new GameObject carrying a new component, so
            // callers should keep the instance it returns.
            return new GameObject("AccelometerEmulator").AddComponent<EditorAccelerometer>();
        }
    }

    #region UnityFunction
    // Use this for initialization
    void Awake()
    {
        // check orientation
        if (Screen.height > Screen.width)
        {
            // Sampled only here: a screen taller than wide counts as portrait, which decides which
            // slider drives X and whether the input axes are swapped.
            portraitOrientation = true;
        }
        else
        {
            portraitOrientation = false;
        }

        base.useGUILayout = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.A))
        {
            showGUI = !showGUI;
            if (!showGUI)
            {
                // Zeroing on hide means the sliders start from rest the next time they are shown.
                X = Y = 0.0f;
            }
            // Bar thickness is the smallest of 25, a tenth of the width and a tenth of the height,
            // each tenth using integer division. For example, 1024x768 gives min(25, 102, 76) =
            // 25, so the horizontal slider starts at x 25 with width 949, and its label starts at
            // x 949 with width 75.
            float scrollBarWidth = Mathf.Min(new float[] { DEFAULT_SCROLL_BAR_HEIGHT, Screen.width / 10, Screen.height/10 });
            HorizontalRect = new Rect(scrollBarWidth, 0f, Screen.width - 3f * scrollBarWidth, scrollBarWidth);
            VerticalRect = new Rect(0.0f, scrollBarWidth, scrollBarWidth, Screen.height - 3f * scrollBarWidth);
            HorizontalLabelRect = new Rect(Screen.width - 3f * scrollBarWidth, 0.0f, 3.0f * scrollBarWidth, scrollBarWidth);
            VerticalLabelRect = new Rect(0.0f, Screen.height - 3f * scrollBarWidth, 2.0f * scrollBarWidth, 3f * scrollBarWidth);
        } 
    }
    void OnGUI()
    {
        if (showGUI)
        {
            GUIStyle style = new GUIStyle(GUI.skin.label);
            style.alignment = TextAnchor.MiddleCenter;
            style.normal.textColor = Color.red;
            style.fontSize = 16;

            // In portrait the top slider drives X; in landscape the roles swap, so the top slider
            // drives Y.
            if (portraitOrientation)
            {
                X = GUI.HorizontalSlider(HorizontalRect, X, -1f, 1f);
                Y = GUI.VerticalSlider(VerticalRect, Y, -1f, 1f);
                GUI.Label(HorizontalLabelRect, X.ToString("F"), style);
                GUI.Label(VerticalLabelRect, Y.ToString("F"), style);
            }
            else
            {
                Y = GUI.HorizontalSlider(HorizontalRect, Y, -1f, 1f);
                X = GUI.VerticalSlider(VerticalRect, X, -1f, 1f);
                GUI.Label(HorizontalLabelRect, Y.ToString("F"), style);
                GUI.Label(VerticalLabelRect, X.ToString("F"), style);
            }
        }
    }
    #endregion

  
    #region IAccelerometerInputer implementation
    public Vector3 acceleration
    {
        get
        {
            // check flip
            if (showGUI)
            {
                return new Vector3(X, Y, 0.0f);
            }
            else
            {
                // Landscape swaps the axes, feeding Vertical into X and Horizontal into Y, to
                // match the slider swap in OnGUI.
                return portraitOrientation ? new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0.0f) : new Vector3(Input.GetAxis("Vertical"), Input.GetAxis("Horizontal"), 0.0f);
            }
        }

    }   
    #endregion

}
