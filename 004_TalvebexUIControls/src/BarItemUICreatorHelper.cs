/*
 * Static registry that maps a key string, such as a bar item's full type name, to the creator that
 * builds its UI; an unknown key gives null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.Generic;

namespace Talvebex.UI.Controls
{
    public static class BarItemUICreatorHelper
    {
        static BarItemUICreatorHelper()
        {
            creators = new Dictionary<string, IBarItemUICreator>();
        }

        private static Dictionary<string, IBarItemUICreator> creators = null;

        /// <summary>
        /// The first creator registered for a key wins, and later ones with the same key are
        /// dropped without an error.
        /// </summary>
        public static void RegisterBarItemUICreator(string key, IBarItemUICreator creator)
        {
            if (!creators.ContainsKey(key))
                creators.Add(key, creator);
        }

        public static IBarItemUICreator GetBarItemUICreator(string key)
        {
            if (creators.ContainsKey(key))
                return creators[key];
            else
                return null;
        }
    }
}
