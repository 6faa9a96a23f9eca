/*
 * Scrolls the content of paneContainer with a custom vertical bar by shifting the content's top
 * margin. The constructor builds the bar through the overridable CreateScrollUI and follows
 * content changes, keeping the current content and its original margin. It feeds content height
 * into Maximum and container height into ViewportValue, and turns Scroll events into margin
 * offsets. GetToolBarButtonContainer lazily adds a 16-wide panel at the top right and moves the
 * bar down by as much as that panel grows.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Talvebex.UI.Controls {
    public partial class DefaultScrollViewerUI : UserControl, IScrollViewer {
        protected IScrollBarUI m_scrollBar = null;
        protected StackPanel m_paneButtons = null;

        public DefaultScrollViewerUI() {
            InitializeComponent();

            m_scrollBar = CreateScrollUI();
            // If a subclass returns null from CreateScrollUI, there is no bar and no content
            // tracking.
            if( m_scrollBar != null ) {
                FrameworkElement scrollElem = m_scrollBar.ToElement();
                scrollElem.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;

                FrameworkElement currentContent = null;
                Thickness originalMargin = new Thickness();

                SizeChangedEventHandler onContentSizeChangedHandler = delegate( object sender, SizeChangedEventArgs e ) {
                    // Maximum is the content height plus its original top and bottom margins: 400
                    // high with margins 10 and 10 gives 420.
                    m_scrollBar.Maximum = currentContent.ActualHeight + originalMargin.Top + originalMargin.Bottom;
                };

                paneContainer.ContentChanged += new EventHandler<ContentControlContentChangedEventArgs>( ( sender, e ) => {
                    // Detaching from the old content means only the current content drives
                    // Maximum.
                    if( e.OldContent != null ) e.OldContent.SizeChanged -= onContentSizeChangedHandler;
                    // With no new content, Maximum is set to 0.
                    if( e.NewContent != null ) {
                        currentContent = e.NewContent;
                        originalMargin = e.NewContent.Margin;

                        e.NewContent.SizeChanged += onContentSizeChangedHandler;
                    } else m_scrollBar.Maximum = 0;
                } );
                paneContainer.SizeChanged += ( sender, e ) => { m_scrollBar.ViewportValue = paneContainer.ActualHeight; };
                m_scrollBar.Scroll += new EventHandler<ScrollEventArgs>( ( sender, e ) => {
                    if( currentContent != null ) {
                        // The hidden height times the scroll fraction is subtracted from the
                        // original top margin. With content 1000, container 400, NewScrollPercent
                        // 0.5 and original top 10, the top becomes -(600)*0.5+10 = -290.
                        currentContent.Margin = new Thickness( originalMargin.Left, -( currentContent.ActualHeight - paneContainer.ActualHeight ) * e.NewScrollPercent + originalMargin.Top, originalMargin.Right, originalMargin.Bottom );
                    }
                } );

                LayoutRoot.Children.Add( scrollElem );
            }
        }

        public IScrollBarUI CurrentScrollBarUI {
            get { return m_scrollBar; }
        }

        public MyContentControl Container {
            get { return paneContainer; }
        }

        public FrameworkElement ToElement() {
            return this;
        }

        protected virtual IScrollBarUI CreateScrollUI() {
            return new DefaultScrollBarUI();
        }

        public virtual StackPanel GetToolBarButtonContainer() {
            // Built once. Later calls return the same panel.
            if( m_paneButtons == null ) {
                m_paneButtons = new StackPanel();
                m_paneButtons.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                m_paneButtons.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                m_paneButtons.Width = 16;
                m_paneButtons.SizeChanged += new SizeChangedEventHandler( ( sender, e ) => {
                    if( m_scrollBar != null ) {
                        FrameworkElement elem = m_scrollBar.ToElement();
                        // The growth is added to the bar's top margin: a panel going from 0 to 48
                        // high moves the bar down by 48.
                        elem.Margin = new Thickness( elem.Margin.Left, elem.Margin.Top + e.NewSize.Height - e.PreviousSize.Height, elem.Margin.Right, elem.Margin.Bottom );
                    }
                } );

                LayoutRoot.Children.Add( m_paneButtons );
            }
            return m_paneButtons;
        }
    }
}
