/*
 * Shows an elapsed-seconds timer on a GUIText through static calls that go to the last instance to
 * run Awake, so Awake must run before any of them. Start or Reset moves the text on screen and
 * records the start time, Update rewrites the rounded seconds each frame while running, and Stop
 * moves it off screen and returns the elapsed time.
 */
using UnityEngine;

public class GuiTime : MonoBehaviour
{

    public float xPosition;
    public float yPosition;

    private static GuiTime This;

    private GUITimeState state = GUITimeState.OffScreen;
    private float time;

    private enum GUITimeState
    {
        OffScreen,
        Start,
    }
    public static void Start()
    {
        if (This.state != GUITimeState.Start)
        {
            This.start();
        }
        else
        {
            This.time = Time.time;
        }
    }

    public static float  Stop()
    {
        This.stop();
        return This.time;
    }

    public static void Reset()
    {
        if (This.state == GUITimeState.OffScreen)
        {
            Start();
        }
        else
        {
            This.time = Time.time;
        }
    }

    void Awake()
    {
        This = this;
    }

	void Update () {
        if (state == GUITimeState.Start)
        {
            guiText.text = "Time: " + Mathf.RoundToInt(Time.time - time);
        }
	}
    private void start()
    {
        transform.position = new Vector3(xPosition, yPosition,0);
        time = Time.time;
        state = GUITimeState.Start;
    }
    private void stop()
    {
        transform.position = new Vector3(-10f, -10f,0);
        // Turns the stored start time into a duration, so a start at 12.0 and a stop at 47.5 makes
        // Stop return 35.5.
        time = Time.time - time;
        state = GUITimeState.OffScreen;
    }
}
