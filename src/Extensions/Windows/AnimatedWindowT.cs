using Extensions.ExScreen;
using Extensions.Resources.Textures;
using UnityEngine;

namespace Extensions.Windows
{
    /// <summary>
    /// Анимированное окно
    /// The animation plays on each show; when it stops, the window and its buttons are back (unlike
    /// AnimatedWindowTHideAfterAnimate, which hides then).
    /// </summary>
    public class AnimatedWindowT : WindowTextured
    {
        private IBackgroundAnimator animator;
        private readonly IBackgroundAnimator emptyAnimator;

        public AnimatedWindowT(IScreenIndexableTexture texture, Ex_Resolution resolution, IBackgroundAnimator emptyAnimator)
            : base(texture, resolution)
        {
            this.emptyAnimator = emptyAnimator;
            OnShow += AnimatedWindow_OnShow;
            OnResized += AnimatedWindow_OnResized;
        }

        private void AnimatedWindow_OnShow()
        {
            if (animator == null)
            {
                animator = emptyAnimator.NEW(scaler.GetScaledRectangle(), background.texture as Texture2D);
                animator.AnimationStart += animator_AnimationStart;
                animator.AnimationStop += animator_AnimationStop;
                animator.Start();
            }
            else
                animator.Start(scaler.GetScaledRectangle());
        }

        private void animator_AnimationStart()
        {
            background.enabled = false;
        }

        private void animator_AnimationStop()
        {
            background.enabled = true;
        }

        private void AnimatedWindow_OnResized()
        {
            if (animator != null)
                animator.Update(scaler.GetScaledRectangle());
        }

        /// <summary>
        /// The buttons work once the animation is over.
        /// </summary>
        public override void OnGUI()
        {
            if (animator.Animated)
                animator.Animate();
            else
                base.OnGUI();
        }
    }
}
