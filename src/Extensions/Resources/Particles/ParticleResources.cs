using System;
using Extensions.Collections.Generic;
using Extensions.ParticleSystem;

namespace Extensions.Resources.Particles
{
    /// <summary>
    /// A particle of one type in one mode.
    /// </summary>
    public interface IParticleContainer
    {
        Enum Mode { get; }
        Enum Type { get; }
        IParticle Particle { get; }
    }

    public class ParticleContainer : IParticleContainer
    {
        private readonly Enum mode;
        private readonly Enum type;
        private readonly IParticle particle;

        public ParticleContainer(Enum mode, Enum type, IParticle particle)
        {
            this.mode = mode;
            this.type = type;
            this.particle = particle;
        }

        public Enum Mode
        {
            get { return mode; }
        }

        public Enum Type
        {
            get { return type; }
        }

        public IParticle Particle
        {
            get { return particle; }
        }
    }

    /// <summary>
    /// The particles of each mode by type, as the game lists them. Entries under the mode that
    /// SetAllMode names belong to every mode.
    /// </summary>
    public abstract class ParticleResources<ModeType, ParticleType>
        where ModeType : IComparable, IFormattable, IConvertible
        where ParticleType : IComparable, IFormattable, IConvertible
    {
        private readonly IParticleContainer[] containers;
        private bool hasAllMode;
        private ModeType allMode;

        protected ParticleResources(IParticleContainer[] containers)
        {
            this.containers = containers;
        }

        public void SetAllMode(ModeType mode)
        {
            allMode = mode;
            hasAllMode = true;
        }

        private bool IsAllMode(ModeType mode)
        {
            return hasAllMode && mode.CompareTo(allMode) == 0;
        }

        /// <summary>
        /// A mode for each value of the mode type but the all-mode, as the particle controller takes
        /// them.
        /// </summary>
        public IContainer<ModeType, IParticleMode<ModeType, ParticleType, IParticle>> Convert()
        {
            DictionaryContainer<ModeType, IParticleMode<ModeType, ParticleType, IParticle>> modes = new DictionaryContainer<ModeType, IParticleMode<ModeType, ParticleType, IParticle>>();
            foreach (ModeType mode in EnumValues<ModeType>.LIST)
                if (!IsAllMode(mode))
                    modes[mode] = new ParticleMode<ModeType, ParticleType, IParticle>(mode);
            foreach (IParticleContainer container in containers)
            {
                ModeType mode = (ModeType)(object)container.Mode;
                foreach (IParticleMode<ModeType, ParticleType, IParticle> particleMode in modes)
                    if (IsAllMode(mode) || particleMode.Mode.CompareTo(mode) == 0)
                        particleMode[(ParticleType)(object)container.Type] = container.Particle;
            }
            return modes;
        }
    }
}
