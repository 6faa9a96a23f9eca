/*
 * Scroll viewer that scrolls by shifting its content's top margin instead of moving a viewport.
 * The constructor wires the scroll bar from CreateScrollUI to the container: content changes
 * re-point a size handler so Maximum tracks the content height plus its original vertical margins,
 * container resizes feed ViewportValue, and each Scroll event recomputes the content's top margin
 * from NewScrollPercent. Captured locals hold the current content and its original margin, shared
 * by all these handlers. GetToolBarButtonContainer lazily adds a narrow right-aligned button strip
 * over the same root.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Talvebex.UI.Controls
{
    public partial class DefaultScrollViewerUI : UserControl,IScrollViewer
    {
        protected IScrollBarUI m_scrollBar = null;

        protected StackPanel m_paneButtons = null;
        public DefaultScrollViewerUI()
        {
            InitializeComponent();

            m_scrollBar = CreateScrollUI();

            // If CreateScrollUI returns null, none of the wiring happens and the container shows
            // its content without scrolling.
            if (m_scrollBar != null)
            {


                FrameworkElement element = m_scrollBar.ToElement();
                element.HorizontalAlignment = HorizontalAlignment.Right;

                FrameworkElement currentContent=null;
                // The content's margin as it arrived; every scroll computes from this copy, since
                // the live Margin is overwritten on each scroll.
                Thickness originalMargin = new Thickness();



                //content SizeChanged事件
                SizeChangedEventHandler onContentSizeChangedHandler = new SizeChangedEventHandler((sender, e) =>
                    {
                        m_scrollBar.Maximum = currentContent.ActualHeight +
                            originalMargin.Top + originalMargin.Bottom;

                    });

                paneContainer.ContentChanged += new EventHandler<ContentControlContentChangedEventArgs>((s, e) =>
                    {
                        if (e.OldContent != null)
                        {
                            // Detaching from the old content stops it from driving Maximum after
                            // it has been replaced.
                            e.OldContent.SizeChanged -= onContentSizeChangedHandler;
                        }

                        if (e.NewContent != null)
                        {
                            currentContent = e.NewContent;

                            originalMargin = e.NewContent.Margin;

                            e.NewContent.SizeChanged += onContentSizeChangedHandler;
                        }
                        else
                        {
                            // With no content there is nothing to scroll, so Maximum drops to 0.
                            m_scrollBar.Maximum = 0;
                        }

                    });

                paneContainer.SizeChanged += new SizeChangedEventHandler((sender, e) =>
                    {
                        m_scrollBar.ViewportValue = paneContainer.ActualHeight;

                    });
                 
                        

                m_scrollBar.Scroll += new EventHandler<ScrollEventArgs>((sender, e) =>
                    {
                        if (currentContent != null)
                        {
                            // The top moves up by the hidden height times the percent: content 500
                            // high in a 200-high container at 0.5 gives -(500-200)*0.5 = -150,
                            // plus the original top.
                            currentContent.Margin = new Thickness(originalMargin.Left,
                                -(currentContent.ActualHeight - paneContainer.ActualHeight) * e.NewScrollPercent + originalMargin.Top,
                                originalMargin.Right,
                                originalMargin.Bottom);
                        }


                    });

               

                LayoutRoot.Children.Add(element);


                
            }
        }

        #region IScrollViewer Members

        public IScrollBarUI CurrentScrollBarUI
        {
            get { return m_scrollBar; }
        }
        public MyContentControl Container
        {
            get
            {
                return paneContainer;
            }

        }

        public FrameworkElement ToElement()
        {
            return this;
        }

        #endregion


        protected virtual IScrollBarUI CreateScrollUI()
        {
            return new DefaultScrollBarUI();
        }


        public virtual StackPanel GetToolBarButtonContainer()
        {
            // Created on the first call only; later calls return the same strip, so it is added to
            // LayoutRoot once.
            if (m_paneButtons == null)
            {
                m_paneButtons = new StackPanel();
                m_paneButtons.HorizontalAlignment = HorizontalAlignment.Right;
                m_paneButtons.VerticalAlignment = VerticalAlignment.Top;
                m_paneButtons.Width = 16;

                m_paneButtons.SizeChanged += new SizeChangedEventHandler((sender,e)=>
                    {

                        if (m_scrollBar != null)
                        {
                            FrameworkElement element = m_scrollBar.ToElement();
                            // The scroll bar moves down by the change in the strip's height, so it
                            // stays just below the buttons however often the strip is resized.
                            element.Margin = new Thickness(element.Margin.Left, element.Margin.Top + e.NewSize.Height - e.PreviousSize.Height, element.Margin.Right, element.Margin.Bottom);
                        }
                        
                    });


                LayoutRoot.Children.Add(m_paneButtons);
            }

            return m_paneButtons;
        }
    }
}
