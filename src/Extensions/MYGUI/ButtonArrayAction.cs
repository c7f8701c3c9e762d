/*
 * Actions for a line of buttons. ButtonArrayAction keeps one delegate per button, and its Actions
 * is the array length, which AbstractButtonLineBunch uses as the button count.
 * ButtonArrayActionOne reports a fixed count and sends every click to a single delegate.
 */
using System;

namespace Extensions.MYGUI
{
    /// <summary>
    /// multi actions indexable
    /// </summary>
 public class ButtonArrayAction: IButtonAction, IButtonArrayAction
    {
        private ButtonClick[] array;

        #region properties
       public int Actions
        {
            get { 
                return this.array.Length; 
            }
        }
       public ButtonClick[] Array
       {
           get
           {
               return this.array;
           }
       }
        #endregion
        #region constructors
        public ButtonArrayAction(ButtonClick[] array)
        {
            // Rejected up front because Actions and both Click overloads read the array.
            if (array == null)
                throw new ArgumentNullException();
            this.array = array;
        }
        #endregion
        #region methods
        public void Click(int lineIndex, int index)
        {
            // lineIndex picks the delegate and index is passed on; ButtonLineBunch passes the
            // button position as both.
            array[lineIndex](index);
        }
        public void Click(int index)
        {
            array[index](index);
        }
        #endregion
    }
    public class ButtonArrayActionOne : IButtonArrayAction, IButtonAction
    {
        
        #region fields
        /// <summary>
        /// Only reported through Actions to size a line of buttons; there is a single delegate
        /// regardless of this count.
        /// </summary>
        private readonly int actionsCount;
        private readonly ButtonClick action;
        
        #endregion
        #region properties
        public int Actions
        {
            get
            {
                return this.actionsCount;
            }
        }
        #endregion
        #region constructors
        public ButtonArrayActionOne(int actionsCount, ButtonClick action)
        {
            this.actionsCount = actionsCount;
            this.action = action;

        }

        #endregion
        #region Methods
        public void Click(int lineIndex, int index)
        {
            // lineIndex is ignored; the one delegate receives only index.
            action(index);
        }

        public void Click(int index)
        {
            action(index);
        }
        #endregion
    }
}
