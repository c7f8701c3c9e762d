using System;
using Extensions.Audio;
using UnityEngine;

namespace Extensions.Resources.Audio
{
    /// <summary>
    /// A clip at a path in a Resources folder, loaded on first use.
    /// </summary>
    public class AudioClipInResources : AudioClipSimple
    {
        private readonly string address;
        private AudioClip clip;

        public AudioClipInResources(string address)
        {
            this.address = address;
        }

        public override AudioClip Clip
        {
            get
            {
                if (clip == null)
                    clip = (AudioClip)UnityEngine.Resources.Load(address, typeof(AudioClip));
                return clip;
            }
        }
    }

    /// <summary>
    /// One clip's name among those of a random clip.
    /// </summary>
    public class RandomAudioClip : IAudioClipRandomly
    {
        private readonly string address;

        public RandomAudioClip(string address)
        {
            this.address = address;
        }

        public string Address
        {
            get { return address; }
        }
    }

    /// <summary>
    /// A random one of several clips in one Resources folder: the folder's path and each clip's name.
    /// </summary>
    public class AudioClipRandomlyInResources : AudioClipRandomly
    {
        public AudioClipRandomlyInResources(string folder, params IAudioClipRandomly[] clips)
            : base(Array.ConvertAll(clips, clip => (IAudioClip)new AudioClipInResources(folder + clip.Address)))
        {
        }
    }
}
