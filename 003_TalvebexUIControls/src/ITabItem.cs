/*
 * Contract for one tab: caption, owning control and header button, content panel and selection
 * flag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Talvebex.UI.Controls
{
	public interface ITabItem
	{
		string Caption { get; set; }

		ITabControl OwnerTabControl { get; set; }

		ITabButton OwnerButton { get; set; }

		Panel Container { get; }

		bool Selected { get; set; }
	}
}
