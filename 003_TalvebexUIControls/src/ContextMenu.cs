/*
 * Shows the menu where an owner element is right-clicked, moves it back inside the window when it
 * would overflow, and hides it on any left-button release in the application.
 */
using System.Windows;
using System.Windows.Controls;
using Talvebex.UI;

namespace Talvebex.UI.Controls
{
	public class ContextMenu:Menu
	{
		public ContextMenu(Panel container)
			: base(container)
		{
		}

		public virtual void SetOwnerElement(FrameworkElement element)
		{
			// A null element does nothing; each call adds its own right-click helper, size handler
			// and hide handler.
			if (element != null)
			{
				Point lastPoint=new Point(0,0);
				Size lastSize=Size.Empty;

				ContextMenuHelper helper =
					new ContextMenuHelper(element,
						(sender, e) =>
						{
							lastPoint = new Point(e.CurrentHtmlEvent.OffsetX, e.CurrentHtmlEvent.OffsetY);

							MenuPosition = lastPoint;
							if (lastSize != Size.Empty)
								ResetPosition(lastPoint, lastSize);
							Show();
						});

                EnsureMenuUI();
                // Every owner's handler runs on the one menu, so each places it at the last
                // right-click of any owner, MenuPosition.
                this.OwnerMenuUI.SizeChanged+=(sender,e)=>
                    {
                        if (lastSize != e.NewSize)
                        {
                            lastSize = e.NewSize;
                            ResetPosition(MenuPosition, lastSize);
                        }
                    };
				
				Application.Current.RootVisual.MouseLeftButtonUp += (sender, e) =>
					{
						Hide();
					};
			}
		}       

		/// <summary>
		/// Shifts the menu left to fit the window width; if it would run off the bottom it opens
		/// upward, or pins to the bottom edge when upward would cross the top. Example: window 800
		/// by 600, menu 150 by 200, click at 700,500 gives x 650 and y 300.
		/// </summary>
		protected virtual void ResetPosition(Point position, Size size)
		{
			Size wndSize = Application.Current.RootVisual.RenderSize;

			double x;
			if (wndSize.Width < size.Width + position.X)
				x = wndSize.Width - size.Width;
			else
				x = position.X;

			double y;
			if (wndSize.Height < size.Height + position.Y)
			{
				if (position.Y - size.Height < 0)
					y = wndSize.Height - size.Height;
				else
					y = position.Y - size.Height;
			}
			else
				y = position.Y;

			SetPosition(x, y);

			MenuRenderPosition = new Point(x,y);
		}

		#region Properties

		public virtual Point MenuPosition { get; protected set; }
		public virtual Point MenuRenderPosition { get; protected set; }

		#endregion

		
	}
	
}
