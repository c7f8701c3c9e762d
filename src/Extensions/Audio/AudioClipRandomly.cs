/*
 * Hands out a random clip on each read of Clip without repeating the previous pick.
 */
using UnityEngine;

namespace Extensions.Audio
{
	public abstract class AudioClipRandomly:IAudioClip
	{
		
		protected IAudioClip[] clips;
		private IAudioClip clip;
		private bool enable = true;
		public  AudioClipRandomly (IAudioClip[] clips)
		{
			this.clips = clips;
		}
		
		public AudioClip Clip {
			get  {
				// The integer Range excludes its max, which skips the last slot where the previous
				// pick was swapped; with 3 clips, only 0 or 1 come up.
				int rand = Random.Range (0, clips.Length - 1);
				clip = clips [rand];
				clips [rand] = clips [clips.Length - 1];
				clips [clips.Length - 1] = clip;
				
				return clip.Clip;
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
