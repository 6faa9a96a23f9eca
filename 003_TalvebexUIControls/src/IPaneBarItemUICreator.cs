/*
 * Contract for a pane item's UI, split into a header panel and a body panel, and for its creator.
 */
using System.Windows;
using System.Windows.Controls;

namespace Talvebex.UI.Controls
{
	public interface IPaneBarItemUI 
	{
		FrameworkElement ToElement();

		Panel GetHeaderPane();

		Panel GetBodyPane();
	}

	public interface IPaneBarItemUICreator
	{
		IPaneBarItemUI CreateBarItemUI(IPaneBarItem data);
	}

}
