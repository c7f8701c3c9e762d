/*
 * Single-figure form of a button bunch: the figure and its click action are fixed at construction,
 * and subclasses draw, scale and move it. Original falls back to the instance itself when no
 * original is stored.
 */
using UnityEngine;

namespace Extensions.MYGUI
{
	public abstract class AbstractButtonOneBunch <FigureType> : IBunch
	{
		protected readonly FigureType figure;
		protected readonly IButtonAction click;
		protected IBunch original;
		
		public abstract void OnGUI (GUIStyle style);

		public abstract IBunch Scale (Vector2 scaleVector);

		public abstract IBunch Move (Vector2 moveVector);
		
		public AbstractButtonOneBunch (FigureType figure, IButtonAction click)
		{
			this.figure = figure;
			this.click = click;
		}
		
		public IBunch Original {
			get {
				if (original != null) {
					return original;
				}
				return this;
			}
		}
		
		public void MakeOriginal ()
		{
			original = null;
		}

		public FigureType Button {
			get {
				return figure;
			}
		}
	}
}
