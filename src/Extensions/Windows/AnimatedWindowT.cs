using Extensions.ExScreen;
using Extensions.Resources.Textures;

namespace Extensions.Windows
{
    /// <summary>
    /// Анимированное окно
    /// The animation plays on each show, as in AnimatedWindowTHideAfterAnimate, but when it stops the
    /// window stays: its background and buttons are back.
    /// </summary>
    public class AnimatedWindowT : AnimatedWindowTHideAfterAnimate
    {
        public AnimatedWindowT(IScreenIndexableTexture texture, Ex_Resolution resolution, IBackgroundAnimator emptyAnimator)
            : base(texture, resolution, emptyAnimator)
        {
        }

        protected override void animator_AnimationStop()
        {
            background.enabled = true;
        }
    }
}
