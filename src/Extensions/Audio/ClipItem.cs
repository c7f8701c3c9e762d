/*
 * Serializable pairing of a Unity audio clip with its ClipType key.
 */
namespace Extensions.Audio
{
	[System.Serializable]
	public class ClipItem
	{
		public UnityEngine.AudioClip clip;

		public ClipType type;
	}
}
