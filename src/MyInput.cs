/*
 * Input forwards every touch and tilt read to a source that it picks by platform, so callers get
 * the same calls on the device and elsewhere. Touch is a read-only copy of a touch that the touch
 * sources hand out, and the explicit cast and ToMyTouch turn Unity's own touches into it.
 */
using UnityEngine;

namespace MyInput
{
    /// <summary>
    /// The game's input: the device's touches and tilt on the iPhone player, the mouse and the
    /// editor's tilt elsewhere. Each source is made once, on first use.
    /// </summary>
    public static class Input
    {
        private static ITouchInputer touchInputer;
        private static IAccelerometerInputer accelerometerInputer;

        private static ITouchInputer TouchInputer
        {
            get
            {
                // Only the iPhone player gets iphoneInput; every other platform, the editor
                // included, reads the mouse through MouseInput. The cast gives the conditional's
                // two branches one type.
                if (touchInputer == null)
                    touchInputer = Application.platform == RuntimePlatform.IPhonePlayer ? (ITouchInputer)iphoneInput.Get : MouseInput.Get;
                return touchInputer;
            }
        }

        private static IAccelerometerInputer AccelerometerInputer
        {
            get
            {
                // As with touches, only the iPhone player reads the device's tilt, and every other
                // platform reads EditorAccelerometer.
                if (accelerometerInputer == null)
                    accelerometerInputer = Application.platform == RuntimePlatform.IPhonePlayer ? (IAccelerometerInputer)IphoneAccelerometer.Get : EditorAccelerometer.Get;
                return accelerometerInputer;
            }
        }

        public static int touchCount
        {
            get { return TouchInputer.touchCount; }
        }

        public static Touch[] touches
        {
            get { return TouchInputer.touches; }
        }

        public static Touch GetTouch(int index)
        {
            return TouchInputer.GetTouch(index);
        }

        public static Vector3 acceleration
        {
            get { return AccelerometerInputer.acceleration; }
        }

        /// <summary>
        /// Copies Unity's touches one by one through the explicit cast, keeping their order; an
        /// empty array gives an empty array, and a null one throws when its Length is read.
        /// </summary>
        public static Touch[] ToMyTouch(UnityEngine.Touch[] touches)
        {
            Touch[] result = new Touch[touches.Length];
            for (int i = 0; i < touches.Length; i++)
                result[i] = (Touch)touches[i];
            return result;
        }
    }

    /// <summary>
    /// A touch, from the device or made from the mouse.
    /// </summary>
    public struct Touch
    {
        /// <summary>
        /// All six fields are readonly and set only by the constructor, so a Touch cannot change
        /// after it is made.
        /// </summary>
        public readonly int fingerId;
        public readonly Vector2 position;
        public readonly Vector2 deltaPosition;
        public readonly float deltaTime;
        public readonly int tapCount;
        public readonly TouchPhase phase;

        public Touch(int fingerId, Vector2 position, Vector2 deltaPosition, float deltaTime, int tapCount, TouchPhase phase)
        {
            this.fingerId = fingerId;
            this.position = position;
            this.deltaPosition = deltaPosition;
            this.deltaTime = deltaTime;
            this.tapCount = tapCount;
            this.phase = phase;
        }

        /// <summary>
        /// Copies the six fields of Unity's touch one for one; being explicit, each conversion has
        /// to be written out as a cast.
        /// </summary>
        public static explicit operator Touch(UnityEngine.Touch touch)
        {
            return new Touch(touch.fingerId, touch.position, touch.deltaPosition, touch.deltaTime, touch.tapCount, touch.phase);
        }
    }
}
