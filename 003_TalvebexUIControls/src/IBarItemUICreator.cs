/*
 * Splits bar items into data and UI: creators build the element-producing UI.
 */
using System.Windows;

namespace Talvebex.UI.Controls
{
	public interface IBarItemUI
	{
		UIElement ToElement();
	}

	public interface IBarItemUICreator
	{
		IBarItemUI CreateBarItemUI(IBarItem data);
	}

}
