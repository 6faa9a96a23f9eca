/*
 * Draws a vertical scroll bar made of a thumb in a track plus two arrow buttons, and turns
 * dragging and arrow clicks into a scroll share reported through the Scroll event. Maximum is the
 * content length and ViewportValue is the visible part. The thumb's height is their ratio of the
 * track, and its top sits at ScrollPercent of the free track. Every setter and the track's
 * SizeChanged go through UpdateBarPosition, which also hides the bar and resets the share to 0
 * when the content fits. The mouse handlers keep their state in local variables captured by the
 * constructor's lambdas.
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
            m_ScrollPercent = 0;
            m_Maximum = 0;
            m_viewportValue = 0;
            LargeChange = 20;
            // SmallChange is passed straight to BarMove, so an arrow click moves the thumb by 10
            // track pixels, not by 10 content units.
            SmallChange = 10;
            Boolean isMouseDown = false;
            Double beginY = 0;
            bar.MouseEnter += (sender, e) => { VisualStateManager.GoToState(this, "BarMouseOver", true); };
            bar.MouseLeave += (sender, e) => { VisualStateManager.GoToState(this, "Normal", true); };
            bar.MouseLeftButtonDown += (sender, e) =>
            {
                // beginY is reset after each move, so each MouseMove adds only the distance since
                // the last event. Capturing the mouse keeps moves arriving while the pointer is
                // off the thumb.
                beginY = e.GetPosition(null).Y;
                isMouseDown = true;
                bar.CaptureMouse();
            };
            bar.MouseLeftButtonUp += (sender, e) =>
            {
                isMouseDown = false;
                bar.ReleaseMouseCapture();
            };
            bar.MouseMove += (sender, e) =>
            {
                if (isMouseDown)
                {
                    Double nowY = e.GetPosition(null).Y;
                    Double offset = nowY - beginY;
                    BarMove(offset);
                    beginY = nowY;
                }
            };

            Boolean upArrowIsMouseDown = false;
            upArrow.MouseEnter += (sender, e) => { if (this.Enanbled) VisualStateManager.GoToState(this, "UpArrowMouseOver", true); };
            upArrow.MouseLeave += (sender, e) => { if (this.Enanbled) VisualStateManager.GoToState(this, "Normal", true); };
            // A step is taken on button-up only after a press that landed on the arrow while
            // Enanbled was true.
            upArrow.MouseLeftButtonDown += (sender, e) => { if (this.Enanbled) upArrowIsMouseDown = true; };
            upArrow.MouseLeftButtonUp += (sender, e) =>
            {
                if (upArrowIsMouseDown)
                {
                    upArrowIsMouseDown = false;
                    BarMove(-SmallChange);
                }
            };

            Boolean downArrowIsMouseDown = false;
            downArrow.MouseEnter += (sender, e) => { if (this.Enanbled) VisualStateManager.GoToState(this, "DownArrowMouseOver", true); };
            downArrow.MouseLeave += (sender, e) => { if (this.Enanbled) VisualStateManager.GoToState(this, "Normal", true); };
            downArrow.MouseLeftButtonDown += (sender, e) => { if (this.Enanbled) downArrowIsMouseDown = true; };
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

        /// <summary>
        /// Raised with the share of the free track at which the thumb's top sits, from 0 at the top
        /// to 1 at the bottom when set by dragging.
        /// </summary>
        public event EventHandler<ScrollEventArgs> Scroll;

        public double LargeChange { get; set; }

        public double SmallChange { get; set; }

        private Double m_ScrollPercent;

        public Double ScrollPercent
        {
            get { return m_ScrollPercent; }
            set
            {
                // Unlike the other setters this one has no equality check and no clamping, so
                // writing any value re-lays the thumb and raises Scroll.
                m_ScrollPercent = value;
                UpdateBarPosition();
            }
        }

        private Double m_viewportValue;

        public Double ViewportValue
        {
            get { return m_viewportValue; }
            set
            {
                if (m_viewportValue != value)
                {
                    m_viewportValue = value;
                    UpdateBarPosition();
                }
            }
        }

        private Double m_Maximum;

        public Double Maximum
        {
            get { return m_Maximum; }
            set
            {
                if (m_Maximum != value)
                {
                    m_Maximum = value;
                    UpdateBarPosition();
                }
            }
        }

        /// <summary>
        /// Set by UpdateBarPosition. While it is false the arrows neither highlight nor take
        /// presses, but the thumb's own handlers do not check it.
        /// </summary>
        public Boolean Enanbled { get; set; }

        public virtual FrameworkElement ToElement()
        {
            return this;
        }

        protected virtual void UpdateBarPosition()
        {
            // Maximum and ViewportValue both start at 0, so the bar stays hidden and disabled
            // until Maximum exceeds ViewportValue.
            if (this.Maximum > this.ViewportValue)
            {
                // Before layout the track height is 0, so nothing is placed, no Scroll is raised,
                // and Enanbled keeps its old value until the track's SizeChanged.
                if (barContainer.ActualHeight > 0)
                {
                    // Example: track 300, Maximum 1000 and ViewportValue 250 give a thumb 75 high;
                    // at ScrollPercent 0.4 its top is (300 - 75) * 0.4 = 90.
                    Double barHeight = barContainer.ActualHeight * (this.ViewportValue / this.Maximum);
                    bar.Margin = new Thickness(0, (barContainer.ActualHeight - barHeight) * this.ScrollPercent, 0, 0);
                    bar.Height = barHeight;
                    // Scroll is raised on every placement, including those caused by a change of
                    // Maximum or viewport while the share stays the same.
                    this.OnScroll(new ScrollEventArgs(ScrollOrientation.VerticalScroll, this.ScrollPercent));
                    bar.Visibility = Visibility.Visible;
                    this.Enanbled = true;
                }
            }
            else
            {
                // Everything fits, so the content is scrolled back to the top.
                bar.Visibility = Visibility.Collapsed;
                this.Enanbled = false;
                m_ScrollPercent = 0;
                this.OnScroll(new ScrollEventArgs(ScrollOrientation.VerticalScroll, 0));
            }
        }

        protected virtual void OnScroll(ScrollEventArgs e)
        {
            if (Scroll != null) { Scroll(this, e); }
        }

        /// <summary>
        /// Clamps the thumb inside the track and turns its top into a share of the free track.
        /// Example: track 200, thumb 50, top 75 gives 75 / 150 = 0.5.
        /// </summary>
        protected virtual void BarMove(Double offset)
        {
            Double nowTop = bar.Margin.Top + offset;
            if (bar.ActualHeight + nowTop > barContainer.ActualHeight) nowTop = barContainer.ActualHeight - bar.ActualHeight;
            if (nowTop < 0) nowTop = 0;
            Double scrollPercent = nowTop / (barContainer.ActualHeight - bar.ActualHeight);
            // Only a changed share is written, so a move that leaves the thumb where it is raises
            // no Scroll.
            if (this.ScrollPercent != scrollPercent) this.ScrollPercent = scrollPercent;
        }
    }
}
