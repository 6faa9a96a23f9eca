/*
 * Names the two scroll directions and defines a scroll viewer that exposes its current bar.
 */
using System.Windows;

namespace Talvebex.UI.Controls
{
	public enum ScrollOrientation
	{
		HorizontalScroll,
		VerticalScroll,
	}
	public interface IScrollViewer 
	{
        IScrollBarUI CurrentScrollBarUI { get; }

		MyContentControl Container { get; }
		FrameworkElement ToElement();
	}
}
