/*
 * Contract for a scroll bar UI that reports moves through ScrollEventArgs and exposes its step
 * sizes, position and range as doubles.
 */
using System;
using System.Windows;

namespace Talvebex.UI.Controls
{

	public interface IScrollBarUI 
	{
		event System.EventHandler<ScrollEventArgs> Scroll;
		
		double LargeChange { get; set; }
		double SmallChange { get; set; }
		double ScrollPercent { get; set; }
		double ViewportValue { get; set; }
		double Maximum { get; set; }

		bool Enanbled { get; set; }
		

		FrameworkElement ToElement();
	}
}
