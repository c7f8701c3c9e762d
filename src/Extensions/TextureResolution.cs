/*
 * Serialized textures for different screen formats. TextureResolution returns the first item whose
 * format compares equal to the requested screen, or null. Each TextureResolutionItem also acts as
 * its own index and answers with itself when the formats match or either side is _All.
 */
namespace Extensions
{
	using Extensions;
	using Extensions.ExScreen;
	using Extensions.Resources.Textures;
	using UnityEngine;

	[System.Serializable]
	public class TextureResolution : IScreenIndexableTexture
	{
		[SerializeField]
		private TextureResolutionItem[] Textures;

		public TextureResolution ()
		{
		}
		
		public ITextureResolutionItem this[ScreenFormat screen]
		{
			get
			{
				for(int i=0; i< Textures.Length; i++){
					// Compares formats directly, so an item stored as _All is found here only when
					// the requested screen is _All too.
					if(screen.CompareTo(Textures[i].Format) == 0){
						return Textures[i];
					}
				}
				return null;
			}
		}
	}

	[System.Serializable]
	public class TextureResolutionItem : IScreenIndexableTexture, ITextureResolutionItem
	{
		[UnityEngine.SerializeField]
		private ScreenFormat format;

		[UnityEngine.SerializeField]
		private UnityEngine.Texture texture;

		[UnityEngine.SerializeField]
		private TextureSize size;

		public TextureResolutionItem ()
		{
		}

		/// <summary>
		/// For items built in code; the parameterless constructor is used when fields come from
		/// serialization.
		/// </summary>
		public TextureResolutionItem (ScreenFormat format, Texture texture, TextureSize size)
		{
			this.format = format;
			this.texture = texture;
			this.size = size;
		}
		
		public ITextureResolutionItem this[ScreenFormat screen]
		{
			get
			{
				// A format of _All on either side matches anything, letting one item serve every
				// screen.
				if(format.Equals(screen) || format == ScreenFormat._All || screen == ScreenFormat._All){
					return this;
				}
				return null;
			}
		}

		public ScreenFormat Format {
			get {
				return this.format;
			}
		}

		public UnityEngine.Texture Texture {
			get {
				return this.texture;
			}
		}

		public TextureSize Size {
			get {
				return this.size;
			}
		}
	}
}
