/*
 * Contract for a collapsible pane item, with events named for before collapse or expand and for
 * visibility and caption changes.
 */
using System;

namespace Talvebex.UI.Controls
{
	public interface IPaneBarItem
	{
		event EventHandler BeforeCollapse;
		event EventHandler BeforeExpand;
		event EventHandler VisibleChanged;
		event EventHandler CaptionChanged;

		void Collapse();
		void Expand();

		bool IsExpandable { get; set; }

		bool Visible { get; set; }		
		string Caption { get; set; }

		IPaneBarItemUI CurrentUI { get; set; }
	}

}
