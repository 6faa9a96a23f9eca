/*
 * Keeps a process-wide map from string key to IBarItemUICreator: the first registration for a key
 * wins, later ones are silently ignored, and an unknown key looks up as null.
 */
using System.Collections.Generic;

namespace Talvebex.UI.Controls
{
	public static class BarItemUICreatorHelper
	{
		static Dictionary<string, IBarItemUICreator> creators = null;
		static BarItemUICreatorHelper()
		{
			creators = new Dictionary<string,IBarItemUICreator>();
		}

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
