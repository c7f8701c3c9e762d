/*
 * Click handlers for buttons. ButtonAction sends every index to one delegate, while
 * ButtonActionMulti holds one delegate per index and calls the delegate at that index with the
 * index.
 */
using UnityEngine;

namespace Extensions.MYGUI
{
  /// <summary>
/// single action
/// </summary>
    public class ButtonAction: IButtonAction
    {
        private ButtonClick action;
     
        public ButtonAction(ButtonClick action)
        {
          
            this.action = action;
        }

        public void Click(int index)
        {
            // The same delegate receives every index, including -1 from single-button bunches.
            action(index);
        }
    }
    public class ButtonActionMulti : IButtonAction
    {
        private ButtonClick[] actions;

        public ButtonActionMulti(ButtonClick[] actions)
        {

            this.actions = actions;
        }

        public void Click(int index)
        {
            // The index both selects the delegate and is passed to it, so it must lie within the
            // array.
            actions[index](index);
        }
    }
}
