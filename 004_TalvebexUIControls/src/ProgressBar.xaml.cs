/*
 * Progress bar whose filled width is set from Value within Minimum and Maximum. Every change of
 * Value, of the limits or of the layout size recomputes the bar width. The setters keep Minimum at
 * or above 0 and below Maximum, and keep Value between the two.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Talvebex.UI.Controls
{
    public partial class ProgressBar : UserControl
    {
        protected int m_value;
        protected int m_Maximum;
        protected int m_Minimum;
        public ProgressBar()
        {
            InitializeComponent();
            m_value = 0;
            m_Minimum = 0;
            m_Maximum = 100;
            Step = 1;
            LayoutRoot.SizeChanged += (sender, e) =>
            {
                ResetBarWidth();
            };
        }

        public virtual int Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // Out-of-range values are ignored, not clamped: with limits 0 and 100, setting 150
                // leaves Value as it was.
                if (m_value != value && value >= Minimum && value <= Maximum)
                {
                    m_value = value;
                    ResetBarWidth();
                }
            }
        }

        public int Maximum
        {
            get 
            {
                return m_Maximum;
            }
            set
            {
                // Must stay above Minimum; a lower value is ignored, and Value is pulled down to
                // fit.
                if (m_Maximum != value && value > Minimum)
                {
                    m_Maximum = value;
                    if (m_value > value)
                        m_value = value;
                    ResetBarWidth();
                }
            }
        }

        public int Minimum
        {
            get
            {
                return m_Minimum;
            }
            set
            {
                if (value < 0)
                    value = 0;
                // Value is pulled up to fit, so the bar width never goes below 0.
                if (m_Minimum != value && value < this.Maximum)
                {
                    m_Minimum = value;
                    if (m_value < value)
                        m_value = value;
                    ResetBarWidth();
                }
            }
        }

        public int Step
        { get; set; }

        public virtual void PerformStep()
        {
            // Clamps at Maximum. A negative Step that would pass Minimum is ignored by the Value
            // setter instead.
            int value = Value + Step;
            if (value > Maximum)
                value = Maximum;
            this.Value = value;
        }

        protected virtual void ResetBarWidth()
        {
            // Before layout, ActualWidth is 0, so nothing is set; the SizeChanged handler applies
            // the width later.
            if (LayoutRoot.ActualWidth > 0)
            {
                double w = LayoutRoot.ActualWidth - bar.Margin.Left - bar.Margin.Right;
                // Example: with a range of 0 to 100 and Value 25, a root 210 wide with margins of
                // 5 and 5 gives 200 * 0.25 = 50.
                bar.Width = ((this.Value - Minimum) / (double)(Maximum - Minimum)) * w;
            }
        }
    }
}
