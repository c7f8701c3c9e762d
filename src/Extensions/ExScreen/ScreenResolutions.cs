/*
 * Turns screen format values into design sizes by reading the two numbers out of each value's
 * name.
 */
using System;
using System.Collections.Generic;
using Extensions.MYGUI;

namespace Extensions.ExScreen
{
    public static class ScreenResolutions
    {
        /// <summary>
        /// Each format with its design size, which its name gives: _800_480 is 800x480.
        /// </summary>
        public static KeyValuePair<ScreenFormat, ButtonSize>[] GetResolutions(ScreenFormat[] formats)
        {
            KeyValuePair<ScreenFormat, ButtonSize>[] resolutions = new KeyValuePair<ScreenFormat, ButtonSize>[formats.Length];
            for (int i = 0; i < formats.Length; i++)
            {
                // RemoveEmptyEntries drops the empty piece before the leading underscore, so
                // _800_480 splits into 800 and 480. A name without two numeric parts makes
                // int.Parse or the index throw.
                string[] sides = formats[i].ToString().Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                resolutions[i] = new KeyValuePair<ScreenFormat, ButtonSize>(formats[i], new ButtonSize(int.Parse(sides[0]), int.Parse(sides[1])));
            }
            return resolutions;
        }
    }
}
