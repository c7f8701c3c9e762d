/*
 * Declares the particle layer: a controller that holds one IParticleMode per mode value. Each mode
 * maps a particle type to a particle that can be switched on or off and shown at a position and
 * rotation. Each ShowParticle and GetParticleItem overload on the controller exists both with and
 * without an explicit mode argument, alongside CurrentMode and SetMode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Extensions.ParticleSystem
{
    /// <summary>
    /// Структура частицы
    /// </summary>
    public enum ParticleStructure
    {
        UnityParticle,
        WindowedTexturedParticleOffset,
        WindowedTexturedParticleRotationAndBack
    }

    /// <summary>
    /// Тело частицы
    /// </summary>
    public interface IParticleBody
    {
        /// <summary>
        /// Returns object, so the concrete type of the shown instance depends on the
        /// implementation.
        /// </summary>
        object Show(Vector3 position, Quaternion rotation);
    }

    /// <summary>
    /// Частица
    /// </summary>
    public interface IParticle : IParticleBody
    {
        bool Enable { get; set; }
    }

    /// <summary>
    /// Режим системы частиц
    /// </summary>
    public interface IParticleMode<ParticleModeType, ParticleType, ParticleKind> : IEnumerable<ParticleKind>
        where ParticleModeType : IComparable, IFormattable, IConvertible
        where ParticleType : IComparable, IFormattable, IConvertible
        where ParticleKind : IParticle
    {
        /// <summary>
        /// The type parameters reuse the names of the global ParticleModeType and ParticleType
        /// enums. Inside these interfaces they are generic parameters and shadow those enums.
        /// </summary>
        ParticleModeType Mode { get; }
        bool Enable { get; set; }
        ParticleKind this[ParticleType index] { get; set; }
    }

    /// <summary>
    /// Контроллер системы частиц
    /// </summary>
    public interface IParticleController<ParticleModeType, ParticleType, ParticleKind>
        where ParticleModeType : IComparable, IFormattable, IConvertible
        where ParticleType : IComparable, IFormattable, IConvertible
        where ParticleKind : IParticle
    {
        ParticleModeType CurrentMode { get; }
        void SetMode(ParticleModeType mode);
        IParticleMode<ParticleModeType, ParticleType, ParticleKind> GetMode(ParticleModeType mode);
        ParticleKind GetParticleItem(ParticleType particle);
        ParticleKind GetParticleItem(ParticleModeType mode, ParticleType particle);
        object ShowParticle(ParticleType particle, Vector3 position);
        object ShowParticle(ParticleType particle, Vector3 position, Quaternion rotation);
        object ShowParticle(ParticleModeType mode, ParticleType particle, Vector3 position);
        object ShowParticle(ParticleModeType mode, ParticleType particle, Vector3 position, Quaternion rotation);
        bool Enable { get; set; }
    }

    /// <summary>
    /// Частицы сцены, заданные в инспекторе
    /// </summary>
    [Serializable]
    public class Particles
    {
    }
}
