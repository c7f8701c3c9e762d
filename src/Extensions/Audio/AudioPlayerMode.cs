/*
 * Holds one mode's clips: a mode value, an on/off switch and a clip container keyed by clip enum.
 * The indexer, ContainsKey and both enumerators pass straight to that container, so a missing key
 * behaves as the container decides: it may create a value or return default. AudioPlayer checks
 * ContainsKey and Enable before it reads a clip.
 */
namespace Extensions.Audio
{
	using Extensions.Collections.Generic;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	public class AudioPlayerMode <PlayerMode, AudioClipType> : 
		IEnumerable <IAudioClip>, IAudioPlayerMode <PlayerMode, AudioClipType>
	where PlayerMode : IComparable, IFormattable, IConvertible
	where AudioClipType : IComparable, IFormattable, IConvertible
	{
		private readonly PlayerMode mode;
		private readonly IContainer <AudioClipType, IAudioClip> clips;
		private bool enable = true;



		public AudioPlayerMode (PlayerMode mode, IContainer <AudioClipType, IAudioClip> clips)
		{
			this.mode = mode;
			this.clips = clips;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return clips.GetEnumerator ();
		}

		public PlayerMode Mode {
			get {
				return mode;
			}
		}

		public bool Enable {
			get {
				return enable;
			}
			set {
				enable = value;
			}
		}

		/// <summary>
		/// A get on an absent key follows the container's rules and may store and return a new or
		/// default value.
		/// </summary>
		public IAudioClip this[AudioClipType key] {
			get {
				return clips [key];
			}
			set {
				clips [key] = value;
			}
		}

		public bool ContainsKey (AudioClipType key)
		{
			return clips.ContainsKey (key);
		}

		public IEnumerator<IAudioClip> GetEnumerator()
		{
			return clips.GetEnumerator ();
		}
	}
}
