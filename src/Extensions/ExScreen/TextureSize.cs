using Extensions.MYGUI;
using UnityEngine;

namespace Extensions.ExScreen
{
    /// <summary>
    /// A texture's size in the pixels of its screen format. Layout takes it wherever a ButtonSize is
    /// taken.
    /// </summary>
    [System.Serializable]
    public class TextureSize
    {
        [SerializeField]
        private int width;

        [SerializeField]
        private int height;

        public TextureSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int Width
        {
            get { return width; }
        }

        public int Height
        {
            get { return height; }
        }

        public static implicit operator ButtonSize(TextureSize size)
        {
            return new ButtonSize(size.width, size.height);
        }
    }
}
