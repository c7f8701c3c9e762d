using UnityEngine;

namespace Extensions
{
    /// <summary>
    /// Объект, реагирующий на касание
    /// </summary>
    public interface IOnTouch
    {
        /// <summary>
        /// Called when a touch begins on the object.
        /// </summary>
        void OnTouch();
    }

    /// <summary>
    /// Объект, реагирующий на завершение касания
    /// </summary>
    public interface IOnTouched
    {
        void OnTouched();
    }

    /// <summary>
    /// Объект, отдающий свою скорость
    /// </summary>
    internal interface IVelocityGetable
    {
        Vector3 GetVelocity { get; }
    }
}
