/*
 * Draws a background texture in two phases: it spins about the rectangle's centre while growing
 * from nothing to full size, then spins again while shrinking back to nothing, and raises its stop
 * event after the second phase. CREATER makes a prototype that holds only settings, and NEW copies
 * all four settings into an instance holding a rectangle and a texture. Start begins the first
 * phase and Animate draws one frame per GUI pass. Update and the phase switch share one routine
 * that rebuilds the pivot and the curves from the current rectangle and phase.
 */
using UnityEngine;

namespace Extensions.Windows
{
    /// <summary>
    /// Первично анимирует в центр увеличиваясь - при достижении конца анимации
    /// анимирует в обратном направлении к исходной позиции
    /// </summary>
    public class BackgroundAnimatorRotateAndScaleBack : IBackgroundAnimator
    {
        bool animated;

        /// <summary>
        /// Reset to First by every Start; switched to Last by Animate when the first phase's time
        /// runs out.
        /// </summary>
        AnimationState state = AnimationState.First;
        Rect realRectangle;
        AnimationCurve curve;
        AnimationCurve scaleCurveX, scaleCurveY;
        Vector3 pivot;
        Texture2D texture;
        float rotationSpeed;
        float rotationTime;

        /// <summary>
        /// Speed and duration of the shrinking phase; the first pair drives the growing phase.
        /// </summary>
        float rotationSpeed2;
        float rotationTime2;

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

        private enum AnimationState
        {
            First,
            Last
        }

        private BackgroundAnimatorRotateAndScaleBack(float rotationSpeeed, float rotationTime, float rotationSpeed2, float rotationTime2)
        {
            this.rotationSpeed = rotationSpeeed;
            this.rotationTime = rotationTime;

            this.rotationSpeed2 = rotationSpeed2;
            this.rotationTime2 = rotationTime2;
        }

        public BackgroundAnimatorRotateAndScaleBack(Rect realRectangle, Texture2D background)
        {
            this.texture = background;
            this.realRectangle = realRectangle;
        }

        public static BackgroundAnimatorRotateAndScaleBack CREATER(float rotationSpeeed, float rotationTime, float rotationSpeed2, float rotationTime2)
        {
            return new BackgroundAnimatorRotateAndScaleBack(rotationSpeeed, rotationTime, rotationSpeed2, rotationTime2);
        }

        public bool Animated { get { return animated; } }

        public void Animate()
        {
            if (animated)
            {
                float elapsed = Time.realtimeSinceStartup - time;

                Matrix4x4 last = GUI.matrix;
                GUIUtility.RotateAroundPivot(curve.Evaluate(elapsed), pivot);

                float width = scaleCurveX.Evaluate(elapsed);
                float height = scaleCurveY.Evaluate(elapsed);

                GUI.DrawTexture(new Rect(pivot.x - width, pivot.y - height, width * 2, height * 2), texture);
                GUI.matrix = last;
                if (elapsed > (state == AnimationState.First ? rotationTime : rotationTime2))
                {
                    if (state == AnimationState.Last)
                    {
                        // The first frame past rotationTime2 raises AnimationStop once; drawing
                        // then goes on until 0.5 s past rotationTime2, when animated drops.
                        if (stopPending)
                        {
                            stopPending = false;
                            if (AnimationStop != null)
                                AnimationStop();
                        }
                        else if (elapsed > (state == AnimationState.First ? rotationTime : rotationTime2) + .5f)
                            animated = false;
                    }
                    else
                    {
                        // At the phase switch the curves are rebuilt for shrinking from the
                        // current rectangle and the clock restarts, so the second phase's elapsed
                        // time counts from zero. Example: with rotationTime 0.5 and rotationTime2
                        // 0.5, the image grows for 0.5 s, shrinks for the next 0.5 s, and stops
                        // being drawn 0.5 s after that.
                        state = AnimationState.Last;
                        Update(realRectangle);
                        time = Time.realtimeSinceStartup;
                    }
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
            state = AnimationState.First;
            time = Time.realtimeSinceStartup;
            // animated must be set before Update, which only rebuilds curves while animating;
            // otherwise Animate would use the previous run's curves, or null ones on the first
            // run.
            stopPending = animated = true;
            Update(realRectangle);
            if (AnimationStart != null)
                AnimationStart();
        }

        public IBackgroundAnimator NEW(Rect realRect, Texture2D texture)
        {
            return new BackgroundAnimatorRotateAndScaleBack(realRect, texture)
            {
                rotationTime = this.rotationTime,
                rotationSpeed = this.rotationSpeed,
                rotationTime2 = this.rotationTime2,
                rotationSpeed2 = this.rotationSpeed2
            };
        }


        public void Update(Rect newRealRect)
        {
            this.realRectangle = newRealRect;
            // When not animating, only the rectangle is stored; the next Start builds the curves
            // from it.
            if (animated)
            {
                switch (state)
                {
                    case AnimationState.First:
                        pivot = new Vector3(realRectangle.x + realRectangle.width / 2, realRectangle.y + realRectangle.height / 2, 0);
                        curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(rotationTime, rotationSpeed * 360));
                        scaleCurveX = new AnimationCurve(new Keyframe(0, 0), new Keyframe(rotationTime, realRectangle.width / 2));
                        scaleCurveY = new AnimationCurve(new Keyframe(0, 0), new Keyframe(rotationTime, realRectangle.height / 2));
                        break;
                    case AnimationState.Last:
                        pivot = new Vector3(realRectangle.x + realRectangle.width / 2, realRectangle.y + realRectangle.height / 2, 0);
                        curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(rotationTime2, rotationSpeed2 * 360));
                        // Half-sizes run backwards here, from half the rectangle at 0 down to 0 at
                        // rotationTime2, while the rotation restarts at 0 degrees.
                        scaleCurveX = new AnimationCurve(new Keyframe(0, realRectangle.width / 2), new Keyframe(rotationTime2, 0));
                        scaleCurveY = new AnimationCurve(new Keyframe(0, realRectangle.height / 2), new Keyframe(rotationTime2, 0));
                        break;
                }
            }
        }
    }
}
