/*
 * Progress bar built in code whose fill is an inner grid sized in proportion to Value within the
 * Minimum to Maximum range. Setting Value, Minimum or Maximum, and any resize of the layout root,
 * all recompute the fill width, and range changes pull Value back inside. Colours come from the
 * shared look-and-feel and are re-applied on each Loaded and on its StyleChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Talvebex.UI.Controls
{
    public class ProgressBar : ContentControl
    {

        protected int m_value;
        protected int m_Maximum;
        protected int m_Minimum;


        private Grid LayoutRoot;
        private Rectangle rectBorder;
        private Rectangle rectBg;
        private Grid bar;
        private Rectangle rectFace1;
        private Rectangle rectFace2;
        private int  m_step;

        public ProgressBar()
        {
            // Must run first: the SizeChanged hookup and SetStyle below use LayoutRoot and the
            // shapes it creates.
            InitUI();

            m_value = 0;
            m_Minimum = 0;
            m_Maximum = 100;
            Step = 1;

            LayoutRoot.SizeChanged += new SizeChangedEventHandler((sender, e) =>
                {
                    ResetBarWidth();
                });

            // The control listens to the shared look-and-feel instance only while it is in the
            // visual tree, so that instance does not keep a discarded bar alive.
            EventHandler styleChanged = new EventHandler((sender, e) => SetStyle());
            Loaded += (sender, e) =>
                {
                    // Removing before adding keeps exactly one subscription when the bar is loaded
                    // again after an unload.
                    DefaultLookAndFeel.Instance().StyleChanged -= styleChanged;
                    DefaultLookAndFeel.Instance().StyleChanged += styleChanged;
                    SetStyle();
                };
            Unloaded += (sender, e) => DefaultLookAndFeel.Instance().StyleChanged -= styleChanged;

            SetStyle();
            
        }
        public virtual int Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // Out-of-range and unchanged values are ignored, not clamped: with range 0..100,
                // setting 150 leaves Value where it was.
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
                // Maximum must stay strictly above Minimum: with Minimum 10, setting Maximum to 10
                // changes nothing, which keeps the width ratio's divisor above zero.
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
                // A negative value is treated as 0, so setting -5 when Minimum is already 0
                // changes nothing.
                if (value < 0)
                    value = 0;

                // A new Minimum or Maximum pulls Value back into range, so the bar width never
                // goes below 0 or past the track.
                if (m_Minimum != value && value < Maximum)
                {
                    m_Minimum = value;
                    if (m_value < value)
                        m_value = value;

                    ResetBarWidth();
                }
            }
        }
        public int Step
        {
            get
            {
                return m_step;
            }
            set
            {
                m_step = value;
            }
        }
        public virtual void PerformStep()
        {
            // Only the top end is clamped here: Value 98, Step 5 and Maximum 100 give 100. A
            // result below Minimum, from a negative Step, is ignored by the Value setter.
            int newValue = Value + Step;

            if (newValue > Maximum)
                newValue = Maximum;

            Value = newValue;
        }

        protected virtual void ResetBarWidth()
        {
            // Before the first layout ActualWidth is 0, so the width is skipped; the LayoutRoot
            // SizeChanged handler sets it once the control is measured.
            if (LayoutRoot.ActualWidth > 0)
            {
                double maxWidth = LayoutRoot.ActualWidth - bar.Margin.Left - bar.Margin.Right;


                // The track is the root width minus the bar's 2-unit side margins: root 104 wide,
                // range 0..100, Value 25 gives 25/100*(104-2-2) = 25.
                bar.Width = (double)(Value - Minimum) / (Maximum - Minimum) * maxWidth;
            }
        }


        protected virtual void InitUI()
        {
            Height = 20;


            VerticalAlignment = global::System.Windows.VerticalAlignment.Top;


            LayoutRoot = new global::System.Windows.Controls.Grid();
            rectBorder = new global::System.Windows.Shapes.Rectangle()
            {
                RadiusX = 2,
                RadiusY = 2,
                


                StrokeThickness = 0
            };
            rectBg = new global::System.Windows.Shapes.Rectangle()
            {
                RadiusX = 2,
                RadiusY = 2,
                StrokeThickness=0,
                Margin = new global::System.Windows.Thickness(1, 1, 1, 1)
            };
            bar = new global::System.Windows.Controls.Grid()
            {
                Margin = new global::System.Windows.Thickness(2, 2, 2, 2),
                HorizontalAlignment = global::System.Windows.HorizontalAlignment.Left
            };
            rectFace1 = new global::System.Windows.Shapes.Rectangle()
            {
                RadiusX = 2,
                RadiusY = 2,
                StrokeThickness = 0
            };
            rectFace2 = new global::System.Windows.Shapes.Rectangle()
            {
                RadiusX = 2,
                RadiusY = 2,
                StrokeThickness=0,
                Margin = new global::System.Windows.Thickness(0, 0, 0, 7.5)
            };


            // Add order sets the z-order: border at the back, then background, then the bar;
            // rectBg's 1-unit and the bar's 2-unit margins leave the outer shapes showing as rims.
            this.LayoutRoot.Children.Add(this.rectBorder);
            this.LayoutRoot.Children.Add(this.rectBg);
            this.bar.Children.Add(this.rectFace1);
            this.bar.Children.Add(this.rectFace2);
            this.LayoutRoot.Children.Add(this.bar);
            this.Content = this.LayoutRoot;
        }


        protected virtual void SetStyle()
        {
            Color defaultColor = DefaultLookAndFeel.Instance().DefaultColor;
            Color whiteColor = Colors.White;

            Color color;


            // Every shape gets its colour from GetBetweenColor on the default colour and white,
            // each with its own fraction and the same 235, so a style change recolours all four at
            // once.
            color = DefaultLookAndFeel.Instance().GetBetweenColor(defaultColor, whiteColor, 0.15f, 235);
            rectBorder.Fill = DefaultLookAndFeel.Instance().GetSolidColorBrush(color);


            color = DefaultLookAndFeel.Instance().GetBetweenColor(defaultColor, whiteColor, 0.75f, 235);
            rectBg.Fill = DefaultLookAndFeel.Instance().GetSolidColorBrush(color);


            color = DefaultLookAndFeel.Instance().GetBetweenColor(defaultColor, whiteColor, 0.35f, 235);
            rectFace1.Fill = DefaultLookAndFeel.Instance().GetSolidColorBrush(color);


            color = DefaultLookAndFeel.Instance().GetBetweenColor(defaultColor, whiteColor, 0.45f, 235);
            rectFace2.Fill = DefaultLookAndFeel.Instance().GetSolidColorBrush(color);
        }


    }
}
