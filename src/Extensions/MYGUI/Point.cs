/*
 * A mutable 2D point used as the start position of button lines and grids. It has a copy
 * constructor, component-wise Scale, addition with a Vector2 or another Point that returns a new
 * Point, and an indexer mapping 0 to x and any other index to y.
 */
using UnityEngine;

namespace Extensions.MYGUI
{
    public class Point : IIndexable<int, float>, IIndexableInt<float>
    {
        #region fields
        private float x;
        private float y;

        #endregion
        #region properties
        public float X
        {
            get
            {
                return this.x;
            }
            set
            {
                this.x = value;
            }
        }
        public float Y
        {
            get
            {
                return this.y;
            }
            set
            {
                this.y = value;
            }
        }
        #endregion
        #region constructors
        public Point(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
        /// <summary>
        /// Copies the fields, so later changes to either point leave the other unchanged.
        /// </summary>
        public Point(Point point)
        {
            x = point.x;
            y = point.y;
        }
        #endregion
        #region methods
        public Point Scale(Vector2 scaleVector)
        {
            // Component-wise: (10, 20) scaled by (2, 0.5) gives (20, 10), leaving this point as it
            // is.
            return new Point(x * scaleVector.x, y * scaleVector.y);
        }
        #endregion
        #region operators
        public static Point operator +(Point p, Vector2 vec)
        {
            // Returns a new Point without changing either operand; bunch Move relies on this to
            // shift a start point.
            return new Point(p.x + vec.x, p.y + vec.y);
        }
        public static Point operator +(Vector2 v, Point p)
        {
            // Delegates to the other overload, so Vector2 + Point and Point + Vector2 give the
            // same result.
            return p + v;
        }
        public static Point operator +(Point p1, Point p2)
        {
            return new Point(p1.x + p2.x, p1.y + p2.y);
        }
        #endregion

        #region Indexable implementation
        public float this[int index]
        {
            get
            {
                // Any non-zero index reads y.
                return index == 0 ? x : y;
            }
            set
            {
                if (index == 0)
                {
                    x = value;
                }
                else
                {
                    y = value;
                }
            }
        }
        #endregion
    }
}
