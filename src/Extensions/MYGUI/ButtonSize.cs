/*
 * A mutable width and height pair, used both as a button size and as the step between buttons.
 * Scale returns a new pair with each component scaled, and the indexer maps 0 to width and any
 * other index to height.
 */
using UnityEngine;

namespace Extensions.MYGUI
{
    public class ButtonSize : IIndexable<int, float>, IIndexableInt<float>
    {
        #region fields
        private float width;
        private float height;

        #endregion
        #region properties
        public float Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
            }
        }
        public float Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }
        #endregion
        #region constructors
        public ButtonSize(float width, float height)
        {
            this.width = width;
            this.height = height;
        }
        #endregion
        #region methods
        public ButtonSize Scale(Vector2 scaleVector)
        {
            // Scales component-wise without changing this instance: (40, 20) scaled by (1.5, 2)
            // gives (60, 40).
            return new ButtonSize(width * scaleVector.x, height * scaleVector.y);
        }
        #endregion       
    
      
        #region Indexable implementation
        public float this[int index]
        {
            get
            {
                // Any index other than 0, negative ones included, reads height.
                return index == 0 ? width : height;
            }
            set
            {
                // As in the getter, every non-zero index writes height.
                if (index == 0)
                {
                    width = value;
                }
                else
                {
                    height = value;
                }
            }
        }
        #endregion
    }
}
