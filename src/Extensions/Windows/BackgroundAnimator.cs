/*
 * Draws a background texture spinning about the centre of a rectangle while growing from nothing
 * to the rectangle's full size, then raises a stop event. CREATER makes a prototype that holds
 * only the timing settings, and NEW turns it into a working instance that holds a rectangle and a
 * texture. Start builds the curves and stamps the start time, and Animate must then be called once
 * per GUI pass to draw a frame. Update retargets the rectangle, rebuilding the curves mid-run
 * without resetting the clock.
 */
using UnityEngine;

namespace Extensions.Windows
{
    /// <summary>
    /// Заготовка для анимации фоновой текстуры
    /// </summary>
    public class BackgroundAnimator : IBackgroundAnimator
    {
        /// <summary>
        /// The animator has two flags: stopPending drops after the first frame past rotationTime and
        /// raises AnimationStop once, while animated drops 0.1 s later and ends drawing.
        /// </summary>
        bool animated;
        /// <summary>
        /// Source of the pivot and the end sizes; kept even when not animating, so the next Start
        /// uses it.
        /// </summary>
        Rect realRectangle;
        /// <summary>
        /// Angle in degrees against seconds since Start, rising from 0 to rotationSpeed * 360 at
        /// rotationTime.
        /// </summary>
        AnimationCurve curve;
        AnimationCurve scaleCurveX, scaleCurveY;
        Vector3 pivot;
        readonly Texture2D texture;
        float rotationSpeed;
        float rotationTime;
        /// <summary>
        /// Realtime stamp taken by Start; realtime keeps the animation running even when
        /// Time.timeScale is zero.
        /// </summary>
        float time;
        bool stopPending;

        /// <summary>
        /// Вызывается при начале анимации
        /// </summary>
        public event AnimatorAction AnimationStart;
        /// <summary>
        /// Вызывается при конце анимации
        /// </summary>
        public event AnimatorAction AnimationStop;

        private BackgroundAnimator(float rotationSpeeed, float rotationTime)
        {
            this.rotationSpeed = rotationSpeeed;
            this.rotationTime = rotationTime;
        }

        public BackgroundAnimator(Rect realRectangle, Texture2D background)
        {
            this.texture = background;
            this.realRectangle = realRectangle;
        }

        public static BackgroundAnimator CREATER(float rotationSpeeed, float rotationTime)
        {
            return new BackgroundAnimator(rotationSpeeed, rotationTime);
        }

        public bool Animated { get { return this.animated; } }

        public void Animate()
        {
            if (animated)
            {
                float elapsed = Time.realtimeSinceStartup - time;

                // The rotation is applied to GUI.matrix, which is restored after drawing so that
                // later GUI calls are not rotated.
                Matrix4x4 last = GUI.matrix;
                GUIUtility.RotateAroundPivot(curve.Evaluate(elapsed), pivot);

                float width = scaleCurveX.Evaluate(elapsed);
                float height = scaleCurveY.Evaluate(elapsed);

                // Half-sizes are measured out from the pivot, so the drawn rect stays centred.
                // Example: rectangle (100, 50, 200, 100), rotationTime 1 and rotationSpeed 2 give
                // pivot (200, 100); at 0.5 s the angle is 360 and the half-sizes are 50 and 25,
                // drawing (150, 75, 100, 50).
                GUI.DrawTexture(new Rect(pivot.x - width, pivot.y - height, width * 2, height * 2), texture);
                GUI.matrix = last;
                if (elapsed > rotationTime)
                {
                    if (stopPending)
                    {
                        stopPending = false;
                        if (AnimationStop != null)
                            AnimationStop();
                    }
                    else if (elapsed > rotationTime + .1f)
                        animated = false;
                }
            }
        }

        public void Start(Rect rect)
        {
            realRectangle = rect;
            Start();
        }
        public void Start()
        {
            time = Time.realtimeSinceStartup;
            pivot = new Vector3(realRectangle.x + realRectangle.width / 2, realRectangle.y + realRectangle.height / 2, 0);

            curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(rotationTime, rotationSpeed * 360));
            scaleCurveX = new AnimationCurve(new Keyframe(0, 0), new Keyframe(rotationTime, realRectangle.width / 2));
            scaleCurveY = new AnimationCurve(new Keyframe(0, 0), new Keyframe(rotationTime, realRectangle.height / 2));

            stopPending = animated = true;
            if (AnimationStart != null)
                AnimationStart();
        }

        public IBackgroundAnimator NEW(Rect realRect, Texture2D texture)
        {
            // Only the two timing settings are copied from this prototype.
            return new BackgroundAnimator(realRect, texture) { rotationTime = this.rotationTime, rotationSpeed = this.rotationSpeed };
        }


        public void Update(Rect newRealRect)
        {
            this.realRectangle = newRealRect;
            if (animated)
            {
                pivot = new Vector3(realRectangle.x + realRectangle.width / 2, realRectangle.y + realRectangle.height / 2, 0);
                curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(rotationTime, rotationSpeed * 360));
                scaleCurveX = new AnimationCurve(new Keyframe(0, 0), new Keyframe(rotationTime, realRectangle.width / 2));
                scaleCurveY = new AnimationCurve(new Keyframe(0, 0), new Keyframe(rotationTime, realRectangle.height / 2));
            }
        }
    }
}
