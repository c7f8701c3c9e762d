/*
 * Holds particles by mode and type and shows them. A ParticleMode maps each particle type to one
 * particle and has its own Enable flag. A ParticleController keeps a container of modes, a current
 * mode chosen by SetMode, and an Enable flag for the whole controller. Every ShowParticle overload
 * ends in the four-argument one, which fills in the current mode or an identity rotation where
 * needed. That overload checks all three flags before it calls the particle's Show.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Extensions.Collections.Generic;
using UnityEngine;

namespace Extensions.ParticleSystem
{
    /// <summary>
    /// One mode's particles by type.
    /// </summary>
    public class ParticleMode<ParticleModeType, ParticleType, ParticleKind> : IParticleMode<ParticleModeType, ParticleType, ParticleKind>
        where ParticleModeType : IComparable, IFormattable, IConvertible
        where ParticleType : IComparable, IFormattable, IConvertible
        where ParticleKind : IParticle
    {
        private readonly ParticleModeType mode;
        private readonly Dictionary<ParticleType, ParticleKind> particles = new Dictionary<ParticleType, ParticleKind>();
        private bool enable = true;

        public ParticleMode(ParticleModeType mode)
        {
            this.mode = mode;
        }

        public ParticleModeType Mode
        {
            get { return mode; }
        }

        public bool Enable
        {
            get { return enable; }
            set { enable = value; }
        }

        /// <summary>
        /// A type that the mode has no particle for gives none.
        /// </summary>
        public ParticleKind this[ParticleType index]
        {
            get
            {
                ParticleKind particle;
                // When the type is absent, TryGetValue leaves particle at default(ParticleKind).
                // For a reference type that is null, so a missing entry gives null rather than an
                // exception.
                particles.TryGetValue(index, out particle);
                return particle;
            }
            // Assigning to a type that already has a particle replaces that particle instead of
            // throwing.
            set { particles[index] = value; }
        }

        public IEnumerator<ParticleKind> GetEnumerator()
        {
            // Only the particles are enumerated, not their types, in the dictionary's order.
            return particles.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Shows the particles of the current mode. A particle shows only while the controller, its mode
    /// and the particle itself are enabled; otherwise ShowParticle gives null.
    /// </summary>
    public class ParticleController<ParticleModeType, ParticleType, ParticleKind> : IParticleController<ParticleModeType, ParticleType, ParticleKind>
        where ParticleModeType : IComparable, IFormattable, IConvertible
        where ParticleType : IComparable, IFormattable, IConvertible
        where ParticleKind : IParticle
    {
        private readonly IContainer<ParticleModeType, IParticleMode<ParticleModeType, ParticleType, ParticleKind>> modes;
        /// <summary>
        /// SetMode sets current, and CurrentMode and the overloads without a mode read it. The
        /// constructor calls SetMode, so current is set before any of them can be used.
        /// </summary>
        private IParticleMode<ParticleModeType, ParticleType, ParticleKind> current;
        private bool enable = true;

        public ParticleController(IContainer<ParticleModeType, IParticleMode<ParticleModeType, ParticleType, ParticleKind>> modes, ParticleModeType mode)
        {
            this.modes = modes;
            SetMode(mode);
        }

        public ParticleModeType CurrentMode
        {
            get { return current.Mode; }
        }

        public void SetMode(ParticleModeType mode)
        {
            current = modes[mode];
        }

        public IParticleMode<ParticleModeType, ParticleType, ParticleKind> GetMode(ParticleModeType mode)
        {
            return modes[mode];
        }

        public ParticleKind GetParticleItem(ParticleType particle)
        {
            return current[particle];
        }

        public ParticleKind GetParticleItem(ParticleModeType mode, ParticleType particle)
        {
            return modes[mode][particle];
        }

        public object ShowParticle(ParticleType particle, Vector3 position)
        {
            // The overloads without a mode go through CurrentMode, so they follow whatever SetMode
            // chose last.
            return ShowParticle(CurrentMode, particle, position, Quaternion.identity);
        }

        public object ShowParticle(ParticleType particle, Vector3 position, Quaternion rotation)
        {
            return ShowParticle(CurrentMode, particle, position, rotation);
        }

        public object ShowParticle(ParticleModeType mode, ParticleType particle, Vector3 position)
        {
            return ShowParticle(mode, particle, position, Quaternion.identity);
        }

        public object ShowParticle(ParticleModeType mode, ParticleType particle, Vector3 position, Quaternion rotation)
        {
            IParticleMode<ParticleModeType, ParticleType, ParticleKind> particleMode = modes[mode];
            ParticleKind item = particleMode[particle];
            // item == null is tested first, so Enable is never read on a missing particle. Any
            // disabled flag gives null. For example, with the controller enabled but the mode
            // disabled, nothing is shown.
            if (!enable || !particleMode.Enable || item == null || !item.Enable)
                return null;
            // The result is whatever the particle's Show returns, which is why the return type is
            // object.
            return item.Show(position, rotation);
        }

        public bool Enable
        {
            get { return enable; }
            set { enable = value; }
        }
    }
}
