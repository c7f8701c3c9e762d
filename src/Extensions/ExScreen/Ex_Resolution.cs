using UnityEngine;

namespace Extensions.ExScreen
{
    /// <summary>
    /// The area a window lays out in (Width x Height screen pixels, from the screen's top left), the
    /// screen it is on (RealWidth pixels wide, of shape RealAttitude), and the scale from the format's
    /// design pixels to screen pixels (Scale) and back (BackScale).
    /// </summary>
    public class Ex_Resolution
    {
        private readonly int width;
        private readonly int height;
        private readonly int realWidth;
        private readonly int realHeight;
        private readonly Vector2 scale;
        private readonly Vector2 backScale;

        public Ex_Resolution(int width, int height, int realWidth, int realHeight, Vector2 scale, Vector2 backScale)
        {
            this.width = width;
            this.height = height;
            this.realWidth = realWidth;
            this.realHeight = realHeight;
            this.scale = scale;
            this.backScale = backScale;
        }

        public int Width
        {
            get { return width; }
        }

        public int Height
        {
            get { return height; }
        }

        public int RealWidth
        {
            get { return realWidth; }
        }

        public Vector2 Scale
        {
            get { return scale; }
        }

        public Vector2 BackScale
        {
            get { return backScale; }
        }

        /// <summary>
        /// Width to height of the laid-out area, which is the format's shape.
        /// </summary>
        public float Attitude
        {
            get { return (float)width / height; }
        }

        /// <summary>
        /// Width to height of the real screen.
        /// </summary>
        public float RealAttitude
        {
            get { return (float)realWidth / realHeight; }
        }
    }
}
