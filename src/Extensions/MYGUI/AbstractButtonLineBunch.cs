/*
 * Base for a bunch of buttons laid out along a line. The constructor copies the layout values,
 * takes the button count from the action's Actions, then asks the subclass for the figures through
 * GetAllFigures. Scaled or moved copies point back through original to the first untransformed
 * bunch.
 */
using Extensions.ExScreen;
using UnityEngine;
using Extensions.MYGUI;


namespace Extensions.MYGUI
{
   // only one button action: IButtonArrayAction
    public abstract class AbstractButtonLineBunch<FigureType> : IBunch
    {
        
        protected readonly IButtonArrayAction actions;
        protected readonly ButtonSize buttonsLeftUpPositionsDeviation;
        protected readonly ButtonSize buttonsSize;
        protected readonly Point startPoint;
        /// <summary>
        /// Number of buttons, copied from actions.Actions before GetAllFigures runs so the override
        /// can size its array.
        /// </summary>
        protected readonly int count;

        protected readonly FigureType[] figures;
        protected IBunch original;

        protected abstract FigureType[]  GetAllFigures();
        public abstract void OnGUI(GUIStyle style);
        public abstract IBunch Scale(Vector2 scaleVector);
        public abstract IBunch Move(Vector2 moveVector);

        public AbstractButtonLineBunch(Point startPoint, ButtonSize buttonsSize, ButtonSize buttonsLeftUpPositionsDeviation,
                               IButtonArrayAction actions )
        {
            count = actions.Actions;
            this.startPoint = startPoint;
            this.buttonsLeftUpPositionsDeviation = buttonsLeftUpPositionsDeviation;
            this.buttonsSize = buttonsSize;
            this.actions = actions;

            // Runs last in the base constructor, so the override sees count, startPoint and the
            // sizes already set, but runs before any subclass constructor body.
            figures = GetAllFigures();
        }

        /// <summary>
        /// Gives the bunch this one was derived from by Scale or Move, or the bunch itself when it
        /// is not a transformed copy.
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
            // Clearing the link makes this bunch its own Original from now on.
            original = null;
        }
    }

}
