/*
 * Declares the contracts for the sound layer: a player keyed by mode, source and clip types,
 * per-mode tables that map a clip key to an IAudioClip, and IAudioSource wrappers around a Unity
 * AudioSource. A caller asks the player to play a clip key on a source key and gets an
 * IAudioSource back. The Effects, Music, Sound and Mode settings sit on the same player, and
 * OnSoundChange lets listeners react when sound settings change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Extensions.Audio
{
    /// <summary>
    /// Метод, вызываемый при изменении настроек звука
    /// </summary>
    public delegate void PlayerSoundChangeHander();

    /// <summary>
    /// Звуковой клип
    /// </summary>
    public interface IAudioClip
    {
        AudioClip Clip { get; }
        bool Enable { get; set; }
    }

    /// <summary>
    /// Режим плеера
    /// </summary>
    public interface IAudioPlayerMode<AudioPlayerMode, AudioClipType> : IEnumerable<IAudioClip>
        where AudioPlayerMode : IComparable, IFormattable, IConvertible
        where AudioClipType : IComparable, IFormattable, IConvertible
    {
        /// <summary>
        /// Every C# enum implements these three interfaces, so enum types such as AudioModeType and
        /// ClipType satisfy these constraints.
        /// </summary>
        AudioPlayerMode Mode { get; }
        bool Enable { get; set; }
        bool ContainsKey(AudioClipType key);
        IAudioClip this[AudioClipType key] { get; set; }
    }

    /// <summary>
    /// Плеер для звуков
    /// </summary>
    public interface IAudioPlayer<ModeType, SourceType, ClipType>
    {
        event PlayerSoundChangeHander OnSoundChange;
        IAudioSource PlaySound(SourceType source, ClipType clip);
        IAudioSource PlaySound(SourceType source, ClipType clip, float volume);
        IAudioSource PlaySoundLast(SourceType source);
        IAudioSource PlaySoundLast(SourceType source, float volume);
        IAudioSource PlayOneShot(SourceType source, ClipType clip, float volume);
        IAudioSource PlaySoundInBackground(SourceType source, ClipType clip, float volume);
        bool Pause(SourceType source);
        bool Stop(SourceType source);
        IAudioSource GetSource(SourceType source);
        IAudioSource GetSourceBackground(SourceType source);
        bool AddSource(SourceType source);
        bool AddSourceBackground(SourceType source);
        bool AddClip(ClipType type, IAudioClip clip);
        IAudioClip GetClip(ClipType clip);
        void ConvertToPool(SourceType type, int countOfSources);
        object Clips { get; }
        bool Effects { get; set; }
        bool Music { get; set; }
        bool Sound { get; set; }
        ModeType Mode { get; set; }
    }

    /// <summary>
    /// Источник звука
    /// </summary>
    public interface IAudioSource
    {
        bool isPlaying { get; }
        bool loop { get; set; }
        bool playOnAwake { get; set; }
        IAudioClip clip { get; set; }
        /// <summary>
        /// Exposes the underlying Unity AudioSource for settings that this interface does not
        /// declare.
        /// </summary>
        AudioSource Original { get; }
        float volume { get; set; }
        IAudioSource Play();
        void Pause();
        void Stop();
        /// <summary>
        /// Takes a raw Unity AudioClip, unlike the clip property, which holds an IAudioClip.
        /// </summary>
        IAudioSource PlayOneShot(AudioClip clip);
    }
}
