/*
 * Draws a vertical scroll bar whose thumb size and place come from Maximum, ViewportValue and
 * ScrollPercent, and reports the position through Scroll as a fraction from 0 to 1. Setting any of
 * those three properties, dragging the thumb, or clicking an arrow ends in UpdateBarPosition. That
 * method lays out the thumb, raises Scroll and sets Enanbled. BarMove turns a pixel offset along
 * the track into a new ScrollPercent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Talvebex.UI.Controls
{
    public partial class DefaultScrollBarUI : UserControl, IScrollBarUI
    {
        public DefaultScrollBarUI()
        {
            InitializeComponent();
            // The fields are set directly, not through the properties, so no layout or Scroll runs
            // before the parts are measured.
            m_ScrollPercent = 0;
            m_Maximum = 0;
            m_viewportValue = 0;
            LargeChange = 20;
            // SmallChange is in track pixels, not content units, because BarMove adds it to the
            // thumb's top margin.
            SmallChange = 10;

            bool isMouseDown = false;
            double beginY = 0;
            bar.MouseEnter += (sender, e) => { VisualStateManager.GoToState(this, "BarMouseOver", true); };
            bar.MouseLeave += (sender, e) => { if (!isMouseDown) VisualStateManager.GoToState(this, "Normal", true); };
            bar.MouseLeftButtonDown += (sender, e) =>
            {
                // Taken relative to the root, not the thumb, so moving the thumb does not shift
                // the reference point for the next MouseMove.
                beginY = e.GetPosition(null).Y;
                isMouseDown = true;
                // Capture keeps MouseMove and MouseLeftButtonUp coming to the thumb while the
                // pointer is outside it, so a fast drag does not stall.
                bar.CaptureMouse();
            };
            bar.MouseLeftButtonUp += (sender, e) =>
            {
                isMouseDown = false;
                bar.ReleaseMouseCapture();
                VisualStateManager.GoToState(this, "Normal", true);
            };
            bar.MouseMove += (sender, e) =>
            {
                if (isMouseDown)
                {
                    double newTop = e.GetPosition(null).Y;
                    double offset = newTop - beginY;
                    BarMove(offset);
                    // Each offset is only the change since the last event. BarMove clamps the
                    // thumb but beginY still advances, so after dragging past an end, moving back
                    // moves the thumb at once.
                    beginY = newTop;
                }
            };

            bool upArrowIsMouseDown = false;
            upArrow.MouseEnter += (sender, e) => { if (Enanbled) VisualStateManager.GoToState(this, "UpArrowMouseOver", true); };
            upArrow.MouseLeave += (sender, e) => { if (Enanbled) VisualStateManager.GoToState(this, "Normal", true); };
            upArrow.MouseLeftButtonDown += (sender, e) => { if (Enanbled) upArrowIsMouseDown = true; };
            upArrow.MouseLeftButtonUp += (sender, e) =>
            {
                if (upArrowIsMouseDown)
                {
                    upArrowIsMouseDown = false;
                    // Moves only when the press happened on this arrow while Enanbled and the
                    // release came on the same arrow.
                    BarMove(-SmallChange);
                }
            };

            bool downArrowIsMouseDown = false;
            downArrow.MouseEnter += (sender, e) => { if (Enanbled) VisualStateManager.GoToState(this, "DownArrowMouseOver", true); };
            downArrow.MouseLeave += (sender, e) => { if (Enanbled) VisualStateManager.GoToState(this, "Normal", true); };
            downArrow.MouseLeftButtonDown += (sender, e) => { if (Enanbled) downArrowIsMouseDown = true; };
            downArrow.MouseLeftButtonUp += (sender, e) =>
            {
                if (downArrowIsMouseDown)
                {
                    downArrowIsMouseDown = false;
                    BarMove(SmallChange);
                }
            };

            // The track is measured only at layout, so the thumb is sized again whenever it is.
            barContainer.SizeChanged += (sender, e) => UpdateBarPosition();
        }

        #region IScrollBarUI 成员

        public event EventHandler<ScrollEventArgs> Scroll;
        private double m_ScrollPercent;
        private double m_Maximum;
        private double m_viewportValue;

        public double LargeChange
        {
            get;
            set;
        }
        public double SmallChange
        {
            get;
            set;
        }

        public double ScrollPercent
        {
            get
            {
                return m_ScrollPercent;
            }
            // No equality check here, so every set lays out the thumb and raises Scroll again;
            // BarMove checks first.
            set
            {
                m_ScrollPercent = value;
                UpdateBarPosition();
            }
        }

        public double ViewportValue
        {
            get
            {
                return m_viewportValue;
            }
            set
            {
                if (m_viewportValue != value)
                {
                    m_viewportValue = value;
                    UpdateBarPosition();
                }
            }
        }

        public double Maximum
        {
            get
            {
                return m_Maximum;
            }
            set
            {
                if (m_Maximum != value)
                {
                    m_Maximum = value;
                    UpdateBarPosition();
                }
            }
        }

        public bool Enanbled
        {
            get;
            set;
        }

        public virtual FrameworkElement ToElement()
        {
            return this;
        }

        #endregion

        protected virtual void UpdateBarPosition()
        {
            // Maximum and ViewportValue share one unit, and the thumb's share of the track is the
            // share of content in view.
            if (Maximum > ViewportValue)
            {
                // Before layout the track height is 0, so nothing is drawn or raised until it is
                // measured; the track's SizeChanged tries again.
                if (barContainer.ActualHeight > 0)
                {
                    // Example: a 200 px track with ViewportValue 50 and Maximum 200 gives a 50 px
                    // thumb; ScrollPercent 0.5 puts its top at (200 - 50) * 0.5 = 75 px.
                    double barHeight = barContainer.ActualHeight * (ViewportValue / Maximum);
                    bar.Margin = new Thickness(0, (barContainer.ActualHeight - barHeight) * ScrollPercent, 0, 0);
                    bar.Height = barHeight;
                    OnScroll(new ScrollEventArgs(ScrollOrientation.VerticalScroll, ScrollPercent));
                    bar.Visibility = Visibility.Visible;
                    Enanbled = true;
                }
            }
            else
            {
                // When all content fits in the viewport the thumb is hidden and the arrows stop
                // reacting, because they check Enanbled. Scroll goes back to the top, so no
                // content stays scrolled out of sight.
                bar.Visibility = Visibility.Collapsed;
                Enanbled = false;
                // The field is set directly because the ScrollPercent setter would call this
                // method again.
                m_ScrollPercent = 0;
                OnScroll(new ScrollEventArgs(ScrollOrientation.VerticalScroll, 0));
            }
        }

        protected virtual void OnScroll(ScrollEventArgs e)
        {
            if (Scroll != null)
                Scroll(this, e);
        }

        protected virtual void BarMove(double offset)
        {
            // Example: a 200 px track and a 50 px thumb at top 140 moved by 20 gives 160. That is
            // clamped to 150, so ScrollPercent becomes 1. A move of -10 from top 5 clamps to 0.
            double newTop = bar.Margin.Top + offset;
            if (bar.ActualHeight + newTop > barContainer.ActualHeight)
                newTop = barContainer.ActualHeight - bar.ActualHeight;
            if (newTop < 0)
                newTop = 0;
            // Not rounded, so a move of a pixel or two moves the thumb too. If the thumb fills the
            // track the divisor is 0 and the result is NaN.
            double newScrollPercent = newTop / (barContainer.ActualHeight - bar.ActualHeight);
            if (ScrollPercent != newScrollPercent)
                ScrollPercent = newScrollPercent;
        }

    }

}
