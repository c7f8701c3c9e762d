/*
 * Actions for a grid of buttons indexed [column][row]. ButtonTableAction keeps a jagged array of
 * delegates and reports the number of columns and the row count of column 0, which
 * ButtonTableBunch uses to size its grid. ButtonTableActionOne reports fixed counts and sends
 * every click to one delegate.
 */
using System;

namespace Extensions.MYGUI
{
   /// <summary>
    /// multi actions tableble
    /// WARNING: Actions[x][y] ------- Array[x][y] ---- x - column, y - row
    /// </summary>
    public class ButtonTableAction : IButtonTableAction, IButtonAction
    {
       #region fields

        private readonly ButtonClick[][] actions;
       #endregion
       #region properties
       public int Columns
       {
           get
           {
               return this.actions.Length;
           }
       }
       public int Rows
       {
           get
           {
               // Taken from column 0 only, so every column must be at least this long for the grid
               // that ButtonTableBunch builds from Columns and Rows.
               return this.actions[0].Length;
           }
       }
       #endregion
       #region constructors
      public ButtonTableAction(ButtonClick[][] actions)
        {
            // An empty array is rejected too, because Rows reads actions[0].
            if (actions == null || actions.Length == 0)
                throw new ArgumentNullException();
            this.actions = actions;
        }
       #endregion
       #region methods
       public void Click(int col, int row, int index)
       {
           // col and row pick the delegate; index is the combined value from ButtonTableBunch
           // (MAX_BUTTONS*col + row) and is passed on unchanged.
           actions[col][row](index);
       }

       /// <summary>
       /// Not supported: a table action needs a column and a row
       /// </summary>
       public void Click(int index)
       {
           throw new NotSupportedException();
       }
       #endregion
  

   }
   public class ButtonTableActionOne : IButtonAction, IButtonTableAction
   {
       #region fields
       private readonly ButtonClick action;
       private readonly int cols;
       private readonly int rows;

       #endregion
       #region properties
       public int Columns
       {
           get
           {
               return this.cols;
           }
       }
       public int Rows
       {
           get
           {
               return this.rows;
           }
       }
       #endregion
       #region constructors
      /// <summary>
      /// Stored only to size the grid; every click still goes to the single delegate.
      /// </summary>
      public ButtonTableActionOne(int Cols, int Rows, ButtonClick action)
       {
           cols = Cols;
           rows = Rows;
           this.action = action;
       }
       #endregion
       #region methods
       public void Click(int col, int row, int index)
       {
           // col and row are ignored, so only the combined index tells the delegate which button
           // was pressed.
           action(index);
       }

       public void Click(int index)
       {
           action(index);
       }
       #endregion


   }

}
