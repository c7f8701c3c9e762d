/*
 * Base for a group of figures that share one button action; subclasses draw the group and build
 * scaled or moved copies. Original returns the stored original bunch, or the instance itself once
 * MakeOriginal has cleared it. The figure list is created on first Add and grows by appending.
 */
namespace Extensions.MYGUI
{
	using System.Collections.Generic;
	using UnityEngine;

	public abstract class AbstractButtonBunch <FigureType> : IBunch
	{		
		protected List<FigureType> figures;
		protected readonly IButtonAction buttonAction;
		protected IBunch original;
	
		public abstract void OnGUI(GUIStyle style);
			
		public abstract IBunch Scale(Vector2 scaleVector);
		
		public abstract IBunch Move(Vector2 moveVector);
	
		public AbstractButtonBunch (FigureType[] figures, IButtonAction buttonAction)
		{
			// Runs before buttonAction is set; the list is created sized to this first array.
			Add (figures);
			this.buttonAction = buttonAction;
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
		
		public void Add(FigureType[] figures)
		{
			if (this.figures == null) {
				this.figures = new List<FigureType> (figures.Length);
			}
			this.figures.AddRange (figures);
		}
		
		/// <summary>
		/// The list starts with room for one when a single figure comes first.
		/// </summary>
		public void Add (FigureType figure)
		{
			if (figures == null) {
				figures = new List<FigureType> (1);
			}
			figures.Add (figure);
		}

		public FigureType this[int index]
		{
			get
			{
				return figures[index];
			}
		}
	}
}
