/*
 * Shows a Menu as a right-click popup over chosen elements, placed at the click point and pulled
 * back inside the root visual's render size. SetOwnerElement hooks a ContextMenuHelper to an
 * element, records the click offset as MenuPosition, then positions and shows the menu. Placement
 * runs again whenever the rendered menu size changes, and a left-button release on the root visual
 * hides the menu. ResetPosition stores the final top-left corner in MenuRenderPosition.
 */
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Talvebex.UI;

namespace Talvebex.UI.Controls {
    public class ContextMenu : Menu {
        #region Fields

        private Point menuPosition;
        private Point menuRenderPosition;

        #endregion

        #region Constructors

        public ContextMenu( Panel container )
            : base( container ) {
        }

        #endregion

        #region Methods

        public virtual void SetOwnerElement( FrameworkElement element ) {
            if( element != null ) {
                Point lastPoint = new Point( 0, 0 );
                // lastSize stays Empty until the first SizeChanged, so the first click shows the
                // menu and leaves placement to the size handler.
                Size lastSize = System.Windows.Size.Empty;
                new ContextMenuHelper( element, ( sender, e ) => {
                    lastPoint = new Point( e.CurrentHtmlEvent.OffsetX, e.CurrentHtmlEvent.OffsetY );

                    MenuPosition = lastPoint;
                    if( lastSize != System.Windows.Size.Empty ) ResetPosition( lastPoint, lastSize );
                    Show();
                } );
                // Runs before OwnerMenuUI is read below.
                EnsureMenuUI();
                // The menu size is only known after layout, so the position is recomputed whenever
                // that size actually changes, at the last right-click of any owner.
                OwnerMenuUI.SizeChanged += new SizeChangedEventHandler( ( sender, e ) => {
                    if( lastSize != e.NewSize ) {
                        lastSize = e.NewSize;
                        ResetPosition( MenuPosition, lastSize );
                    }
                } );

                // Each call adds one more Hide handler to the root visual.
                Application.Current.RootVisual.MouseLeftButtonUp += ( sender, e ) => { Hide(); };
            }
        }

        protected virtual void ResetPosition( Point position, Size size ) {
            Size wndSize = Application.Current.RootVisual.RenderSize;

            double left = 0d;
            // If the menu would overflow to the right, it is aligned to the right edge: a window
            // 800 wide, a menu 150 wide and a click at X 700 give 850 > 800, so left is 650.
            if( wndSize.Width < size.Width + position.X ) left = wndSize.Width - size.Width;
            else left = position.X;

            double top = 0d;
            // If the menu overflows downward, it opens above the click, or aligns to the bottom
            // edge if above is too high. Window 600, menu 200, Y 500 gives top 300. Window 300,
            // menu 200, Y 150 gives 150 - 200 < 0, so top is 100.
            if( wndSize.Height < size.Height + position.Y ) { if( position.Y - size.Height < 0 ) top = wndSize.Height - size.Height; else top = position.Y - size.Height; }
            else top = position.Y;

            SetPosition( left, top );
            MenuRenderPosition = new Point( left, top );
        }

        public virtual Point MenuPosition {
            get { return menuPosition; }
            protected set { menuPosition = value; }
        }

        public virtual Point MenuRenderPosition {
            get { return menuRenderPosition; }
            protected set { menuRenderPosition = value; }
        }

        #endregion
    }
}
