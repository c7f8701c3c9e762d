/*
 * Holds a serialized array of font entries and finds one by screen format, by exact size, or by
 * the size nearest a float. The format and exact-size lookups return the first match or null.
 */
namespace Extensions.Fonts
{
	[System.Serializable]
	public class Fonts
	{
		[UnityEngine.SerializeField]
		private FontItem[] fonts;

		public Fonts ()
		{
		}

		public FontItem this[ExScreen.ScreenFormat Scr_Format]
		{
			get
			{
				foreach(FontItem font in fonts){
					if(font.Format == Scr_Format){
						return font;
					}
				}
				return null;
			}
		}
		
		/// <summary>
		/// An int argument binds here for an exact match; a float argument binds to the
		/// nearest-size indexer.
		/// </summary>
		public FontItem this[int Size]
		{
			get
			{
				foreach(FontItem font in fonts){
					if(font.Size == Size){
						return font;
					}
				}
				return null;
			}
		}
		
		/// <summary>
		/// Needs at least one entry, since fonts[0] is read first. The strict &gt; keeps the
		/// earlier entry on a tie: sizes [10, 14] asked for 12 both differ by 2, so 10 is returned.
		/// </summary>
		public FontItem this[float Size]
		{
			get
			{
				int index = 0;
				float cur = UnityEngine.Mathf.Abs(fonts[0].Size-Size);
				for(int i=1; i<fonts.Length;i++){
					if(cur > UnityEngine.Mathf.Abs(fonts[i].Size-Size)){
						index = i;
						cur = UnityEngine.Mathf.Abs(fonts[i].Size-Size);
					}
				}
				return fonts[index];
			}
		}
	}

	/// <summary>
	/// Serialized entry tying a font and its size to a screen format; all three fields are
	/// read-only outside the inspector.
	/// </summary>
	[System.Serializable]
	public class FontItem
	{
		[UnityEngine.SerializeField]
		private ExScreen.ScreenFormat format;

		[UnityEngine.SerializeField]
		private UnityEngine.Font font;

		[UnityEngine.SerializeField]
		private int size;
		
		public FontItem ()
		{
		}
		
		public ExScreen.ScreenFormat Format {
			get {
				return format;
			}
		}
		
		public UnityEngine.Font Font {
			get {
				return font;
			}
		}
		
		public int Size {
			get {
				return size;
			}
		}
	}
}
