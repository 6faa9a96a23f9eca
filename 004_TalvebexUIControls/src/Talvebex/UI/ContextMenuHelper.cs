/*
 * Turns the browser's contextmenu event into a right-click event for one element. Each instance
 * attaches to the HTML parent of the plug-in and cancels the default action and bubbling of every
 * contextmenu event there. It raises ContextMenu only when the mouse was last seen over its
 * element. ContextMenuEventArgs carries the raw HtmlEventArgs, so handlers can read the click
 * offset.
 */
using System;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Browser;

namespace Talvebex.UI {
    public class ContextMenuHelper {
        #region Events

        public event EventHandler<ContextMenuEventArgs> ContextMenu;

        #endregion

        #region Constructors

        protected ContextMenuHelper() {
        }

        public ContextMenuHelper( FrameworkElement element ) {
            bool ismouseOver = false;
            // The default is cancelled even when the pointer is off the element, so the browser
            // menu never appears over the plug-in's parent.
            HtmlPage.Plugin.Parent.AttachEvent( "contextmenu", new EventHandler<HtmlEventArgs>( ( sender, e ) => {
                if( ismouseOver ) OnContextMenu( new ContextMenuEventArgs( e ) );
                e.PreventDefault();
                e.StopPropagation();
            } ) );
            element.MouseEnter += new MouseEventHandler( ( sender, e ) => { ismouseOver = true; } );
            element.MouseLeave += new MouseEventHandler( ( sender, e ) => { ismouseOver = false; } );
            // MouseMove sets the flag again on every move over the element.
            element.MouseMove += new MouseEventHandler( ( sender, e ) => { ismouseOver = true; } );
        }

        /// <summary>
        /// Runs the element constructor first, then subscribes the handler if it is not null.
        /// </summary>
        public ContextMenuHelper( FrameworkElement element, EventHandler<ContextMenuEventArgs> handler ) : this(element) {
            if( handler != null ) ContextMenu += handler;
        }

        #endregion

        #region Methods

        protected virtual void OnContextMenu( ContextMenuEventArgs e ) {
            // Handlers receive null as sender, not this helper.
            if( ContextMenu != null ) ContextMenu( null, e );
        }

        #endregion
    }

    public class ContextMenuEventArgs : EventArgs {
        #region Fields

        private HtmlEventArgs m_currentHtmlEvent;

        #endregion

        #region Constructors

        public ContextMenuEventArgs( HtmlEventArgs e ) {
            m_currentHtmlEvent = e;
        }

        #endregion

        #region Properties

        public HtmlEventArgs CurrentHtmlEvent {
            get { return this.m_currentHtmlEvent; }
        }

        #endregion
    }
}
