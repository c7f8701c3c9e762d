/*
 * Passes Unity's real touch input through the ITouchInputer interface. Unity touches are converted
 * to MyInput.Touch with MyInput.Input.ToMyTouch or an explicit cast, and Get creates a new
 * instance on each read.
 */
using MyInput;

using UnityEngine;
class iphoneInput : ITouchInputer
{
    public iphoneInput()
    {
    }
    public static iphoneInput Get
    {
        get
        {
            return new iphoneInput();
        }
    }

    #region ITouchInputer implementation

   public int touchCount
    {
        // Reports Unity's live touch count directly.
        get { return UnityEngine.Input.touchCount; }
    }
    public MyInput.Touch[] touches
    {
        get
        {
            return MyInput.Input.ToMyTouch(UnityEngine.Input.touches);
        }
    }
    public MyInput.Touch GetTouch(int index)
    {
        return (MyInput.Touch)UnityEngine.Input.GetTouch(index);     
    }
    #endregion
}
