/*
 * Contract for a tab control whose selection can be read or set by index or by item.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace Talvebex.UI.Controls
{
	public interface ITabControl 
	{
		ReadOnlyCollection<ITabItem> Items{get;}

		void AddItem(ITabItem item);

		void RemoveItem(ITabItem item);

		int SelectedIndex { get; set; }
		ITabItem SelectedItem{get;set;}

		FrameworkElement ToElement();
	}

	
}
