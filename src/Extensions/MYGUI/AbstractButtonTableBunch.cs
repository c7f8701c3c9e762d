/*
 * Base for a grid of buttons. It holds the start point, the button size, the step between buttons
 * and a jagged table of figures indexed [column][row], which the subclass builds through
 * GetAllFigures at the end of the constructor. Original and MakeOriginal track the untransformed
 * bunch that a scaled or moved copy came from, and read-only properties expose the layout values.
 */
using System;
using UnityEngine;


namespace Extensions.MYGUI
{
    /// <summary>
    /// WARNING: Array[x] ------- Array[x][y] ---- x - column, y - row
    /// </summary>
    public abstract class AbstractButtonTableBunch<FigureType> : IBunch 
    {
        
        /// <summary>
        /// ButtonTableBunch folds column and row into one index as MAX_BUTTONS*column + row, so
        /// indices stay distinct only while rows are fewer than 1000.
        /// </summary>
        public const int MAX_BUTTONS = 1000;

        protected readonly IButtonTableAction buttonAction;
        /// <summary>
        /// Offset between the left-up corners of neighbouring buttons: Width is added per column
        /// and Height per row.
        /// </summary>
        protected readonly ButtonSize buttonsLeftUpPositionsDeviations;
        protected readonly ButtonSize buttonSize;
        protected readonly Point startPoint;


        protected readonly FigureType[][] table;
        protected IBunch original;

        protected abstract FigureType[][] GetAllFigures();
        public abstract void OnGUI(GUIStyle style);
        public abstract IBunch Scale(Vector2 scaleVector);
        public abstract IBunch Move(Vector2 moveVector);

        public AbstractButtonTableBunch(Point startPoint, ButtonSize buttonSize, ButtonSize buttonsLeftUpPositionsDeviations,
                                 IButtonTableAction buttonAction)
        {
            this.buttonsLeftUpPositionsDeviations = buttonsLeftUpPositionsDeviations;
            this.buttonSize = buttonSize;
            this.startPoint = startPoint;
            this.buttonAction = buttonAction;

            // Assigned after the layout fields so the subclass override can read them while
            // building the table.
            table = GetAllFigures();
             
        }

        /// <summary>
        /// Gives the bunch this one was derived from, or the bunch itself when it is not a
        /// transformed copy.
        /// </summary>
        public IBunch Original
        {
            get
            {
                if (this.original != null)
                {
                    return original;
                }
                return this;
            }
        }

        public void MakeOriginal()
        {
            original = null;
        }
        
        public ButtonSize ButtonSize
        {
            get
            {
                return buttonSize;
            }
        }

        public ButtonSize ButtonsLeftUpPositionsDeviation
        {
            get
            {
                return buttonsLeftUpPositionsDeviations;
            }
        }

        public Point StartPoint
        {
            get
            {
                return startPoint;
            }
        }
    }
}
