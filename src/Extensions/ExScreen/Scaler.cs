using Extensions.MYGUI;
using UnityEngine;

namespace Extensions.ExScreen
{
    /// <summary>
    /// Lays out an element of a size in design pixels in the area of a resolution. The padding, in the
    /// format's design pixels, narrows the area from its sides; the scale mode sizes the element in
    /// what is left, and the alignment places it there. A GUITexture gets the element's left edge and
    /// bottom in transform.position (viewport units) and its size in pixelInset, so animating
    /// transform.position.x slides it; a negative left padding puts it off the screen's left edge.
    /// </summary>
    public class Scaler
    {
        public enum ScaleMode
        {
            /// <summary>
            /// The format's own scale.
            /// </summary>
            None,
            StretchToFill,
            ScaleToFit,
            /// <summary>
            /// The format's own scale, or less where the element would not fit.
            /// </summary>
            ScaleDown
        }

        public enum Aligment
        {
            Left_Top,
            Center_Center
        }

        public struct Padding
        {
            private readonly float left;
            private readonly float right;
            private readonly float top;
            private readonly float bottom;

            public Padding(float left)
                : this(left, 0f, 0f, 0f)
            {
            }

            public Padding(float left, float right, float top, float bottom)
            {
                this.left = left;
                this.right = right;
                this.top = top;
                this.bottom = bottom;
            }

            public static Padding zero
            {
                get { return new Padding(0f); }
            }

            public float Left
            {
                get { return left; }
            }

            public float Right
            {
                get { return right; }
            }

            public float Top
            {
                get { return top; }
            }

            public float Bottom
            {
                get { return bottom; }
            }
        }

        public ScaleMode scaleMode = ScaleMode.None;
        public Aligment aligment = Aligment.Left_Top;
        public Padding padding = Padding.zero;

        private ButtonSize size;
        private Ex_Resolution resolution;

        public Scaler(ButtonSize size, Ex_Resolution resolution)
        {
            ChangeSize(size, resolution);
        }

        public void ChangeSize(ButtonSize size, Ex_Resolution resolution)
        {
            this.size = size;
            this.resolution = resolution;
        }

        private float AreaWidth
        {
            get { return resolution.Width - (padding.Left + padding.Right) * resolution.Scale.x; }
        }

        private float AreaHeight
        {
            get { return resolution.Height - (padding.Top + padding.Bottom) * resolution.Scale.y; }
        }

        /// <summary>
        /// Screen pixels per design pixel of the element, along x and y.
        /// </summary>
        private Vector2 ElementScale()
        {
            float width = AreaWidth / size.Width;
            float height = AreaHeight / size.Height;
            float fit = Mathf.Min(width, height);
            switch (scaleMode)
            {
                case ScaleMode.StretchToFill:
                    return new Vector2(width, height);
                case ScaleMode.ScaleToFit:
                    return new Vector2(fit, fit);
                case ScaleMode.ScaleDown:
                    return new Vector2(Mathf.Min(resolution.Scale.x, fit), Mathf.Min(resolution.Scale.y, fit));
                default:
                    return resolution.Scale;
            }
        }

        /// <summary>
        /// Where the element lands, in GUI coordinates (screen pixels, origin top left).
        /// </summary>
        public Rect GetScaledRectangle()
        {
            Vector2 scale = ElementScale();
            float width = size.Width * scale.x;
            float height = size.Height * scale.y;
            float x = padding.Left * resolution.Scale.x;
            float y = padding.Top * resolution.Scale.y;
            if (aligment == Aligment.Center_Center)
            {
                x += (AreaWidth - width) / 2f;
                y += (AreaHeight - height) / 2f;
            }
            return new Rect(x, y, width, height);
        }

        /// <summary>
        /// A length of the element's design pixels, as the padding measures it once laid out.
        /// </summary>
        public float PaddingResize(float length)
        {
            return length * ElementScale().x / resolution.Scale.x;
        }

        public void Resize(ref GUITexture texture)
        {
            Place(texture, GetScaledRectangle());
        }

        /// <summary>
        /// Places the texture on a rectangle given in the element's design pixels.
        /// </summary>
        public void Resize(ref GUITexture texture, Rect rectangle)
        {
            Rect element = GetScaledRectangle();
            Vector2 scale = ElementScale();
            Place(texture, new Rect(element.x + rectangle.x * scale.x, element.y + rectangle.y * scale.y,
                rectangle.width * scale.x, rectangle.height * scale.y));
        }

        /// <summary>
        /// The mode, whose rectangles are in the element's design pixels, scaled and moved to where the
        /// element lands.
        /// </summary>
        public IGUIMode Resize(ref IGUIMode mode)
        {
            Rect element = GetScaledRectangle();
            mode = mode.Scale(ElementScale()).Move(new Vector2(element.x, element.y));
            return mode;
        }

        private static void Place(GUITexture texture, Rect rectangle)
        {
            texture.transform.position = new Vector3(rectangle.x / Screen.width,
                (Screen.height - rectangle.y - rectangle.height) / Screen.height, texture.transform.position.z);
            texture.pixelInset = new Rect(0f, 0f, rectangle.width, rectangle.height);
        }
    }
}
