using UnityEngine;

namespace Extensions.Audio
{
	public class AudioSource_Ex : IAudioSource
	{
		private readonly AudioSource source;
		
		public AudioSource_Ex (AudioSource source)
		{
			this.source = source;
		}
		
		public bool isPlaying {
			get {
				return source.isPlaying;
			}
		}
		
		
		public bool loop {
			get {
				return source.loop;
			}
			set {
				source.loop = value;
			}
		}
		
		public bool playOnAwake {
			get {
				return source.playOnAwake ;
			}
			set {
				source.playOnAwake = value;
			}
		}
		
		private IAudioClip _clip;
		
		public IAudioClip clip {
			get {
				return _clip;
			}
			set {
				// Reassigning the same underlying clip is skipped, so the AudioSource clip is not
				// reset. The clip is read once, as a random clip gives another sound on each read.
				AudioClip next = value.Clip;
				if (_clip == null || next.GetInstanceID () != source.clip.GetInstanceID ()) {
					_clip = value;
					source.clip = next;
				}
			}
		}
		
		
		public AudioSource Original {
			get {
				return source;
			}
		}
		
		public float volume {
			get {
				return source.volume;
			}
			set {
				source.volume = value;
			}
		}
		
		public void Pause ()
		{
			source.Pause ();
		}
		
		public IAudioSource Play ()
		{
			source.Play ();
			return this;
		}
		
		public IAudioSource PlayOneShot (AudioClip clip)
		{
			source.PlayOneShot (clip);
			return this;
		}
		
		public void Stop ()
		{
			source.Stop ();
		}
	}
}
