using System.Collections.Generic;
using Extensions.MYGUI;
using UnityEngine;

namespace Extensions.ExScreen
{
    /// <summary>
    /// Picks the format that fits the screen best: the one whose shape is nearest the screen's. It is
    /// scaled evenly to fit the screen, and laid out from the screen's top left.
    /// </summary>
    public class ScreenResolutionDefiner<T>
    {
        private KeyValuePair<T, Ex_Resolution> resolution;

        public ScreenResolutionDefiner(T[] names, ButtonSize[] resolutions)
        {
            Update(names, resolutions);
        }

        /// <summary>
        /// Picks again for the screen's current size.
        /// </summary>
        public void Update(T[] names, ButtonSize[] resolutions)
        {
            float screenAttitude = (float)Screen.width / Screen.height;
            int best = 0;
            for (int i = 1; i < resolutions.Length; i++)
            {
                if (Mathf.Abs(resolutions[i].Width / resolutions[i].Height - screenAttitude) <
                    Mathf.Abs(resolutions[best].Width / resolutions[best].Height - screenAttitude))
                    best = i;
            }
            ButtonSize size = resolutions[best];
            float scale = Mathf.Min(Screen.width / size.Width, Screen.height / size.Height);
            resolution = new KeyValuePair<T, Ex_Resolution>(names[best], new Ex_Resolution(
                Mathf.RoundToInt(size.Width * scale), Mathf.RoundToInt(size.Height * scale),
                Screen.width, Screen.height, new Vector2(scale, scale), new Vector2(1f / scale, 1f / scale)));
        }

        public KeyValuePair<T, Ex_Resolution> Resolution
        {
            get { return resolution; }
        }
    }
}
