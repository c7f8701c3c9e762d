/*
 * Shows a textured window through a background animation that restarts on every show and hides the
 * window once the animator raises its stop event. Its show handler runs after the base ones, so
 * the background is first enabled and then switched off by the start event. While the animator
 * runs, its drawing replaces the base GUI.
 */
using Extensions.ExScreen;
using Extensions.MYGUI;
using Extensions.Resources.Textures;
using UnityEngine;
namespace Extensions.Windows
{
    /// <summary>
    /// Анимированное окно
    /// Анимация запускается при каждом показе окна, по окончании анимации окно скрывается
    /// </summary>
    public class AnimatedWindowTHideAfterAnimate : WindowTextured
    {
        private IBackgroundAnimator animator;
        private IBackgroundAnimator emptyAnimator;

        public AnimatedWindowTHideAfterAnimate(IScreenIndexableTexture texture, Ex_Resolution resolution, IBackgroundAnimator emptyAnimator)
            : base(texture, resolution)
        {
            this.emptyAnimator = emptyAnimator;
            OnShow += AnimatedWindow_OnShow;
            OnResized += AnimatedWindow_OnResized;
        }

        void AnimatedWindow_OnShow()
        {
            if (animator == null)
            {
                // The base show handler, subscribed earlier, has already created background on
                // this first show; as yields null if its texture is not a Texture2D.
                animator = emptyAnimator.NEW(scaler.GetScaledRectangle(), background.texture as Texture2D);
                animator.AnimationStart += new AnimatorAction(animator_AnimationStart);
                animator.AnimationStop += new AnimatorAction(animator_AnimationStop);
                animator.Start();
            }
            else
            {
                animator.Start(scaler.GetScaledRectangle());
            }
        }

        protected virtual void animator_AnimationStop()
        {
            // Hiding takes the window out of the pool, so its OnGUI, and with it the animator's
            // drawing, stops right after the stop event.
            Hide();
        }

        void animator_AnimationStart()
        {
            background.enabled = false;
        }

        void AnimatedWindow_OnResized()
        {
            if (animator != null)
            {
                animator.Update(scaler.GetScaledRectangle());
            }
        }
        public override void OnGUI()
        {
            if (animator.Animated)
            {
                animator.Animate();
            }
            else
                base.OnGUI();
        }
    }
}
