/*
 * Collects screen formats with their design sizes into one shared list per T, reached through
 * GetObject. AddResolutions keeps the first size given for a format and skips later repeats. Both
 * getters return copies in the order formats were first added.
 */
using System.Collections.Generic;
using Extensions.MYGUI;

namespace Extensions.ExScreen
{
    /// <summary>
    /// The one list of screen formats in use, each with its design size; a format is kept once.
    /// </summary>
    public class ResolutionsKeeper<T>
    {
        /// <summary>
        /// A static field of a generic class exists once per closed type, so each T gets its own
        /// keeper.
        /// </summary>
        private static readonly ResolutionsKeeper<T> keeper = new ResolutionsKeeper<T>();

        private readonly List<T> names = new List<T>();
        private readonly List<ButtonSize> resolutions = new List<ButtonSize>();

        private ResolutionsKeeper()
        {
        }

        public static ResolutionsKeeper<T> GetObject
        {
            get { return keeper; }
        }

        public void AddResolutions(KeyValuePair<T, ButtonSize>[] formats)
        {
            foreach (KeyValuePair<T, ButtonSize> format in formats)
            {
                // names and resolutions are parallel lists, so index i of one matches index i of
                // the other; both are added together or not at all.
                if (!names.Contains(format.Key))
                {
                    names.Add(format.Key);
                    resolutions.Add(format.Value);
                }
            }
        }

        public T[] GetListOfResolutios_Name
        {
            get { return names.ToArray(); }
        }

        public ButtonSize[] GetListOfResolutions
        {
            get { return resolutions.ToArray(); }
        }
    }
}
