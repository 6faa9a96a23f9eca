/*
 * Contract for a bar of pane items: adding an item returns the UI built for it.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace Talvebex.UI.Controls
{
	public interface IPaneBar 
	{
		ReadOnlyCollection<IPaneBarItem> Items { get;}

		IPaneBarItemUI AddPaneBarItem(IPaneBarItem item);

		void RemoveBarItem(IPaneBarItem item);

		FrameworkElement ToElement();
	}

}
