/*
 * Process-wide registry of pane item UI creators keyed by string: the first creator registered
 * under a key is kept, repeats are ignored, and unknown keys return null.
 */
using System.Collections.Generic;

namespace Talvebex.UI.Controls
{
	public class PaneBarItemUICreatorHelper
	{
		static Dictionary<string,IPaneBarItemUICreator> creators=null;

		static PaneBarItemUICreatorHelper()
		{
			creators = new Dictionary<string,IPaneBarItemUICreator>();
		}

		public static void RegisterPaneBarItemUICreator(string key,IPaneBarItemUICreator creator)
		{
			if (!creators.ContainsKey(key))
				creators.Add(key,creator);
		}

		public static IPaneBarItemUICreator GetPaneBarItemUICreator(string key)
		{
			if (creators.ContainsKey(key))
				return creators[key];
			else
				return null;
		}


	}
}
