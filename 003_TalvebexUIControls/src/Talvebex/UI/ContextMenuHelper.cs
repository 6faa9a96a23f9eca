using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Browser;

namespace Talvebex.UI
{
	/// <summary>
	/// Swaps the browser's context menu for a managed event raised while the pointer is over the
	/// element.
	/// </summary>
	public class ContextMenuHelper
	{
		/// <summary>
		/// Creates a new ContextMenuHelper.
		/// </summary>
		/// <param name="element">Parameter - Element to which the context menu will apply.</param>
		public ContextMenuHelper(FrameworkElement element)
		{
			// MouseMove also sets this, so it becomes true again if MouseEnter was missed.
			bool ismouseOver = false;

			// Attach the method to handle the HTML contextmenu event.
			// Prevent the default browser context menu from appearing.

			HtmlPage.Plugin.Parent.AttachEvent
				("contextmenu",
					(sender, e) =>
						{
							if (ismouseOver)
								OnContextMenu(new ContextMenuEventArgs(e));

							// The browser menu is suppressed on every right-click over the plugin,
							// not only over this element.
							e.PreventDefault();
							e.StopPropagation();
						}
				);

			// Handle when to display context menu.
			element.MouseEnter +=
				(sender, e) =>
					{
						ismouseOver = true;
					};
			element.MouseLeave +=
				(sender, e) =>
				{
					ismouseOver = false;
				}; 
			element.MouseMove += (sender, e) =>
				{
					ismouseOver = true;
				}; 
		}

        public ContextMenuHelper(FrameworkElement element,EventHandler<ContextMenuEventArgs> handler)
            :this(element)
        {
            if (handler != null)
                this.ContextMenu += handler;
        }

		public event EventHandler<ContextMenuEventArgs> ContextMenu;

		protected virtual void OnContextMenu(ContextMenuEventArgs e)
		{
			// The sender is always null; handlers must not rely on it.
			if (this.ContextMenu != null)
				this.ContextMenu(null,e);
		}

        protected ContextMenuHelper()
        { 
        }
	}

	/// <summary>
	/// Wraps the raw HTML event so handlers can read the click offsets.
	/// </summary>
	public class ContextMenuEventArgs : EventArgs
	{
		public ContextMenuEventArgs(HtmlEventArgs e)
		{
			m_currentHtmlEvent = e;
		}

		public HtmlEventArgs CurrentHtmlEvent
		{
			get
			{
				return m_currentHtmlEvent;
			}
		}

		HtmlEventArgs m_currentHtmlEvent;
	}

}
