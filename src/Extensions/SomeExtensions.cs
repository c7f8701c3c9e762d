/*
 * Extension methods that return new Rects, Rect arrays or IBunch arrays scaled or moved by a
 * vector, leaving the input unchanged. The IBunch versions collect whatever each element's own
 * Scale or Move returns.
 */
using UnityEngine;
using Extensions.MYGUI;

namespace Extensions
{
    public static class SomeExtensions
	{
		#region Rect members
		public static Rect Scale (this Rect THIS, Vector2 scaleVector)
		{
			// Position is scaled too, so the rect scales about the origin: (10, 20, 30, 40) by (2,
			// 0.5) gives (20, 10, 60, 20).
			return new Rect (THIS.x * scaleVector.x, THIS.y * scaleVector.y, THIS.width * scaleVector.x, THIS.height * scaleVector.y);
		}
		
		public static Rect[] Scale (this Rect[] THIS, Vector2 scaleVector)
		{
			Rect[] result = new Rect[THIS.Length];
			for(int i=0; i < result.Length; i++){
				result[i] = Scale(THIS[i], scaleVector);
			}
			return result;
		}
		
		public static Rect Move (this Rect THIS, Vector2 moveVector)
		{
			// Moving shifts only the position; width and height stay the same.
			return new Rect (THIS.x + moveVector.x, THIS.y + moveVector.y, THIS.width, THIS.height);
		}
		
		public static Rect Move (this Rect THIS, Point moveVector)
		{
			return new Rect (THIS.x + moveVector.X, THIS.y + moveVector.Y, THIS.width, THIS.height);
		}
		
		public static Rect[] Move (this Rect[] THIS, Vector2 moveVector)
		{
			Rect[] result = new Rect[THIS.Length];
			for(int i=0; i < THIS.Length; i++){
				result[i] = Move(THIS[i], moveVector);
			}
			return result;
		}
		#endregion
		#region IBunch members
		public static IBunch[] Move(this IBunch[] THIS, Vector2 moveVector)
		{
			IBunch[] result = new IBunch[THIS.Length];
			for(int i=0; i < result.Length; i++){
				// Each slot holds what the element's Move returns, which may be a new bunch rather
				// than the element itself.
				result[i] = THIS[i].Move(moveVector);
			}
			return result;
		}
		
		public static IBunch[] Scale(this IBunch[] THIS, Vector2 scaleVector)
		{
			IBunch[] result = new IBunch[THIS.Length];
			for(int i=0; i < result.Length; i++){
				result[i] = THIS[i].Scale(scaleVector);
			}
			return result;
		}
		#endregion
	}
}
