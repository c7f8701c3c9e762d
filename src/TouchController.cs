using UnityEngine;
using Extensions;

/// <summary>
/// Passes a single touch to the object under it. When the touch begins, NextTouched becomes true and
/// the IOnTouch components of the object that the camera's ray hits get OnTouch; when it ends while
/// NextTouched is still true, the IOnTouched components of the object under it get OnTouched. A
/// handler sets NextTouched to false to keep the touch from the game's objects (menu buttons, the
/// bomb's grab), so touches are handled in the repaint, after the GUI's buttons have taken theirs.
/// </summary>
public class TouchController : MonoBehaviour
{
    public static Camera Camera;

    public static RaycastHit LastHit;

    public static bool NextTouched;

    private void Awake()
    {
        Camera = camera;
    }

    private void OnGUI()
    {
        if (Event.current.type != EventType.Repaint || MyInput.Input.touchCount != 1)
            return;
        MyInput.Touch touch = MyInput.Input.GetTouch(0);
        RaycastHit hit;
        if (touch.phase == TouchPhase.Began)
        {
            NextTouched = true;
            if (Physics.Raycast(Camera.ScreenPointToRay(touch.position), out hit))
            {
                LastHit = hit;
                foreach (IOnTouch item in hit.collider.GetComponents<IOnTouch>())
                    item.OnTouch();
            }
        }
        else if (touch.phase == TouchPhase.Ended && NextTouched && Physics.Raycast(Camera.ScreenPointToRay(touch.position), out hit))
        {
            foreach (IOnTouched item in hit.collider.GetComponents<IOnTouched>())
                item.OnTouched();
        }
    }
}
