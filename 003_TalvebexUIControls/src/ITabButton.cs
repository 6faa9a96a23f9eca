/*
 * Contract for a tab header button that knows the tab item it belongs to.
 */
using System.Windows;

namespace Talvebex.UI.Controls
{
	public interface ITabButton
	{
		event System.EventHandler Click;

		string Caption { get; set; }

		bool IsPressed { get; set; }

		ITabItem OwnerTabItem { set; get; }

		FrameworkElement ToElement();
	}

}
