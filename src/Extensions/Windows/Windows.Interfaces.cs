using UnityEngine;


namespace Extensions.Windows
{
    /// <summary>
    /// Метод, вызываемый при скрытии окна
    /// </summary>
    public delegate void WindowSimpleActionHandler();

    /// <summary>
    /// Метод, вызываемый аниматором фона
    /// </summary>
    public delegate void AnimatorAction();

    /// <summary>
    /// Аниматор фона окна
    /// </summary>
    public interface IBackgroundAnimator
    {
        event AnimatorAction AnimationStart;
        event AnimatorAction AnimationStop;
        bool Animated { get; }
        void Animate();
        void Start();
        void Update(Rect newRealRect);
        /// <summary>
        /// Factory method: creates a new animator for the given rect and texture.
        /// </summary>
        IBackgroundAnimator NEW(Rect realRect, Texture2D texture);
        void Start(Rect rect);
    }
}
