/*
 * Groups a flat list of clip entries, each tagged with a mode and a clip type, into one player
 * mode per audio mode. A subclass passes the entries to the constructor. Convert builds a
 * container keyed by mode, and each mode in it maps clip types to clips.
 */
using System;
using Extensions.Audio;
using Extensions.Collections.Generic;

namespace Extensions.Resources.Audio
{
    /// <summary>
    /// The clips of each audio mode, by clip type, as the game lists them.
    /// </summary>
    public abstract class AudioResources<AudioMode, AudioClipType>
        where AudioMode : IComparable, IFormattable, IConvertible
        where AudioClipType : IComparable, IFormattable, IConvertible
    {
        public interface IAudioContainer
        {
            AudioMode Mode { get; }
            AudioClipType Type { get; }
            IAudioClip Clip { get; }
        }

        public class AudioContainer : IAudioContainer
        {
            private readonly AudioMode mode;
            private readonly AudioClipType type;
            private readonly IAudioClip clip;

            public AudioContainer(AudioMode mode, AudioClipType type, IAudioClip clip)
            {
                this.mode = mode;
                this.type = type;
                this.clip = clip;
            }

            public AudioMode Mode
            {
                get { return mode; }
            }

            public AudioClipType Type
            {
                get { return type; }
            }

            public IAudioClip Clip
            {
                get { return clip; }
            }
        }

        /// <summary>
        /// Kept as given; Convert only reads it.
        /// </summary>
        private readonly IAudioContainer[] containers;

        protected AudioResources(IAudioContainer[] containers)
        {
            this.containers = containers;
        }

        /// <summary>
        /// The modes with their clips, as the audio player takes them.
        /// </summary>
        public IContainer<AudioMode, IAudioPlayerMode<AudioMode, AudioClipType>> Convert()
        {
            // A new container is built on each call, so two Convert results do not share mode
            // objects.
            EnumContainer<AudioMode, IAudioPlayerMode<AudioMode, AudioClipType>> modes = new EnumContainer<AudioMode, IAudioPlayerMode<AudioMode, AudioClipType>>();
            foreach (IAudioContainer container in containers)
            {
                // The first entry for a mode creates its player mode with an empty clip container.
                // Later entries for that mode add to the same player mode.
                if (!modes.ContainsKey(container.Mode))
                    modes[container.Mode] = new AudioPlayerMode<AudioMode, AudioClipType>(container.Mode, new EnumContainer<AudioClipType, IAudioClip>());
                modes[container.Mode][container.Type] = container.Clip;
            }
            return modes;
        }
    }
}
