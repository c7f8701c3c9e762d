/*
 * Hands out a random clip on each read of Clip; the integer Range excludes its max, so any index
 * from 0 to Length-1 can come up, repeats included.
 */
using UnityEngine;

namespace Extensions.Audio
{
	public abstract class AudioClipRandomlyCanRepeat:IAudioClip
	{
		private IAudioClip[] clips;
		private bool enable = true;
		public  AudioClipRandomlyCanRepeat (IAudioClip[] clips)
		{
			this.clips = clips;
		}
		
		public AudioClip Clip {
			get  {
				return clips [Random.Range (0, clips.Length)].Clip;
			}
		}
		
		public bool Enable {
			get {
				return enable;
			}
			set {
				enable=value;
			}
		}
	}
}
