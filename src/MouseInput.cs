/*
 * Simulates a single touch with the left mouse button. LateUpdate tracks the press position, drag
 * state and tap count each frame. touchCount, touches and GetTouch turn the button's current state
 * into one MyInput.Touch carrying a phase, the position, the movement since the last tracked
 * position, the time since the press and the tap count. The tuning values are static and shared by
 * all instances.
 */
using UnityEngine;

using MyInput;

class MouseInput : MonoBehaviour, ITouchInputer
{
    #region Staic VAR
    /// <summary>
    /// Seconds: a press within this long of the previous one continues the tap count, and a release
    /// after this long resets it.
    /// </summary>
    public static float TapSpeed=0.5f;
    /// <summary>
    /// Pixels the mouse must move from the press position before the touch counts as a drag.
    /// </summary>
    public static float DragSensity = 1f;
    /// <summary>
    /// Pixels: the largest distance between presses that still continues the tap count.
    /// </summary>
    public static float TapDistancse=10f;
    #endregion

    #region helper
    /// <summary>
    /// Time.time of the last press; set to 0 when a release comes after TapSpeed.
    /// </summary>
    float time;
    Vector3 lastposition = Vector3.zero;
    Vector3 startClickPosition = Vector3.zero;
    int tapCount;
    bool drag;
    Vector3 lastClickPosition = Vector3.zero;
    #endregion
    public MouseInput()
    {
    }
    public static MouseInput Get
    {
        get
        {
            return new GameObject("TouchSimulator").AddComponent<MouseInput>();
        }
    }

    #region ITouchInputer implementation
    public int touchCount
    {
        get { 
            // 1 on the press frame, while the button is held and on the release frame; 0
            // otherwise.
            return UnityEngine.Input.GetMouseButton(0) || UnityEngine.Input.GetMouseButtonUp(0) || UnityEngine.Input.GetMouseButtonDown(0)?1:0;
        }
    }
    public MyInput.Touch[] touches
    {
        get
        {
            Vector3 pos = UnityEngine.Input.mousePosition;
            UnityEngine.TouchPhase TP=UnityEngine.TouchPhase.Canceled;
            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                // Reading touches on a press or release frame clears drag, so reading this
                // property changes state that LateUpdate uses.
                drag = false;
                TP=UnityEngine.TouchPhase.Began;
            }
            else if (UnityEngine.Input.GetMouseButtonUp(0))
            {
                drag = false;
                TP=UnityEngine.TouchPhase.Ended;
            }
            else if(UnityEngine.Input.GetMouseButton(0))
            {
                // Moved once LateUpdate has marked a drag, otherwise Stationary.
                TP = drag ? UnityEngine.TouchPhase.Moved : UnityEngine.TouchPhase.Stationary;
            }
            else
                return new MyInput.Touch[0] ;
            MyInput.Touch[] touchs = new MyInput.Touch[1];
            // The delta is the mouse position minus lastposition while dragging and zero
            // otherwise; the time field is the seconds since the press.
            touchs[0] = new MyInput.Touch(0, new Vector2( pos.x, pos.y), (Vector2)(drag ? UnityEngine.Input.mousePosition-lastposition : Vector3.zero),  Time.time - time,
                                   tapCount, TP);
            return touchs;
        }
    }
    public MyInput.Touch GetTouch(int index)
    {
        // index is ignored because there is at most one simulated touch.
        return touches[0];
    }
    #endregion
    void LateUpdate()
    {
        if (UnityEngine.Input.GetMouseButtonDown(0))
        {
            startClickPosition = UnityEngine.Input.mousePosition;
            // logic for tapCount
            if ((Time.time - time < TapSpeed) && Vector3.Distance(startClickPosition, lastClickPosition) <= TapDistancse )
            {
                tapCount ++;
            }
            else
            {
                tapCount=1;
            }
            // logic for tapCount

            time = Time.time;
            lastposition = startClickPosition;
        }
        else if (UnityEngine.Input.GetMouseButton(0))
        {
            // draging

            if (lastposition == UnityEngine.Input.mousePosition)
            {
                startClickPosition = lastposition;
                drag = false;
            }
            else
            {
                lastposition = UnityEngine.Input.mousePosition;
            // A drag starts once the mouse is more than DragSensity from the start position.
            if (!drag && Vector3.Distance(lastposition, startClickPosition) > DragSensity)
            {
                drag = true;
            }
            }
        }
        else if (UnityEngine.Input.GetMouseButtonUp(0))
        {
            // Kept for the distance check of the next press.
            lastClickPosition = startClickPosition;
            lastposition = Vector3.zero;
            startClickPosition = Vector3.zero;
            drag = false;
            // tap end
          if (Time.time - time > TapSpeed)
            {
                tapCount = 0;
                time = 0;
            }
        }

    }


}
