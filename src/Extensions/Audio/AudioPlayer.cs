/*
 * Plays clips looked up by key in the current mode's clip set on wrapped Unity audio sources,
 * which sit in two containers keyed by source enum: standard sources for effects and background
 * sources for looping music. Sources are made on first access by AudioSourceCreater, which adds a
 * new AudioSource component to the player's game object. The Effects switch gates the standard
 * play calls and the Music switch gates background play; turning Music off pauses every background
 * source. Sound is kept as Music && Effects, and each switch change raises OnSoundChange. The
 * audioSource and audioClip fields are scratch state overwritten by every call.
 */
using System;
using Extensions.Collections.Generic;

namespace Extensions.Audio
{
	public class AudioPlayer <ModeType, SourceType, ClipType> : IAudioPlayer <ModeType, SourceType, ClipType> 
		where ModeType : IComparable, IFormattable, IConvertible
		where SourceType : IComparable, IFormattable, IConvertible
		where ClipType : IComparable, IFormattable, IConvertible
	{

		/// <summary>
		/// Reading a key that holds no source creates one through sourceCreater, so GetSource,
		/// Pause and Stop never see an empty slot.
		/// </summary>
		private readonly Extensions.Collections.Generic.IContainer <SourceType, IAudioSource> standart;
		private readonly Extensions.Collections.Generic.IContainer <SourceType, IAudioSource> background;
		private readonly Extensions.Collections.Generic.IContainer <ModeType, IAudioPlayerMode<ModeType, ClipType>> modes;
		/// <summary>
		/// Every clip lookup, AddClip and Clips go through this set; only the Mode setter replaces
		/// it.
		/// </summary>
		private IAudioPlayerMode <ModeType, ClipType> _currentModeClips;
		private readonly AudioSourceCreater sourceCreater;
		/// <summary>
		/// Scratch fields: each play, pause or stop call overwrites them, so they only reflect the
		/// most recent call.
		/// </summary>
		private IAudioSource audioSource;
		private IAudioClip audioClip;
		private bool effects = true, sound = true, music = true;

		public AudioPlayer (UnityEngine.GameObject gameObject, Extensions.Collections.Generic.IContainer <ModeType, IAudioPlayerMode<ModeType, ClipType>> modes)
		{
			this.modes = modes;
			// The starting mode is the mode stored under the enum's zero value.
			this._currentModeClips = modes [default(ModeType)];
			sourceCreater = new AudioSourceCreater (gameObject);
			// Both containers share one creator, so every source is a component on the same game
			// object.
			standart = new EnumContainer <SourceType, IAudioSource> (sourceCreater);
			background = new EnumContainer <SourceType, IAudioSource> (sourceCreater);
		}

		public event PlayerSoundChangeHander OnSoundChange;

		public IAudioSource PlaySound (SourceType source, ClipType clip)
		{
			return PlaySound (source, clip, 1);
		}
		
		public IAudioSource PlaySound (SourceType source, ClipType clip, float volume)
		{
			// Plays only when effects are on, the current mode has the key and is enabled, and the
			// clip itself is enabled; any failed check returns null.
			if (effects && _currentModeClips.ContainsKey (clip) && _currentModeClips.Enable) {
				audioClip = _currentModeClips [clip];
				if (audioClip.Enable) {
					audioSource = standart [source];
					audioSource.clip = audioClip;
					audioSource.volume = volume;
					return audioSource.Play ();
				}
			}
			return null;
		}
		
		public IAudioSource PlaySoundLast (SourceType source)
		{
			return PlaySoundLast (source, 1);
		}
		
		public IAudioSource PlaySoundLast (SourceType source, float volume)
		{
			// Replays whatever clip the source already holds, with no mode or clip Enable check,
			// and only the Effects switch applies.
			if (effects) {
				audioSource = standart [source];
				audioSource.volume = volume;
				return audioSource.Play ();
			}
			return null;
		}
		
		public IAudioSource PlayOneShot (SourceType source, ClipType clip, float volume)
		{
			if (effects && _currentModeClips.ContainsKey (clip) && _currentModeClips.Enable) {
				audioClip = _currentModeClips [clip];
				if (audioClip.Enable) {
					audioSource = standart [source];
					audioSource.volume = volume;
					// The Unity clip goes straight to PlayOneShot instead of being assigned as the
					// source's clip.
					return audioSource.PlayOneShot (audioClip.Clip);
				}
			}
			return null;
		}
		
		public IAudioSource PlaySoundInBackground (SourceType source, ClipType clip, float volume)
		{
			// Background play is gated by Music, not Effects, and uses the separate background
			// container.
			if (music && _currentModeClips.ContainsKey (clip) && _currentModeClips.Enable) {
				audioClip = _currentModeClips [clip];
				if (audioClip.Enable) {
					audioSource = background [source];
					audioSource.clip = audioClip;
					// Background clips always loop; they stop only through the source itself or a
					// Music-off pause.
					audioSource.loop = true;
					audioSource.volume = volume;
					return audioSource.Play ();
				}
			}
			return null;
		}
		
		public bool Pause (SourceType source)
		{
			// Only standard sources are checked; a missing source is created here, is not playing,
			// and so gives false.
			audioSource = standart [source];
			if(audioSource.isPlaying){
				audioSource.Pause();
				return true;
			}
			return false;
		}
		
		public bool Stop (SourceType source)
		{
			audioSource = standart [source];
			if(audioSource.isPlaying){
				audioSource.Stop();
				return true;
			}
			return false;
		}
		
		public IAudioSource GetSource (SourceType source)
		{
			return standart [source];
		}
		
		public IAudioSource GetSourceBackground (SourceType source)
		{
			return background [source];
		}
		
		/// <summary>
		/// Returns false when a source already exists; without this call, the first read of the key
		/// creates the source anyway.
		/// </summary>
		public bool AddSource (SourceType source)
		{
			if (!standart.ContainsKey (source)) {
				standart [source] = sourceCreater.CreateNew ();
				return true;
			}
			return false;
		}

		public bool AddSourceBackground (SourceType source)
		{
			if (!background.ContainsKey (source)) {
				background [source] = sourceCreater.CreateNew ();
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Adds to the current mode only; an existing key is left unchanged and false is returned.
		/// </summary>
		public bool AddClip (ClipType type, IAudioClip clip)
		{
			if (!_currentModeClips.ContainsKey (type)) {
				_currentModeClips [type] = clip;
				return true;
			}
			return false;
		}
		
		public IAudioClip GetClip (ClipType clip)
		{
			return _currentModeClips [clip];
		}
		
		/// <summary>
		/// Replaces the source with an AudioPool built around the existing source, which GetSource
		/// creates first if absent.
		/// </summary>
		public void ConvertToPool (SourceType type, int countOfSources)
		{
			standart [type] = new AudioPool (countOfSources, GetSource (type), sourceCreater);
		}

		/// <summary>
		/// Handler for ToUseForAll; the null check is needed because enum containers pass empty
		/// slots as null.
		/// </summary>
		private void PauseAll (IAudioSource source)
		{
			if (source != null) {
				source.Pause ();
			}
		}

		/// <summary>
		/// Returns the current mode object typed as object.
		/// </summary>
		public object Clips {
			get {
				return this._currentModeClips;
			}
		}
		
		public bool Effects {
			get {
				return this.effects;
			}
			set {
				// Setting the same value does nothing and raises no event.
				if (effects == value) {
					return;
				}
				effects = value;
				// Recomputed so Sound is true only while both Music and Effects are on.
				sound = music && effects;
				if(OnSoundChange!=null){
					OnSoundChange.Invoke();
				}
			}
		}
		
		public bool Sound {
			get {
				return this.sound;
			}
			set {
				// Returns early only when all three switches already equal the value. The Effects
				// and Music setters each raise OnSoundChange when their own switch changes.
				if (music == effects && effects == value) {
					return;
				}
				// Assignment runs right to left: sound, then Effects and Music through their
				// setters.
				Music = Effects = sound = value;
			}
		}
		
		public bool Music {
			get {
				return this.music;
			}
			set {
				if (music == value) {
					return;
				}
				music = value;

				sound = music && effects;
				// Turning music off pauses every background source, but turning it back on resumes
				// none of them.
				if (!music) {
					background.ToUseForAll (PauseAll);
				}
				if(OnSoundChange!=null){
					OnSoundChange.Invoke();
				}
			}
		}
		
		public ModeType Mode {
			get {
				return this._currentModeClips.Mode;
			}
			set {
				// Swaps only the clip set; sources that are already playing keep their clips.
				this._currentModeClips = modes [value];
			}
		}

		/// <summary>
		/// Each CreateNew call adds a new AudioSource component to the same game object;
		/// initializeData is ignored.
		/// </summary>
		public class AudioSourceCreater : IInstanceCreater <IAudioSource>
		{
			private readonly UnityEngine.GameObject gameObject;

			public AudioSourceCreater (UnityEngine.GameObject gameObject)
			{
				this.gameObject = gameObject;
			}

			public IAudioSource CreateNew ()
			{
				return new AudioSource_Ex (gameObject.AddComponent <UnityEngine.AudioSource> ());
			}

			public IAudioSource CreateNew (object initializeData)
			{
				return new AudioSource_Ex (gameObject.AddComponent <UnityEngine.AudioSource> ());
			}
		}
	}
}
