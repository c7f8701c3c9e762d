/*
 * Base for clips that expose a Unity AudioClip and carry an on/off switch, true by default, that
 * players check before playing.
 */
namespace Extensions.Audio
{
	public abstract class AudioClipSimple : IAudioClip
	{
		private bool enable = true;

		public abstract UnityEngine.AudioClip Clip
		{
			get;
		}

		protected AudioClipSimple(){}

		public bool Enable
		{
			get
			{
				return this.enable;
			}
			set
			{
				this.enable = value;
			}
		}
	}
}
